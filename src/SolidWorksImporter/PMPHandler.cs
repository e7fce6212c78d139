/*
 * Handles the closing of the SubD editing PropertyManager page and decides whether the close goes
 * ahead. OnClose runs first. It resets the three flags and leaves any active plane, curve or
 * surface picking sub-mode while keeping the page open. Otherwise it treats reason 1 as the green
 * check and any other reason as the red X: it ends or undoes a running edit command, swaps a
 * reference-mesh edit object back to its SubD, validates the SubD for conversion, or rolls the
 * SubD back. A close is refused by throwing a COMException at the end of OnClose. AfterClose then
 * reads m_greenCheck, m_redX and m_refreshUI to convert, clear a temporary context, or rebuild the
 * page.
 */
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.Poly;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;
using SolidWorks.Interop.sldworks;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace SolidWorksImporter
{
    public class PMPHandler : SolidWorks.Interop.swpublished.IPropertyManagerPage2Handler9
    {
        public bool disableUndo;
        /// <summary>
        /// Set by OnClose only when a green check passed ShouldConvertMesh; tells AfterClose to run
        /// the conversion.
        /// </summary>
        private bool m_greenCheck;
        /// <summary>
        /// Set by OnClose when the user confirmed cancelling the SubD edit; tells AfterClose to
        /// clear a pre-editing or temporary part context.
        /// </summary>
        private bool m_redX;
        /// <summary>
        /// Asks AfterClose to replace the page with a fresh EditSubdPMPage. OnClose sets it on
        /// several keep-open paths, SetBruteForceUI sets it on request, and AfterClose sets it when
        /// ConvertCommand returns false.
        /// </summary>
        private bool m_refreshUI;

        public PMPHandler()
        {
        }

        /// <summary>
        /// Runs after the page has closed and acts only on the flags OnClose left behind; since
        /// OnClose clears them at its start, they reflect the latest close attempt.
        /// </summary>
        public void AfterClose()
        {
            // Even after a green check, the conversion is skipped while the surface-or-plane
            // constraint filter is still active.
            if (m_greenCheck && PartEventHandler.SelectionFilter != CmdSelectionFilter.SurfaceOrPlaneForConstraint)
            {
                // Apply the changes made to this object ... 
                SubdivisionEditor.IsInPreEditing = false;
                Global.OpenContext.IsTempContext = false;
                // ConvertCommand's result is negated, so a false return sets m_refreshUI and the
                // page is rebuilt by the block below.
                m_refreshUI = !SubdivisionEditor.Addin.SubDEditor.ConvertCommand(null);
            }
            else if (m_redX)
            {
                // Clear the part context to remove the current bsub... object
                // and re-make the part primary context when canceling out of an edit object ...
                if (SubdivisionEditor.IsInPreEditing || Global.OpenContext.IsTempContext)
                {
                    // The context is cleared only when editing was still in its pre-editing stage
                    // or the context is temporary; the pre-editing flag is reset either way.
                    SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.ClearCurrentContext(false);
                }

                SubdivisionEditor.IsInPreEditing = false;
            }

            // BruteForceUI is an editor-wide request for the same rebuild, set for example by
            // OnClose on the surface-constraint path. Both flags are cleared before rebuilding so
            // that one close produces one rebuild.
            if (m_refreshUI || SubdivisionEditor.Addin.SubDEditor.BruteForceUI)
            {
                m_refreshUI = false;
                SubdivisionEditor.Addin.SubDEditor.BruteForceUI = false;
                Global.OpenContext.UserPage = null;
                // The old page reference is dropped before a new page is created and its UI is
                // refreshed with false.
                Global.OpenContext.UserPage = new EditSubdPMPage();
                (Global.OpenContext.UserPage as EditSubdPMPage).UpdateUI(false);
            }
        }

        /// <summary>
        /// The sub-mode checks run in order, and each one sets the filter to None, so at most one
        /// of them runs per call. A sub-mode branch sets overrideClosing, so the first OK or cancel
        /// only leaves picking and the page stays open.
        /// </summary>
        public void OnClose(int reason)
        {
            // Gathered through the whole method; when it is still true at the end, the exception
            // below keeps the page open.
            bool overrideClosing = false;
            // Drops the decisions from any previous close attempt so that AfterClose sees only
            // this call's flags.
            m_redX = false;
            m_greenCheck = false;
            m_refreshUI = false;

            if (PartEventHandler.SelectionFilter == CmdSelectionFilter.PlanesForSnappingSubdGeometry)
            {
                // The page is rebuilt for every reason except 1, the green check.
                if (reason != 1)
                    m_refreshUI = true;

                PartEventHandler.SelectionFilter = CmdSelectionFilter.None;
                (Global.OpenContext.UserPage as EditSubdPMPage).ClearPageMessage(true);
                overrideClosing = true;
            }

            if (PartEventHandler.SelectionFilter == CmdSelectionFilter.PlanesForCenterSelection ||
                PartEventHandler.SelectionFilter == CmdSelectionFilter.PlanesForOrient ||
                PartEventHandler.SelectionFilter == CmdSelectionFilter.PlanesForSnappingRefMeshGeometry)
            {
                if (reason != 1)
                    m_refreshUI = true;

                // Cancel out of the plane selection ...
                PartEventHandler.SelectionFilter = CmdSelectionFilter.None;
                // Re-enables the command updates that were blocked during plane picking.
                DocViewHandler.BlockCommandUpdates = false;
                (Global.OpenContext.UserPage as EditSubdPMPage).ClearPageMessage(true);
                overrideClosing = true;
            }

            if (PartEventHandler.SelectionFilter == CmdSelectionFilter.SurfaceOrPlaneForConstraint)
            {
                PartEventHandler.SelectionFilter = CmdSelectionFilter.None;
                DocViewHandler.BlockCommandUpdates = false;
                SubdivisionEditor.Addin.SubDEditor.BlockRightClick = false;
                (Global.OpenContext.UserPage as EditSubdPMPage).TurnOffSurfaceContraintPicking(reason == 1 ? false : true);
                SwUtilities.ClearSelection();
                AbstractExecutive.IconsNeedUpdate = true;
                overrideClosing = true;

                // Both branches set BruteForceUI, so AfterClose rebuilds the page either way. Only
                // the green check also sets AllowPageClose, which the one-shot check further down
                // consumes so that the page really closes.
                if (reason == 1)
                {
                    PartEventHandler.AllowPageClose = true;
                    SubdivisionEditor.Addin.SubDEditor.BruteForceUI = true;
                }
                else
                    SubdivisionEditor.Addin.SubDEditor.BruteForceUI = true;
            }

            if (PartEventHandler.SelectionFilter == CmdSelectionFilter.CurvesForConstraint)
            {
                if (reason != 1)
                    m_refreshUI = true;

                // Cancel out of the curve/edge selection ...
                PartEventHandler.SelectionFilter = CmdSelectionFilter.None;

                // A curve picked during the sub-mode becomes a constraint, but only if the UI
                // reports that the command can run now.
                bool curveConstSelected = SwUtilities.HasCurveSelected();
                if (curveConstSelected &&
                    TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.CanExecuteUICommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.AddCurveConstraint))
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.AddCurveConstraint);

                (Global.OpenContext.UserPage as EditSubdPMPage).ClearPageMessage(true);
                overrideClosing = true;
            }

            // This is a one-shot permission: it is reset, and the method returns before the
            // close-blocking throw, so the page closes even when a branch above set
            // overrideClosing. For example, surface-constraint picking plus reason 1 sets
            // AllowPageClose, arrives here, and returns.
            if (PartEventHandler.AllowPageClose)
            {
                PartEventHandler.AllowPageClose = false;
                return;
            }

            // The buck really stops here ... push the Subd (or Ref. Mesh) object now ...
            if (!overrideClosing)
            {
                // Reason 1 takes the green-check path; every other value takes the red-X path.
                if (reason == 1)
                {
                    // Green
                    if (EditObjectIsRefMesh())
                    {
                        /////////////////////////////////////////////////////
                        // If the edit object is a reference mesh
                        // swap the edit object back to the Subd
                        /////////////////////////////////////////////////////
                        if (!SubdivisionEditor.Addin.IsSelectionMode())
                        {
                            // Outside selection mode, a running edit command is ended and the page
                            // stays open. If EndCurrentCommand returns false, no flag is set on
                            // this path and the page closes.
                            if (SubdivisionEditor.Addin.SubDEditor.EndCurrentCommand(false))
                            {
                                // Terminate the current Subd edit command ...
                                overrideClosing = true;
                            }
                        }
                        else
                        {
                            (Global.OpenContext.UserPage as EditSubdPMPage).ClearSavedReferenceMesh();
                            overrideClosing = true;
                            // Makes the SubD that owns this reference mesh the edit object again;
                            // the page stays open so that editing continues on the SubD.
                            SetSubdAsEditObject();
                        }                            
                    }
                    else
                    {
                        // Short-circuit: EndCurrentCommand is called only when the editor is not
                        // in selection mode.
                        if (!SubdivisionEditor.Addin.IsSelectionMode() && SubdivisionEditor.Addin.SubDEditor.EndCurrentCommand(false))
                        {
                            // Terminate the current Subd edit command ...
                            overrideClosing = true;
                        }

                        // Conversion is considered only when no edit command had to be ended
                        // first.
                        if (!overrideClosing)
                        {
                            // Apply contraints and change the Edit object to the base nurbs ...
                            if (ShouldConvertMesh())
                            {
                                m_greenCheck = true;
                                // Resets the current edit object id to -1 before AfterClose runs
                                // the conversion.
                                Global.OpenContext.CurrentEditObjectID = -1;
                            }
                            else
                            {
                                // Don't close the propertypage if the Subd is invalid ...
                                overrideClosing = true;
                            }
                        }
                    }
                }
                else
                {
                    // Red X
                    if (EditObjectIsRefMesh())
                    {
                        /////////////////////////////////////////////////////
                        // If the edit object is a reference mesh
                        // swap the edit object back to the Subd
                        /////////////////////////////////////////////////////
                        if (!SubdivisionEditor.Addin.IsSelectionMode())
                        {
                            // When CancelCommand undid the current mode's work, the page stays
                            // open and is rebuilt; when it returns false, nothing is flagged and
                            // the page closes.
                            if (CancelCommand())
                            {
                                overrideClosing = true;
                                m_refreshUI = true;
                            }
                        }
                        else
                        {
                            (Global.OpenContext.UserPage as EditSubdPMPage).ResetSavedReferenceMesh();
                            overrideClosing = true;
                            SetSubdAsEditObject();
                            m_refreshUI = true;
                        }
                    }
                    else
                    {
                        // CancelCommand runs only outside selection mode, thanks to the
                        // short-circuit.
                        if (!SubdivisionEditor.Addin.IsSelectionMode() && CancelCommand())
                        {
                            // Redraw and set override closing to true ...
                            overrideClosing = true;
                            m_refreshUI = true;
                        }

                        if (!overrideClosing)
                        {
                            // No stays only if the dialog below is shown and the user answers No;
                            // the path that skips the warning forces Yes.
                            MessageBoxResult result = MessageBoxResult.No;
                            if (PartEventHandler.ShowCancelWarningMessage)
                            {
                                result = MessageBox.Show(
                                    TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.PMPHandler_Cancel_Msg, // Message
                                    TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.PMPHandler_Cancel_Title, // Title
                                    MessageBoxButton.YesNo);
                            }
                            else
                            {
                                // The warning is skipped once: the flag is turned back on so that
                                // the next cancel asks again.
                                PartEventHandler.ShowCancelWarningMessage = true;
                                result = MessageBoxResult.Yes;
                            }

                            // On Yes, editing is disabled before the edit object is rolled back,
                            // and m_redX lets AfterClose clear any pre-editing or temporary
                            // context.
                            if (result == MessageBoxResult.Yes)
                            {
                                /////////////////////////////////////////////////////
                                // If the edit object is the Subd, make the part reference the ConstrainedSubd
                                /////////////////////////////////////////////////////
                                m_redX = true;
                                // Close out of Subd editing completely ...
                                SubdivisionEditor.Addin.SubDEditor.DisableEditing();
                                // Rollback the edit object to the ConstrainedSubd ...
                                SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.RollbackEditObjectToPreviousState(true);
                            }
                            else
                            {
                                // Override closing when the user hits red X but still 
                                // wants to continue editing ...
                                overrideClosing = true;
                                m_refreshUI = true;
                            }
                        }
                    }
                }                
            }

            // Cancel closing the page if the user 
            // asks to wait before any property page closes ...
            if (overrideClosing)
            {
                // This exception is the only means this method uses to keep the page open; every
                // path that set overrideClosing ends here unless the AllowPageClose check returned
                // first.
                throw new COMException("Property Close Block", 1);
            }
        }

        /// <summary>
        /// Undoes the work done in the current distributor mode. Returns true only when the
        /// top-level mode is a VPGACommandModeDistributor with a non-empty command mode stack;
        /// otherwise it returns false.
        /// </summary>
        private bool CancelCommand()
        {
            bool wasCanceled = false;
            AbstractTopLevelCommandMode mode = Global.CommandModeController.CurrentCommandMode;
            VPGACommandModeDistributor distMode = mode as VPGACommandModeDistributor;
            if (distMode != null)
            {
                AbstractExecutive executive = distMode.GeomObject.AbsExecutive;

                // The type must match exactly: a level-of-detail mode on top of the geometry
                // object's own manager is popped before anything is undone.
                if (distMode.GeomObject.CommandModeManager.CurrentCommandMode.GetType() == typeof(VPGALevelOfDetailCmdMode))
                    distMode.GeomObject.CommandModeManager.PopCommandMode();

                /////////////////////////////////////////////////////
                // The idea here is to undo all the commands executed 
                // after this command mode was pushed onto the stack.
                /////////////////////////////////////////////////////
                if (distMode.CommandModeMgr.CommandModeStack.Count > 0)
                {
                    AbstractCommandMode bottomCmdMode = distMode.CommandModeMgr.CommandModeStack.ElementAt(0) as AbstractCommandMode;
                    // Element 0's execute count decides between leaving the mode and undoing
                    // commands.
                    int commandExecuteCt = bottomCmdMode.GetCommandExecuteCount();
                    // With no commands executed there is nothing to undo, so the mode is simply
                    // exited.
                    if (commandExecuteCt== 0)
                        distMode.ExitCurrentMode();
                    else
                    {
                        // Runs one Undo per executed command and clears the redo list after each
                        // one, so the undone commands cannot be redone. A count of 3 gives three
                        // Undo calls and three redo clears.
                        for (int i = 0; i < commandExecuteCt; i++)
                        {
                            executive.CommandStack.Undo();
                            executive.CommandStack.RemoveAllRedoCommands();
                        }
                    }                    

                    wasCanceled = true;
                }

                // Icons and all views are refreshed whenever a distributor mode was found, even if
                // its stack was empty.
                AbstractExecutive.IconsNeedUpdate = true;
                Global.RepaintAllViews();
            }

            return wasCanceled;
        }

        /// <summary>
        /// Finds the SubD in the container whose ReferenceGeometry is the current edit object,
        /// compared by reference, and makes that SubD the edit object with a running selection
        /// mode.
        /// </summary>
        private void SetSubdAsEditObject()
        {
            VPGAMeshObject refMesh = Global.GetEditObject() as VPGAMeshObject;
            VPGASubDObject subd = null;

            foreach (VPGASubDObject obj in Global.OpenContext.GraphicObjContainer.Children.OfType<VPGASubDObject>())
            {
                if (obj.ReferenceGeometry == refMesh)
                {
                    subd = obj;
                    // The first matching SubD is used.
                    break;
                }
            }

            if (subd != null)
            {
                VPGASubObjectSelectionCmdMode mode = Global.GetSelectionCmdMode();
                if (mode != null)
                {
                    // The selection mode running on the mesh is ended, and the mesh geometry is
                    // invalidated, before the edit object changes.
                    mode.EndMode();
                    refMesh.Invalidate(ValidationTypes.Geometry);
                }

                GlobalFramework.UICallback.ClearContextMenu(true);

                // Show subd visibility
                subd.HideVertices = false;
                subd.HideFaces = false;
                subd.HideEdges = false;
                // Unhides all SubD vertices, faces and edges, and invalidates its drawing data so
                // the SubD is shown again.
                subd.Invalidate(ValidationTypes.DrawingPM | ValidationTypes.DrawingPP | ValidationTypes.VisibleOpList);

                // Reset edit object
                Global.OpenContext.GraphicObjContainer.EditObject = subd;
                // The selection mode is looked up again after the switch. If one exists, its
                // gizmos are deleted and it restarts; otherwise a new selection mode is pushed on
                // the SubD's own manager.
                mode = Global.GetSelectionCmdMode();
                if (mode != null)
                {
                    mode.DeleteGizmos();
                    mode.BeginMode(null);
                }
                else
                    subd.CommandModeManager.PushCommandMode<VPGASubObjectSelectionCmdMode>();
            }
            else
                IwAssert.Message("Error resetting Subd as current edit object");
        }

        /// <summary>
        /// Uses an exact type test: returns true only for a VPGAMeshObject itself, not a subclass,
        /// and false when there is no edit object.
        /// </summary>
        private bool EditObjectIsRefMesh()
        {
            AbstractGeomObject geom = Global.GetEditObject();
            if (geom != null && geom.GetType() == typeof(VPGAMeshObject))
                return true;

            return false;
        }

        /// <summary>
        /// Returns whether the green check may go on to conversion. The control mesh is checked
        /// with IsValidSubDForConversion, and a valid mesh is then rejected if it is too large. For
        /// a rejected mesh, a message is built from the first face or edge problem, the user is
        /// asked whether to continue, and the problem faces or edge vertices are selected. A mesh
        /// that passes both checks returns true without a dialog, because res keeps its Yes
        /// default.
        /// </summary>
        private bool ShouldConvertMesh()
        {
            VPGASubDObject subD = Global.GetEditObject() as VPGASubDObject;
            IwTArray<SubDCageProblem> subDMeshProblems;
            IwTArray<IwTArray<IIdentifiable>> probItems;
            // Yes button is default to accept warning messages...
            MessageBoxResult res = MessageBoxResult.Yes;

            bool valid = IwQuadMeshToNurbs.IsValidSubDForConversion(subD.SubDExec.ControlMesh, out subDMeshProblems, out probItems);
            StringBuilder msg = new StringBuilder();

            if (valid)
            {
                // Check if the subd is too large
                IwExtent3d myBBox = new IwExtent3d();
                myBBox.Init();
                subD.SubDExec.ControlMesh.CalculateBoundingBox(ref myBBox);
                // maxD is the larger of the GetMaxDimension values of the box's Min and Max
                // corners. For example, 120 and 640 give 640, which is above 500, so the mesh is
                // reported as too large.
                double maxD = (myBBox.Min.GetMaxDimension() < myBBox.Max.GetMaxDimension())
                    ? myBBox.Max.GetMaxDimension()
                    : myBBox.Min.GetMaxDimension();
                if (maxD > 500.0)
                {
                    msg.Append(
                        TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_LargeMesh);
                    valid = false;
                }
            }

            if (!valid)
            {
                IwTArray<IwPolyFace> polyFaces = new IwTArray<IwPolyFace>();
                IwTArray<IwPolyEdge> polyEdges = new IwTArray<IwPolyEdge>();
                if (subDMeshProblems != null)
                {
                    // probItems[i] holds the items for subDMeshProblems[i], so both are read with
                    // the same index.
                    for (int i = 0; i < subDMeshProblems.Size; i++)
                    {
                        SubDCageProblem thisProb = subDMeshProblems[i];
                        bool addFace = false;
                        bool addEdge = false;
                        if (thisProb == SubDCageProblem.NotQuadPolygons)
                        {
                            // res is still Yes here, so the return below yields false; no
                            // confirmation dialog is shown and the page stays open.
                            System.Windows.Forms.MessageBox.Show("Please draw some geometry on reference mesh before converting.", "quadaTro");
                            return res == MessageBoxResult.No;
                        }
                        else if (thisProb == SubDCageProblem.NonPlanarFaces)
                        {
                            msg.AppendLine(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_6Sided);
                            addFace = true;
                        }
                        else if (thisProb == SubDCageProblem.ConcaveFaces)
                        {
                            msg.AppendLine(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_Concave);
                            addFace = true;
                        }
                        else if (thisProb == SubDCageProblem.IntersectingFaces)
                        {
                            msg.AppendLine(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_Overlap);
                            addFace = true;
                        }
                        else if (thisProb == SubDCageProblem.SmallOrNoEdges)
                        {
                            msg.AppendLine(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_ZeroLengthEdges);
                            addEdge = true;
                        }

                        // The loop stops at the first problem that has faces or edges; problem
                        // kinds not listed above add no text, and the loop moves on.
                        if (addFace)
                        {
                            for (int j = 0; j < probItems[i].Size; j++)
                                polyFaces.Add(probItems[i][j] as IwPolyFace);

                            msg.AppendLine(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_ProbFaces);
                            break;
                        }
                        else if (addEdge)
                        {
                            for (int j = 0; j < probItems[i].Size; j++)
                                polyEdges.Add(probItems[i][j] as IwPolyEdge);

                            msg.AppendLine(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_ProbVerts);
                            break;
                        }
                    }
                }

                msg.AppendLine("\n");
                msg.AppendLine(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_Continue);
                res = MessageBox.Show(
                    msg.ToString(),
                    TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.SubDNurbs_Err_ControlPoly, // Caption
                    MessageBoxButton.YesNo);

                // Faces take priority. Edges are selected only when no faces were collected, and
                // each edge contributes the ids of its start and end vertices.
                if (polyFaces.Size > 0)
                {
                    PolyFaceSelection faceSel = new PolyFaceSelection(subD.SubDExec, 0);
                    foreach (IwPolyFace face in polyFaces)
                        faceSel.Add(face);
                    subD.SubDExec.CurrentSelection = faceSel;
                    subD.Invalidate(ValidationTypes.Selection);
                }
                else if (polyEdges.Size > 0)
                {
                    PolyVertexSelection vertSel = new PolyVertexSelection(subD.SubDExec, 0);
                    foreach (IwPolyEdge edge in polyEdges)
                    {
                        vertSel.Add(edge.StartVertex.UniqueId);
                        vertSel.Add(edge.EndVertex.UniqueId);
                    }
                    subD.SubDExec.CurrentSelection = vertSel;
                    subD.Invalidate(ValidationTypes.Selection);
                }

                // The redraw and the page update happen whatever the user answered.
                SubdivisionEditor.Addin.SubDEditor.Redraw();
                (Global.OpenContext.UserPage as EditSubdPMPage).UpdateUI(false);
            }

            // For a rejected SubD, the result is true only if the user chose Yes to continue.
            return res == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Lets other code request a page rebuild in AfterClose; OnClose clears this flag when a
        /// close starts.
        /// </summary>
        public void SetBruteForceUI()
        {
            m_refreshUI = true;
        }

        #region IPropertyManagerPageHandler6 Members        

        /// <summary>
        /// Most handlers in this region are empty or return fixed values; only
        /// OnSelectionboxListChanged, OnUndo and OnRedo call into the editor.
        /// </summary>
        public void OnCheckboxCheck(int id, bool status)
        {
        }

        public void OnComboboxEditChanged(int id, string text)
        {
        }

        public int OnActiveXControlCreated(int id, bool status)
        {
            return -1;
        }

        public void OnButtonPress(int id)
        {
        }

        public void OnComboboxSelectionChanged(int id, int item)
        {
        }

        public void OnGroupCheck(int id, bool status)
        {
        }

        public void OnGroupExpand(int id, bool status)
        {
        }

        public bool OnHelp()
        {
            return true;
        }

        public void OnListboxSelectionChanged(int id, int item)
        {
        }

        public bool OnNextPage()
        {
            return true;
        }

        public void OnNumberboxChanged(int id, double val)
        {
        }

        public void OnNumberBoxTrackingCompleted(int id, double val)
        {
        }

        public void OnOptionCheck(int id)
        {
        }

        public bool OnPreviousPage()
        {
            return true;
        }

        public void OnSelectionboxCalloutCreated(int id)
        {
        }

        public void OnSelectionboxCalloutDestroyed(int id)
        {
        }

        public void OnSelectionboxFocusChanged(int id)
        {
        }

        public void OnSelectionboxListChanged(int id, int item)
        {
            // Reacts only to changes in the page's constraint selection list, and only while
            // surface-or-plane constraint picking is active.
            if (id == (Global.OpenContext.UserPage as EditSubdPMPage).constraintSelectionListID &&
                PartEventHandler.SelectionFilter == CmdSelectionFilter.SurfaceOrPlaneForConstraint)
            {
                // A plane has been added/deleted ...

                // Execute when the user presses spacebar or delete on the selection list ...
                DocViewHandler.BlockCommandUpdates = false;
                SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.AddSurfaceConstraint);
                // Updates are blocked again afterwards, restoring the state used during constraint
                // picking.
                DocViewHandler.BlockCommandUpdates = true;
            }
        }

        public void OnTextboxChanged(int id, string text)
        {
        }

        public void AfterActivation()
        {
        }

        public bool OnKeystroke(int Wparam, int Message, int Lparam, int Id)
        {
            return true;
        }

        public void OnPopupMenuItem(int Id)
        {
        }

        public void OnPopupMenuItemUpdate(int Id, ref int retval)
        {
        }

        public bool OnPreview()
        {
            return true;
        }

        public void OnSliderPositionChanged(int Id, double Value)
        {
        }

        public void OnSliderTrackingCompleted(int Id, double Value)
        {
        }

        public bool OnSubmitSelection(int Id, object Selection, int SelType, ref string ItemText)
        {
            return true;
        }

        public bool OnTabClicked(int Id)
        {
            return true;
        }

        public void OnUndo()
        {
            // Forwards the page's undo to the SubD editor with false; OnRedo forwards redo in the
            // same way.
            SubdivisionEditor.Addin.SubDEditor.UndoCommand(false);
        }

        public void OnWhatsNew()
        {
        }

        public void OnGainedFocus(int Id)
        {
        }

        public void OnListboxRMBUp(int Id, int PosX, int PosY)
        {
        }

        public void OnLostFocus(int Id)
        {
        }

        public void OnRedo()
        {
            SubdivisionEditor.Addin.SubDEditor.RedoCommand();
        }

        public int OnWindowFromHandleControlCreated(int Id, bool Status)
        {
            return 0;
        }

        #endregion
    }
}
