/*
 * Provides a WinForms panel of advanced editing options for the current subdivision edit object,
 * keeping each check box, number box and snap button in step with the active selection command
 * mode. The constructor builds the designer controls first, then adds the retopology options and
 * the two slider number boxes in code, then calls InitControls to copy the mode's state into them.
 * After that, control handlers write user changes back to the mode or to the edit object's
 * executor, and then invalidate geometry or repaint the main window. The mode's
 * PropertyChangedEvent re-runs InitControls, while the three bool flags keep handlers from echoing
 * values that the code itself is pushing into controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.Poly;
using TeltaZo.Power;
using TeltaZo.Power.ExtensionMethods;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.ExtensionMethods;
using TeltaZo.SubdivisionLibrary.GlobalFramework;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.VisualPGA.GeometryControls.ObjectTree;
using TeltaZo.Power.Platform.Resources.Strings;



namespace SolidWorksImporter
{
    /// <summary>
    /// Summary description for UIAdvancedGroup.
    /// </summary>
    public class UIAdvancedGroup : UserControl
    {
        #region Fields
        /// <summary>
        /// True only while InitControls runs; both number-box handlers return early then, so values
        /// loaded from the mode are not written straight back to it.
        /// </summary>
        private bool IsInInitControls;
        /// <summary>
        /// True only while UpdateCreaseStrengthDisplay refreshes the crease box; it blocks
        /// creaseBox_ValueChanged so that showing the selection's crease does not reassign it.
        /// </summary>
        private bool m_refreshingUI;
        /// <summary>
        /// Set by UpdateControls around its radio changes so the snap handlers skip re-executing a
        /// snap command that is already being reported.
        /// </summary>
        private bool m_suppresesCommand;

        /// <summary>
        /// Control width captured at the end of construction; the resize handler only widens group
        /// boxes when the feature manager width plus the offset exceeds it.
        /// </summary>
        private int minSize;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created lazily by SetStrings and reused on each later call, then released in Dispose.
        /// </summary>
        private IwToolTip m_tips;

        private ParsedNumberBox creaseBox;
        private CheckBox softSelCheck;
        private ParsedNumberBox softSelBox;
        public CheckBox selectionFilterCheck;
        private CheckBox creaseCheck;
        private CheckBox quickMoveCheck;
        private CheckBox constrainedCheck;
        public CheckBox vertEditorCheck;
        public CheckBox sectionCheck;
        public CheckBox triadCheck;
        public CheckBox alignmentCheck;
        private CheckBox selectConnectedCheck;
        private CheckBox unconstrainedModeCheck;
        private RadioButton normalSnapRadio;
        private RadioButton closestSnapRadio;
        #endregion

        #region Properties
        /// <summary>
        /// Edit object accessor
        /// </summary>
        private VPGASubDObject Subd
        {
            // Resolved again on every access, so it follows whatever the current edit object is;
            // it is null when that object is not a VPGASubDObject.
            get { return Global.GetEditObject() as VPGASubDObject; }
        }

        /// <summary>
        /// Selection mode accessor
        /// </summary>
        private VPGASubObjectSelectionCmdMode SelectionMode
        {
            get
            {
                // Each read re-queries the global mode. UpdateUI reads it several times, so it
                // sees the mode current at each read.
                VPGASubObjectSelectionCmdMode mode = Global.GetSelectionCmdMode();

                // The first access hooks InitControls to the mode's change event, so later mode
                // changes refresh this panel. A handler that is already present is never replaced.
                if (mode != null && mode.PropertyChangedEvent == null)
                    mode.PropertyChangedEvent = InitControls;
                return mode;
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Class constructor
        /// </summary>
        public UIAdvancedGroup()
        {
            // Must run first because InitRetopoOptions and InitParsedNumberBoxes both use
            // designer-created check boxes, such as softSelCheck and creaseCheck, in their layout
            // calls.
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;

            // Initialize retopo options that are not built in the design view
            this.InitRetopoOptions();

            // Initialize parsed number boxes that are not built in the design view
            this.InitParsedNumberBoxes();

            // Set the soft selection box's unit type
            softSelBox.TypeOfUnits = UnitsTextBox.UnitType.Unitless;

            // Runs only after both helper initializers, because InitControls reads
            // unconstrainedModeCheck and pushes values into softSelBox and creaseBox.
            InitControls();

            // Taken after every control is added and laid out, so the AutoSize grow-and-shrink
            // width reflects the full contents.
            minSize = this.Width;
        }

        private void InitRetopoOptions()
        {
            // Builds the unconstrained-mode check and the two snap radio buttons in code. They sit
            // in the same parent, so WinForms lets at most one of the radios be checked at a time.
            this.unconstrainedModeCheck = new System.Windows.Forms.CheckBox();
            this.closestSnapRadio = new System.Windows.Forms.RadioButton();
            this.normalSnapRadio = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();

            // unconstrainedModeCheck
            this.unconstrainedModeCheck.Location = new System.Drawing.Point(7, 146);
            this.unconstrainedModeCheck.Margin = new System.Windows.Forms.Padding(4);
            this.unconstrainedModeCheck.Name = "unconstrainedModeCheck";
            this.unconstrainedModeCheck.Size = new System.Drawing.Size(160, 17);
            this.unconstrainedModeCheck.TabIndex = 0;
            this.unconstrainedModeCheck.Text = "Unconstrained Mode";
            this.unconstrainedModeCheck.UseVisualStyleBackColor = true;
            this.unconstrainedModeCheck.CheckedChanged += new System.EventHandler(this.unconstrainedModeCheck_CheckedChanged);
            // Called before the check box is added to Controls; it is given both the new check and
            // this panel.
            SwUICallback.ShiftLowerToolBoxes(unconstrainedModeCheck, this);

            // 
            // closestSnapRadio
            // 
            this.closestSnapRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.closestSnapRadio.BackgroundImage = global::SolidWorksImporter.Properties.Resources.snap_closest_pt_24;
            this.closestSnapRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            // Set before the CheckedChanged handler is attached, so the default selection raises
            // no event and runs no snap command during construction.
            this.closestSnapRadio.Checked = true;
            this.closestSnapRadio.Location = new System.Drawing.Point(4, 206);
            this.closestSnapRadio.Margin = new System.Windows.Forms.Padding(4);
            this.closestSnapRadio.Name = "closestSnapRadio";
            this.closestSnapRadio.Size = new System.Drawing.Size(32, 32);
            this.closestSnapRadio.TabIndex = 15;
            this.closestSnapRadio.TabStop = true;
            this.closestSnapRadio.UseVisualStyleBackColor = true;
            // Both radios share TabIndex 15 and TabStop true.
            this.closestSnapRadio.CheckedChanged += new System.EventHandler(this.closestSnapCheck_CheckedChanged);
            // 
            // normalSnapRadio
            // 
            this.normalSnapRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.normalSnapRadio.BackgroundImage = global::SolidWorksImporter.Properties.Resources.snap_normal_24;
            this.normalSnapRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.normalSnapRadio.Location = new System.Drawing.Point(36, 206);
            this.normalSnapRadio.Margin = new System.Windows.Forms.Padding(4);
            this.normalSnapRadio.Name = "normalSnapRadio";
            this.normalSnapRadio.Size = new System.Drawing.Size(32, 32);
            this.normalSnapRadio.TabIndex = 15;
            this.normalSnapRadio.TabStop = true;
            this.normalSnapRadio.UseVisualStyleBackColor = true;
            this.normalSnapRadio.CheckedChanged += new System.EventHandler(this.normalSnapCheck_CheckedChanged);

            #region Added in scalability refactor
            // Add the controls to the UIAdvancedGroup
            this.Controls.Add(this.unconstrainedModeCheck);
            // Added after the designer controls, so these end up later in the Controls collection
            // than anything InitializeComponent added.
            this.Controls.Add(this.normalSnapRadio);
            this.Controls.Add(this.closestSnapRadio); 
            #endregion

            // ResumeLayout(false) resumes without forcing an immediate layout pass. The pass
            // happens at the end of InitParsedNumberBoxes.
            this.ResumeLayout(false);

        }

        private void InitParsedNumberBoxes()
        {
            // The slider boxes are created here instead of in the designer. Their ValueChanged
            // handlers are attached before Minimum, Maximum and other settings are applied further
            // down.
            this.softSelBox = new ParsedNumberBox();
            this.creaseBox = new ParsedNumberBox();

            ((System.ComponentModel.ISupportInitialize)(this.softSelBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creaseBox)).BeginInit();

            // softSelBox
            this.softSelBox.HasSlider = true;
            this.softSelBox.Location = new System.Drawing.Point(36, 40);
            this.softSelBox.Margin = new System.Windows.Forms.Padding(4);
            this.softSelBox.Name = "softSelBox";
            this.softSelBox.Size = new System.Drawing.Size(130, 20);
            this.softSelBox.TabIndex = 1;
            this.softSelBox.AllowFunctions = false;
            this.softSelBox.ValueChanged += new System.EventHandler(this.softSelBox_ValueChanged);

            // creaseBox
            this.creaseBox.HasSlider = true;
            this.creaseBox.Location = new System.Drawing.Point(36, 84);
            this.creaseBox.Margin = new System.Windows.Forms.Padding(4);
            this.creaseBox.Name = "creaseBox";
            this.creaseBox.Size = new System.Drawing.Size(130, 20);
            this.creaseBox.TabIndex = 3;
            this.creaseBox.AllowFunctions = false;
            this.creaseBox.ValueChanged += new System.EventHandler(this.creaseBox_ValueChanged);

            #region Added in scalability refactor
            // Add the number boxes to UIAdvancedGroup
            this.Controls.Add(this.softSelBox);
            this.Controls.Add(this.creaseBox); 
            #endregion

            ((System.ComponentModel.ISupportInitialize)(this.softSelBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creaseBox)).EndInit();

            // Layout is suspended again so that collapsing both boxes and setting their ranges is
            // applied in the single ResumeLayout(true) pass at the end.
            this.SuspendLayout();

            // Both boxes start collapsed, matching their check boxes, which start unchecked. The
            // check handlers later expand or collapse them with the check state.
            SwUICallback.ExpandOrCollapseNumberBox(softSelCheck, softSelBox, false);
            SwUICallback.ExpandOrCollapseNumberBox(creaseCheck, creaseBox, false);

            // Initializing the property of the parsed boxes
            this.softSelBox.Minimum = 0;
            this.softSelBox.Maximum = 100;
            this.softSelBox.Increment = 1;
            this.softSelBox.DecimalPlaces = 1;
            this.softSelBox.Enabled = false;

            // Crease strength uses the same 0 to 100 range but shows whole numbers only, for
            // example 37 instead of 37.0.
            this.creaseBox.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
            this.creaseBox.Minimum = 0;
            this.creaseBox.Maximum = 100;
            this.creaseBox.DecimalPlaces = 0;
            this.creaseBox.Increment = 1;
            this.creaseBox.Enabled = false;
            this.creaseBox.ForceUpdateOnLostFocus = false;

            this.ResumeLayout(true);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Calls the global init controls method
        /// </summary>
        private void InitControls()
        {
            // The executor flag is the inverse of the check box, so an unchecked box, the default,
            // means constrained. It dereferences the edit object directly, with no null check.
            this.Subd.SubDExec.IsConstrainedToReferenceGeometry = !this.unconstrainedModeCheck.Checked;

            // The flag is set before UpdateUI assigns box values, so the two number-box handlers
            // ignore those assignments. The finally resets it even if UpdateUI or SetStrings
            // throws.
            IsInInitControls = true;
            try
            {
                UpdateUI();
                SetStrings();
            }
            finally
            {
                // The check-box handlers do not test this flag. When UpdateUI changes a check's
                // state, that check's handler still runs and writes the same value back to the
                // mode.
                IsInInitControls = false;
            }
        }

        /// <summary>
        /// Updates the closest snap and normal snap buttons.
        /// </summary>
        /// <param name="commandName">The name of the command</param>
        public void UpdateControls(string commandName)
        {
            // Checking one radio unchecks its sibling, so CheckedChanged can fire on both buttons.
            // With the flag set, neither handler runs a command.
            m_suppresesCommand = true;

            // Command names other than the two snap labels leave both radios unchanged.
            if (commandName == CommandLabels.ClosestSnap)
                this.closestSnapRadio.Checked = true;
            else if (commandName == CommandLabels.NormalSnap)
                this.normalSnapRadio.Checked = true;

            // This is reset without a try/finally, so the flag stays true if a radio handler
            // throws.
            m_suppresesCommand = false;
        }

        /// <summary>
        /// Sets the initial strings
        /// </summary>
        private void SetStrings()
        {
            this.softSelCheck.Text = CommandStrings.UIAdvGrp_SoftSelection;
            this.creaseCheck.Text = CommandStrings.UIAdvGrp_EdgeWeight;
            this.quickMoveCheck.Text = CommandStrings.UIAdvGrp_QuickMove;
            this.constrainedCheck.Text = CommandStrings.UIAdvGrp_ConstrMove;
            this.selectConnectedCheck.Text = CommandStrings.UIAdvGrp_Lbl_SelectConnected;

            // One IwToolTip is created on the first call and reused, since SetStrings runs every
            // time InitControls does.
            if (m_tips == null)
                m_tips = new IwToolTip();
            // Tooltips are re-registered on every call, so a repeated InitControls refreshes the
            // same controls on the shared tooltip instance.
            IwToolTip tips = m_tips;

            // soft selection check
            tips.SetToolTip(this.softSelCheck, CommandStrings.UIAdvGrp_SoftSelCheck);

            // soft selection box
            tips.SetToolTip(this.softSelBox, CommandStrings.UIAdvGrp_SoftSelBox);

            // crease check
            tips.SetToolTip(this.creaseCheck, CommandStrings.UIAdvGrp_CreaseCheck);

            // crease box
            tips.SetToolTip(this.creaseBox, CommandStrings.UIAdvGrp_CreaseBox);

            // constrained
            tips.SetToolTip(this.constrainedCheck, CommandStrings.UIAdvGrp_ConstrainedCheck);

            // QuickMove
            tips.SetToolTip(this.quickMoveCheck, CommandStrings.UIAdvGrp_QuickMoveCheck);

            // selection filter
            tips.SetToolTip(this.selectionFilterCheck, CommandStrings.UIAdvGrp_SelectionFilterCheck);

            // section 
            tips.SetToolTip(this.sectionCheck, CommandStrings.UIAdvGrp_SectionCheck);

            // alignment
            tips.SetToolTip(this.alignmentCheck, CommandStrings.UIAdvGrp_AlignmentCheck);

            // vert editor
            tips.SetToolTip(this.vertEditorCheck, CommandStrings.UIAdvGrp_VertEditorCheck);

            // triad editor
            tips.SetToolTip(this.triadCheck, CommandStrings.UIAdvGrp_TriadCheck);

            // Select connected
            tips.SetToolTip(this.selectConnectedCheck, CommandStrings.UIAdvGrp_Tip_SelectConnected);

            // Unconstrained Mode
            tips.SetToolTip(this.unconstrainedModeCheck, CommandStrings.UIAdvGrp_unconstrainedCheck);

            // Closest snap
            tips.SetToolTip(this.closestSnapRadio, CommandStrings.UIAdvGrp_ClosestSnapButton);

            // Normal snap
            tips.SetToolTip(this.normalSnapRadio, CommandStrings.UIAdvGrp_NormalSnapButton);
        }

        /// <summary>
        /// Updates the UI to reflect the current selection mode
        /// </summary>
        public void UpdateUI()
        {
            // Without a selection mode, every control keeps its current value, and SetStrings
            // still runs afterwards from InitControls.
            if (SelectionMode == null) return;

            // The mode stores floats and the boxes take decimals. A mode value of 2.5 rings is
            // shown as 2.5 with one decimal place, while crease strength is shown with none.
            softSelBox.Value = (decimal)SelectionMode.SoftSelectionRings;
            creaseBox.Value = (decimal)SelectionMode.CreaseStrength;

            softSelCheck.Checked = SelectionMode.SoftSelectionEnabled;
            creaseCheck.Checked = SelectionMode.PartialCreaseEnabled;
            quickMoveCheck.Checked = SelectionMode.QuickMoveEnabled;
            // Unlike the lines above, the statement after this one copies from the check box into
            // the mode, not from the mode into the control.
            constrainedCheck.Checked = SelectionMode.ConstrainedMove;

            // Update for select connected check
            SelectionMode.ConnectedMode = selectConnectedCheck.Checked;
        }

        /// <summary>
        /// Updates the crease value when the selection is changed.
        /// </summary>
        public void UpdateCreaseStrengthDisplay()
        {
            if (SelectionMode != null)
            {
                // While the flag is set, the crease box's ValueChanged does not reassign the
                // crease strength to the selection; it is cleared at the end of this block.
                m_refreshingUI = true;
                creaseBox.Value = (decimal)SelectionMode.CreaseStrength;

                // update if varying edges are selected
                if (!IsValidSelectionForCreaseValueChanged())
                {
                    // Only the displayed text is replaced. For example, selected edges creased
                    // 0.5, 0.5 and 1.0 with a mode strength of 0.5 fail the check, so "varies" is
                    // shown while the box's Value stays 0.5.
                    creaseBox.Text = "varies";
                    creaseBox.Update();
                }
                m_refreshingUI = false;
            }
        }
        #endregion

        #region Handlers

        private void selectConnectedCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            // Runs on every toggle, with no IsInInitControls guard, and reads SelectionMode
            // without a null check.
            SelectionMode.ConnectedMode = selectConnectedCheck.Checked;
        }

        /// <summary>
        /// Unconstrained mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///
        private void unconstrainedModeCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;

            // Every CheckedChanged handler here compares sender with its field, so the body runs
            // only for the control that the handler was written for.
            if (cb == this.unconstrainedModeCheck)
            {
                VPGASubDObject subd = Global.GetEditObject() as VPGASubDObject;
                // check if the feature is checked to unconstrained mode
                if (cb.Checked)
                {
                    // Checked means unconstrained, so the flag is cleared and the method returns
                    // early; an unchecked box falls through and sets the flag back to true.
                    subd.SubDExec.IsConstrainedToReferenceGeometry = false;
                    return;
                }

                subd.SubDExec.IsConstrainedToReferenceGeometry = true;

            }

        }

        /// <summary>
        /// Handles the turning on and off of the soft selection boolean
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void softSelCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;

            if (cb == this.softSelCheck)
            {
                // The mode flag, the box's enabled state and its expanded state all follow the one
                // check value, so the slider only appears and accepts input when soft selection is
                // on.
                SelectionMode.SoftSelectionEnabled = cb.Checked;
                softSelBox.Enabled = cb.Checked;
                SwUICallback.ExpandOrCollapseNumberBox(softSelCheck, softSelBox, cb.Checked);

                // The edit object is fetched as a base object here, so this step runs whenever any
                // edit object exists, not just a VPGASubDObject.
                var geo = Global.GetEditObject();
                if (geo != null)
                {
                    // Mesh attributes are rebuilt and the display is invalidated, so the
                    // soft-selection falloff redraws before the main window repaints.
                    geo.SetAllMeshesAttributes(true);
                    geo.Invalidate(ValidationTypes.Display);
                }

                // force a repaint of the main window
                UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// handles partial crease being turned on and off
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void creaseCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == this.creaseCheck)
            {
                // The box is enabled and expanded before the mode flag changes, the reverse of the
                // order used in the soft selection handler.
                creaseBox.Enabled = cb.Checked;
                SwUICallback.ExpandOrCollapseNumberBox(creaseCheck, creaseBox, cb.Checked);

                // Switching partial crease on or off does not invalidate geometry; it only
                // repaints.
                SelectionMode.PartialCreaseEnabled = cb.Checked;

                // force a repaint of the main window
                UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Handles the soft selection ring box value being changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void softSelBox_ValueChanged(object sender, EventArgs e)
        {
            // returning while still initializing, no editobject exists yet
            if (IsInInitControls) return;

            // The sender cast and compare mirror the check-box handlers, so a box raising this
            // event for another box would be ignored.
            ParsedNumberBox np = sender as ParsedNumberBox;

            if (np == this.softSelBox)
            {
                // The decimal is narrowed to float for the mode. After this the gizmo is
                // re-snapped, because a new ring count changes the selection's influence area.
                SelectionMode.SoftSelectionRings = (float)np.Value;

                // snap the gizmo to the new spot
                SelectionMode.SnapGizmoPlacementToSelection(false, false);

                var geo = Global.GetEditObject();
                if (geo != null)
                {
                    geo.SetAllMeshesAttributes(true);
                    geo.Invalidate(ValidationTypes.Display);
                }

                // force a repaint of the main window
                UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Determines if the edges all have the same crease value
        /// </summary>
        /// <param name="edges">the edges</param>
        /// <returns>true if all have the same value</returns>
        private bool DoesSelectionHaveSameCreaseValue(IwTArray<IwPolyEdge> edges)
        {
            // Every edge is compared with the mode's current strength, not with the first edge.
            // The bool that IsSubDCrease returns is ignored, and only its out value is used.
            double creaseValue = SelectionMode.CreaseStrength;
            foreach (IwPolyEdge edge in edges)
            {
                double thisCrease;
                edge.IsSubDCrease(out thisCrease);
                // Exact double equality is used, so 0.5 against 0.50000001 counts as different and
                // the display shows "varies".
                if (thisCrease != creaseValue)
                {
                    return false;
                }
            }
            // An empty edge array has nothing to compare against, so it counts as uniform.
            return true;
        }

        /// <summary>
        /// Determines if the current selection is valid for a crease value change.
        /// </summary>
        /// <returns></returns>
        private bool IsValidSelectionForCreaseValueChanged()
        {
            // Returns true, so the numeric value is shown, when there is no selection, when
            // vertices are selected, or when the selection is of a type not handled below.
            if (this.Subd.SubDExec.CurrentSelection != null)
            {
                PolyEdgeSelection edgeSel = this.Subd.SubDExec.CurrentSelection as PolyEdgeSelection;
                PolyVertexSelection vertSel = this.Subd.SubDExec.CurrentSelection as PolyVertexSelection;

                // For an edge selection, the selected edges themselves are compared.
                if (edgeSel != null)
                {
                    IwTArray<IwPolyEdge> edgs = edgeSel.GetSelectedEdges(false);
                    return DoesSelectionHaveSameCreaseValue(edgs);
                }

                // The vertex selection is only used to skip the face branch; vertices never take
                // part in the comparison.
                if (vertSel == null)
                {
                    IwTArray<IwPolyEdge> edgs = new IwTArray<IwPolyEdge>();
                    PolyFaceSelection faceSel = this.Subd.SubDExec.CurrentSelection as PolyFaceSelection;
                    if (faceSel != null)
                    {
                        // For a face selection, the edges around the selected region are compared
                        // instead of the faces.
                        edgs = faceSel.GetEdgesSurroundingSelection();
                        return DoesSelectionHaveSameCreaseValue(edgs);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handleds the text changed event of the crease strength box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void creaseBox_ValueChanged(object sender, EventArgs e)
        {
            // Both guards are needed: one covers initial loading in InitControls, and the other
            // covers UpdateCreaseStrengthDisplay refreshing the value when the selection changes.
            if (IsInInitControls || m_refreshingUI) return;
            ParsedNumberBox np = sender as ParsedNumberBox;

            if (np == this.creaseBox)
            {
                // The decimal is narrowed to float. Unlike soft selection, the handler then
                // invalidates topology, because crease weights change the subdivided shape.
                SelectionMode.CreaseStrength = (float)np.Value;

                var geo = Global.GetEditObject();
                if (geo != null)
                {
                    geo.Invalidate(ValidationTypes.Topology);
                }

                // force a repaint of the main window
                UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// performs some action after selection filter is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectionFilterCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == this.selectionFilterCheck)
            {
                // Opens or hides the advanced selection window to match the button's pressed
                // state.
                SubdivisionEditor.Addin.SubDEditor.AdvancedSelectionWindow.ChangeFormVisibility(cb.Checked);
            }
        }

        /// <summary>
        /// performs some action after quick move is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void quickMoveCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == this.quickMoveCheck)
            {
                // Only the mode flag and a repaint change here, with no geometry invalidation.
                SelectionMode.QuickMoveEnabled = cb.Checked;
                // force a repaint of the main window
                UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// performs some action after constrained is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void constrainedCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == this.constrainedCheck)
            {
                // As with quick move, this only updates the mode flag and repaints.
                SelectionMode.ConstrainedMove = cb.Checked;
                // force a repaint of the main window
                UICallback.RepaintMainWindow();
            }

        }

        /// <summary>
        /// Handles showing the vert editor window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vertEditorCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == this.vertEditorCheck)
            {
                // The window is toggled only when the editor exists; otherwise the button's state
                // changes with no other effect.
                if (SubdivisionEditor.Addin.SubDEditor != null)
                    SubdivisionEditor.Addin.SubDEditor.VertexEditorWindow.ChangeFormVisibility(cb.Checked);
            }
        }

        private void UIAdvancedGroup_Resize(object sender, EventArgs e)
        {
            UIAdvancedGroup uiAdvancedGroup = sender as UIAdvancedGroup;

            // The handler is wired to this panel's own Resize, so the sender is this instance.
            Control.ControlCollection objectsInAdvancedGroup = uiAdvancedGroup.Controls;
            for (int i = 0; i < objectsInAdvancedGroup.Count; i++)
            {
                Control c = objectsInAdvancedGroup[i];
                // An exact type compare is used, so only children that are plain GroupBox controls
                // are resized and subclasses are skipped.
                if (c.GetType() == typeof(GroupBox))
                {
                    GroupBox gb = c as GroupBox;

                    // This is queried once for each group box found, and the value is the same for
                    // every box during one resize.
                    int featureMgrWidth = SwUtilities.GetFeatureManagerWidth(); ;
                    int offSetWidth = 20;   // Adjusted by eye to leave a space between the toolboxes and the right
                                            // edge during re-sizing, since the FeatureManager width varies
                                            // across SW versions.

                    int sumWidth = featureMgrWidth + offSetWidth; // add the size of FeatureManager with the offset width

                    // For example, a feature manager width of 300 gives a sum of 320. That is
                    // above a captured width of 171, so the group box becomes 300 − 20 = 280 wide.
                    // A width of 0 or less is ignored.
                    if (featureMgrWidth > 0 && sumWidth > minSize)
                        gb.Width = featureMgrWidth - offSetWidth; // subtract the offset width
                }
            }
        }

        /// <summary>
        /// Handles showing the section window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sectionCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == this.sectionCheck)
            {
                if (SubdivisionEditor.Addin.SubDEditor != null)
                    SubdivisionEditor.Addin.SubDEditor.SectionWindow.ChangeFormVisibility(cb.Checked);
            }
        }

        /// <summary>
        /// show/hide advanced triad window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void triadCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == this.triadCheck)
            {
                if (SubdivisionEditor.Addin.SubDEditor != null)
                    SubdivisionEditor.Addin.SubDEditor.AdvancedTriadWindow.ChangeFormVisibility(cb.Checked);
            }

        }

        /// <summary>
        /// Switch to a Closest Pt. Snap
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closestSnapCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppresesCommand)
            {
                RadioButton rb = sender as RadioButton;
                if (rb == this.closestSnapRadio)
                {
                    // The executor's snap type is set before the command runs. Closest snapping
                    // maps to VertexSnap.
                    this.Subd.SubDExec.ReferenceGeometrySnapType = SnappingTypes.VertexSnap;
                    SubdivisionEditor.Addin.ExecuteCommand(CommandLabels.ClosestSnap);

                    // force a repaint of the main window
                    UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Switch to a Normal Snap
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void normalSnapCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppresesCommand)
            {
                RadioButton rb = sender as RadioButton;
                if (rb == this.normalSnapRadio)
                {
                    // Normal snapping maps to NormalSnap on the executor. As with closest snap,
                    // the type is set first and the command is executed afterwards.
                    this.Subd.SubDExec.ReferenceGeometrySnapType = SnappingTypes.NormalSnap;
                    SubdivisionEditor.Addin.ExecuteCommand(CommandLabels.NormalSnap);

                    // force a repaint of the main window
                    UICallback.RepaintMainWindow();
                }
                

            }
        }

        /// <summary>
        /// show/hide alignment window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void alignmentCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == this.alignmentCheck)
            {
                if (SubdivisionEditor.Addin.SubDEditor != null)
                    SubdivisionEditor.Addin.SubDEditor.AlignmentWindow.ChangeFormVisibility(cb.Checked);
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes the designer container and then the tooltip created by SetStrings.
                // Clearing the field afterwards means a repeated dispose does not release the
                // tooltip a second time.
                if (components != null)
                    components.Dispose();
                if (m_tips != null)
                    m_tips.Dispose();
                m_tips = null;
            }
            // Runs on both the disposing and the finalizer path, so the base control releases its
            // own resources either way.
            base.Dispose(disposing);
        }



        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIAdvancedGroup));
            this.softSelCheck = new System.Windows.Forms.CheckBox();
            this.creaseCheck = new System.Windows.Forms.CheckBox();
            this.quickMoveCheck = new System.Windows.Forms.CheckBox();
            this.constrainedCheck = new System.Windows.Forms.CheckBox();
            this.selectionFilterCheck = new System.Windows.Forms.CheckBox();
            this.vertEditorCheck = new System.Windows.Forms.CheckBox();
            this.sectionCheck = new System.Windows.Forms.CheckBox();
            this.triadCheck = new System.Windows.Forms.CheckBox();
            this.alignmentCheck = new System.Windows.Forms.CheckBox();
            this.selectConnectedCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // softSelCheck
            // 
            this.softSelCheck.Location = new System.Drawing.Point(7, 22);
            this.softSelCheck.Margin = new System.Windows.Forms.Padding(4);
            this.softSelCheck.Name = "softSelCheck";
            this.softSelCheck.Size = new System.Drawing.Size(160, 17);
            this.softSelCheck.TabIndex = 0;
            this.softSelCheck.Text = "Soft Selection";
            this.softSelCheck.UseVisualStyleBackColor = true;
            this.softSelCheck.CheckedChanged += new System.EventHandler(this.softSelCheck_CheckedChanged);
            // 
            // creaseCheck
            // 
            this.creaseCheck.Location = new System.Drawing.Point(7, 65);
            this.creaseCheck.Margin = new System.Windows.Forms.Padding(4);
            this.creaseCheck.Name = "creaseCheck";
            this.creaseCheck.Size = new System.Drawing.Size(160, 17);
            this.creaseCheck.TabIndex = 2;
            this.creaseCheck.Text = "Edge Weight";
            this.creaseCheck.UseVisualStyleBackColor = true;
            this.creaseCheck.CheckedChanged += new System.EventHandler(this.creaseCheck_CheckedChanged);
            // 
            // quickMoveCheck
            // 
            this.quickMoveCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.quickMoveCheck.Location = new System.Drawing.Point(7, 110);
            this.quickMoveCheck.Margin = new System.Windows.Forms.Padding(4);
            this.quickMoveCheck.Name = "quickMoveCheck";
            this.quickMoveCheck.Size = new System.Drawing.Size(160, 17);
            this.quickMoveCheck.TabIndex = 4;
            this.quickMoveCheck.TabStop = false;
            this.quickMoveCheck.Text = "Quick Move";
            this.quickMoveCheck.UseVisualStyleBackColor = true;
            this.quickMoveCheck.CheckedChanged += new System.EventHandler(this.quickMoveCheck_CheckedChanged);
            // 
            // constrainedCheck
            // 
            this.constrainedCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.constrainedCheck.Location = new System.Drawing.Point(7, 128);
            this.constrainedCheck.Name = "constrainedCheck";
            this.constrainedCheck.Size = new System.Drawing.Size(160, 17);
            this.constrainedCheck.TabIndex = 5;
            this.constrainedCheck.TabStop = false;
            this.constrainedCheck.Text = "Constrained Move";
            this.constrainedCheck.UseVisualStyleBackColor = true;
            this.constrainedCheck.CheckedChanged += new System.EventHandler(this.constrainedCheck_CheckedChanged);
            // 
            // selectionFilterCheck
            // 
            this.selectionFilterCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.selectionFilterCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("selectionFilterCheck.BackgroundImage")));
            this.selectionFilterCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.selectionFilterCheck.Location = new System.Drawing.Point(4, 148);
            this.selectionFilterCheck.Name = "selectionFilterCheck";
            this.selectionFilterCheck.Size = new System.Drawing.Size(32, 32);
            this.selectionFilterCheck.TabIndex = 6;
            this.selectionFilterCheck.TabStop = false;
            this.selectionFilterCheck.UseVisualStyleBackColor = true;
            this.selectionFilterCheck.CheckedChanged += new System.EventHandler(this.selectionFilterCheck_CheckedChanged);
            // 
            // vertEditorCheck
            // 
            this.vertEditorCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.vertEditorCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vertEditorCheck.BackgroundImage")));
            this.vertEditorCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.vertEditorCheck.Location = new System.Drawing.Point(36, 148);
            this.vertEditorCheck.Name = "vertEditorCheck";
            this.vertEditorCheck.Size = new System.Drawing.Size(32, 32);
            this.vertEditorCheck.TabIndex = 7;
            this.vertEditorCheck.TabStop = false;
            this.vertEditorCheck.UseVisualStyleBackColor = true;
            this.vertEditorCheck.CheckedChanged += new System.EventHandler(this.vertEditorCheck_CheckedChanged);
            // 
            // sectionCheck
            // 
            this.sectionCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.sectionCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sectionCheck.BackgroundImage")));
            this.sectionCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.sectionCheck.Location = new System.Drawing.Point(68, 148);
            this.sectionCheck.Name = "sectionCheck";
            this.sectionCheck.Size = new System.Drawing.Size(32, 32);
            this.sectionCheck.TabIndex = 8;
            this.sectionCheck.TabStop = false;
            this.sectionCheck.UseVisualStyleBackColor = true;
            this.sectionCheck.CheckedChanged += new System.EventHandler(this.sectionCheck_CheckedChanged);
            // 
            // triadCheck
            // 
            this.triadCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.triadCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("triadCheck.BackgroundImage")));
            this.triadCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.triadCheck.Location = new System.Drawing.Point(100, 148);
            this.triadCheck.Name = "triadCheck";
            this.triadCheck.Size = new System.Drawing.Size(32, 32);
            this.triadCheck.TabIndex = 9;
            this.triadCheck.TabStop = false;
            this.triadCheck.UseVisualStyleBackColor = true;
            this.triadCheck.CheckedChanged += new System.EventHandler(this.triadCheck_CheckedChanged);
            // 
            // alignmentCheck
            // 
            this.alignmentCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.alignmentCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("alignmentCheck.BackgroundImage")));
            this.alignmentCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.alignmentCheck.Location = new System.Drawing.Point(132, 148);
            this.alignmentCheck.Name = "alignmentCheck";
            this.alignmentCheck.Size = new System.Drawing.Size(32, 32);
            this.alignmentCheck.TabIndex = 10;
            this.alignmentCheck.TabStop = false;
            this.alignmentCheck.UseVisualStyleBackColor = true;
            this.alignmentCheck.CheckedChanged += new System.EventHandler(this.alignmentCheck_CheckedChanged);
            // 
            // selectConnectedCheck
            // 
            this.selectConnectedCheck.Location = new System.Drawing.Point(7, 4);
            this.selectConnectedCheck.Margin = new System.Windows.Forms.Padding(4);
            this.selectConnectedCheck.Name = "selectConnectedCheck";
            this.selectConnectedCheck.Size = new System.Drawing.Size(160, 17);
            this.selectConnectedCheck.TabIndex = 11;
            this.selectConnectedCheck.Text = "Select Connected";
            this.selectConnectedCheck.UseVisualStyleBackColor = true;
            this.selectConnectedCheck.CheckedChanged += new System.EventHandler(this.selectConnectedCheck_CheckedChanged);
            // 
            // UIAdvancedGroup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.selectConnectedCheck);
            this.Controls.Add(this.softSelCheck);
            this.Controls.Add(this.alignmentCheck);
            this.Controls.Add(this.triadCheck);
            this.Controls.Add(this.sectionCheck);
            this.Controls.Add(this.creaseCheck);
            this.Controls.Add(this.vertEditorCheck);
            this.Controls.Add(this.quickMoveCheck);
            this.Controls.Add(this.constrainedCheck);
            this.Controls.Add(this.selectionFilterCheck);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "UIAdvancedGroup";
            this.Size = new System.Drawing.Size(171, 183);
            this.Resize += new System.EventHandler(this.UIAdvancedGroup_Resize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
