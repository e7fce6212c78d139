/*
 * Callback for a new file, receiving the new document as IDispatch, its int type and the template
 * name as a BSTR string.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DSldWorksEvents_FileNewNotify2EventHandler")]
    public delegate int DSldWorksEvents_FileNewNotify2EventHandler([MarshalAs(UnmanagedType.IDispatch)] object NewDoc, int DocType, [MarshalAs(UnmanagedType.BStr)] string TemplateName);
}
