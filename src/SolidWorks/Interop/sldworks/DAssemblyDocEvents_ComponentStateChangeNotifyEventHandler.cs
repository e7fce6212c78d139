/*
 * Callback for a component state change that receives the component as IDispatch, plus the old and
 * new state codes as shorts.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DAssemblyDocEvents_ComponentStateChangeNotifyEventHandler")]
    public delegate int DAssemblyDocEvents_ComponentStateChangeNotifyEventHandler([MarshalAs(UnmanagedType.IDispatch)] object componentModel, short oldCompState, short newCompState);
}
