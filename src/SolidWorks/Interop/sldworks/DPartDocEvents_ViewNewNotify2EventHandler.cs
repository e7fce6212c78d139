/*
 * Callback for a newly added view, which arrives as an IDispatch object; the handler returns an
 * int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DPartDocEvents_ViewNewNotify2EventHandler")]
    public delegate int DPartDocEvents_ViewNewNotify2EventHandler([MarshalAs(UnmanagedType.IDispatch)] object viewBeingAdded);
}
