/*
 * Parameterless callback for a change of the application's active document, returning an int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DSldWorksEvents_ActiveDocChangeNotifyEventHandler")]
    public delegate int DSldWorksEvents_ActiveDocChangeNotifyEventHandler();
}
