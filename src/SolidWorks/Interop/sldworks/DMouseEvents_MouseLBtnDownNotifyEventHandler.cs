/*
 * Callback for a left mouse button press, receiving X, Y and WParam as ints and returning an int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DMouseEvents_MouseLBtnDownNotifyEventHandler")]
    public delegate int DMouseEvents_MouseLBtnDownNotifyEventHandler(int X, int Y, int WParam);
}
