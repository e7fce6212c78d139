/*
 * Slot-ordered COM contract with two calls: ConnectToSW passes an IDispatch object and integer
 * cookie, and DisconnectFromSW takes nothing.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.swpublished
{
  [ComImport]
  [Guid("DA306A0D-EAC5-4406-8610-B1DA805D9270")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeIdentifier]
  public  interface ISwAddin
  {
    bool ConnectToSW([In, MarshalAs(UnmanagedType.IDispatch)] object ThisSW, [In] int Cookie);

    bool DisconnectFromSW();
  }
}
