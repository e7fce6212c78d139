/*
 * Callback for a left mouse button release, receiving X, Y and WParam as ints and returning an
 * int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DMouseEvents_MouseLBtnUpNotifyEventHandler")]
    public delegate int DMouseEvents_MouseLBtnUpNotifyEventHandler(int X, int Y, int WParam);
}
