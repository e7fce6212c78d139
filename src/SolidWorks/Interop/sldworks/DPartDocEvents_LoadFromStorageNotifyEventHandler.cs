/*
 * Parameterless callback for a part document loading from storage; the handler returns an int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DPartDocEvents_LoadFromStorageNotifyEventHandler")]
    public delegate int DPartDocEvents_LoadFromStorageNotifyEventHandler();
}
