/*
 * Builds and drives a SolidWorks PropertyManager page for editing a subdivision body.
 * CreatePropertyManagerPage makes the host page. AddControls adds each group and each
 * WinForms-host control only while its field is still null, and Show then binds the WinForms
 * panels' window handles into those host controls before displaying the page. The Set* methods
 * switch between a selection layout and per-tool layouts by toggling group visibility, the
 * message, the title, the buttons and the tool panel inside baseForm. While a file import runs,
 * most Set* methods record themselves in m_lastSetPage for the next Show to replay, and OnClose
 * drops the page references so the next UpdateUI rebuilds them.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Threading;

using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

using TeltaZo.Platform;
using TeltaZo.Platform.VPGAInterface;
using TeltaZo.IwGeometry;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.Power.Platform.Resources.Strings;
using TeltaZo;

namespace SolidWorksImporter
{
    /// <summary>
    /// Handles the PropertyManagerPage for performing certain operations on an object.
    /// </summary>
    public class EditSubdPMPage : UserPMPage
    {
        public const int wpfFormID = 90;
        public const int wpfGroupID = 91;
        /// <summary>
        /// Heights given to the selection host and the reference-mesh host controls when
        /// AddControls creates them.
        /// </summary>
        public const int selectionFormHeight = 240;
        public const int refSelectionFormHeight = 220;

        // Property manager page flags
        private const int ExpandGroupOption = 4;
        /// <summary>
        /// Group-box option flags that AddControls combines with OR; PreviewCheckboxOption |
        /// ExpandGroupOption gives 8 | 4 = 12.
        /// </summary>
        private const int PreviewCheckboxOption = 8;
        /// <summary>
        /// Option value handed to CreatePropertyManagerPage for the whole page.
        /// </summary>
        private const int EditPageOptions = 18435;
        /// <summary>
        /// Button identifiers passed to EnableButton alongside the swPropertyManagerPageButtons_e
        /// values used for OK and Cancel.
        /// </summary>
        private const int UndoButton = 6;
        private const int RedoButton = 9;
        /// <summary>
        /// Visibility argument for SetMessage3: NormalMessageBox for every shown message,
        /// HiddenMessageBox only in ClearPageMessage.
        /// </summary>
        private const int NormalMessageBox = 4;
        private const int HiddenMessageBox = 2;
        /// <summary>
        /// Expanded argument for SetMessage3: tool instructions open expanded, while the selection
        /// message and the cleared message are collapsed.
        /// </summary>
        private const int MessageExpand = 1;
        private const int MessageCollapse = 2;
        /// <summary>
        /// Icon and button arguments for SendMsgToUser2 when AddControls throws.
        /// </summary>
        private const int DefaultMessageIcon = 0;
        private const int DefaultMessageButtons = 0;

        /// <summary>
        /// Options for controls that start visible and enabled; EnabledControlOptions leaves out
        /// the visible flag and is used only for the reference-mesh host control.
        /// </summary>
        private const int VisibleControlOptions =
            (int)swAddControlOptions_e.swControlOptions_Visible |
            (int)swAddControlOptions_e.swControlOptions_Enabled;
        private const int EnabledControlOptions =
            (int)swAddControlOptions_e.swControlOptions_Enabled;
        /// <summary>
        /// Control kinds passed to AddControl: window-from-handle hosts a WinForms panel, and the
        /// selection box lists picked faces or planes.
        /// </summary>
        private const short WindowControl =
            (short)swPropertyManagerPageControlType_e.swControlType_WindowFromHandle;
        private const short SelectionboxControl =
            (short)swPropertyManagerPageControlType_e.swControlType_Selectionbox;
        /// <summary>
        /// Left alignment: host controls sit flush at the left edge, and the surface selection box
        /// is indented.
        /// </summary>
        private const short LeftEdgeAlign =
            (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_LeftEdge;
        private const short IndentAlign =
            (short)swPropertyManagerPageControlLeftAlign_e.swControlAlign_Indent;

        ////////////////////////////////////
        //id definitions handled in the Addin
        ////////////////////////////////////
        #region ids
        // Convert Page ------------------- //
        public int convertID = 18;             
            /// <summary>
            /// The IDs in this region are the identifiers given to AddGroupBox or AddControl, and
            /// they are how the page tells its groups and controls apart, so two controls on one
            /// page should not share a value.
            /// </summary>
            public int optionsLblID = 57;
            public int optionsID = 20;
        
        // Count Topology x Vertices------ //
        public int topoCountsID = 24;
            public int faceLabelID = 25;

       // Selection ---------------------//
       public int meshSelID = 158;

        // Retopo Group -------------------//
        public int retopoGroupID = 26;
        public int retopoLblID = 27;
        public int retopoFormID = 28;

            // soft selection menu items
            public int softSelGroupID = 40;
            public int softSelEnableID = 41;                        
            public int ringCaptionID = 42;                    
            public int ringExpansionID = 43;

        // Advanced Group --------------  //
        public int advGrpID = 52;
            public int advOptID = 53;           
            public int advSelID = 54;

        // Command Group --------------  // 
        public int cmdTipsLabelID = 59;

        // Edit Selection Filters --------//
        public int selFilterGroupID = 60;        
        public int hideFacesID = 61;
        public int hideVertsID = 62;
        public int hideEdgesID = 63;
        public int hideTopoFormID = 92;

        // Selection Form -----------------//
        public int selectionFormID = 93;

        // Reference Mesh Move Form -------//
        public int refSelectionFormID = 157;

        // Command Form -------------------//
        public int cmdPropertyGroupID = 95;
        public int commandFormID = 96;

        // Convert Options Form -----------//
        public int conversionFormID = 97;

        // Shader UI ----------------------//
        public int shaderGroupID = 98;
        public int shaderFormID = 99;

        // Viewing UI ---------------------//
        public int viewingGroupID = 102;
        public int viewingFormID = 103;

        // Surface Constraint UI ---------//
        public int constraintSelectionGroupID = 155;
        /// <summary>
        /// The reference surface and plane selection box uses ID 156 inside the group with ID 155;
        /// both are added only when the surface selector is requested.
        /// </summary>
        public int constraintSelectionListID = 156;

        // Plane Selection UI ------------//
        public int planeSelGroupID = 126;
        public int planeListID = 127;
        #endregion
        
        /// <summary>
        /// Applies the culture stored in GlobalOptionsWindow to the current thread so that
        /// localized strings load in that language; if that fails, the thread keeps its culture.
        /// The page starts in selection mode.
        /// </summary>
        public EditSubdPMPage()
        {
            // Restore current UI culture
            try
            {
                Thread.CurrentThread.CurrentUICulture = GlobalOptionsWindow.CurrentUICulture;
            }
            catch (Exception)
            {
                //Reset failed - keep using the culture used by running exe
            }
            IsSelectionMode = true;
        }

        public void UpdateMacroFeature(Feature feat, Constants.swPageCmdState state)
        {
        }


        /// <summary>
        /// Add controls to the already-created property manager page.
        /// </summary>
        protected override void AddControls()
        {
            // These three locals are reused for every AddGroupBox and AddControl call below, so
            // each block sets the values it needs before its call; controlType holds group options
            // for group boxes and control options for controls.
            short controlKind = -1;
            short conversionGroupLeft = -1;
            int controlType = -1;

            // The surface selection group is added only when the last UpdateUI asked for the
            // surface selector and the group does not exist yet; TurnOffSurfaceContraintPicking
            // and OnClose set the field back to null.
            if (constraintSelectionGroup == null && m_showSurfaceSelector)
            {
                // 8 | 4 = 12 for this group.
                controlType = PreviewCheckboxOption | ExpandGroupOption;

                constraintSelectionGroup = 
                    editSubdPropertyPage.IAddGroupBox(
                        constraintSelectionGroupID, 
                        CommandStrings.PMP_SurfaceSelectionCaption, 
                        controlType);

                controlType = VisibleControlOptions;
                
                conversionGroupLeft = IndentAlign;

                controlKind = SelectionboxControl;

                constraintSelectionList = (IPropertyManagerPageSelectionbox)
                    constraintSelectionGroup.AddControl(
                        constraintSelectionListID,
                        controlKind,
                        CommandStrings.PMP_SurfaceListBox_Title,
                        conversionGroupLeft,
                        controlType,
                        CommandStrings.PMP_SurfaceListBox_Hint);

                // The filter limits picks in this box to model faces and datum planes;
                // SetSelectionFilters takes the array as an object.
                object selectionFilters = null;
                selectionFilters = new swSelectType_e[2] 
                                       {
                                           swSelectType_e.swSelFACES, 
                                           swSelectType_e.swSelDATUMPLANES 
                                       };
                // Each entity can be picked once in this box but may also sit in other selection
                // boxes, several entities are allowed, and the list is 60 high.
                constraintSelectionList.AllowMultipleSelectOfSameEntity = false;
                constraintSelectionList.AllowSelectInMultipleBoxes = true;
                constraintSelectionList.SingleEntityOnly = false;
                constraintSelectionList.Height = 60;
                constraintSelectionList.SetSelectionFilters(selectionFilters);
            }

            // Every block below is guarded by a null test on its field, so a second AddControls on
            // the same page adds nothing that is already present.
            controlType = ExpandGroupOption;

            if (this.convertGroup == null)
            {
                convertGroup = (IPropertyManagerPageGroup)editSubdPropertyPage.AddGroupBox(
                    convertID,
                    CommandStrings.PMPHeader_FeatureCreationSettings,
                    controlType);

                controlType = VisibleControlOptions;
                conversionGroupLeft = LeftEdgeAlign;

                controlKind = WindowControl;

                // The conversion host is created empty here; Show later gives it the window handle
                // of the UIConversionOptions panel.
                this.conversionForm = (IPropertyManagerPageWindowFromHandle)convertGroup.AddControl(
                   this.conversionFormID,
                   controlKind,
                   CommandStrings.PMP_ConversionOptions,
                   conversionGroupLeft,
                   controlType,
                   CommandStrings.PMP_ConversionOptions);
                this.conversionForm.Height = 53;
            }

            // The command group gets only the expand flag (4) in selection mode and the preview
            // flag as well (12) otherwise.
            if (IsSelectionMode)
            {
                controlType = ExpandGroupOption;
            }
            else
            {
               controlType = PreviewCheckboxOption | ExpandGroupOption;
            }

            // Command Property group
            if (this.cmdPropertyGroup == null)
            {
                this.cmdPropertyGroup = (IPropertyManagerPageGroup)editSubdPropertyPage.AddGroupBox(
                    this.cmdPropertyGroupID,
                    CommandStrings.PMP_CommandOptions,
                    controlType);
            }
            // In selection mode the command group is collapsed and hidden on every call, even when
            // it was created earlier.
            if (IsSelectionMode && cmdPropertyGroup != null)
            {
                cmdPropertyGroup.Expanded = false;
                cmdPropertyGroup.Visible = false;
            }

            if (this.commandForm == null && this.cmdPropertyGroup != null)
            {

                controlType = VisibleControlOptions;
                conversionGroupLeft = LeftEdgeAlign;

                controlKind = WindowControl;

                // commandForm hosts baseForm, the panel that each tool setter refills, so tool
                // panels appear inside the command group.
                this.commandForm = 
                    (IPropertyManagerPageWindowFromHandle)this.cmdPropertyGroup.AddControl(
                    this.commandFormID, 
                    controlKind,
                    CommandStrings.PMP_CommandOptions,
                    conversionGroupLeft,
                    controlType,
                    CommandStrings.PMP_CommandOptions);
                // Height of the tool panel area.
                this.commandForm.Height = 130;
            }

            // Topology counts group
            if (this.topoCountsGroup == null)
            {
                // Although this group uses the topology-counts ID, it holds the selection options
                // host, and the selection layout shows or hides it together with convertGroup.
                controlType = PreviewCheckboxOption | ExpandGroupOption;

                this.topoCountsGroup = (IPropertyManagerPageGroup)editSubdPropertyPage.AddGroupBox(
                    this.topoCountsID,
                    CommandStrings.PMP_SelectionUtility,
                    controlType);
            }

            // These values are reset outside the null tests because controlType may still hold
            // group options left by an earlier block, while the host control below needs control
            // options.
            controlType = VisibleControlOptions;
            conversionGroupLeft = LeftEdgeAlign;

            // Group
            if (this.selectionForm == null)
            {
                conversionGroupLeft = LeftEdgeAlign;

                controlKind = WindowControl;

                this.selectionForm = (IPropertyManagerPageWindowFromHandle)topoCountsGroup.AddControl(
                   this.selectionFormID,
                   controlKind,
                   CommandStrings.PMP_SelectionOptions,
                   conversionGroupLeft,
                   controlType,
                   CommandStrings.PMP_SelectionOptions);
                // 240, taken from selectionFormHeight.
                this.selectionForm.Height = 
                    EditSubdPMPage.selectionFormHeight;
            }

            // Selection group
            if (this.meshSelGroup == null)
            {
                // The mesh selection group gets only the preview flag (8), without
                // ExpandGroupOption.
                controlType = PreviewCheckboxOption;
                this.meshSelGroup = (IPropertyManagerPageGroup)editSubdPropertyPage.AddGroupBox(
                    this.meshSelID,
                    CommandStrings.PMP_SelectionUtility,
                    controlType);
            }

            // EnabledControlOptions omits the visible flag, so the reference-mesh host is added
            // without it; SetReferenceMeshSelection makes the surrounding group visible when that
            // mode starts.
            controlType = EnabledControlOptions;
            conversionGroupLeft = LeftEdgeAlign;

            // Group
            if (this.refSelectionForm == null)
            {
                conversionGroupLeft = LeftEdgeAlign;

                controlKind = WindowControl;

                this.refSelectionForm = (IPropertyManagerPageWindowFromHandle)meshSelGroup.AddControl(
                    this.refSelectionFormID,
                    controlKind,
                    CommandStrings.PMP_SelectionOptions,
                    conversionGroupLeft,
                    controlType,
                    CommandStrings.PMP_SelectionOptions);
                this.refSelectionForm.Height = 
                    EditSubdPMPage.refSelectionFormHeight;
            }

            // Viewing x Topology group
            controlType = VisibleControlOptions;
            conversionGroupLeft = LeftEdgeAlign;

            if (this.viewingGroup == null)
            {
                // The viewing group is shown in the selection layout and in most tool layouts; its
                // host later carries the UIViewingGroup panel.
                controlType = PreviewCheckboxOption | ExpandGroupOption;

                this.viewingGroup = (IPropertyManagerPageGroup)editSubdPropertyPage.AddGroupBox(
                    this.viewingGroupID,
                    CommandStrings.PMP_Viewing,
                    controlType);
            }

            if (this.viewingForm == null)
            {
                conversionGroupLeft = LeftEdgeAlign;
                controlType = VisibleControlOptions;
                controlKind = WindowControl;

                this.viewingForm = (IPropertyManagerPageWindowFromHandle)viewingGroup.AddControl(
                    this.viewingFormID,
                    controlKind,
                    CommandStrings.PMP_Viewing,
                    conversionGroupLeft,
                    controlType,
                    CommandStrings.PMP_ViewingOptions);
                this.viewingForm.Height = 115;
            }
            
            // Retopo cluster group
            if (this.retopoGroup == null)
            {  
                // The retopo group is created with the other groups, and its visibility is decided
                // at the end of this method.
                controlType = PreviewCheckboxOption | ExpandGroupOption;

                this.retopoGroup = (IPropertyManagerPageGroup)editSubdPropertyPage.AddGroupBox(
                    this.retopoGroupID,
                    CommandStrings.UI_RetopoGroupTitle,
                    controlType);
             }

            if (this.retopoForm == null)
            {
                conversionGroupLeft = LeftEdgeAlign;
                controlType = VisibleControlOptions;
                controlKind = WindowControl;

                this.retopoForm = (IPropertyManagerPageWindowFromHandle)retopoGroup.AddControl(
                    this.retopoFormID,
                    controlKind,
                    CommandStrings.UI_RetopoGroupTitle,
                    conversionGroupLeft,
                    controlType,
                    CommandStrings.UI_RetopoGroupTitle);
                // Height of the retopo panel area.
                this.retopoForm.Height = 76;
            }

            // The retopo panel is shown only when the edit object is a VPGASubDObject whose
            // SubDExec has reference geometry; any other edit object, or none, hides it.
            VPGASubDObject subDObject = Global.GetEditObject() as VPGASubDObject;
            if (subDObject != null && subDObject.SubDExec.ReferenceGeometry != null)
            {
                SubdivisionEditor.Addin.SubDEditor.SetRetopoPanelVisibility(true);
            }
            else
                SubdivisionEditor.Addin.SubDEditor.SetRetopoPanelVisibility(false);
        }

        /// <summary>
        /// Create the PropertyManagerPage.
        /// </summary>
        public override void CreatePropertyManagerPage()
        {
            // errors receives the creation status; when the page already exists, it keeps its
            // initial 0.
            int errors = 0;
            int options = 0;

            options = EditPageOptions;

            // The event handler is a static shared through UserPMPage; it is created only when
            // missing, and OnClose clears it so that the next page gets a new one.
            if (UserPMPage.handler == null)
                UserPMPage.handler = new PMPHandler();
            
            if (this.editSubdPropertyPage == null)
            {
                // The host page is created once per open cycle; later calls from UpdateUI reuse
                // it.
                this.editSubdPropertyPage = 
                    (IPropertyManagerPage2)SubdivisionEditor.Addin.iSwApp.CreatePropertyManagerPage(
                    CommandStrings.PMP_EditPowerBody, 
                    options, 
                    handler, 
                    ref errors);

                // forcePageOptions is reset whenever a new page is created.
                forcePageOptions = false;
            }

            // Controls are added only when a page object exists and the status equals
            // swPropertyManagerPage_Okay.
            if (this.editSubdPropertyPage != null && errors == (int)swPropertyManagerPageStatus_e.swPropertyManagerPage_Okay)
            {
                try
                {
                    // Any exception from AddControls is caught and its message is shown to the
                    // user through SendMsgToUser2, so page creation does not throw to its caller.
                    this.AddControls();
                }
                catch (Exception e)
                {
                    SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(e.Message, 
                        DefaultMessageIcon, 
                        DefaultMessageButtons);
                }
            }          
        }

        /// <summary>
        /// Sets undo and redo from the editor's command table, where a value of 1 enables a button
        /// and any other value disables it. The test reads A || (B &amp;&amp; C &amp;&amp; !D)
        /// because &amp;&amp; binds tighter than ||: the buttons are updated only in the selection
        /// layout or in reference-mesh mode. In other layouts they stay as the last setter left
        /// them.
        /// </summary>
        public void UpdateUndoRedo()
        {
            if ((topoCountsGroup != null && topoCountsGroup.Visible) ||
                meshSelGroup != null && meshSelGroup.Visible && !cmdPropertyGroup.Visible)
            {
                bool undoEnabled = (SubdivisionEditor.Addin.SubDEditor.CmdDictionary[CommandLabels.Undo] == 1);
                bool redoEnabled = (SubdivisionEditor.Addin.SubDEditor.CmdDictionary[CommandLabels.Redo] == 1);

                this.editSubdPropertyPage.EnableButton(
                    UndoButton, undoEnabled);
                this.editSubdPropertyPage.EnableButton(
                    RedoButton, redoEnabled);
            }
        }

        /// <summary>
        /// Showing calls retopo.Init() before making the group visible, so retopo must already
        /// exist (Show creates it); hiding leaves retopo alone. Nothing happens until AddControls
        /// has created retopoGroup.
        /// </summary>
        public void SetRetopoGroupPanelVisibility(bool show)
        {
            if (retopoGroup != null)
            {
                if (show)
                {
                    retopo.Init();

                    retopoGroup.Visible = true;
                }
                else
                    retopoGroup.Visible = false;
           }
        }

        /// <summary>
        /// Shows an expanded instruction and switches to an operation layout: OK disabled, Cancel
        /// enabled, undo and redo disabled, and the convert and topology groups hidden. The command
        /// and viewing groups are shown only when their flags ask for it. Callers that want OK
        /// available call SetGreenCheckEnabled(true) afterwards, as SetFaceGrid and
        /// SetAddInterpolationMesh do. When no page exists, nothing changes.
        /// </summary>
        public void SetPageMessage(string msg, string caption, bool showViewingGroup = false,
            bool showCommandGroup = false)
        {
            if (editSubdPropertyPage != null)
            {
                this.editSubdPropertyPage.SetMessage3(msg, NormalMessageBox,
                    MessageExpand, caption);

                this.editSubdPropertyPage.EnableButton(
                    (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Okay, false);
                this.editSubdPropertyPage.EnableButton(
                    (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Cancel, true);
                this.editSubdPropertyPage.EnableButton(
                    UndoButton, false);
                this.editSubdPropertyPage.EnableButton(
                    RedoButton, false);
                cmdPropertyGroup.Expanded = showCommandGroup;
                cmdPropertyGroup.Visible = showCommandGroup;
                convertGroup.Visible = false;
                topoCountsGroup.Visible = false;
                viewingGroup.Visible = showViewingGroup;
            }
        }

    
        /// <summary>
        /// Gives the same layout as SetPageMessage with both flags off, except that OK is enabled
        /// and the command group keeps its current state.
        /// </summary>
        public void SetBendMessage(string msg, string caption)
        {
            this.editSubdPropertyPage.SetMessage3(msg, NormalMessageBox,
                MessageExpand, caption);

            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Okay, true);
            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Cancel, true);
            this.editSubdPropertyPage.EnableButton(
                UndoButton, false);
            this.editSubdPropertyPage.EnableButton(
                RedoButton, false);            
            convertGroup.Visible = false;
            topoCountsGroup.Visible = false;
            viewingGroup.Visible = false;
        }

        /// <summary>
        /// Same effect as SetBendMessage: expanded message, OK and Cancel enabled, undo and redo
        /// disabled, and the convert, topology and viewing groups hidden.
        /// </summary>
        public void SetWrapAroundMessage(string msg, string caption)
        {
            this.editSubdPropertyPage.SetMessage3(msg, NormalMessageBox,
                MessageExpand, caption);

            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Okay, true);
            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Cancel, true);
            this.editSubdPropertyPage.EnableButton(
                UndoButton, false);
            this.editSubdPropertyPage.EnableButton(
                RedoButton, false);
            convertGroup.Visible = false;
            topoCountsGroup.Visible = false;
            viewingGroup.Visible = false;
        }

        /// <summary>
        /// Like SetBendMessage, but it keeps the viewing group visible and sets the command group
        /// from showCmdGroup: expanded and visible when true, collapsed and hidden when false.
        /// SetDrawEdges passes false because it puts no panel into baseForm.
        /// </summary>
        public void SetDrawEdgesMessage(string msg, string caption, bool showCmdGroup = true)        
        {
            this.editSubdPropertyPage.SetMessage3(msg, NormalMessageBox,
                MessageExpand, caption);

            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Okay, true);
            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Cancel, true);
            this.editSubdPropertyPage.EnableButton(
                UndoButton, false);
            this.editSubdPropertyPage.EnableButton(
                RedoButton, false);

            if (showCmdGroup)
            {
                cmdPropertyGroup.Expanded = true;
                cmdPropertyGroup.Visible = true;

            }
            else
            {
                cmdPropertyGroup.Expanded = false;
                cmdPropertyGroup.Visible = false;
            }

            convertGroup.Visible = false;
            topoCountsGroup.Visible = false;
            viewingGroup.Visible = true;
        }

        /// <summary>
        /// Replaces the message with the closed text, hidden and collapsed, and re-enables OK and
        /// Cancel; undo and redo are left alone. With setupPagesForSelection the groups return to
        /// the selection layout; SetSelectionOff and SetReferenceMeshSelection pass false to keep
        /// the layout they have just set.
        /// </summary>
        public void ClearPageMessage(bool setupPagesForSelection = true)
        {   
            this.editSubdPropertyPage.SetMessage3(CommandStrings.PMP_ClosedMessage,
                HiddenMessageBox,
                MessageCollapse,
                CommandStrings.PMP_Closed);

            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Okay, true);
            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Cancel, true);

            if (setupPagesForSelection)
            {
                cmdPropertyGroup.Expanded = false;
                cmdPropertyGroup.Visible = false;
                convertGroup.Visible = true;
                topoCountsGroup.Visible = true;
                viewingGroup.Visible = true;
            }
        }

        public void SetSelectionMessage()
        {

            // For this one ProductVersion value, a single localized string serves as both the
            // message and the caption, shown collapsed.
            if (SubdivisionEditor.Addin.PsVersion == SwAddin.ProductVersion.PowerSurfacingNFRReseller)
            {
                string msg = SolidWorksImporter.Resources.Strings.LocalizeStrings.UI_NFR;
                string caption = SolidWorksImporter.Resources.Strings.LocalizeStrings.UI_NFR;

                this.editSubdPropertyPage.SetMessage3(msg, NormalMessageBox,
                    MessageCollapse, caption);
            }
            else
            {
                // Starting up in select mode.
                string caption = CommandStrings.PMP_SelectMsgCaption;
                string msg = "";
                string msg1 = CommandStrings.PMP_SelMsgText8;
                string msg7 = CommandStrings.PMP_SelMsgText9;
                string msg8 = CommandStrings.PMP_SelMsgText10;
                string msg9 = CommandStrings.PMP_SelMsgText12;
                string msg10 = CommandStrings.PMP_SelMsgText13;
                string msg11 = CommandStrings.PMP_SelMsgText14;
                string msg12 = CommandStrings.PMP_SelMsgText15;                

                // Seven lines are joined with six newline characters and no trailing one, then
                // shown collapsed under the select caption.
                msg = msg1 + "\n" + msg7 + "\n" + msg8 + "\n" +
                    msg9 + "\n" + msg10 + "\n" + msg11 + "\n" + msg12;

                this.editSubdPropertyPage.SetMessage3(msg, NormalMessageBox,
                    MessageCollapse, caption);
            }
        }

        /// <summary>
        /// Shows the fixed instruction expanded and opens the command group, where
        /// SetSurfaceConstraintPicking has placed the UISurfaceConstraint panel.
        /// </summary>
        public void SetSurfaceConstraintMessage()
        {
            string caption = CommandStrings.PMP_ActionRequired;
            string msg = "Pick a surface or plane to import it as a reference for use with your SubD object.  " +
                "The selection works as a toggle so that any de-select will clear the reference.";
            this.editSubdPropertyPage.SetMessage3(msg, NormalMessageBox,
                MessageExpand, caption);
               
            cmdPropertyGroup.Expanded = true;
            cmdPropertyGroup.Visible = true;
        }

        /// <summary>
        /// Unlike the surface variant, this hides the command group, because
        /// SetPlaneConstraintPicking leaves baseForm empty.
        /// </summary>
        public void SetPlaneConstraintMessage()
        {
            string caption = CommandStrings.PMP_ActionRequired;
            string msg = "Pick a plane to extract it as a constraint for use with your SubD object.";
            this.editSubdPropertyPage.SetMessage3(msg, NormalMessageBox,
                MessageExpand, caption);

             cmdPropertyGroup.Expanded = false;
             cmdPropertyGroup.Visible = false;
        }

        public void SetLevelOfDetailMessage()
        {
            string caption = CommandStrings.PMP_ActionRequired;
            string msg = "Edit Current level of detail using only selection and transform tools.  Cancel will clear current level edits.";
            this.editSubdPropertyPage.SetMessage3(msg, NormalMessageBox,
                MessageExpand,
                caption);

            // The title carries the level from VPGALevelOfDetailCmdMode.EditingLevel; for level 2
            // it reads "Level Of Detail 2".
            int displayedLevel = VPGALevelOfDetailCmdMode.EditingLevel;
            this.editSubdPropertyPage.Title = "Level Of Detail " + displayedLevel.ToString();           
        }

        /// <summary>
        /// Drops all references to the page and its controls after the host closes the page, so
        /// that AddControls and Show create everything again. retopo and the tool groups are kept.
        /// </summary>
        public void OnClose()
        {
            // Clearing the shared static handler makes the next CreatePropertyManagerPage create a
            // new one.
            handler = null;
            editSubdPropertyPage = null;
            this.topoCountsGroup = null;
            this.optionsCombo = null;
            this.convertGroup = null;
            this.selGroup = null;
            this.cmdPropertyGroup = null;
            this.baseForm = null;
            this.conversionOptions = null;
            this.shaderSettingsGroup = null;
            this.selectionForm = null;
            this.refSelectionForm = null;
            this.commandForm = null;
            this.conversionForm = null;
            this.shaderSettingsGroup = null;
            this.viewing = null;
            this.viewingForm = null;
            this.viewingGroup = null;
            this.triadPlacementGroup = null;
            this.meshSelGroup = null;
            this.retopoGroup = null;
            this.retopoForm = null;

            // Clearing these lets AddControls add the surface selection group again the next time
            // the surface selector is requested.
            this.constraintSelectionGroup = null;
            this.surfaceConstraintGroup = null;
            this.constraintSelectionList = null;           
        }

        /// <summary>
        /// Holds one deferred page setter recorded while a file import runs; a later setter during
        /// the same import replaces the earlier one, and Show runs it once and clears it.
        /// </summary>
        private delegate void LastSetPage();
        private LastSetPage m_lastSetPage;

        /// <summary>
        /// Most tool setters below follow this shape. During an import they only record themselves
        /// for Show to replay; otherwise SetSelectionOff switches to the command layout and
        /// rebuilds the page, then baseForm's children are replaced by a new tool panel and the
        /// title is set. Each call makes a new panel instance.
        /// </summary>
        public void SetInsertLoops()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetInsertLoops;
                return;
            }
            SetSelectionOff();

            if (baseForm != null)
            {
                // baseForm is the panel hosted in commandForm, so clearing and refilling it swaps
                // what the command group shows.
                baseForm.Controls.Clear();
                insertLoopsGroup = new UIInsertLoops();
                baseForm.Controls.Add(insertLoopsGroup);
                baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_InsertLoops;
            }
        }

        /// <summary>
        /// The host page, null before CreatePropertyManagerPage and after OnClose; setters other
        /// than SetPageMessage, SetSelectionTabVisibility and SetSelection assume it is set.
        /// </summary>
        public IPropertyManagerPage2 editSubdPropertyPage = null;
        /// <summary>
        /// True in the selection layout. SetSelectionOff and the tool setters clear it,
        /// SetSelection sets it again after rebuilding, and AddControls uses it to choose the
        /// command group's options.
        /// </summary>
        bool IsSelectionMode;
        IPropertyManagerPageGroup convertGroup = null;
        public IPropertyManagerPageCombobox optionsCombo = null;
        public IPropertyManagerPageGroup topoCountsGroup = null;
        public IPropertyManagerPageLabel topoCountsLbl = null;
        public IPropertyManagerPageGroup meshSelGroup = null;

        public IPropertyManagerPageGroup retopoGroup = null;
        public IPropertyManagerPageLabel retopoLbl = null;
        private IPropertyManagerPageWindowFromHandle retopoForm = null;
        /// <summary>
        /// Created by Show and bound to retopoForm; OnClose keeps it.
        /// </summary>
        public UIRetopoGroup retopo = null;

        public IPropertyManagerPageNumberbox ringExpNumberBox = null;
        public IPropertyManagerPageCheckbox showAdvOptCheck = null;
        public IPropertyManagerPageCheckbox showAdvSel = null;
        public IPropertyManagerPageLabel cmdTipsLbl = null;


        // Typed as the WinForms control an ElementHost is: nothing reads the field, and its WPF interop
        // type kept the whole page from loading where WindowsFormsIntegration is absent (Mono).
        public System.Windows.Forms.Control controlHost = null;

        public HideTopologyGroup hideChecks = null;

        /// <summary>
        /// Selection panel that Show creates and binds to selectionForm; SetSelection and
        /// SetLevelOfDetail refresh it.
        /// </summary>
        public UISelectionGroup selGroup = null;
        private IPropertyManagerPageWindowFromHandle selectionForm = null;

        /// <summary>
        /// Created inside refMeshBaseForm by SetReferenceMeshSelection and released by
        /// ClearSavedReferenceMesh; ResetSavedReferenceMesh and ClearSavedReferenceMesh need it to
        /// be set.
        /// </summary>
        public UIReferenceMeshSelectionGroup refMeshSelGroup = null;
        private IPropertyManagerPageWindowFromHandle refSelectionForm = null;

        /// <summary>
        /// Group that holds commandForm and therefore the current tool panel; most layout methods
        /// toggle its Expanded and Visible together.
        /// </summary>
        IPropertyManagerPageGroup cmdPropertyGroup = null;

        /// <summary>
        /// Each tool field holds the panel its setter last placed in baseForm, and a new instance
        /// replaces it on every call to that setter.
        /// </summary>
        public UIExtrudeGroup extrudeGroup = null;
        public UIEdgeExtrudeGroup edgeExtrudeGroup = null;
        public UIBevelGroup bevelGroup = null;
        public UIInsetGroup insetGroup = null;
        public UIBridgeGroup bridgeGroup = null;
        public UIExtendGroup extendGroup = null;
        public UISymmetryGroup symGroup = null;
        public UIInsertEdgesGroup insertEdgesGroup = null;
        public UIFaceHingeGroup hingeGroup = null;
        public UIFaceGroupWithAngle faceGroupWithAngleGroup = null;
        public UISmoothGroup smoothGroup = null;
        public UIBendGroup bendGroup = null;
        public UITwistGroup twistGroup = null;
        public UIInsertLoops insertLoopsGroup = null;
        public UIThickenGroup thickenGroup = null;
        public UIAutoFillGrid autoFillGridGroup = null;
        public UIAdvancedTriad triadPlacementGroup = null;
        public CurvatureAnalysis curvatureAnalysisGroup = null;
        public UISurfaceConstraint surfaceConstraintGroup = null;
        public UIInterpolateGroup interpolateGroup = null;
        public UITangencyOverrideGroup tangencyOverrideGroup = null;
        public UIClusterFacesGroup clusterGroup = null;
        public IPropertyManagerPageWindowFromHandle commandForm = null;

        /// <summary>
        /// Show creates baseForm when it is null and binds it to commandForm. refMeshBaseForm is
        /// bound to refSelectionForm and is created again by Show after ClearSavedReferenceMesh
        /// drops it.
        /// </summary>
        public UIEmptyParent baseForm = null;
        public UIEmptyParent refMeshBaseForm = null;

        /// <summary>
        /// Built by Show from the current edit object and bound to conversionForm.
        /// </summary>
        public UIConversionOptions conversionOptions = null;
        private IPropertyManagerPageWindowFromHandle conversionForm = null;

        public UIShaderSettings shaderSettingsGroup = null;


        public IPropertyManagerPageGroup viewingGroup = null;
        public UIViewingGroup viewing = null;
        private IPropertyManagerPageWindowFromHandle viewingForm = null;
        private IPropertyManagerPageGroup constraintSelectionGroup = null;
        private IPropertyManagerPageSelectionbox constraintSelectionList = null;
        /// <summary>
        /// Set only by UpdateUI from its argument, so any UpdateUI call without true turns the
        /// selector request off for later AddControls runs; groups already added are not removed by
        /// this.
        /// </summary>
        private bool m_showSurfaceSelector;
        public bool ShowSurfaceSelector
        {
            get { return m_showSurfaceSelector; }
        }

        /// <summary>
        /// While true, UpdateUI returns at once without recording the selector request or showing
        /// the page; Show sets it around a replayed SetSelection.
        /// </summary>
        public bool SuppressShow;

        /// <summary>
        /// Reset to false by CreatePropertyManagerPage whenever it creates a new page.
        /// </summary>
        public bool forcePageOptions;
        public bool needsUpdate;

        public bool TransparencyEnabled;

        /// <summary>
        /// Returns to the selection layout. When already in selection mode with a page, it only
        /// refreshes the viewing, selection and retopo panels. Otherwise SetSelectionOff(true)
        /// first hides the command and mesh-selection groups and rebuilds the page. The mode flag
        /// and the selection groups are then restored, the page is rebuilt again, and OK, Cancel,
        /// the title and the selection message are set.
        /// </summary>
        public void SetSelection()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetSelection;
                return;
            }
            if (IsSelectionMode && editSubdPropertyPage != null)
            {
                if (this.viewing != null)
                    this.viewing.UpdateUI();

                if (selGroup != null)
                    selGroup.UpdateUI();
                if (retopo != null)
                    retopo.UpdateSelectionUI();
            }
            if (!IsSelectionMode || editSubdPropertyPage == null)
            {
                // SetSelectionOff clears IsSelectionMode, so the flag is set back to true only
                // afterwards; reversing the order would leave the page out of selection mode.
                SetSelectionOff(true);
                IsSelectionMode = true;

                // Group fields are null until AddControls has run, so this applies only to a built
                // page.
                if (cmdPropertyGroup != null)
                {
                    cmdPropertyGroup.Expanded = false;
                    cmdPropertyGroup.Visible = false;
                    convertGroup.Visible = true;
                    this.topoCountsGroup.Visible = true;
                    viewingGroup.Visible = true;
                }

                // This call passes no argument, so it also clears the surface selector request.
                UpdateUI();

                // UpdateUI may have just created the page, so the page is tested again before use.
                if (editSubdPropertyPage != null)
                {
                    this.editSubdPropertyPage.EnableButton(
                        (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Okay, true);
                    this.editSubdPropertyPage.EnableButton(
                        (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Cancel, true);
                    this.editSubdPropertyPage.Title = 
                        CommandStrings.PMP_EditPowerBody;
                    SetSelectionMessage();
                }
                
            }
        }

        /// <summary>
        /// Rebuilds and shows the page unless SuppressShow is set. It records the selector request
        /// first, then goes through Global.OpenContext.UserPage rather than this instance, so the
        /// page registered in the open context is the one created and shown; the cast expects that
        /// page to be an EditSubdPMPage.
        /// </summary>
        public void UpdateUI(bool showSurfaceSelector = false)
        {
            if (SuppressShow)
                return;

            m_showSurfaceSelector = showSurfaceSelector;

            EditSubdPMPage editSubdPMPage = Global.OpenContext.UserPage as EditSubdPMPage;
            editSubdPMPage.CreatePropertyManagerPage();
            editSubdPMPage.Show();
        }

        /// <summary>
        /// Shows an expanded instruction and leaves the groups, buttons and title as they are.
        /// </summary>
        public void SetRefMeshPlaneMessage()
        {
            string caption = CommandStrings.PMP_ActionRequired;
            string msg = "Pick a plane for the reference mesh orientation operation.";
            this.editSubdPropertyPage.SetMessage3(msg, NormalMessageBox,
                MessageExpand, caption);
        }

        /// <summary>
        /// Switches to reference-mesh mode, where only the mesh selection group stays visible and
        /// the command group is collapsed. The reference-mesh panel is created only when
        /// refMeshBaseForm exists (Show creates it) and no panel is present, so a repeat call keeps
        /// the existing panel and its saved state. ClearPageMessage(false) hides the message
        /// without restoring the selection layout, and UpdateUI then shows the page.
        /// </summary>
        public void SetReferenceMeshSelection()
        {
            IsSelectionMode = false;           
            convertGroup.Visible = false;
            topoCountsGroup.Visible = false;
            retopoGroup.Visible = false;
            viewingGroup.Visible = false;
            this.meshSelGroup.Visible = true;           
            this.cmdPropertyGroup.Expanded = false;
            this.cmdPropertyGroup.Visible = false;           
            this.editSubdPropertyPage.Title = "Edit Reference Mesh";

            if (this.refMeshBaseForm != null && this.refMeshSelGroup == null)
            {
                refMeshBaseForm.Controls.Clear();
                refMeshSelGroup = new UIReferenceMeshSelectionGroup();
                refMeshBaseForm.Controls.Add(refMeshSelGroup);
                refMeshBaseForm.Show();
            }

            ClearPageMessage(false);
            UpdateUI();
        }


        /// <summary>
        /// Sets only the OK button; SetFaceGrid and SetAddInterpolationMesh call it after
        /// SetPageMessage has disabled OK.
        /// </summary>
        public void SetGreenCheckEnabled(bool isEnabled)
        {
            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Okay,
                isEnabled);
        }

        /// <summary>
        /// Leaves selection mode and, once the page has groups, applies one of two layouts. With
        /// forceHide, the command and mesh-selection groups are hidden; enableSurfaceSelect also
        /// shows viewing and hides the convert and topology groups. Without forceHide, the command
        /// group opens for a tool panel, viewing is shown, the others hide, the message is cleared,
        /// OK and Cancel are enabled, and undo and redo are disabled. Finally
        /// UpdateUI(enableSurfaceSelect) adds missing controls and shows the page.
        /// </summary>
        public void SetSelectionOff(bool forceHide = false, bool enableSurfaceSelect = false)
        {
            IsSelectionMode = false;
            if (cmdPropertyGroup != null)
            {
                // attempt at dealing with what happens with the selection form when
                // an editor is running - can't select entities in the form --- reset
                // so you can work normally

                if (forceHide)
                {
                    cmdPropertyGroup.Expanded = false;
                    cmdPropertyGroup.Visible = false;
                    meshSelGroup.Visible = false;
                    if (enableSurfaceSelect)
                    {
                        viewingGroup.Visible = true;

                         convertGroup.Visible = false;
                        this.topoCountsGroup.Visible = false;
                    }

                }
                else
                {
                    this.cmdPropertyGroup.Expanded = true;
                    this.cmdPropertyGroup.Visible = true;
                    this.viewingGroup.Visible = true;
                    this.convertGroup.Visible = false;
                    this.topoCountsGroup.Visible = false;
                    this.meshSelGroup.Visible = false;

                    ClearPageMessage(false);

                    // reset
                    this.editSubdPropertyPage.EnableButton(
                          (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Okay, true);
                    this.editSubdPropertyPage.EnableButton(
                        (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Cancel, true);
                    this.editSubdPropertyPage.EnableButton(
                        UndoButton, false);
                    this.editSubdPropertyPage.EnableButton(
                        RedoButton, false);
                }
            }
            UpdateUI(enableSurfaceSelect);
        }

        /// <summary>
        /// Restores the selection group layout without changing IsSelectionMode, the message, the
        /// buttons or the title; the page must already have its groups.
        /// </summary>
        public void SetSelectionTabVisibility()
        {
            if (editSubdPropertyPage != null)
            {
                cmdPropertyGroup.Expanded = false;
                cmdPropertyGroup.Visible = false;
                convertGroup.Visible = true;
                topoCountsGroup.Visible = true;
                viewingGroup.Visible = true;
                this.meshSelGroup.Visible = false;
            }
        }

        /// <summary>
        /// Replays a deferred setter and redraws the editor. Then, when the page exists, it makes
        /// sure each WinForms panel exists and binds its window handle to its host control before
        /// Show2 displays the page. Panels are created only when their fields are null, so the same
        /// instances are bound again on each Show. Every host control except commandForm is used
        /// directly, so AddControls must have created them first.
        /// </summary>
        public override void Show()
        {
            if (m_lastSetPage != null)
            {
                // Clear the deferred setter before it runs, so a nested or later Show does not
                // replay it again.
                LastSetPage lastSetPage = m_lastSetPage;
                m_lastSetPage = null;
                try
                {
                    // A replayed SetSelection runs with SuppressShow set, so its UpdateUI calls
                    // return early instead of starting another CreatePropertyManagerPage and Show
                    // inside this one, and this Show completes the display. The finally block
                    // clears the flag even when the setter throws.
                    if (lastSetPage == SetSelection)
                    {
                        SuppressShow = true;
                    }
                    lastSetPage();
                }
                finally
                {
                    if (lastSetPage == SetSelection)
                    {
                        SuppressShow = false;
                    }
                }
            }

            SubdivisionEditor.Addin.SubDEditor.Redraw();
            if (this.editSubdPropertyPage != null)
            {
                if (baseForm == null)
                {
                    baseForm = new UIEmptyParent();
                    baseForm.BackColor = SubdivisionEditor.Addin.backColor;
                }

                // baseForm is laid out before its handle goes to commandForm; reading Handle
                // creates the native window when it does not exist yet.
                baseForm.PerformLayout();

                if (commandForm != null)
                    commandForm.SetWindowHandlex64(baseForm.Handle.ToInt64());

                if (conversionOptions == null)
                {
                        // UIConversionOptions receives the current edit object, which is null when
                        // that object is not a VPGASubDObject.
                        VPGASubDObject subDObj =
                        Global.GetEditObject() as VPGASubDObject;
                        conversionOptions = new UIConversionOptions(subDObj); 
                }

                conversionForm.SetWindowHandlex64(conversionOptions.Handle.ToInt64());

                if (viewing == null)
                {
                    viewing = new UIViewingGroup();
                }

                viewingForm.SetWindowHandlex64(viewing.Handle.ToInt64());

                if (retopo == null)
                {
                   retopo = new UIRetopoGroup();
                }
                retopoForm.SetWindowHandlex64(retopo.Handle.ToInt64());

                if (selGroup == null)
                {
                    selGroup = new UISelectionGroup();
                }
                selectionForm.SetWindowHandlex64(selGroup.Handle.ToInt64());

                if (refMeshBaseForm == null)
                {
                    refMeshBaseForm = new UIEmptyParent();
                }
                refSelectionForm.SetWindowHandlex64(refMeshBaseForm.Handle.ToInt64());


                // Show2 runs only after every handle is bound; the active document, if there is
                // one, is then redrawn so the view matches the page.
                this.editSubdPropertyPage.Show2(0);

                ModelDoc2 pDoc = SubdivisionEditor.Addin.ActiveModDoc;
                if (pDoc != null)
                    pDoc.GraphicsRedraw2();
            }
        }

        /// <summary>
        /// Closes the host page, passing false, when one exists; fields are cleared separately by
        /// OnClose.
        /// </summary>
        public override void Close()
        {
            if (editSubdPropertyPage != null)
                editSubdPropertyPage.Close(false);
        }

        /// <summary>
        /// Unlike most tool setters, this does not call SetSelectionOff. SetDrawEdgesMessage sets
        /// the layout with the command group open, and IsSelectionMode is cleared only at the end.
        /// </summary>
        public void SetInsertEdges()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetInsertEdges;
                return;
            }

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.insertEdgesGroup = new UIInsertEdgesGroup();
                this.baseForm.Controls.Add(insertEdgesGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UIPolyMod_Lbl_InsertEdges;
            }

            // The instruction is a single localized string passed through a StringBuilder.
            StringBuilder sb = new StringBuilder();
            sb.Append(CommandStrings.PMP_InsEdgesInstrText1);

            SetDrawEdgesMessage(sb.ToString(), CommandStrings.PMP_ActionRequired, true);
            IsSelectionMode = false;

        }

        /// <summary>
        /// Places the same UIInsertEdgesGroup panel and title as SetInsertEdges but shows the
        /// draw-edges instruction.
        /// </summary>
        public void SetCreateEdges()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetCreateEdges;
                return;
            }

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.insertEdgesGroup = new UIInsertEdgesGroup();
                this.baseForm.Controls.Add(insertEdgesGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UIPolyMod_Lbl_InsertEdges;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(CommandStrings.PMP_DrawEdgesInstrText);

            SetDrawEdgesMessage(sb.ToString(), CommandStrings.PMP_ActionRequired, true);
            IsSelectionMode = false;
        }

        /// <summary>
        /// Leaves baseForm empty and hides the command group through SetDrawEdgesMessage(false), so
        /// only the instruction and the viewing group guide the operation.
        /// </summary>
        public void SetDrawEdges()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetDrawEdges;
                return;
            }

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();              
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_DrawEdges;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(CommandStrings.PMP_DrawEdgesInstrText);

            SetDrawEdgesMessage(sb.ToString(), CommandStrings.PMP_ActionRequired, false);
            IsSelectionMode = false;
        }

        /// <summary>
        /// Needs no panel: SetPageMessage shows the viewing group, hides the command group (its
        /// flag defaults to false) and leaves OK disabled.
        /// </summary>
        public void SetPaintFaces()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetPaintFaces;
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(CommandStrings.PMP_PaintFacesInstrText);

            SetPageMessage(sb.ToString(), CommandStrings.PMP_ActionRequired, true);
            IsSelectionMode = false;
            this.editSubdPropertyPage.Title = CommandStrings.UIPolyMod_Lbl_PaintFaces;
        }      

        /// <summary>
        /// Places UIAutoFillGrid, then SetWrapAroundMessage enables OK and hides the viewing group
        /// that SetSelectionOff had shown.
        /// </summary>
        public void SetAutoFillGrid()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetAutoFillGrid;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.autoFillGridGroup = new UIAutoFillGrid();
                this.baseForm.Controls.Add(autoFillGridGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_WrapAround;
            }

            SetWrapAroundMessage(CommandStrings.UISubDMod_Tip_WrapAround, 
                CommandStrings.PMP_ActionRequired);
        }

        /// <summary>
        /// Empties baseForm and shows the instruction. SetPageMessage disables OK and the following
        /// SetGreenCheckEnabled(true) enables it again, so the order of these two calls matters.
        /// </summary>
        public void SetFaceGrid()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetFaceGrid;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(CommandStrings.PMP_FaceGridInstrText);

            SetPageMessage(sb.ToString(), CommandStrings.PMP_ActionRequired, true);
            SetGreenCheckEnabled(true);
            IsSelectionMode = false;
            this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_FaceGrid;
        }

        /// <summary>
        /// Like SetPaintFaces, this places no panel and leaves OK disabled; the layout comes only
        /// from SetPageMessage.
        /// </summary>
        public void SetSlice()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetSlice;
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(CommandStrings.PMP_SliceInstrText1);

            SetPageMessage(sb.ToString(), CommandStrings.PMP_ActionRequired, true);
            IsSelectionMode = false;
            this.editSubdPropertyPage.Title = CommandStrings.UIPolyMod_Lbl_Slice;
        }


        public void SetExtrude()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetExtrude;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.extrudeGroup = new UIExtrudeGroup();
                this.baseForm.Controls.Add(extrudeGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_Extrude;
            }
        }

        public void SetEdgeExtrude()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetEdgeExtrude;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.edgeExtrudeGroup = new UIEdgeExtrudeGroup();
                this.baseForm.Controls.Add(edgeExtrudeGroup);
                this.baseForm.Show();
                // SetEdgeExtrude, SetBevel and SetInset all set the same OffsetLoops title.
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_OffsetLoops;
            }
        }

        public void SetBevel()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetBevel;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.bevelGroup = new UIBevelGroup();
                this.baseForm.Controls.Add(bevelGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_OffsetLoops;
            }
        }

        public void SetInset()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetInset;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.insetGroup = new UIInsetGroup();
                this.baseForm.Controls.Add(insetGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_OffsetLoops;
            }
        }

        public void SetBridge()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetBridge;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.bridgeGroup = new UIBridgeGroup();
                this.baseForm.Controls.Add(bridgeGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_Bridge;
            }
        }

        public void SetExtend()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetExtend;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.extendGroup = new UIExtendGroup();
                this.baseForm.Controls.Add(extendGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_Extend;
            }
        }

        /// <summary>
        /// After the panel is placed, SetPageMessage shows both the viewing and command groups and
        /// disables OK. The title is set again afterwards, so it applies even when baseForm is
        /// null.
        /// </summary>
        public void SetSymmetry()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetSymmetry;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.symGroup = new UISymmetryGroup();
                this.baseForm.Controls.Add(symGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_Mirror;
            }


            StringBuilder sb = new StringBuilder();
            sb.Append(CommandStrings.PMP_MirrorInstrText1);

            SetPageMessage(sb.ToString(), 
                CommandStrings.PMP_ActionRequired, true, true);

            this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_Mirror;

        }

        public void SetHinge()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetHinge;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.hingeGroup = new UIFaceHingeGroup();
                this.baseForm.Controls.Add(hingeGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_Hinge;
            }
        }

        /// <summary>
        /// Requires baseForm, which Show creates, because the panel is added without a null test.
        /// </summary>
        public void SetSubDSmooth()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetSubDSmooth;
                return;
            }

            SetSelectionOff();

            baseForm.Controls.Clear();

            this.smoothGroup = new UISmoothGroup();
            baseForm.Controls.Add(smoothGroup);
            baseForm.Show();
            this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_SubDSmooth;
        }

        /// <summary>
        /// Same requirement as SetSubDSmooth: baseForm must already exist.
        /// </summary>
        public void SetFaceGroupWithAngle()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetFaceGroupWithAngle;
                return;
            }

            SetSelectionOff();

            baseForm.Controls.Clear();

            this.faceGroupWithAngleGroup = new UIFaceGroupWithAngle();
            baseForm.Controls.Add(faceGroupWithAngleGroup);
            baseForm.Show();

            this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_FaceGroupWithAngle;
        }

        /// <summary>
        /// SetPageMessage with both flags true disables OK, and SetGreenCheckEnabled(true) right
        /// after it re-enables it.
        /// </summary>
        public void SetAddInterpolationMesh()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetAddInterpolationMesh;
                return;
            }

            SetSelectionOff();

            if (baseForm != null)
            {
                baseForm.Controls.Clear();

                this.interpolateGroup = new UIInterpolateGroup();
                baseForm.Controls.Add(interpolateGroup);
                baseForm.Show();
            }


            StringBuilder sb = new StringBuilder();
            sb.Append(CommandStrings.PMP_AddInterpolationMesh_Instr);

            SetPageMessage(sb.ToString(), CommandStrings.PMP_ActionRequired, true, true);
            SetGreenCheckEnabled(true);
            IsSelectionMode = false;

            this.editSubdPropertyPage.Title = CommandStrings.UISubDApp_Lbl_AddInterpolationMesh;
        }

        public void SetBend()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetBend;
                return;
            }
            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.bendGroup = new UIBendGroup();
                this.baseForm.Controls.Add(bendGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_Bend;
            }

            string msg1 = CommandStrings.PMP_BendInstrText1;
            string msg2 = CommandStrings.PMP_BendInstrText2;
            string msg3 = CommandStrings.PMP_BendInstrText3;
            string msg4 = CommandStrings.PMP_BendInstrText4;
            string msg5 = CommandStrings.PMP_BendInstrText5;
            string msg6 = CommandStrings.PMP_BendInstrText6;

            // Six localized lines are joined with five newlines before SetBendMessage shows them
            // expanded with OK enabled.
            string msg = msg1 + "\n" + msg2 + "\n" +
                msg3 + "\n" + msg4 + "\n" + msg5 + "\n" + msg6;

            SetBendMessage(msg, CommandStrings.PMP_ActionRequired);
        }


        public void SetTwist()
        {
            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetTwist;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.twistGroup = new UITwistGroup();
                this.baseForm.Controls.Add(twistGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_Twist;
            }
        }

        public void SetThicken()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetThicken;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.thickenGroup = new UIThickenGroup();
                baseForm.Controls.Add(thickenGroup);
                baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_Thicken;
            }
        }


        public void SetTangencyOverride()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetTangencyOverride;
                return;
            }

            SetSelectionOff();

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.tangencyOverrideGroup = new UITangencyOverrideGroup();
                baseForm.Controls.Add(tangencyOverrideGroup);
                baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_OverrideTangency;
            }
        }
        
        

        /// <summary>
        /// The panel exists from here on, even when baseForm is null, and
        /// SetConstraintStartingBrep, ClearSurfaceConstraints and AcceptSurfaceConstraints use it.
        /// UpdateUI(true) adds the surface selection group, SetSelectionOff(false, true) opens the
        /// command group and rebuilds with the selector still requested, and the retopo group is
        /// hidden. The panel then goes into baseForm, and the message opens the command group.
        /// </summary>
        public void SetSurfaceConstraintPicking()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetSurfaceConstraintPicking;
                return;
            }

             this.surfaceConstraintGroup = new UISurfaceConstraint();
 
            UpdateUI(true);
            SetSelectionOff(false, true);
            SetRetopoGroupPanelVisibility(false);

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.editSubdPropertyPage.Title = "Import Reference";

                this.baseForm.Controls.Add(surfaceConstraintGroup);
                this.baseForm.Show();
            }

            SetSurfaceConstraintMessage();
        }

        /// <summary>
        /// surfaceConstraintGroup is set only between SetSurfaceConstraintPicking and
        /// TurnOffSurfaceContraintPicking, so this must be called in that window.
        /// </summary>
        public void SetConstraintStartingBrep(IwBrep pOptBrep)
        {
            surfaceConstraintGroup.SetStartingBrep(pOptBrep);
        }

        /// <summary>
        /// Cancel discards the picked constraints and any other exit accepts them. The panel and
        /// selection box fields are then dropped so that AddControls can add them fresh, and
        /// SetSelection returns to the selection layout.
        /// </summary>
        public void TurnOffSurfaceContraintPicking(bool fromCancel = false)
        {
            if (fromCancel)
            {
                ClearSurfaceConstraints();
            }
            else
            {
                AcceptSurfaceConstraints();
                                 
            }
         
            this.constraintSelectionGroup = null;
            this.surfaceConstraintGroup = null;
            this.constraintSelectionList = null;

            SetSelection();
        }

        public void ClearSurfaceConstraints()
        {
            surfaceConstraintGroup.ClearCurrentConstraints();
        }

        public void AcceptSurfaceConstraints()
        {
            surfaceConstraintGroup.AcceptBrepChanges();
        }

        
        /// <summary>
        /// Requests the surface selector through SetSelectionOff(false, true) and empties baseForm;
        /// SetPlaneConstraintMessage then hides the command group, leaving the selection box as the
        /// working control.
        /// </summary>
        public void SetPlaneConstraintPicking()
        {

            if (SubdivisionEditor.Addin.ImportingFromFile)
            {
                m_lastSetPage = SetPlaneConstraintPicking;
                return;
            }

            SetSelectionOff(false, true);

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.editSubdPropertyPage.Title = "Select Constraint Planes";
                
            }

            SetPlaneConstraintMessage();

        }

        /// <summary>
        /// Not deferred during an import. Sets the level message and title, leaves selection mode,
        /// enables OK and Cancel, disables undo and redo, and then refreshes the viewing, selection
        /// and retopo panels as SetSelection does in selection mode.
        /// </summary>
        public void SetLevelOfDetail()
        {
            SetLevelOfDetailMessage();
            IsSelectionMode = false;
            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Okay, true);
            this.editSubdPropertyPage.EnableButton(
                (int)swPropertyManagerPageButtons_e.swPropertyManagerPageButton_Cancel, true);
            this.editSubdPropertyPage.EnableButton(
                UndoButton, false);
            this.editSubdPropertyPage.EnableButton(
                RedoButton, false);
           
            if (this.editSubdPropertyPage != null)
            {
                if (viewing != null)
                    this.viewing.UpdateUI();

                if (selGroup != null)
                    selGroup.UpdateUI();
                if (retopo != null)
                    retopo.UpdateSelectionUI();
            }
        }

        /// <summary>
        /// Opens the command group directly rather than through SetSelectionOff. IsSelectionMode,
        /// the message, the buttons and the other groups keep their state, and the page is not
        /// rebuilt.
        /// </summary>
        public void SetClusterFaces()
        {
            //Turn cmdGroup visibility ON
            this.cmdPropertyGroup.Expanded = true;
            this.cmdPropertyGroup.Visible = true;
           

            if (this.baseForm != null)
            {
                this.baseForm.Controls.Clear();

                this.clusterGroup = new UIClusterFacesGroup();
                this.baseForm.Controls.Add(clusterGroup);
                this.baseForm.Show();
                this.editSubdPropertyPage.Title = CommandStrings.UISubDMod_Lbl_ClusterFaces;
            }
        }

        /// <summary>
        /// Requires refMeshSelGroup from SetReferenceMeshSelection; the panel restores its saved
        /// mesh state and stays in place.
        /// </summary>
        public void ResetSavedReferenceMesh()
        {                
            refMeshSelGroup.RestoreMeshStateOnCancel();
        }

        /// <summary>
        /// Discards the saved state and drops both reference-mesh objects, so the next Show creates
        /// a new refMeshBaseForm and a later SetReferenceMeshSelection creates a new panel inside
        /// it.
        /// </summary>
        public void ClearSavedReferenceMesh()
        {
            refMeshSelGroup.ClearSavedMeshState();
            refMeshBaseForm = null;
            refMeshSelGroup = null;
        }
    }
}
