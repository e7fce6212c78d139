/*
 * Callback raised before a user selection, receiving the selection type as an int and returning an
 * int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DPartDocEvents_UserSelectionPreNotifyEventHandler")]
    public delegate int DPartDocEvents_UserSelectionPreNotifyEventHandler(int SelType);
}
