/*
 * Parameterless callback for a model view's buffer swap notification, returning an int to the
 * caller.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DModelViewEvents_BufferSwapNotifyEventHandler")]
    public delegate int DModelViewEvents_BufferSwapNotifyEventHandler();
}
