/*
 * Callback raised before a feature is edited, receiving the feature being edited as an IDispatch
 * object.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.sldworks
{
    [TypeIdentifier("83A33D31-27C5-11CE-BFD4-00400513BB57", "SolidWorks.Interop.sldworks.DPartDocEvents_FeatureEditPreNotifyEventHandler")]
    public delegate int DPartDocEvents_FeatureEditPreNotifyEventHandler([MarshalAs(UnmanagedType.IDispatch)] object EditFeature);
}
