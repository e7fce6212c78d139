using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using TeltaZo.Platform;
using CommandLabels = TeltaZo.Power.Platform.Resources.Strings.CommandLabels;

namespace SolidWorksImporter
{
    /// <summary>
    /// The events of a part document: the SubD data kept in the part's file, the user's picks
    /// while a command waits for planes or curves, deleting a body feature, editing one, new
    /// views and the document's end.
    /// </summary>
    public class PartEventHandler : DocumentEventHandler
    {
        /// <summary>
        /// What the user's picks in the host are for while a command waits for them. None lets
        /// every pick through.
        /// </summary>
        public static CmdSelectionFilter SelectionFilter = CmdSelectionFilter.None;

        /// <summary>
        /// A one-shot pass that lets the edit page close without its accept and cancel handling;
        /// PMPHandler.OnClose consumes it.
        /// </summary>
        public static bool AllowPageClose = false;

        /// <summary>
        /// Whether cancelling the edit page asks first. Code that cancels the page itself turns it
        /// off for one cancel.
        /// </summary>
        public static bool ShowCancelWarningMessage = true;

        private PartDoc doc;

        public PartEventHandler(ModelDoc2 modDoc, SwAddin addin)
            : base(modDoc, addin)
        {
            doc = (PartDoc)modDoc;
        }

        public override bool AttachEventHandlers()
        {
            doc.SaveToStorageNotify += new DPartDocEvents_SaveToStorageNotifyEventHandler(OnSaveToStorage);
            doc.LoadFromStorageNotify += new DPartDocEvents_LoadFromStorageNotifyEventHandler(OnLoadFromStorage);
            doc.UserSelectionPreNotify += new DPartDocEvents_UserSelectionPreNotifyEventHandler(OnUserSelectionPreNotify);
            doc.UserSelectionPostNotify += new DPartDocEvents_UserSelectionPostNotifyEventHandler(OnUserSelectionPostNotify);
            doc.ViewNewNotify2 += new DPartDocEvents_ViewNewNotify2EventHandler(OnViewNewNotify2);
            doc.DestroyNotify += new DPartDocEvents_DestroyNotifyEventHandler(OnDestroy);
            doc.DestroyNotify2 += new DPartDocEvents_DestroyNotify2EventHandler(OnDestroy2);
            doc.DeleteItemPreNotify += new DPartDocEvents_DeleteItemPreNotifyEventHandler(OnDeleteItemPreNotify);
            doc.FeatureEditPreNotify += new DPartDocEvents_FeatureEditPreNotifyEventHandler(OnFeatureEditPreNotify);
            return true;
        }

        public override bool DetachEventHandlers()
        {
            doc.SaveToStorageNotify -= new DPartDocEvents_SaveToStorageNotifyEventHandler(OnSaveToStorage);
            doc.LoadFromStorageNotify -= new DPartDocEvents_LoadFromStorageNotifyEventHandler(OnLoadFromStorage);
            doc.UserSelectionPreNotify -= new DPartDocEvents_UserSelectionPreNotifyEventHandler(OnUserSelectionPreNotify);
            doc.UserSelectionPostNotify -= new DPartDocEvents_UserSelectionPostNotifyEventHandler(OnUserSelectionPostNotify);
            doc.ViewNewNotify2 -= new DPartDocEvents_ViewNewNotify2EventHandler(OnViewNewNotify2);
            doc.DestroyNotify -= new DPartDocEvents_DestroyNotifyEventHandler(OnDestroy);
            doc.DestroyNotify2 -= new DPartDocEvents_DestroyNotify2EventHandler(OnDestroy2);
            doc.DeleteItemPreNotify -= new DPartDocEvents_DeleteItemPreNotifyEventHandler(OnDeleteItemPreNotify);
            doc.FeatureEditPreNotify -= new DPartDocEvents_FeatureEditPreNotifyEventHandler(OnFeatureEditPreNotify);
            return base.DetachEventHandlers();
        }

        /// <summary>
        /// The add-in's storage methods work on the context manager's active document, so a part
        /// that is not the active one is made active for the call and the host's active document
        /// is taken up again after it (OnDocChange); the part's context stays with it, paused.
        /// </summary>
        private bool MakeActive()
        {
            if (document == userAddin.ActiveModDoc)
                return false;
            userAddin.ContextDocMgr.SetActiveDocument(document);
            return true;
        }

        /// <summary>
        /// Writes the part's SubD context into the part's file as it is saved.
        /// </summary>
        private int OnSaveToStorage()
        {
            bool madeActive = MakeActive();
            userAddin.SaveContextToSWDocument();
            if (madeActive)
                userAddin.OnDocChange();
            return 0;
        }

        /// <summary>
        /// Reads the SubD context kept in the part's file as it is opened. The editor is made
        /// first (OnDocChange makes it on the first call), because a part saved while editing
        /// resumes its edit as it loads.
        /// </summary>
        private int OnLoadFromStorage()
        {
            if (userAddin.SubDEditor == null)
                userAddin.OnDocChange();
            bool madeActive = MakeActive();
            userAddin.LoadContextFromSWDocument();
            if (madeActive)
                userAddin.OnDocChange();
            return 0;
        }

        /// <summary>
        /// While a command waits for a pick, only what it can use is let through: planes for the
        /// plane filters, faces and planes for surface constraints, sketches, edges and sketch
        /// points for curve constraints. A non-zero answer refuses the pick.
        /// </summary>
        private int OnUserSelectionPreNotify(int SelType)
        {
            swSelectType_e selType = (swSelectType_e)SelType;
            switch (SelectionFilter)
            {
                case CmdSelectionFilter.PlanesForSnappingSubdGeometry:
                case CmdSelectionFilter.PlanesForSnappingRefMeshGeometry:
                case CmdSelectionFilter.PlanesForOrient:
                case CmdSelectionFilter.PlanesForCenterSelection:
                    return selType == swSelectType_e.swSelDATUMPLANES ? 0 : 1;

                case CmdSelectionFilter.SurfaceOrPlaneForConstraint:
                    return (selType == swSelectType_e.swSelFACES || selType == swSelectType_e.swSelDATUMPLANES) ? 0 : 1;

                case CmdSelectionFilter.CurvesForConstraint:
                    switch (selType)
                    {
                        case swSelectType_e.swSelSKETCHES:
                        case swSelectType_e.swSelSKETCHSEGS:
                        case swSelectType_e.swSelEXTSKETCHSEGS:
                        case swSelectType_e.swSelSKETCHPOINTS:
                        case swSelectType_e.swSelEXTSKETCHPOINTS:
                        case swSelectType_e.swSelEDGES:
                            return 0;
                    }
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// A plane picked for a command that waits for one runs that command again; the command
        /// reads the plane (SwUtilities.GetSelectedSWPlane), which clears the filter and lets the
        /// view's command updates through again. Surfaces and
        /// curves are taken by the edit page (its selection box, or its OK button).
        /// </summary>
        private int OnUserSelectionPostNotify()
        {
            string waitingCommand = null;
            switch (SelectionFilter)
            {
                case CmdSelectionFilter.PlanesForSnappingRefMeshGeometry:
                    waitingCommand = CommandLabels.SnapMeshGeomToPlane;
                    break;
                case CmdSelectionFilter.PlanesForCenterSelection:
                    waitingCommand = CommandLabels.CenterSelectionOnPlane;
                    break;
                case CmdSelectionFilter.PlanesForOrient:
                    waitingCommand = CommandLabels.OrientToPlane;
                    break;
            }

            if (waitingCommand != null && userAddin.SubDEditor != null)
            {
                userAddin.ExecuteCommand(waitingCommand);
            }
            return 0;
        }

        /// <summary>
        /// A view opened while the part's views are connected gets the same handlers.
        /// </summary>
        private int OnViewNewNotify2(object viewBeingAdded)
        {
            ModelView mView = viewBeingAdded as ModelView;
            if (mView != null)
            {
                ConnectModelView(mView);
            }
            return 0;
        }

        /// <summary>
        /// The add-in's destroy handling (SwAddin.OnClose) works on the active document, so it
        /// runs when that is the part going away.
        /// </summary>
        private int OnDestroy2(int DestroyType)
        {
            if (document == userAddin.ActiveModDoc)
            {
                return userAddin.OnClose(DestroyType);
            }
            return 0;
        }

        private int OnDestroy()
        {
            DetachEventHandlers();
            return 0;
        }

        /// <summary>
        /// Deleting a body feature of the active part offers to drop the SubD kept for that body.
        /// </summary>
        private int OnDeleteItemPreNotify(int EntityType, string itemName)
        {
            if (document == userAddin.ActiveModDoc && Global.OpenContext != null)
            {
                SwUtilities.DeleteFeatureDeleteSubD(itemName);
            }
            return 0;
        }

        /// <summary>
        /// Editing a body feature made by the add-in (the same features UpdateConstraints edits)
        /// opens the SubD edit of that body instead; a non-zero answer keeps the host's own edit
        /// from starting.
        /// </summary>
        private int OnFeatureEditPreNotify(object EditFeature)
        {
            Feature feat = EditFeature as Feature;
            SubdivisionEditor editor = userAddin.SubDEditor;
            if (feat == null || editor == null || editor.IsEditingMode || document != userAddin.ActiveModDoc)
            {
                return 0;
            }

            string featName = feat.GetTypeName2();
            if (featName == "BaseBody" || featName == "RefSurface" || feat.Name.Contains("PowerBody"))
            {
                if (editor.EnableEditing(false, null, true, true, feat) == SubdivisionEditor.EnableEditingResult.Success)
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
