/*
 * Builds the add-in's flyout menus, stores the open modeling context inside the active SolidWorks
 * document, and runs mesh import and export. Each flyout callback rebuilds its group from scratch,
 * and its matching enable method combines the per-command EnableFunction results. Saving
 * serializes the global open context into a named third-party storage stream of the active model
 * document. Loading reads that same stream back, binds it and restarts editing on the saved edit
 * object. Import entry points check a license and route through ImportObjInternal. Exports leave
 * editing mode, ask for a path and hand the work to progress dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel;
using System.IO;

using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;
using SolidWorksTools;

namespace SolidWorksImporter
{
    public partial class SwAddin : ISwAddin
    {
        /// <summary>
        /// Preference toggle ids passed to the SolidWorks Get/SetUserPreferenceToggle calls.
        /// ImportStl reads both, and DisableSWImportDiagnostics sets them before an STL import.
        /// </summary>
        private const int DiagnosticLoggingAllToggle = 291;
        private const int DiagnosticLoggingErrorsToggle = 290;

        #region FlyoutGroup

        /// <summary>
        /// RemoveAllCommandItems runs first so repeated callbacks don't stack duplicate entries;
        /// five mirror commands are then added. Each item's callback and update strings name a
        /// method with the command label as its argument, so ExecuteCommand and EnableFunction
        /// receive the same label. The integer argument is the item's image-list index.
        /// </summary>
        public void SymmetryFlyoutCallback()
        {
            FlyoutGroup symmetryFlyout = this.iCmdMgr.GetFlyoutGroup(symmetryFlyoutGroupID);

            symmetryFlyout.RemoveAllCommandItems();

            symmetryFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_Mirror,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_Mirror, 1,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.Mirror + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.Mirror + ")");

            symmetryFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_MirrorToggle,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_MirrorToggle, 2,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.ToggleMirror + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.ToggleMirror + ")");

            symmetryFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_MirrorUnify,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_MirrorUnify, 3,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.UnifyMirror + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.UnifyMirror + ")");

            // AddToMirror takes image index 0 although it is added fourth, so icon order doesn't
            // follow insertion order.
            symmetryFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_MirrorAddTo,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_MirrorAddTo, 0,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.AddToMirror + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.AddToMirror + ")");

            symmetryFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_MirrorRemove,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_MirrorRemove, 4,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.RemoveMirror + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.RemoveMirror + ")");

            symmetryFlyout.FlyoutType = ((int)(swCommandFlyoutStyle_e.swCommandFlyoutStyle_Simple));

        }

        /// <summary>
        /// Returns 1 if any one of the five mirror commands is enabled, otherwise 0. The || chain
        /// short-circuits, so if Mirror returns 1, the other four EnableFunction calls are skipped.
        /// </summary>
        public int SymmetryFlyoutEnable()
        {
            if (EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.Mirror) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.ToggleMirror) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.UnifyMirror) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.AddToMirror) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.RemoveMirror) == 1)
                return 1;

            return 0;
        }

        /// <summary>
        /// Same rebuild pattern for the level-of-detail group, with eight items. The image indices
        /// run from 152 to 163 but not in insertion order; for example, Off uses 152 and is added
        /// last.
        /// </summary>
        public void CreateLevelOfDetailFlyoutCallback()
        {
            FlyoutGroup levelOfDetailFlyout = this.iCmdMgr.GetFlyoutGroup(levelOfDetailFlyoutGroupID);

            levelOfDetailFlyout.RemoveAllCommandItems();
            levelOfDetailFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailOne,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailOne, 153,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailOne + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailOne + ")");
            levelOfDetailFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailTwo,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailTwo, 154,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailTwo + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailTwo + ")");
            levelOfDetailFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailThree,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailThree, 155,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailThree + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailThree + ")");
            levelOfDetailFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailFour,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailFour, 156,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailFour + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailFour + ")");
            levelOfDetailFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailClearCurrentLevel,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailClearCurrentLevel, 162,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailClearCurrentLevel + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailClearCurrentLevel + ")");
            levelOfDetailFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailRemoveAll,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailRemoveAll, 161,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailRemoveAll + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailRemoveAll + ")");
            levelOfDetailFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailRemoveSelected,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailRemoveSelected, 163,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailRemoveFromSelected + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailRemoveFromSelected + ")");
            levelOfDetailFlyout.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailOff,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailOff, 152,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailOff + ")",
                "EnableFunction(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailOff + ")");
            levelOfDetailFlyout.FlyoutType = ((int)(swCommandFlyoutStyle_e.swCommandFlyoutStyle_Simple));
        }

        /// <summary>
        /// Enabled as soon as any of the eight level-of-detail labels reports 1 from
        /// EnableFunction; returns 0 only when every one of them reports something else.
        /// </summary>
        public int LevelOfDetailFlyoutEnable()
        {
            if (EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailOne) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailTwo) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailThree) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailFour) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailClearCurrentLevel) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailRemoveAll) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailRemoveFromSelected) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.LevelOfDetailOff) == 1) return 1;
            return 0;
        }
        /// <summary>
        /// Unlike the other groups, these items use literal labels and tooltips instead of resource
        /// strings. The labels inside the callback strings ("Bend", "Twist", "Taper") must match
        /// the ones BendTwistFlyoutEnable checks.
        /// </summary>
        public void BendTwistFOCallback()
        {
            FlyoutGroup BendTwistFlyoutGroup = this.iCmdMgr.GetFlyoutGroup(bendTwistFOGroupID);
            BendTwistFlyoutGroup.RemoveAllCommandItems();
            BendTwistFlyoutGroup.AddCommandItem("Bend", "Apply the Bend Tool to the Current Selection", 22,
                "ExecuteCommand(Bend)", "EnableFunction(Bend)");
            BendTwistFlyoutGroup.AddCommandItem("Twist", "Apply the Twist Tool to the Current Selection", 23,
                "ExecuteCommand(Twist)", "EnableFunction(Twist)");
            BendTwistFlyoutGroup.AddCommandItem("Taper", "Apply the Taper Tool to the Current Selection", 24,
                "ExecuteCommand(Taper)", "EnableFunction(Taper)");

        }
        public int BendTwistFlyoutEnable()
        {
            // Any one of the three tools being enabled enables the whole group.
            if (EnableFunction("Bend") == 1 || EnableFunction("Twist") == 1 || EnableFunction("Taper") == 1)
                return 1;
            return 0;
        }

        /// <summary>
        /// Three items run labeled commands through ExecuteCommand, and the fourth calls
        /// BoundarySelectionClicked directly. All four use IsEditingModeAndNotCreating as their
        /// update callback instead of EnableFunction.
        /// </summary>
        public void BoundaryFlyoutCallback()
        {
            FlyoutGroup boundaryFlyoutGroup = this.iCmdMgr.GetFlyoutGroup(boundaryFlyoutGroupID);

            boundaryFlyoutGroup.RemoveAllCommandItems();

            boundaryFlyoutGroup.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_Boundary,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_Boundary, 0,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.SurfaceBoundary + ")",
                "IsEditingModeAndNotCreating");

            boundaryFlyoutGroup.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_BoundaryClear,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_BoundaryClear, 1,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.ClearSurfaceBoundary + ")",
                "IsEditingModeAndNotCreating");

            boundaryFlyoutGroup.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Lbl_ClearAllBoundary,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UISubDMod_Tip_CleraAllBoundary, 2,
                "ExecuteCommand(" + TeltaZo.Power.Platform.Resources.Strings.CommandLabels.ClearAllSurfaceBoundaries + ")",
                "IsEditingModeAndNotCreating");

            boundaryFlyoutGroup.AddCommandItem(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UI_BoundaryTools,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UI_BoundaryToolsTip, 3,
                "BoundarySelectionClicked",
                "IsEditingModeAndNotCreating");

            boundaryFlyoutGroup.FlyoutType = ((int)(swCommandFlyoutStyle_e.swCommandFlyoutStyle_Simple));
        }
        /// <summary>
        /// The group's enable state comes from EnableFunction on the three boundary command labels,
        /// while each item's own state comes from IsEditingModeAndNotCreating.
        /// </summary>
        public int BoundaryFlyoutEnable()
        {
            if (EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.SurfaceBoundary) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.ClearSurfaceBoundary) == 1 ||
                EnableFunction(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.ClearAllSurfaceBoundaries) == 1)
                return 1;
            return 0;
        }

        #endregion

        public void RemoveCommandMgr()
        {
            CmdGrpMgr.Dispose();
        }

        /// <summary>
        /// Stored on SubdivisionEditor.Addin rather than on this instance, so reads and writes here
        /// affect the same editor that SubdivisionEditor.Addin.SubDEditor returns elsewhere in this
        /// file.
        /// </summary>
        public SubdivisionEditor SubDEditor
        {
            get { return SubdivisionEditor.Addin.m_subDEditor; }
            set { SubdivisionEditor.Addin.m_subDEditor = value; }
        }

        /// <summary>
        /// Reports whether the document already holds a non-empty context stream.
        /// SaveContextToSWDocument uses this to decide whether an empty context must overwrite an
        /// earlier save. Any exception is swallowed and yields false.
        /// </summary>
        private bool Has3rdPartyDataStorage()
        {
            IModelDoc2 ModelDoc = ActiveModDoc;

            bool fileLoadSuccess = false;
            try
            {
                String streamName = GetStreamName();
                // Passing false opens the stream without creating it, so a document that never
                // stored a context returns null here.
                object varStmObject = ModelDoc.IGet3rdPartyStorage(streamName, false);

                if (varStmObject != null)
                {
                    System.Runtime.InteropServices.ComTypes.IStream varStm = varStmObject as System.Runtime.InteropServices.ComTypes.IStream;

                    System.IO.MemoryStream memStm = new System.IO.MemoryStream();
                    ComStream swStream = new ComStream(ref varStm);
                    swStream.CopyTo(memStm);

                    memStm.Position = 0;

                    // A stream that exists but has zero bytes counts as no stored data.
                    if (memStm.Length > 0)
                    {
                        fileLoadSuccess = true;
                    }

                    memStm.Close();
                    swStream.Close();
                }
                // Pairs with IGet3rdPartyStorage and runs even when the returned stream object was
                // null.
                ModelDoc.IRelease3rdPartyStorage(streamName);
            }
            catch
            {
            }

            return fileLoadSuccess;
        }

        /// <summary>
        /// Writes only when there is an open context and either it has at least one graphic object
        /// or writeWithoutSubds forces an empty write. Errors while opening the stream and errors
        /// while serializing are reported in separate message boxes.
        /// </summary>
        private void WriteContextToStorage(bool writeWithoutSubds = false)
        {
            IModelDoc2 ModelDoc = ActiveModDoc;

            if (ModelDoc != null)
            {
                TeltaZo.Platform.PlatformContext streamContext = TeltaZo.Platform.Global.OpenContext;
                if (streamContext != null && (streamContext.GraphicObjContainer.Children.Count > 0 || writeWithoutSubds))
                {
                    try
                    {
                        String streamName = GetStreamName();
                        // Passing true creates the stream if the document has none yet.
                        Object varStmObject = ModelDoc.IGet3rdPartyStorage(streamName, true);
                        if (varStmObject != null)
                        {
                            System.Runtime.InteropServices.ComTypes.IStream varStm = varStmObject as System.Runtime.InteropServices.ComTypes.IStream;
                            ComStream swStream = new ComStream(ref varStm);
                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                            System.IO.MemoryStream memStm = new System.IO.MemoryStream();

                            // Parent and Container are detached before serializing, because
                            // serialization follows object references and would otherwise pull the
                            // parent container into the stream. If Parent isn't a
                            // PlatformContextContainer, parent is null and both links stay null
                            // after the restore.
                            TeltaZo.Platform.PlatformContextContainer parent = streamContext.Parent as TeltaZo.Platform.PlatformContextContainer;
                            streamContext.Parent = null;
                            streamContext.Container = null;
                            try
                            {
                                // Global.OpenContext is the same object as streamContext read
                                // above, so the detached links apply to what is serialized.
                                bf.Serialize(memStm, TeltaZo.Platform.Global.OpenContext);
                                // The whole serialized buffer is written to the document stream in
                                // one call after serialization completes.
                                memStm.WriteTo(swStream);
                            }
                            catch
                            {
                                System.Windows.Forms.MessageBox.Show("Error Saving Power Surface content.", "nPower");
                            }
                            finally
                            {
                                // The finally block releases the stream and reattaches the context
                                // even when serialization throws. Container is reset to the
                                // captured parent, not to its own earlier value.
                                memStm.Close();
                                swStream.Close();

                                ModelDoc.IRelease3rdPartyStorage(streamName);
                                streamContext.Parent = parent;
                                streamContext.Container = parent;
                            }
                        }
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("Error Saving nPower third party content.", "nPower");
                    }
                }
            }
        }

        /// <summary>
        /// Handles three cases. If the context has objects, it is written. If the context is empty
        /// but the document still holds stored data, an empty context is written so the stale
        /// objects aren't reloaded. If both are empty, nothing is touched. Always returns 0.
        /// </summary>
        public int SaveContextToSWDocument()
        {
            IModelDoc2 ModelDoc = ActiveModDoc;

            if (ModelDoc != null)
            {
                TeltaZo.Platform.PlatformContext streamContext = TeltaZo.Platform.Global.OpenContext;
                if (streamContext != null)
                {
                    if (streamContext.GraphicObjContainer.Children.Count > 0)
                    {
                        WriteContextToStorage();
                    }
                    else
                    {
                        bool foundStorage = Has3rdPartyDataStorage();
                        if (foundStorage)
                        {
                            //Write out an empty file now so that open PowerSurface contexts don't get loaded.
                            WriteContextToStorage(true);
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Copies the stored stream into memory, loads a new context from it and binds it to the
        /// active part. If that context was saved in editing mode, editing is restarted on its
        /// saved edit object through the editor. Any failure shows a message box; the method
        /// returns 0 in every case.
        /// </summary>
        public int LoadContextFromSWDocument()
        {
            try
            {
                IModelDoc2 ModelDoc = ActiveModDoc;
                if (ModelDoc != null)
                {
                    String streamName = GetStreamName();
                    // false means no stream is created when the document never saved a context; a
                    // null result then skips loading.
                    Object varStmObject = ModelDoc.IGet3rdPartyStorage(streamName, false);

                    try
                    {
                        if (varStmObject != null)
                        {
                            System.Runtime.InteropServices.ComTypes.IStream varStm = varStmObject as System.Runtime.InteropServices.ComTypes.IStream;
                            System.IO.MemoryStream memStm = new System.IO.MemoryStream();
                            ComStream swStream = new ComStream(ref varStm);
                            swStream.CopyTo(memStm);

                            // CopyTo leaves the position at the end, so the buffer must be rewound
                            // before the loader reads it.
                            memStm.Position = 0;
                            ContextDocMgr.ActivePartContext.LoadNewContextFromExternalStream(memStm);

                            memStm.Close();
                            swStream.Close();

                            ContextDocMgr.ActivePartContext.BindContextToModelDoc();

                            if (TeltaZo.Platform.Global.OpenContext.IsEditingMode == true)
                            {
                                // The flag is cleared before EnableEditing so the editor turns
                                // editing on from a non-editing state. An id of 0 or less means
                                // there is no edit object to restore.
                                TeltaZo.Platform.Global.OpenContext.IsEditingMode = false;
                                TeltaZo.Platform.VPGASubDObject editObject = null;
                                if (TeltaZo.Platform.Global.OpenContext.CurrentEditObjectID > 0)
                                {
                                    editObject = TeltaZo.Platform.Global.OpenContext.GraphicObjContainer.GetNodeFromId(TeltaZo.Platform.Global.OpenContext.CurrentEditObjectID) as TeltaZo.Platform.VPGASubDObject;
                                    if (editObject != null)
                                    {
                                        SubDEditor.EnableEditing(true, editObject, true, true, null, true, false);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {

                        // The stream is released even if loading throws; the exception then
                        // reaches the outer catch and its message box.
                        ModelDoc.IRelease3rdPartyStorage(streamName);
                    }
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Error Loading nPower third party content.", "nPower");
            }

            return 0;
        }

        /// <summary>
        /// Save, load and Has3rdPartyDataStorage all take the stream name from here, so they
        /// address the same stream. Changing the value would leave data in previously saved
        /// documents unreachable.
        /// </summary>
        private String GetStreamName()
        {
            return "streamPassword1234IW67892";
        }

        /// <summary>
        /// Ignores calls that arrive within 200 ms of the options window last closing. For example,
        /// a call 150 ms after the close does nothing, and one 250 ms after it opens the dialog.
        /// </summary>
        public void ImportOBJOptions()
        {
            if (DateTime.Now - OptionsLastClosedTime > TimeSpan.FromMilliseconds(200))
                this.ObjImportOptions.ShowDialog();
        }

        /// <summary>
        /// After the scan license check passes, walks the top-level features. For each base body,
        /// reference surface, or feature whose name contains PowerBody, it enters editing on that
        /// feature. It then runs the constraint update and converts back, or, if the command can't
        /// run, leaves editing and rolls the edit object back.
        /// </summary>
        public void UpdateConstraints()
        {
            bool runUpdate = CheckPSScanLicense(true);

            if (!runUpdate) return;

            IModelDoc2 ModelDoc = ActiveModDoc;
            FeatureManager fm = ModelDoc.FeatureManager;

            // true limits both the count and the array to top-level features.
            int featureNum = fm.GetFeatureCount(true);

            object[] vFeatArray = fm.GetFeatures(true);

            for (int i = 0; i < featureNum; i++)
            {
                Feature feat = vFeatArray[i] as Feature;
                if (feat == null) continue;
                string FeatName = feat.GetTypeName2();
                string FeatNameSecondary = feat.Name;

                // The first two checks match the feature's type name, and the third matches its
                // user-visible name.
                if (FeatName == "BaseBody" || FeatName == "RefSurface" || FeatNameSecondary.Contains("PowerBody"))
                {

                    // Locking the shared editor object serializes this sequence with other code
                    // that locks the same editor.
                    lock (SubDEditor)
                    {
                        SubDEditor.EnableEditing(false, null, true, true, feat, true, true);

                        if (TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.CanExecuteUICommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.UpdateSurfaceConstraint) == true)
                        {
                            SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.UpdateSurfaceConstraint);
                            SubdivisionEditor.Addin.SubDEditor.ConvertCommand(null);
                        }
                        else
                        {
                            // The cancel warning is turned off before DisableEditing, so leaving
                            // editing here raises no prompt.
                            PartEventHandler.ShowCancelWarningMessage = false;
                            SubdivisionEditor.Addin.SubDEditor.DisableEditing();
                            SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.RollbackEditObjectToPreviousState(true);
                        }
                    }
                }
            }
        }

        #region Import/Export

        /// <summary>
        /// Leaves editing mode so the exported mesh reflects current edits, asks for an .obj or
        /// .fbx path, sets export units from the document and runs the export in a progress dialog.
        /// The finally block always sets editing mode back to true, whatever it was on entry.
        /// Exceptions are swallowed.
        /// </summary>
        public void ExportMesh(bool saveAsControlMesh)
        {
            try
            {
                //Exit edit mode w/o cancel so that we export an updated mesh.
                TeltaZo.Platform.Global.OpenContext.IsEditingMode = false;

                System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
                System.Windows.Forms.DialogResult res = System.Windows.Forms.DialogResult.Cancel;

                saveFileDlg.Title = "Export Mesh";
                saveFileDlg.AddExtension = true;
                saveFileDlg.ValidateNames = true;
                saveFileDlg.OverwritePrompt = true;
                saveFileDlg.Filter = "Wavefront .Obj File |*.obj | Autodesk .Fbx File | *.fbx";

                // Any result other than OK, such as cancel, skips the export, and the finally
                // block still re-enters editing.
                res = saveFileDlg.ShowDialog();
                if (res == System.Windows.Forms.DialogResult.OK)
                {
                    // Use current model doc to grab current document units so we're taking them into account during export to mesh.
                    SetGlobalExportUnits();

                    ExportMeshProgress progressDlg;
                    // The chosen file name and the control-mesh choice are handed to the progress
                    // dialog, which performs the export.
                    progressDlg = new ExportMeshProgress(this, saveFileDlg.FileName, saveAsControlMesh);
                    progressDlg.ShowDialogAsSWChild();
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                //Reenter edit mode
                TeltaZo.Platform.Global.OpenContext.IsEditingMode = true;
            }
        }

        /// <summary>
        /// Follows the same pattern as ExportMesh but writes a .pmodel file through
        /// ExportPModelProgress and does not set export units. Editing mode is forced back to true
        /// in finally.
        /// </summary>
        public void ExportScene()
        {
            try
            {
                //Exit edit mode w/o cancel so that we export an updated mesh.
                TeltaZo.Platform.Global.OpenContext.IsEditingMode = false;

                System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog();
                System.Windows.Forms.DialogResult res = System.Windows.Forms.DialogResult.Cancel;

                saveFileDlg.Title = "Export Mesh";
                saveFileDlg.AddExtension = true;
                saveFileDlg.ValidateNames = true;
                saveFileDlg.OverwritePrompt = true;
                saveFileDlg.DefaultExt = "*.pmodel";
                saveFileDlg.Filter = "Power Model (*.pmodel) |*.pmodel";

                res = saveFileDlg.ShowDialog();
                if (res == System.Windows.Forms.DialogResult.OK)
                {
                    ExportPModelProgress progressDlg;
                    progressDlg = new ExportPModelProgress(this, saveFileDlg.FileName);
                    progressDlg.ShowDialogAsSWChild();
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                //Reenter edit mode
                TeltaZo.Platform.Global.OpenContext.IsEditingMode = true;
            }
        }

        /// <summary>
        /// Queries both diagnostic toggles, then overrides them through DisableSWImportDiagnostics
        /// before loading through the STL loader. Unlike ImportOBJ, no license check runs on this
        /// path.
        /// </summary>
        public void ImportStl(string fileName)
        {
            int optionValue = DiagnosticLoggingAllToggle;
            bool userPreferenceValue;

            userPreferenceValue = iSwApp.GetUserPreferenceToggle(optionValue);

            optionValue = DiagnosticLoggingErrorsToggle;
            userPreferenceValue = iSwApp.GetUserPreferenceToggle(optionValue);

            DisableSWImportDiagnostics();

            //Pass in false for attach to current subd so that it doesn't get put in the millstack geometry
            ImportObjInternal(fileName, SubDObjectToSW.LoadStlIntoSW);
        }

        /// <summary>
        /// Turns the all-messages toggle off and the errors toggle on. The new values stay in the
        /// application preferences after this method returns.
        /// </summary>
        private void DisableSWImportDiagnostics()
        {
            int optionValue = DiagnosticLoggingAllToggle;
            bool userPreferenceValue = false;

            iSwApp.SetUserPreferenceToggle(optionValue, userPreferenceValue);

            optionValue = DiagnosticLoggingErrorsToggle;
            userPreferenceValue = true;

            iSwApp.SetUserPreferenceToggle(optionValue, userPreferenceValue);
        }


        /// <summary>
        /// Copies the document's length unit into both the FBX and OBJ export settings. Falls back
        /// to SwUtilities.GetModDoc when there is no active document. Does nothing when there is no
        /// open context, no document or no unit array.
        /// </summary>
        private void SetGlobalExportUnits()
        {
            if (TeltaZo.Platform.Global.OpenContext != null)
            {
                IModelDoc2 currModelDoc = ActiveModDoc;

                if (currModelDoc == null)
                    currModelDoc = SwUtilities.GetModDoc();

                if (currModelDoc != null)
                {
                    short[] units = currModelDoc.GetUnits();
                    if (units != null)
                    {
                        // In the SolidWorks GetUnits array, index 0 holds the length unit.
                        swLengthUnit_e lengthUnit = (swLengthUnit_e)units[0];

                        GlobalOptionsWindow.FbxUnits = lengthUnit;
                        GlobalOptionsWindow.ObjUnits = lengthUnit;
                    }
                }
            }
        }

        /// <summary>
        /// After the scan license check, shows a single-file open dialog. Only a true result
        /// proceeds, because ShowDialog returns a nullable bool. The import route is chosen by a
        /// case-insensitive substring test, with .obj checked first. For example, "Part.OBJ" goes
        /// to ImportOBJAsReference, and a path with neither extension imports nothing. Both routes
        /// pass attach false and setEditObject true.
        /// </summary>
        public void ImportScannedMesh()
        {
            bool runImport = CheckPSScanLicense(true);

            if (!runImport) return;

            string filepath = "";
            bool? isDialogOpened = false;
            Microsoft.Win32.OpenFileDialog dlg = null;
            dlg = new Microsoft.Win32.OpenFileDialog();

            dlg.Multiselect = false;
            dlg.ReadOnlyChecked = false;
            dlg.DefaultExt = "*.obj";
            dlg.Filter = "Wavefront obj|*.obj|Stl|*.stl";

            isDialogOpened = dlg.ShowDialog();
            if (isDialogOpened == true)
            {
                filepath = dlg.FileName;
                if (filepath.ToLower().Contains(".obj"))
                    ImportOBJAsReference(filepath, false, true);
                else if (filepath.ToLower().Contains(".stl"))
                    ImportObjInternal(filepath, SubDObjectToSW.LoadSTLIntoSWAsReference, false, true);
            }
        }

        #endregion

        /// <summary>
        /// Uses CheckLicense rather than the scan license and loads through LoadObjIntoSW.
        /// attachToCurrentSubd is passed through unchanged.
        /// </summary>
        public void ImportOBJ(string fileName, bool attachToCurrentSubd = false)
        {
            bool runImport = CheckLicense();

            if (runImport)
                ImportObjInternal(fileName, SubDObjectToSW.LoadObjIntoSW, attachToCurrentSubd);
        }

        /// <summary>
        /// Requires the scan license and loads the file as reference geometry through
        /// LoadObjIntoSWAsReference.
        /// </summary>
        public void ImportOBJAsReference(string fileName, bool attachToCurrentSubd = false, bool setEditObject = false)
        {
            bool runImport = CheckPSScanLicense(true);

            if (!runImport) return;

            ImportObjInternal(fileName, SubDObjectToSW.LoadObjIntoSWAsReference, attachToCurrentSubd, setEditObject);
        }

        /// <summary>
        /// Shared import path. ImportingFromFile stays true for the whole call, and finally resets
        /// it even after the early return. The method first refuses to import while editing into
        /// the current document, or removes objects that have no PIDs. It then runs the chosen
        /// loader in a progress dialog. On success, it re-enters editing and constrains the edit
        /// object to any reference mesh it carries. Any exception reports the file name in a
        /// warning.
        /// </summary>
        private void ImportObjInternal(string fileName, LoadFileProgress.LoadFromFile loadMethod, bool attachToCurrentSubd = false, bool setEditObject = false)
        {
            ImportingFromFile = true;
            try
            {
                if (TeltaZo.Platform.Global.OpenContext != null)
                {
                    // Blocks the import when editing is active, the target is the current document
                    // and the import-to-current command isn't running. The user is asked to
                    // convert first.
                    if (TeltaZo.Platform.Global.OpenContext.IsEditingMode && ImportToCurrentDocument && importToCurrentCommand == false)
                    {
                        SubdivisionEditor.Addin.iSwApp.SendMsgToUser2("Cannot import while editing a subdivision mesh. Please convert the current mesh to CAD before importing.", (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
                        return;
                    }
                    else if ((!importToCurrentCommand && !TeltaZo.Platform.Global.OpenContext.IsPaused) && ImportToCurrentDocument)
                    {
                        //Remove subds that only have a reference mesh
                        int i = 0;
                        // i advances only when an object is kept, because RemoveChild shifts later
                        // children down. For children [A with 0 PIDs, B with 3 PIDs]: at i=0, A is
                        // removed and B moves to index 0; B is then kept, i becomes 1 and the loop
                        // ends.
                        while (i < TeltaZo.Platform.Global.OpenContext.GraphicObjContainer.Children.Count)
                        {
                            TeltaZo.Platform.VPGASubDObject check = TeltaZo.Platform.Global.OpenContext.GraphicObjContainer.Children[i] as TeltaZo.Platform.VPGASubDObject;

                            if (check.PIDs.Size == 0)
                            {
                                // The edit object and selection are cleared before removal so
                                // neither still refers to the object disposed below.
                                TeltaZo.Platform.Global.OpenContext.GraphicObjContainer.EditObject = null;
                                TeltaZo.Platform.Global.OpenContext.ObjectExec.ClearSelection();

                                TeltaZo.Platform.Global.OpenContext.GraphicObjContainer.RemoveChild(check);
                                check.Dispose();
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                }

                //Cause PowerSurface to enter a read only mode, drop back into edit current model doc mode when subd has been inserted
                LoadFileProgress loadNPFile = new LoadFileProgress(this, fileName);

                loadNPFile.attachToCurrentSubd = attachToCurrentSubd;
                loadNPFile.setEditObject = setEditObject;

                // Attaching to the current subd turns off the SolidWorks loader in the progress
                // dialog.
                if (attachToCurrentSubd)
                {
                    loadNPFile.usingSWLoader = false;
                }

                loadNPFile.LoadCallback = loadMethod;

                loadNPFile.ShowDialogAsSWChild();
                // Proceeds only when the loader reported success and the user did not cancel.
                // Otherwise the method ends with nothing further changed.
                if (loadNPFile.loadSuccess && !loadNPFile.Canceled)
                {
                    // Cleared before EnableEditing runs so the editor sees the import as finished.
                    // The finally block clears it again on every other path.
                    ImportingFromFile = false;
                    if (importToCurrentCommand == false)
                        SubDEditor.EnableEditing(true, null, true, false, null, true, false);
                    // Read after EnableEditing so the edit object it set up is the one updated and
                    // constrained below.
                    TeltaZo.Platform.VPGASubDObject editObj = TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;
                    TeltaZo.Platform.VPGAMeshObject refMesh = editObj.ReferenceGeometry as TeltaZo.Platform.VPGAMeshObject;
                    editObj.ForceFullUpdate(true);

                    if (refMesh != null)
                    {
                        // Set only when the edit object carries a reference mesh, which ties the
                        // subdivision to that mesh.
                        editObj.SubDExec.IsConstrainedToReferenceGeometry = true;

                        TeltaZo.IwGeometry.IwExtent3d subdExtent = new TeltaZo.IwGeometry.IwExtent3d();
                        TeltaZo.IwGeometry.IwExtent3d refExtent = new TeltaZo.IwGeometry.IwExtent3d();

                        editObj.SubDExec.ControlMesh.CalculateBoundingBox(ref subdExtent);
                        refExtent = refMesh.LocalBoundingBox;

                        SwUtilities.GetModDoc();

                        refExtent.Evaluate(0.4, 0.4, 0.4);
                        refExtent.Evaluate(0.6, 0.6, 0.6);
                    }
                }
            }

            catch (System.Exception)
            {
                // Reports the failing file name; ImportingFromFile is still reset by the finally
                // block.
                SubdivisionEditor.Addin.iSwApp.SendMsgToUser2("Failed to open \"" + fileName + "\" \n", (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
            }
            finally
            {
                ImportingFromFile = false;
            }
        }
    }
}
