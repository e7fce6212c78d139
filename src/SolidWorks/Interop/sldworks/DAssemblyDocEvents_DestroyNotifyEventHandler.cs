/*
 * Parameterless callback for the destruction of an assembly document; the handler returns an int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DAssemblyDocEvents_DestroyNotifyEventHandler")]
    public delegate int DAssemblyDocEvents_DestroyNotifyEventHandler();
}
