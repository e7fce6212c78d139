/*
 * Callback for a document load, receiving the document's title and path as BSTR strings and
 * returning an int.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DSldWorksEvents_DocumentLoadNotify2EventHandler")]
    public delegate int DSldWorksEvents_DocumentLoadNotify2EventHandler([MarshalAs(UnmanagedType.BStr)] string docTitle, [MarshalAs(UnmanagedType.BStr)] string docPath);
}
