/*
 * Callback for the destruction of a part document that receives an int DestroyType and returns an
 * int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DPartDocEvents_DestroyNotify2EventHandler")]
    public delegate int DPartDocEvents_DestroyNotify2EventHandler(int DestroyType);
}
