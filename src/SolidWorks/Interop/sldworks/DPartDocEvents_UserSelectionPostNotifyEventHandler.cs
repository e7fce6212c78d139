/*
 * Parameterless callback raised after a user selection in a part document, returning an int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DPartDocEvents_UserSelectionPostNotifyEventHandler")]
    public delegate int DPartDocEvents_UserSelectionPostNotifyEventHandler();
}
