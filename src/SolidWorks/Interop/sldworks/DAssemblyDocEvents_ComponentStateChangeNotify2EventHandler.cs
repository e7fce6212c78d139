/*
 * Callback for a component state change, receiving the component as IDispatch, its name as a BSTR
 * string, and the old and new states as shorts.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DAssemblyDocEvents_ComponentStateChangeNotify2EventHandler")]
    public delegate int DAssemblyDocEvents_ComponentStateChangeNotify2EventHandler([MarshalAs(UnmanagedType.IDispatch)] object componentModel, [MarshalAs(UnmanagedType.BStr)] string CompName, short oldCompState, short newCompState);
}
