/*
 * Subscribes to five events of an assembly document, and DetachEventHandlers removes the same
 * five. Every component change, whatever its kind, is routed to the add-in's single display-mode
 * refresh. The destroy event detaches this handler, and through the base class that also drops its
 * views and its entry in the add-in's map.
 */
using SolidWorks.Interop.sldworks;

namespace SolidWorksImporter
{
    /// <summary>
    /// The events of an assembly document: a component's state, visual properties or display
    /// state changing sets the SubD display from the component display state
    /// (SwAddin.DisplayModeChangePostNotify), and the document's end detaches it.
    /// </summary>
    public class AssemblyEventHandler : DocumentEventHandler
    {
        /// <summary>
        /// The same document as the base field, cast once so the assembly-only events can be
        /// reached.
        /// </summary>
        private AssemblyDoc doc;

        public AssemblyEventHandler(ModelDoc2 modDoc, SwAddin addin)
            : base(modDoc, addin)
        {
            doc = (AssemblyDoc)modDoc;
        }

        public override bool AttachEventHandlers()
        {
            doc.DestroyNotify += new DAssemblyDocEvents_DestroyNotifyEventHandler(OnDestroy);
            doc.ComponentStateChangeNotify += new DAssemblyDocEvents_ComponentStateChangeNotifyEventHandler(OnComponentStateChange);
            doc.ComponentStateChangeNotify2 += new DAssemblyDocEvents_ComponentStateChangeNotify2EventHandler(OnComponentStateChange2);
            doc.ComponentVisualPropertiesChangeNotify += new DAssemblyDocEvents_ComponentVisualPropertiesChangeNotifyEventHandler(OnComponentChange);
            doc.ComponentDisplayStateChangeNotify += new DAssemblyDocEvents_ComponentDisplayStateChangeNotifyEventHandler(OnComponentChange);
            return true;
        }

        public override bool DetachEventHandlers()
        {
            // Removal builds new delegates, which works because delegates to the same method on
            // the same instance compare equal.
            doc.DestroyNotify -= new DAssemblyDocEvents_DestroyNotifyEventHandler(OnDestroy);
            doc.ComponentStateChangeNotify -= new DAssemblyDocEvents_ComponentStateChangeNotifyEventHandler(OnComponentStateChange);
            doc.ComponentStateChangeNotify2 -= new DAssemblyDocEvents_ComponentStateChangeNotify2EventHandler(OnComponentStateChange2);
            doc.ComponentVisualPropertiesChangeNotify -= new DAssemblyDocEvents_ComponentVisualPropertiesChangeNotifyEventHandler(OnComponentChange);
            doc.ComponentDisplayStateChangeNotify -= new DAssemblyDocEvents_ComponentDisplayStateChangeNotifyEventHandler(OnComponentChange);
            return base.DetachEventHandlers();
        }

        private int OnDestroy()
        {
            // Detaching here stops further notifications for a document that is going away; 0 is
            // returned whatever detaching gives back.
            DetachEventHandlers();
            return 0;
        }

        private int OnComponentStateChange(object componentModel, short oldCompState, short newCompState)
        {
            // The old and new states are ignored; any change triggers the same refresh, and its
            // result is handed back to the host.
            return userAddin.DisplayModeChangePostNotify();
        }

        private int OnComponentStateChange2(object componentModel, string CompName, short oldCompState, short newCompState)
        {
            return userAddin.DisplayModeChangePostNotify();
        }

        private int OnComponentChange(object Component)
        {
            // Visual-property and display-state changes share this handler, since both pass only
            // the component.
            return userAddin.DisplayModeChangePostNotify();
        }
    }
}
