/*
 * Callback signature for a component display state change; the component arrives as an IDispatch
 * object and the handler returns an int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DAssemblyDocEvents_ComponentDisplayStateChangeNotifyEventHandler")]
    public delegate int DAssemblyDocEvents_ComponentDisplayStateChangeNotifyEventHandler([MarshalAs(UnmanagedType.IDispatch)] object Component);
}
