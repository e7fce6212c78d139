/*
 * Handles the add-in's import, reference-mesh, help, licensing, tool-window and primitive-creation
 * commands for subdivision objects inside SolidWorks. File imports hand a loader from
 * SubDObjectToSW to a LoadFileProgress dialog as its LoadCallback, show the dialog, and then
 * enable editing on the result. The import methods share the flags ImportingFromFile,
 * ImportToCurrentDocument and importToCurrentCommand, setting them for the duration of a load and
 * resetting or restoring them afterwards. Reference-mesh commands act on the object returned by
 * Global.GetEditObject and on the children of the open context's GraphicObjContainer. Every sketch
 * and primitive creator goes through InitializePrimitive, which loads a blank subdivision object,
 * before it configures a new SubdCreationPMPage.
 */
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.Poly;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace SolidWorksImporter
{
    public partial class SwAddin
    {
        #region Import Functions

        /// <summary>
        /// Loads a native subdivision model through the progress dialog. When importing into the
        /// current document it first removes subdivision objects whose PIDs collection is empty. On
        /// success it enables editing, zooms to fit and refreshes the edit page.
        /// </summary>
        public void ImportPModel(string fileName)
        {
            // Set before any work so the flag covers the whole load; the finally block clears it
            // on every exit, including the cancel return and any exception.
            this.ImportingFromFile = true;
            try
            {
                // With no open context there is nothing to check or clean up, so control goes
                // straight to the loading dialog.
                if (Global.OpenContext != null)
                {
                    //Global.OpenContext.IsEditingMode means SubdivisionEditor.EditGraphicObject is in use
                    if (Global.OpenContext.IsEditingMode && ImportToCurrentDocument)
                    {
                        // This branch only shows the warning; the loading dialog further down
                        // still runs after it.
                        SubdivisionEditor.Addin.iSwApp.SendMsgToUser2("Cannot import while editing a subdivision mesh. Please convert the current mesh to CAD before importing.", (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
                    }
                    else if (!Global.OpenContext.IsPaused && ImportToCurrentDocument)
                    {
                        //remove empty subd.  We don't support multiple app cached subd in a model
                        for (int i = 0; i < Global.OpenContext.GraphicObjContainer.Children.Count;)
                        {
                            // The loop has no increment step because removing a child shifts the
                            // next one into index i, so i advances only when a child is kept. For
                            // example, with children [empty A, B, empty C]: A is removed at index
                            // 0, B moves to index 0 and is kept, i becomes 1, C is removed, and
                            // the loop ends with just [B].
                            VPGASubDObject subd = Global.OpenContext.GraphicObjContainer.Children[i] as VPGASubDObject;
                            var reference = subd.ReferenceGeometry;
                            // An object counts as empty when its PIDs collection has size zero.
                            if (subd.PIDs.Size == 0)
                            {
                                // The edit object and the selection are cleared before removal, so
                                // neither still refers to the object that is about to be removed
                                // and disposed.
                                Global.OpenContext.GraphicObjContainer.EditObject = null;
                                Global.OpenContext.ObjectExec.ClearSelection();
                                Global.OpenContext.GraphicObjContainer.RemoveChild(subd);
                                // Disposed only after it has left the container, so the container
                                // no longer holds it when its resources are released.
                                subd.Dispose();
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                }
                //display user is loading document
                LoadFileProgress fileLoader = new LoadFileProgress(this, fileName);
                // The dialog runs this callback to read the file; its loadSuccess and Canceled
                // flags are read once it has returned.
                fileLoader.LoadCallback = SubDObjectToSW.LoadPModelIntoSW;
                fileLoader.ShowDialogAsSWChild();

                if (fileLoader.loadSuccess)
                {
                    // Cancellation is checked only inside the success branch. A canceled load
                    // returns here before editing is enabled or the page is touched.
                    if (fileLoader.Canceled)
                    {
                        ImportingFromFile = false;
                        return;
                    }

                    SubDEditor.EnableEditing(true); //enable editing
                    ActiveModDoc.ViewZoomtofit2();
                    // The edit page is created the first time a successful import needs it and is
                    // refreshed with UpdateUI(false) on every successful import.
                    if(Global.OpenContext.UserPage == null)
                    {
                        Global.OpenContext.UserPage = new EditSubdPMPage();
                    }

                    (Global.OpenContext.UserPage as EditSubdPMPage).UpdateUI(false);
                }
                else//Throw some warning about why the file is not opening... failed to read version, file, etc.
                {
                    // Reached when the loader reports failure without throwing; thrown exceptions
                    // go to the catch block and get the file-specific message instead.
                    System.Windows.Forms.MessageBox.Show("Issues found in mesh. Please contact support.", "quadaTro");
                }
            }
            catch (Exception e)
            {
                // Any exception from cleanup, loading or the UI refresh is reported as a generic
                // failure to open the named file.
                SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(
                    "Failed to open \"" + fileName + "\"",
                    (int)swMessageBoxIcon_e.swMbWarning,
                    (int)swMessageBoxBtn_e.swMbOk);
            }
            finally
            {
                this.ImportingFromFile = false;
            }
        }

        /// <summary>
        /// Imports an FBX file. When the license check fails it returns before ImportingFromFile is
        /// set, so the flag is left untouched.
        /// </summary>
        public void ImportFBX(string fileName)
        {
            bool result = CheckPSScanLicense(false);
            if (result == false)
            {
                return;
            }
            this.ImportingFromFile = true;
            try
            {
                LoadFileProgress fileLoader = new LoadFileProgress(this, fileName);
                fileLoader.LoadCallback = SubDObjectToSW.LoadFbxIntoSW;
                fileLoader.ShowDialogAsSWChild();
                // Editing is enabled as soon as the dialog returns; this method does not read the
                // dialog's success or cancel flags.
                SubDEditor.EnableEditing(true, null, true, false, null, false);//enable editibg
            }
            catch (Exception e)
            {
                SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(
                    "Failed to open \"" + fileName + "\" \n",
                    (int)swMessageBoxIcon_e.swMbWarning,
                    (int)swMessageBoxBtn_e.swMbOk);
            }
            finally
            {
                this.ImportingFromFile = false;
            }
        }

        /// <summary>
        /// Lets the user pick an OBJ or FBX file and imports it into the current document.
        /// importToCurrentCommand stays true for the whole method, and ImportToCurrentDocument is
        /// true only around the import call.
        /// </summary>
        public void ImportSubDToCurrent()
        {
            importToCurrentCommand = true;
            // Saved so the flag goes back to whatever value it had before this command, not to a
            // fixed value.
            bool prevVal = ImportToCurrentDocument;
            string filename = "";
            System.Nullable<bool> dialogOk = false;
            // Configure open file dialog box
            Microsoft.Win32.OpenFileDialog dialog = null;
            dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Multiselect = false;
            dialog.ReadOnlyChecked = false;
            dialog.DefaultExt = "*.obj"; // Default file extension
            // Filter entries are description|pattern pairs, so the dialog offers two choices, OBJ
            // and FBX.
            dialog.Filter = "Wavefront obj|*.obj|Autodesk fbx|*.fbx";

            // Show open file dialog box
            dialogOk = dialog.ShowDialog();
            // ShowDialog returns a nullable bool. Only an explicit true means a file was chosen;
            // false or null skips straight to resetting importToCurrentCommand.
            if (dialogOk == true)
            {
                filename = dialog.FileName;
                // The format is picked by a lower-cased substring test on the full path, with .obj
                // tested first. For example, "Mesh.OBJ" lowers to "mesh.obj" and takes the OBJ
                // branch; a name matching neither extension imports nothing.
                if (filename.ToLower().Contains(".obj"))
                {
                    ImportToCurrentDocument = true;
                    this.ImportOBJ(filename, true);
                    ImportToCurrentDocument = prevVal;
                }
                else if (filename.ToLower().Contains(".fbx"))
                {
                    // FBX needs CheckLicense to pass; when it fails nothing is imported and
                    // neither import flag is changed.
                    bool result = CheckLicense();
                    if (result)
                    {
                        ImportToCurrentDocument = true;
                        // Goes through ImportObjInternal with the FBX loader rather than through
                        // ImportFBX, so this path is gated by CheckLicense instead of
                        // CheckPSScanLicense.
                        this.ImportObjInternal(filename, SubDObjectToSW.LoadFbxIntoSW, true);
                        ImportToCurrentDocument = prevVal;
                    }
                }
            }

            importToCurrentCommand = false;
        }

        /// <summary>
        /// Imports an OBJ or STL file as reference geometry into the current document. It uses the
        /// same CheckPSScanLicense(true) gate as ExtractReferenceMeshFromBody.
        /// </summary>
        public void ImportRefToCurrent()
        {
            bool result = CheckPSScanLicense(true);
            if (result == false)
            {
                return;
            }
            importToCurrentCommand = true;
            bool prevVal = ImportToCurrentDocument;
            string filename = "";
            System.Nullable<bool> dialogOk = false;
            // Configure open file dialog box
            Microsoft.Win32.OpenFileDialog dialog = null;
            dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Multiselect = false;
            dialog.ReadOnlyChecked = false;
            dialog.DefaultExt = "*.obj"; // Default file extension
            // Two filter choices: OBJ and STL.
            dialog.Filter = "Wavefront obj|*.obj|Stl|*.stl";

            // Show open file dialog box
            dialogOk = dialog.ShowDialog();
            // Once any file is chosen, the edit page's retopology group panel is made visible
            // after the branches, even when the name matched neither extension.
            if (dialogOk == true)
            {
                filename = dialog.FileName;
                // Same lower-cased substring dispatch as in ImportSubDToCurrent, with .obj tested
                // before .stl.
                if (filename.ToLower().Contains(".obj"))
                {
                    ImportToCurrentDocument = true;
                    this.ImportOBJAsReference(filename);
                    ImportToCurrentDocument = prevVal;
                }
                else if (filename.ToLower().Contains(".stl"))
                {
                    ImportToCurrentDocument = true;
                    // STL goes through the generic import routine with the loader that attaches
                    // the result as reference geometry.
                    this.ImportObjInternal(filename, SubDObjectToSW.LoadSTLIntoSWAsReference);
                    ImportToCurrentDocument = prevVal;
                }
                (Global.OpenContext.UserPage as EditSubdPMPage).SetRetopoGroupPanelVisibility(true);
            }

            importToCurrentCommand = false;
        }

        /// <summary>
        /// Moves editing from the current subdivision object to its reference mesh. It ends the
        /// current sub-object selection mode, makes the mesh the container's edit object, then
        /// restarts or pushes a selection mode for it. Nothing happens without an edited
        /// subdivision object.
        /// </summary>
        public void EditReferenceMesh()
        {
            var subdObj = Global.GetEditObject() as VPGASubDObject;
            if (subdObj != null)
            {
                // Cursor highlights and the context menu are cleared first, so none of that state
                // is left over from the subdivision object when editing moves away.
                subdObj.ClearSubObjectsUnderCursor();
                GlobalFramework.UICallback.ClearContextMenu(true);
                VPGASubObjectSelectionCmdMode selCmd = Global.GetSelectionCmdMode();
                if (selCmd != null)
                {
                    if (selCmd.IsAnythingSelected())
                    {
                        selCmd.ClearSelection();
                    }
                    // The selection mode is ended and the views repainted before the edit object
                    // changes, so the subdivision object's selection is gone before the mesh takes
                    // over.
                    selCmd.EndMode();
                    Global.RepaintAllViews();
                }
                var refmesh = subdObj.ReferenceGeometry as VPGAMeshObject;
                if (refmesh != null)
                {
                    // After the switch the selection mode is fetched again. An existing mode has
                    // its gizmos deleted and is restarted; otherwise a new one is pushed on the
                    // mesh's own command-mode manager.
                    Global.OpenContext.GraphicObjContainer.EditObject = refmesh;

                    VPGASubObjectSelectionCmdMode vss = Global.GetSelectionCmdMode();
                    if (vss != null)
                    {
                        vss.DeleteGizmos();
                        vss.BeginMode(null);
                    }
                    else
                    {
                        refmesh.CommandModeManager.PushCommandMode<VPGASubObjectSelectionCmdMode>();
                    }
                    (Global.OpenContext.UserPage as EditSubdPMPage).SetReferenceMeshSelection();
                }
            }
        }

        /// <summary>
        /// Flips the normals of the edited subdivision object's reference mesh. It does nothing
        /// when there is no edited subdivision object or its reference geometry is not a
        /// VPGAMeshObject.
        /// </summary>
        public void FlipReferenceMeshNormals()
        {
            var subDObject = Global.GetEditObject() as VPGASubDObject;
            if (subDObject != null)
            {
                var meshObject = subDObject.ReferenceGeometry as VPGAMeshObject;
                if (meshObject != null)
                {
                    meshObject.FlipMeshNormals();
                }
            }
        }

        /// <summary>
        /// Detaches the reference mesh from the edited subdivision object after removing its
        /// reference constraints. The mesh is disposed only if no subdivision object in the
        /// container still references it.
        /// </summary>
        public void ClearReferenceMesh()
        {
            var selectedObj = Global.GetEditObject();
            var subDObject = selectedObj as VPGASubDObject;
            if (subDObject != null)
            {
                var meshObject = subDObject.ReferenceGeometry as VPGAMeshObject;
                if (meshObject != null)
                {
                    // Run while the reference is still attached, so the constraint-removal command
                    // runs before the reference links below are cleared.
                    ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.RemoveAllReferenceConstraint);
                    // The reference is cleared both on the object and on its SubDExec, together
                    // with the constraint, draw-over and reference-mode flags.
                    subDObject.ReferenceGeometry = null;
                    subDObject.SubDExec.IsConstrainedToReferenceGeometry = false;
                    subDObject.SubDExec.ReferenceGeometry = null;
                    subDObject.DrawOverReferenceMesh = false;
                    subDObject.inRefMeshMode = false;//exit ref meshmode

                    // Stays true unless some subdivision object in the container still refers to
                    // this mesh. The edited object was detached above, so it no longer matches.
                    // For example, if A and B share mesh M and A is edited, B still points to M,
                    // the flag turns false, and M survives.
                    bool keepReference = true;
                    foreach (VPGASubDObject child in Global.OpenContext.GraphicObjContainer.Children.OfType<VPGASubDObject>())
                    {
                        if (child.ReferenceGeometry != null)
                        {
                            var childRefMesh = child.ReferenceGeometry as VPGAMeshObject;
                            if (childRefMesh.Equals(meshObject))
                            {
                                keepReference = false;
                                break;
                            }
                        }
                    }

                    // meshObject cannot be null here, given the enclosing test; assigning null
                    // only affects this local variable.
                    if (keepReference == true && meshObject != null)
                    {
                        meshObject.Dispose();
                        meshObject = null;
                    }

                    //update sliders
                    subDObject.Invalidate(ValidationTypes.Selection);
                    // The retopology panel is hidden, and the boundary group, when one exists, is
                    // asked to refresh its boundaries.
                    SubDEditor.SetRetopoPanelVisibility(false);

                    if (SubDEditor.BoundaryUIGroup != null)
                    {
                        SubDEditor.BoundaryUIGroup.AddBoundaryUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Builds reference geometry from the selected body's tessellation through the progress
        /// dialog, using an empty file name. Afterwards it enables editing on whichever subdivision
        /// object is then the edit object.
        /// </summary>
        public void ExtractReferenceMeshFromBody()
        {
            bool result = CheckPSScanLicense(true);
            if (result == false)
            {
                return;
            }
            try
            {
                VPGASubDObject subDObject = Global.GetEditObject() as VPGASubDObject;
                LoadFileProgress fileLoader = new LoadFileProgress(this, "");
                fileLoader.LoadCallback = SubDObjectToSW.LoadSelectedBodyTessellationIntoSW;
                fileLoader.ShowDialogAsSWChild();

                // The edit object is fetched again after the dialog, and only this second value
                // decides whether editing is enabled.
                subDObject = Global.GetEditObject() as VPGASubDObject;
                if (subDObject != null)
                {
                    SubDEditor.EnableEditing(true, subDObject);
                }
            }
            catch (Exception e)
            {
                // Any exception from loading or enabling editing is reported as a failed
                // extraction.
                SubdivisionEditor.Addin.iSwApp.SendMsgToUser2("quadaTro: Failed to extract from selected Body.  Please contact support.\n", (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
            }
            finally
            {
                this.ImportingFromFile = false;
            }
        }

        /// <summary>
        /// Tessellates each selected face, merges the per-face poly breps into one, converts the
        /// result to a mesh and adds it to the open context as reference geometry. If no
        /// subdivision object is being edited, an empty one is created to hold the reference.
        /// </summary>
        public void ExtractReferenceMeshFromSurface()
        {
            IwTArray<IwPolyBrep> polyBreps = new IwTArray<IwPolyBrep>();

            IwTArray<Face2> selectedFaces = SwUtilities.GetSelectedSurfaces();

            for (int i = 0; i < selectedFaces.GetSize(); i++)
            {
                Body2 body = null;
                // The tessellation comes from the face's whole body and is then passed, together
                // with the face, to GetTessellationMeshFromFace to get that face's poly brep.
                body = (Body2)selectedFaces[i].GetBody();
                Tessellation tessellation = (Tessellation)body.GetTessellation(null);

                IwPolyBrep poly = SwUtilities.GetTessellationMeshFromFace(tessellation, selectedFaces[i]);

                polyBreps.Add(poly);
            }


            // Every face brep is copied into one merged brep in selection order. With no faces
            // selected the merged brep stays empty, and an empty mesh is still added.
            IwPolyBrep result = new IwPolyBrep(IwMath.EffectiveZero);

            foreach (IwPolyBrep thing in polyBreps)
            {
                result.CopyFacesFrom(thing, null);
            }

            IwMesh refMesh = result.CreateMeshStructureFromPolyBrep();
            SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.BindContextToModelDoc();//hack for view not redrawing after import
            VPGAMeshObject refGeom = Global.OpenContext.AddMeshObject(refMesh);

            VPGASubDObject editSubD = Global.GetEditObject() as VPGASubDObject;

            // An existing edited subdivision object simply takes the new mesh as its reference and
            // switches to Coarse display.
            if (editSubD != null)
            {
                editSubD.ReferenceGeometry = refGeom;
                editSubD.DisplayMode = DisplayMode.Coarse;
            }

            var editing_graphicobj = editSubD;
            // With no edited object, one empty poly brep paired with a single true flag is loaded
            // in meters to create a new subdivision object. It is put in reference-mesh mode with
            // wireframe display and intersection snapping, and then editing is enabled on it.
            if (editing_graphicobj == null)
            {
                var p = new IwPolyBrep(IwMath.EffectiveZeroSquareRoot);
                var ps = new IwTArray<IwPolyBrep>();
                ps.Add(p);

                var ps2 = new IwTArray<bool>();
                ps2.Add(true);

                VPGASubDObject subd = SubDObjectToSW.LoadPolyBrepsIntoSW(ps, ps2, null, DisplayMode.Coarse, swLengthUnit_e.swMETER, false);
                subd.ReferenceGeometry = refGeom;
                subd.ZBufferEnabled = false;
                subd.DisplayMode = DisplayMode.Coarse;
                subd.HighlightSubDMesh = false;
                subd.HideEdges = false;
                subd.HideVertices = false;
                subd.SnappingParameters = new IwSnappingParameters(IwSnappingConstraintType.Intersection);
                subd.inRefMeshMode = true;
                Global.ActiveViewport.DisplayWireframe = true;
                SubDEditor.EnableEditing(true, subd);
            }
        }
        #endregion

        #region Commands and Tools

        #region Commands

        /// <summary>
        /// Opens the help PDF in the application folder through Process.Start. If the folder lookup
        /// returns an empty string, nothing is launched and no message is shown.
        /// </summary>
        public void LaunchHelp()
        {
            string folder = "";
            try
            {
                folder = SwUtilities.GetSWAppFolder();
                if (folder != "")
                {
                    // Plain concatenation, so the folder string must already end with a path
                    // separator for this to form a valid path to the file.
                    folder = folder + "PowerSurfacingHelp.pdf";
                    System.Diagnostics.Process.Start(folder);
                }
            }
            catch (Exception e)
            {
                // The message shows whatever folder held when the failure happened: the full PDF
                // path if the launch threw, or an empty string if the folder lookup threw.
                SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(
                    "Failed to open pdf. The help document can be found at " + folder + ".",
                    (int)swMessageBoxIcon_e.swMbWarning,
                    (int)swMessageBoxBtn_e.swMbOk);
            }
        }

        /// <summary>
        /// Same flow as LaunchHelp, with a different PDF file name.
        /// </summary>
        public void LaunchREHelp()
        {
            string folder = "";
            try
            {
                folder = SwUtilities.GetSWAppFolder();
                if (folder != "")
                {
                    folder = folder + "PowerSurfacingREHelp.pdf";
                    System.Diagnostics.Process.Start(folder);
                }
            }
            catch (Exception e)
            {
                SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(
                    "Failed to open pdf. The help document can be found at " + folder + ".",
                    (int)swMessageBoxIcon_e.swMbWarning,
                    (int)swMessageBoxBtn_e.swMbOk);
            }
        }

        /// <summary>
        /// Queries the license status and opens the licensing window for any non-negative status; a
        /// negative status shows nothing.
        /// </summary>
        public void License()
        {
            int status = 0;
            //0 if forced to open window
            LicenseInterface.CheckProduct(0, ref status);
            if (status >= 0)
            {
                // The status from CheckProduct is passed on so the window can reflect it.
                UILicensing window = new UILicensing(status);
                window.Show();
            }
        }

        /// <summary>
        /// Pushes a picking mode bound to the current edit graphic object onto the global
        /// command-mode stack.
        /// </summary>
        public void ObjectLevelPick()
        {
            Global.CommandModeController.PushCommandMode(new PickingCommandMode(true, SubDEditor.EditGraphicObject));
        }

        /// <summary>
        /// There are multiple conditions to enable FEA pick / FEA menu.
        /// </summary>
        /// <returns>1 to enable FEA pick/menu, 0 to disable</returns>
        public int EnableObjectLevelPick()
        {
            //Global.OpenContext is VPGAOpenContext
            //IsEditingMode is false if we're not actively editing subd, implying geometry that is an edit object
            if (SubDEditor == null || Global.OpenContext == null || Global.OpenContext.GraphicObjContainer.Children.Count < 2)
            {
                // Returns 0 when there is no editor, no open context, or fewer than two children
                // in the container. For example, a single subdivision object gives a count of 1,
                // so the command is disabled.
                return 0;//1 is enable/visible
            }

            //Checkbox condition means that one cannot pre-enable a FEA constraint
            if (SubDEditor.DrawEverySubD == false)
                return 0;

            // Reached only with at least two children and DrawEverySubD set.
            return 1;
        }

        public void About()
        {
            AboutWindow win = new AboutWindow();
            win.Show();//For some reason SnapSurface fails when starting model validation: AddinCallback Tools/Ends events don't fire
        }

        public void CommandStackPlayer()
        {
            // The form is reset before each show, so it never opens with state left from a
            // previous use.
            SubDEditor.CommandStackPlayer.ResetForm();
            SubDEditor.CommandStackPlayer.ShowForm();
        }

        public void GlobalOptions()
        {
            // Shows the shared options window only when it is not already shown, so repeated
            // clicks leave an open window alone.
            GlobalOptionsWindow options = OptionsWindow;
            if (options.IsShown() == false)
            {
                options.Show();
            }
        }

        /// <summary>
        /// The creation commands in this file share one pattern. Save SwBodyVisibleByDefault and
        /// force it true, let InitializePrimitive load a blank object, configure a new creation
        /// page, then restore the saved value. When InitializePrimitive yields null, the method
        /// returns false and the option stays true.
        /// </summary>
        public bool CreateFromSketch()
        {
            //Closure of initial import sets this to false
            bool bodyVisibleByDefault = GlobalOptionsWindow.SwBodyVisibleByDefault;
            GlobalOptionsWindow.SwBodyVisibleByDefault = true;
            VPGASubDObject subd = null;
            // subd comes back null when the license check inside InitializePrimitive fails.
            InitializePrimitive(out subd, DisplayMode.FineMedium);
            if (subd != null)
            {
                Global.ActiveViewport.DisplayZebra = false;
                // A new page replaces sketchPage on every call.
                sketchPage = new SubdCreationPMPage();
                sketchPage.UpdateUI(true, false, false);
                sketchPage.SetSketch(subd);
                GlobalOptionsWindow.SwBodyVisibleByDefault = bodyVisibleByDefault;
                SubDEditor.Redraw();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same sequence as CreateFromSketch, but the page is set up through SetConstrainedSketch.
        /// </summary>
        public bool CreateConstrainedFromSketch()
        {
            //Closure of initial import sets this to false
            bool bodyVisibleByDefault = GlobalOptionsWindow.SwBodyVisibleByDefault;
            GlobalOptionsWindow.SwBodyVisibleByDefault = true;
            VPGASubDObject subd = null;
            InitializePrimitive(out subd, DisplayMode.FineMedium);
            if (subd != null)
            {
                Global.ActiveViewport.DisplayZebra = false;
                sketchPage = new SubdCreationPMPage();
                sketchPage.UpdateUI(true, false, false);
                sketchPage.SetConstrainedSketch(subd);
                GlobalOptionsWindow.SwBodyVisibleByDefault = bodyVisibleByDefault;
                SubDEditor.Redraw();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses Coarse display and the third UpdateUI flag, and prepares the page for surface
        /// conversion. Unlike the sketch commands, it does not switch zebra display off again after
        /// initialization.
        /// </summary>
        public bool CreateFromSurface()
        {
            //Closure of initial import sets this to false
            bool bodyVisibleByDefault = GlobalOptionsWindow.SwBodyVisibleByDefault;
            GlobalOptionsWindow.SwBodyVisibleByDefault = true;
            VPGASubDObject subd = null;
            InitializePrimitive(out subd, DisplayMode.Coarse);
            if (subd != null)
            {
                sketchPage = new SubdCreationPMPage();
                sketchPage.UpdateUI(false, false, true);
                sketchPage.SetSurfaceConversion(subd);
                GlobalOptionsWindow.SwBodyVisibleByDefault = bodyVisibleByDefault;
                SubDEditor.Redraw();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same sequence with FineMedium display, the second UpdateUI flag and the radial-symmetry
        /// setup.
        /// </summary>
        public bool CreateFromRadialSymmetry()
        {
            //Closure of initial import sets this to false
            bool bodyVisibleByDefault = GlobalOptionsWindow.SwBodyVisibleByDefault;
            GlobalOptionsWindow.SwBodyVisibleByDefault = true;
            VPGASubDObject subd = null;
            InitializePrimitive(out subd, DisplayMode.FineMedium);
            if (subd != null)
            {
                sketchPage = new SubdCreationPMPage();
                sketchPage.UpdateUI(false, true, false);
                sketchPage.SetRadialSymmetry(subd);
                GlobalOptionsWindow.SwBodyVisibleByDefault = bodyVisibleByDefault;
                SubDEditor.Redraw();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each toggle handler below reads its window's IsShown and passes the inverse to
        /// ChangeFormVisibility, so a click hides a shown window and shows a hidden one. Every one
        /// of them returns true.
        /// </summary>
        public bool SelectionSetManagerClicked()
        {
            bool status = SubdivisionEditor.Addin.SubDEditor.SelectionSetManager.IsShown;
            SubdivisionEditor.Addin.SubDEditor.SelectionSetManager.ChangeFormVisibility(!status);
            return true;
        }

        public bool BoundarySelectionClicked()
        {
            bool status = SubdivisionEditor.Addin.SubDEditor.BoundaryUIGroup.IsShown;
            SubdivisionEditor.Addin.SubDEditor.BoundaryUIGroup.ChangeFormVisibility(!status);
            return true;
        }

        public bool SoftSelBoxClicked()
        {
            bool status = SubdivisionEditor.Addin.SubDEditor.AdvancedSelectionWindow.IsShown;
            SubdivisionEditor.Addin.SubDEditor.AdvancedSelectionWindow.ChangeFormVisibility(!status);
            return true;
        }

        public bool SectionClicked()
        {
            bool status = SubdivisionEditor.Addin.SubDEditor.SectionWindow.IsShown;
            SubdivisionEditor.Addin.SubDEditor.SectionWindow.ChangeFormVisibility(!status);
            return true;
        }

        public bool AlignmentClicked()
        {
            bool status = SubdivisionEditor.Addin.SubDEditor.AlignmentWindow.IsShown;
            SubdivisionEditor.Addin.SubDEditor.AlignmentWindow.ChangeFormVisibility(!status);
            return true;
        }

        public bool VertEditorClicked()
        {
            bool status = SubdivisionEditor.Addin.SubDEditor.VertexEditorWindow.IsShown;
            SubdivisionEditor.Addin.SubDEditor.VertexEditorWindow.ChangeFormVisibility(!status);
            return true;
        }

        public bool TriadClicked()
        {
            bool status = SubdivisionEditor.Addin.SubDEditor.AdvancedTriadWindow.IsShown;
            SubdivisionEditor.Addin.SubDEditor.AdvancedTriadWindow.ChangeFormVisibility(!status);
            return true;
        }

        #endregion

        #region Primitives

        /// <summary>
        /// The box, torus, cylinder, plane and cone creators all call UpdateUI(false, true, false)
        /// and differ only in the page setter. The plane alone uses Coarse display; the rest use
        /// FineMedium.
        /// </summary>
        public bool CreateBoxPrimitive()
        {
            //Closure of initial import sets this to false
            bool bodyVisibleByDefault = GlobalOptionsWindow.SwBodyVisibleByDefault;
            GlobalOptionsWindow.SwBodyVisibleByDefault = true;
            VPGASubDObject subd = null;
            InitializePrimitive(out subd, DisplayMode.FineMedium);
            if (subd != null)
            {
                sketchPage = new SubdCreationPMPage();
                sketchPage.UpdateUI(false, true, false);
                sketchPage.SetCube(subd);
                GlobalOptionsWindow.SwBodyVisibleByDefault = bodyVisibleByDefault;
                SubDEditor.Redraw();
                return true;
            }
            return false;
        }

        public bool CreateTorusPrimitive()
        {
            //Closure of initial import sets this to false
            bool bodyVisibleByDefault = GlobalOptionsWindow.SwBodyVisibleByDefault;
            GlobalOptionsWindow.SwBodyVisibleByDefault = true;
            VPGASubDObject subd = null;
            InitializePrimitive(out subd, DisplayMode.FineMedium);
            if (subd != null)
            {
                sketchPage = new SubdCreationPMPage();
                sketchPage.UpdateUI(false, true, false);
                sketchPage.SetTorus(subd);
                GlobalOptionsWindow.SwBodyVisibleByDefault = bodyVisibleByDefault;
                SubDEditor.Redraw();
                return true;
            }
            return false;
        }

        public bool CreateCylinderPrimitive()
        {
            //Closure of initial import sets this to false
            bool bodyVisibleByDefault = GlobalOptionsWindow.SwBodyVisibleByDefault;
            GlobalOptionsWindow.SwBodyVisibleByDefault = true;
            VPGASubDObject subd = null;
            InitializePrimitive(out subd, DisplayMode.FineMedium);
            if (subd != null)
            {
                sketchPage = new SubdCreationPMPage();
                sketchPage.UpdateUI(false, true, false);
                sketchPage.SetCylinder(subd);
                GlobalOptionsWindow.SwBodyVisibleByDefault = bodyVisibleByDefault;
                SubDEditor.Redraw();
                return true;
            }
            return false;
        }

        public bool CreatePlanePrimitive()
        {
            //Closure of initial import sets this to false
            bool bodyVisibleByDefault = GlobalOptionsWindow.SwBodyVisibleByDefault;
            GlobalOptionsWindow.SwBodyVisibleByDefault = true;
            VPGASubDObject subd = null;
            InitializePrimitive(out subd, DisplayMode.Coarse);
            if (subd != null)
            {
                sketchPage = new SubdCreationPMPage();
                sketchPage.UpdateUI(false, true, false);
                sketchPage.SetPlane(subd);
                GlobalOptionsWindow.SwBodyVisibleByDefault = bodyVisibleByDefault;
                SubDEditor.Redraw();
                return true;
            }
            return false;
        }

        public bool CreateConePrimitive()
        {
            //Closure of initial import sets this to false
            bool bodyVisibleByDefault = GlobalOptionsWindow.SwBodyVisibleByDefault;
            GlobalOptionsWindow.SwBodyVisibleByDefault = true;
            VPGASubDObject subd = null;
            InitializePrimitive(out subd, DisplayMode.FineMedium);
            if (subd != null)
            {
                sketchPage = new SubdCreationPMPage();
                sketchPage.UpdateUI(false, true, false);
                sketchPage.SetCone(subd);
                GlobalOptionsWindow.SwBodyVisibleByDefault = bodyVisibleByDefault;
                SubDEditor.Redraw();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared setup for sketch and primitive creation. It leaves subd null when CheckLicense
        /// fails. Otherwise it attaches document events, loads a blank subdivision object in the
        /// requested display mode, enables editing on it, and turns on the origin display.
        /// </summary>
        private void InitializePrimitive(out VPGASubDObject subd, DisplayMode displayMode = DisplayMode.FineMedium)
        {
            bool result = CheckLicense();
            if (result == false)
            {
                subd = null;
                return;
            }

            IModelDoc2 modDoc = ActiveModDoc;
            if (modDoc == null)
            {
                modDoc = SwUtilities.GetModDoc();
            }

            // Events are attached before the blank object is loaded into the document.
            SubdivisionEditor.Addin.AttachEventsToCurrentDocument(true, false, true);

            SubDObjectToSW.LoadBlankSubDIntoSW(out subd, displayMode);
            Global.ActiveViewport.DisplayZebra = false;//too many calls for update.
            (Global.OpenContext.UserPage as EditSubdPMPage).SuppressShow = true;
            // SuppressShow is set true on the edit page only for the duration of this
            // EnableEditing call and cleared again right after it.
            SubdivisionEditor.Addin.SubDEditor.EnableEditing(true, subd, false, true, null, false);//will set back to true in the page when finished.
            (Global.OpenContext.UserPage as EditSubdPMPage).SuppressShow = false;

            SwUtilities.SetSWOriginDisplay(true);
        }

        #endregion

        #region Functional tools

        /// <summary>
        /// Runs a named UI command only when the callback reports it can execute, then connects its
        /// duplicate UI. The icon-update flag and the redraw happen even when the command was not
        /// run.
        /// </summary>
        public void ExecuteCommand(string cmd)
        {
            if (GlobalFramework.UICallback.CanExecuteUICommand(cmd))
            {
                GlobalFramework.UICallback.ExecuteUICommand(cmd);
                GlobalFramework.UICallback.ConnectDuplicateUI(cmd);
            }
            AbstractExecutive.IconsNeedUpdate = true;
            SubDEditor.Redraw();
        }
        #endregion
        #endregion
    }
}
