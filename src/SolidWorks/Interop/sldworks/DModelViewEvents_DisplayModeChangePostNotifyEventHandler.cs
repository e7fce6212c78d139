/*
 * Parameterless callback fired after a model view's display mode changes; the handler returns an
 * int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DModelViewEvents_DisplayModeChangePostNotifyEventHandler")]
    public delegate int DModelViewEvents_DisplayModeChangePostNotifyEventHandler();
}
