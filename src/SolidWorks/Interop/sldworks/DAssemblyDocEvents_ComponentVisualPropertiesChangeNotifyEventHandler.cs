/*
 * Callback for a change in a component's visual properties; the component arrives as an IDispatch
 * object.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DAssemblyDocEvents_ComponentVisualPropertiesChangeNotifyEventHandler")]
    public delegate int DAssemblyDocEvents_ComponentVisualPropertiesChangeNotifyEventHandler([MarshalAs(UnmanagedType.IDispatch)] object Component);
}
