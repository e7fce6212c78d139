/*
 * Callback raised after a file opens, receiving the file name as a BSTR string and returning an
 * int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DSldWorksEvents_FileOpenPostNotifyEventHandler")]
    public delegate int DSldWorksEvents_FileOpenPostNotifyEventHandler([MarshalAs(UnmanagedType.BStr)] string FileName);
}
