/*
 * Callback raised before an item is deleted, receiving an int entity type and the item's name as a
 * BSTR string.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DPartDocEvents_DeleteItemPreNotifyEventHandler")]
    public delegate int DPartDocEvents_DeleteItemPreNotifyEventHandler(int EntityType, [MarshalAs(UnmanagedType.BStr)] string itemName);
}
