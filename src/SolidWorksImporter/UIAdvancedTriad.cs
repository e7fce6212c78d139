/*
 * Provides a floating panel of number boxes and toggles that both show and drive the transform
 * gizmo of the current selection command mode. Gizmo drags flow into the boxes through
 * UpdatePlacement. Edits flow back out through SetPlacement (translation), rotation_ValueChanged
 * and scale_ValueChanged, which each build a move, rotation or scale, apply it to the gizmo, have
 * the mode update and snap the gizmo, and repaint the main window. The m_insideValChanged flag is
 * shared by both directions, so values written into boxes by code are not applied again as edits,
 * and m_InitControls mutes the step and snap handlers while controls are being set. The per-kind
 * axis trackers are cleared by the other kinds, so switching between translate, rotate and scale
 * starts a fresh gizmo call.
 */
using System;
using System.Windows.Forms;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.GlobalFramework;
using TeltaZo.SubdivisionLibrary.Objects;
using TeltaZo.IwGeometry;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.Platform;
using TeltaZo.Power;

namespace SolidWorksImporter
{
    public partial class UIAdvancedTriad : FloatingWindow
    {
        /// <summary>
        /// Gizmo of the current selection command mode, or null when no such mode exists; every
        /// apply path checks it for null before changing anything.
        /// </summary>
        TransformGizmo TransGizmo
        {
            get
            {
                var selMode = Global.GetSelectionCmdMode();
                if (selMode != null)
                    return selMode.XFormGizmo;
                return null;
            }
        }
        /// <summary>
        /// Current selection command mode, read fresh on each access, so it can be null; some
        /// handlers test it before use and fall through quietly when it is missing.
        /// </summary>
        VPGASubObjectSelectionCmdMode SelectionMode
        {
            get
            {
                var selMode = Global.GetSelectionCmdMode();
                    return selMode;
            }
        }

        #region ==================== Fields: ====================

        /// <summary>
        /// Gizmo scale seen on the last UpdatePlacement, compared per component with the gizmo's
        /// new scale to tell which scale axes a drag changed; ResetNumberBoxes puts it back to (1,
        /// 1, 1).
        /// </summary>
        private IwVector3d m_lastScale = new IwVector3d(1.0, 1.0, 1.0);
        /// <summary>
        /// Snap angle restored when rotation lock is switched back on, and saved from the snap box
        /// when it is switched off.
        /// </summary>
        private double m_lastRotSnap = 45.0;
        
        /// <summary>
        /// Re-entry guard: true while code is writing boxes or applying a transform, so
        /// ValueChanged handlers fired by those writes skip their apply step. Each user saves and
        /// restores the previous value rather than forcing false.
        /// </summary>
        private bool m_insideValChanged;
        /// <summary>
        /// While true, stepControl_ValueChanged and rotationLockCheck_CheckedChanged return at
        /// once, so setting those controls from code does not count as a user edit.
        /// </summary>
        private bool m_InitControls;

        /// <summary>
        /// Rotation box value already applied; rotation_ValueChanged rotates only by the difference
        /// from it. Translation, scale and box resets zero it.
        /// </summary>
        private double m_origRot;
        /// <summary>
        /// Current increment of the three translation boxes; only positive values are kept,
        /// anything else falls back to 1.
        /// </summary>
        private double m_stepValue = 1.0;

        // ways to track what translate axis and 
        // rotation were last applied so if user wants
        // to reapply, the number box calcs are not interrupted
        private int m_transAxis = -1;
        /// <summary>
        /// 0, 1 or 2 for the X, Y or Z rotation axis last applied, -1 when none.
        /// </summary>
        private int m_rotAxis = -1;
        /// <summary>
        /// Bit mask of the scale axes last applied (X=1, Y=2, Z=4), -1 when none.
        /// </summary>
        private int m_scaleAxis = -1;
        /// <summary>
        /// When true the translation boxes hold the gizmo origin; when false they hold a move
        /// relative to it and go back to 0 after each apply.
        /// </summary>
        private bool m_useAbsoluteTrans = false;

        #endregion Fields

        #region ==================== Initialization: ====================

        /// <summary>
        /// InitializeComponent must run first: InitControls writes to designer controls and adds
        /// the number boxes beside them.
        /// </summary>
        public UIAdvancedTriad(CheckBox linkedUIToggle)
            : base(linkedUIToggle)
        {
            InitializeComponent();
            this.InitControls();
        }
        public UIAdvancedTriad(CheckBox linkedUIToggle, int left, int top)
            : base(linkedUIToggle, left, top)
        {
            InitializeComponent();
            this.InitControls();
        }

        /// <summary>
        /// Builds the number boxes, loads the pivot radios from the mode, sets localized text and
        /// default values, and keeps m_InitControls raised so the step and snap handlers ignore
        /// these writes.
        /// </summary>
        private void InitControls()
        {
            m_InitControls = true;
            InitParsedNumberBoxes();
            LoadRotationCombo();

            this.pivotGroup.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIAdvTriad_TriadPlacement;
            this.updateButton.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIAdvTriad_MoveStatTriadSel;

            this.tempRadio.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIAdvTriad_StatChangePos;
            this.dynamicRadio.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIAdvTriad_Dynamic;
            this.staticRadio.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIAdvTriad_StatMoveObj;

            // With lock on, the box shows the remembered angle (45 at start) and the check follows
            // whether that angle is above zero; with lock off both start cleared. The box is
            // enabled only with lock on.
            if (UsingRotationLock)
            {
                rotationLockNB.Value = (decimal)m_lastRotSnap;
                rotationLockCheck.Checked = m_lastRotSnap > IwMath.EffectiveZero;
            }
            else
            {
                rotationLockNB.Value = 0;
                rotationLockCheck.Checked = false;
            }
            rotationLockNB.Enabled = UsingRotationLock;
            SetText();

            // These writes can fire their handlers; zRot and zScale make Z the default rotation
            // and scale axis.
            rotation.Value = 0;
            this.zRot.Checked = true;
            this.zScale.Checked = true;

            xTrans.Value = 0;
            yTrans.Value = 0;
            zTrans.Value = 0;

            // Passing true keeps ResetStepValue from touching the translation increments.
            // ResetStepValue lowers m_InitControls when it returns, so the flag is already false
            // for the rest of this method.
            this.ResetStepValue(true);

            this.xTrans.ForceUpdateOnLostFocus = false;
            this.yTrans.ForceUpdateOnLostFocus = false;
            this.zTrans.ForceUpdateOnLostFocus = false;
            rotation.ForceUpdateOnLostFocus = false;
            scale.ForceUpdateOnLostFocus = false;

            // Every value box starts with AllowAutoFocus off; UpdatePlacement and the ValueChanged
            // handlers switch it on only for the box being driven and off again in their finally
            // blocks.
            rotation.AllowAutoFocus = false;
            scale.AllowAutoFocus = false;
            this.xTrans.AllowAutoFocus = false;
            this.yTrans.AllowAutoFocus = false;
            this.zTrans.AllowAutoFocus = false;

            this.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIAdvTriad_Header; 

            m_InitControls = false;
        }
        

        /// <summary>
        /// Copies the gizmo's current state into the boxes and axis toggles, typically while the
        /// gizmo is being dragged. It does nothing without a selected item, without a gizmo, or
        /// when already inside a value change, and it raises the guard so the box writes are not
        /// applied back as edits.
        /// </summary>
        public void UpdatePlacement()
        {
            var editObj = Global.GetEditObject();
            if (editObj == null ||
                editObj.AbsExecutive == null ||
                editObj.AbsExecutive.CurrentSelection == null ||
                editObj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
                return;

            // Saved so nested calls restore the caller's guard state instead of clearing it.
            bool prevInside = m_insideValChanged;

            try
            {
                TransformGizmo gizmo = this.TransGizmo;
                if (!m_insideValChanged &&
                     gizmo != null)
                {
                    m_insideValChanged = true;
                    IwAxis2Placement t = gizmo.LocalPlacement;

                    // Translate
                    if (m_useAbsoluteTrans)
                    {
                        // Absolute mode: a single-axis handle enables its own box and a plane
                        // handle enables both boxes of its plane, then all three boxes show the
                        // gizmo origin converted to the host's units.
                        if (gizmo.xTransformSelected ||
                            gizmo.xyTransformSelected ||
                            gizmo.zxTransformSelected)
                            xTrans.AllowAutoFocus = true;

                        if (gizmo.yTransformSelected ||
                            gizmo.xyTransformSelected ||
                            gizmo.yzTransformSelected)
                            yTrans.AllowAutoFocus = true;

                        if (gizmo.zTransformSelected ||
                            gizmo.zxTransformSelected ||
                            gizmo.yzTransformSelected)
                            zTrans.AllowAutoFocus = true;

                        xTrans.Value = (decimal)SwUtilities.IwToSwUnitValConvert(t.Origin.x);
                        yTrans.Value = (decimal)SwUtilities.IwToSwUnitValConvert(t.Origin.y);
                        zTrans.Value = (decimal)SwUtilities.IwToSwUnitValConvert(t.Origin.z);
                    }
                    else
                    {
                        // Relative mode: any translate handle first clears all three boxes, so
                        // only the axes being dragged show a value.
                        if (gizmo.xTransformSelected ||
                            gizmo.yTransformSelected ||
                            gizmo.zTransformSelected ||
                            gizmo.xyTransformSelected ||
                            gizmo.yzTransformSelected ||
                            gizmo.zxTransformSelected)
                        {
                            xTrans.Value = 0;
                            yTrans.Value = 0;
                            zTrans.Value = 0;
                        }

                        // A single-axis drag shows the total move along that axis in its own box.
                        if (gizmo.xTransformSelected)
                        {
                            xTrans.AllowAutoFocus = true;
                            xTrans.Value = (decimal)SwUtilities.IwToSwUnitValConvert(gizmo.totalAxisMove);
                        }
                        if (gizmo.yTransformSelected)
                        {
                            yTrans.AllowAutoFocus = true;
                            yTrans.Value = (decimal)SwUtilities.IwToSwUnitValConvert(gizmo.totalAxisMove);
                        }
                        if (gizmo.zTransformSelected)
                        {
                            zTrans.AllowAutoFocus = true;
                            zTrans.Value = (decimal)SwUtilities.IwToSwUnitValConvert(gizmo.totalAxisMove);
                        }
                        // A plane drag fills all three boxes from the two-axis move vector,
                        // overwriting any single-axis value set above.
                        if (gizmo.xyTransformSelected ||
                            gizmo.yzTransformSelected ||
                            gizmo.zxTransformSelected)
                        {
                            xTrans.Value = (decimal)SwUtilities.IwToSwUnitValConvert(gizmo.totalDualAxisMove.x);
                            yTrans.Value = (decimal)SwUtilities.IwToSwUnitValConvert(gizmo.totalDualAxisMove.y);
                            zTrans.Value = (decimal)SwUtilities.IwToSwUnitValConvert(gizmo.totalDualAxisMove.z);
                        }
                    }

                    // Scale
                    if (gizmo.xScaleSelected ||
                        gizmo.yScaleSelected ||
                        gizmo.zScaleSelected ||
                        gizmo.xyzScaleSelected ||
                        gizmo.xyScaleSelected ||
                        gizmo.yzScaleSelected ||
                        gizmo.zxScaleSelected)
                        scale.AllowAutoFocus = true;

                    // Components that differ from m_lastScale mark the axes the drag is scaling.
                    // Example: last (1, 1, 1), new (1, 2.5, 1) turns the Y toggle on while X and Z
                    // keep the user's state.
                    IwVector3d newScale = gizmo.GetLastScale();

                    bool scaleX = this.xScale.Checked;
                    bool scaleY = this.yScale.Checked;
                    bool scaleZ = this.zScale.Checked;

                    if (!IwMath.AreSame(m_lastScale.x, newScale.x))
                        scaleX = true;
                    if (!IwMath.AreSame(m_lastScale.y, newScale.y))
                        scaleY = true;
                    if (!IwMath.AreSame(m_lastScale.z, newScale.z))
                        scaleZ = true;

                    // With no component changed the user's toggles stay as they are and the scale
                    // box loses auto focus.
                    if (!scaleX && !scaleY && !scaleZ)
                    {
                        scaleX = this.xScale.Checked;
                        scaleY = this.yScale.Checked;
                        scaleZ = this.zScale.Checked;
                        scale.AllowAutoFocus = false;
                    }

                    // Writing a toggle fires its CheckedChanged handler only when the state flips,
                    // which then runs ResetNumberBoxes(false).
                    this.xScale.Checked = scaleX;
                    this.yScale.Checked = scaleY;
                    this.zScale.Checked = scaleZ;

                    // Stored after the toggles are written, so a reset from a toggle handler does
                    // not replace the value just read.
                    m_lastScale = newScale;

                    // Shows the factor of the first checked axis in X, Y, Z order; with Y and Z
                    // checked and X not, the Y factor is shown. With none checked the Z factor is
                    // used.
                    double scaleAmt;
                    if (this.xScale.Checked)
                        scaleAmt = newScale.x;
                    else if (this.yScale.Checked)
                        scaleAmt = newScale.y;
                    else
                        scaleAmt = newScale.z;

                    // Zero, negative or tiny factors display as 1.
                    if (scaleAmt < IwMath.EffectiveZeroSquareRoot)
                        scaleAmt = 1.0;

                    scale.Value = (decimal)scaleAmt;

                    // Rotate
                    if (gizmo.xRotateSelected ||
                        gizmo.yRotateSelected ||
                        gizmo.zRotateSelected)
                        rotation.AllowAutoFocus = true;

                    // If a rotate handle is selected the toggles follow it; otherwise they keep
                    // the user's choice and the rotation box loses auto focus. Checking one toggle
                    // clears the other two through its handler.
                    bool rotx = this.xRot.Checked;
                    bool roty = this.yRot.Checked;
                    bool rotz = this.zRot.Checked;
                    
                    bool rotxSel = gizmo.xRotateSelected;
                    bool rotySel = gizmo.yRotateSelected;
                    bool rotzSel = gizmo.zRotateSelected;
                    if (!rotxSel && !rotySel && !rotzSel)
                    {
                        rotxSel = rotx;
                        rotySel = roty;
                        rotzSel = rotz;
                        rotation.AllowAutoFocus = false;
                    }

                    this.xRot.Checked = rotxSel;
                    this.yRot.Checked = rotySel;
                    this.zRot.Checked = rotzSel;

                    // Every branch shows the gizmo's locked total angle.
                    if (gizmo.xRotateSelected)
                        rotation.Value = (decimal)gizmo.lockedTotalAngle;
                    else if (gizmo.yRotateSelected)
                        rotation.Value = (decimal)gizmo.lockedTotalAngle;
                    else
                        rotation.Value = (decimal)gizmo.lockedTotalAngle;
                }
            }
            finally
            {
                // Restores the guard and turns auto focus off for all five value boxes, even if an
                // exception ended the update.
                m_insideValChanged = prevInside;

                xTrans.AllowAutoFocus = false;
                yTrans.AllowAutoFocus = false;
                zTrans.AllowAutoFocus = false;
                rotation.AllowAutoFocus = false;
                scale.AllowAutoFocus = false;
            }
        }
        /// <summary>
        /// Creates the seven number boxes in code, sets their units, ranges and increments between
        /// BeginInit and EndInit, hooks their ValueChanged handlers and adds them to the form
        /// beside the designer controls.
        /// </summary>
        private void InitParsedNumberBoxes()
        {
            this.xTrans = new SolidWorksImporter.ParsedNumberBox();
            this.yTrans = new SolidWorksImporter.ParsedNumberBox();
            this.zTrans = new SolidWorksImporter.ParsedNumberBox();
            this.rotation = new SolidWorksImporter.ParsedNumberBox();
            this.rotationLockNB = new SolidWorksImporter.ParsedNumberBox();
            this.scale = new SolidWorksImporter.ParsedNumberBox();
            this.stepControl = new SolidWorksImporter.ParsedNumberBox();

            ((System.ComponentModel.ISupportInitialize)(this.xTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.yTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotationLockNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepControl)).BeginInit();

            // Rotation and the snap box hold angles; scale and step are plain numbers; the
            // translation boxes keep their default unit type. The step box has neither slider nor
            // spinner.
            this.rotation.TypeOfUnits = UnitsTextBox.UnitType.Angle;
            this.scale.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
            this.stepControl.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
            this.stepControl.HasSlider = false;
            this.stepControl.HasSpinner = false;

            this.rotationLockNB.TypeOfUnits = UnitsTextBox.UnitType.Angle;
            this.rotationLockNB.HasSlider = true;
            this.rotationLockNB.AllowAutoFocus = false;

            // 
            // xTrans
            // 
            this.xTrans.DecimalPlaces = 3;
            this.xTrans.Location = new System.Drawing.Point(31, 46);
            // By the System.Decimal layout these bits make 1,000,000 and, with the sign bit in the
            // last int, -1,000,000; the same range is used for all three translation boxes and the
            // rotation box.
            this.xTrans.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.xTrans.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.xTrans.Name = "xTrans";
            this.xTrans.Size = new System.Drawing.Size(120, 20);
            this.xTrans.TabIndex = 0;
            this.xTrans.ValueChanged += new System.EventHandler(this.xTrans_ValueChanged);
            // 
            // yTrans
            // 
            this.yTrans.DecimalPlaces = 3;
            this.yTrans.Location = new System.Drawing.Point(31, 72);
            this.yTrans.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.yTrans.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.yTrans.Name = "yTrans";
            this.yTrans.Size = new System.Drawing.Size(120, 20);
            this.yTrans.TabIndex = 1;
            this.yTrans.ValueChanged += new System.EventHandler(this.yTrans_ValueChanged);
            // 
            // zTrans
            // 
            this.zTrans.DecimalPlaces = 3;
            this.zTrans.Location = new System.Drawing.Point(31, 98);
            this.zTrans.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.zTrans.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.zTrans.Name = "zTrans";
            this.zTrans.Size = new System.Drawing.Size(120, 20);
            this.zTrans.TabIndex = 2;
            this.zTrans.ValueChanged += new System.EventHandler(this.zTrans_ValueChanged);
            // 
            // rotation
            // 
            this.rotation.DecimalPlaces = 3;
            this.rotation.Location = new System.Drawing.Point(7, 140);
            this.rotation.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.rotation.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.rotation.Name = "rotation";
            this.rotation.Size = new System.Drawing.Size(80, 20);
            this.rotation.TabIndex = 3;
            this.rotation.ValueChanged += new System.EventHandler(this.rotation_ValueChanged);
            // 
            // scale
            // 
            this.scale.DecimalPlaces = 3;
            // Decimal scale 2 in the flags word makes the scale increment 0.01.
            this.scale.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.scale.Location = new System.Drawing.Point(7, 229);
            // Scale goes up to 100,000 and starts at 1, the no-change factor.
            this.scale.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.scale.Name = "scale";
            this.scale.Size = new System.Drawing.Size(80, 20);
            this.scale.TabIndex = 4;
            this.scale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.scale.ValueChanged += new System.EventHandler(this.scale_ValueChanged);
            // 
            // rotationLockNB
            // 
            this.rotationLockNB.DecimalPlaces = 2;
            this.rotationLockNB.Location = new System.Drawing.Point(36, 185);
            this.rotationLockNB.Margin = new System.Windows.Forms.Padding(4);
            // Snap angle range tops out at 360.
            this.rotationLockNB.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.rotationLockNB.Name = "rotationLockNB";
            this.rotationLockNB.Size = new System.Drawing.Size(120, 20);
            this.rotationLockNB.TabIndex = 18;
            this.rotationLockNB.ValueChanged += new System.EventHandler(this.rotationLockNB_ValueChanged);
            // 
            // stepControl
            // 
            this.stepControl.DecimalPlaces = 4;
            this.stepControl.Location = new System.Drawing.Point(157, 46);
            this.stepControl.Margin = new System.Windows.Forms.Padding(4);
            // Step is limited to 0 through 10 with four decimals; 0 is allowed by the box but
            // rejected by stepControl_ValueChanged.
            this.stepControl.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.stepControl.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.stepControl.Name = "stepControl";
            this.stepControl.Size = new System.Drawing.Size(45, 20);
            this.stepControl.TabIndex = 18;

            this.stepControl.ValueChanged += new System.EventHandler(this.stepControl_ValueChanged);

            // Added by hand because these boxes are not created in InitializeComponent.
            this.Controls.Add(this.rotationLockNB);
            this.Controls.Add(this.scale);
            this.Controls.Add(this.rotation);
            this.Controls.Add(this.xTrans);
            this.Controls.Add(this.zTrans);
            this.Controls.Add(this.yTrans);
            this.Controls.Add(this.stepControl);

            ((System.ComponentModel.ISupportInitialize)(this.xTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.yTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotationLockNB)).EndInit();
        }
        #endregion Initialization

        #region ==================== Event Handlers: ====================

        /// <summary>
        /// Copies a new positive step to the increments of the three translation boxes; zero, a
        /// parse failure or any exception resets the step to 1. Ignored while m_InitControls is
        /// raised.
        /// </summary>
        private void stepControl_ValueChanged(object sender, EventArgs e)
        {
            if (m_InitControls)
                return;
            try
            {
                double stepAmt;
                // Round-trips the decimal through its string form to obtain a double.
                if (Double.TryParse(stepControl.Value.ToString(), out stepAmt))
                {
                    // Example: entering 0.25 makes each translation spinner step 0.25; entering
                    // the current step again does nothing; entering 0 restores 1.
                    if (stepAmt != m_stepValue &&
                       stepAmt > 0)
                    {
                        m_stepValue = stepAmt;
                        xTrans.Increment = stepControl.Value;
                        yTrans.Increment = stepControl.Value;
                        zTrans.Increment = stepControl.Value;
                    }
                    else if (stepAmt <= 0)
                    {
                        // Non-positive step values are replaced by the default.
                        this.ResetStepValue();
                    }
                }
                else
                {
                    this.ResetStepValue();
                }
            }
            catch (Exception)
            {
                // Any failure while applying the step also falls back to the default.
                this.ResetStepValue();
            }


        }
        /// <summary>
        /// Sets the step back to 1 in m_stepValue, the step box's value, text and pending value,
        /// and, unless called from InitControls, in the translation increments.
        /// </summary>
        private void ResetStepValue(bool fromInit=false)
        {
            // Raised so writing stepControl.Value below does not re-enter
            // stepControl_ValueChanged.
            m_InitControls = true;
            this.stepControl.AllowAutoFocus = true;
            stepControl.ForceUpdateOnLostFocus = false;
            decimal defVal = new decimal(1.0);
            m_stepValue = (double)defVal;
            // During construction the translation boxes keep the increment they already have.
            if (!fromInit)
            {
                xTrans.Increment = defVal;
                yTrans.Increment = defVal;
                zTrans.Increment = defVal;
            }
            stepControl.Value = defVal;
            stepControl.Text = "1.0";
            stepControl.TextBox.ForceNextSetValue(1);
            this.stepControl.AllowAutoFocus = false;
            
            // Cleared unconditionally, not restored to its earlier value.
            m_InitControls = false;
        }
        
        /// <summary>
        /// Applies an edit of the X translation box as a move along the gizmo's X axis, only when
        /// something is selected.
        /// </summary>
        private void xTrans_ValueChanged(object sender, EventArgs e)
        {
            var editObj = Global.GetEditObject();
            if (editObj == null ||
                editObj.AbsExecutive == null ||
                editObj.AbsExecutive.CurrentSelection == null ||
                editObj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
                return;

            // Auto focus stays on for this box only while the move is applied.
            try
            {
                xTrans.AllowAutoFocus = true;
                this.SetPlacement(IwAxisType.X);
            }
            finally 
            {
                // need to reset the pos of the triad so changing the value doesn't
                // move the triad erronously
                if (!m_useAbsoluteTrans)
                {
                    xTrans.Text = "0";
                    xTrans.TextBox.ForceNextSetValue(0);
                }

                // Highlight number box
                xTrans.TextBox.Select(0, xTrans.Text.Length);
                xTrans.AllowAutoFocus = false;
            }

        }  
        /// <summary>
        /// Same as the X handler, moving along the gizmo's Y axis.
        /// </summary>
        private void yTrans_ValueChanged(object sender, EventArgs e)
        {
            var editObj = Global.GetEditObject();
            if (editObj == null ||
                editObj.AbsExecutive == null ||
                editObj.AbsExecutive.CurrentSelection == null ||
                editObj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
                return;
            try
            {
                yTrans.AllowAutoFocus = true;
                this.SetPlacement(IwAxisType.Y);
            }
            finally
            {
                if (!m_useAbsoluteTrans)
                {
                    yTrans.Text = "0";
                    yTrans.TextBox.ForceNextSetValue(0);
                }
                yTrans.TextBox.Select(0, yTrans.Text.Length);
                yTrans.AllowAutoFocus = false;
            }
            
        }  
        /// <summary>
        /// Same as the X handler, moving along the gizmo's Z axis.
        /// </summary>
        private void zTrans_ValueChanged(object sender, EventArgs e)
        {
            var editObj = Global.GetEditObject();
            if (editObj == null ||
                editObj.AbsExecutive == null ||
                editObj.AbsExecutive.CurrentSelection == null ||
                editObj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
                return;

            try
            {
                zTrans.AllowAutoFocus = true;
                this.SetPlacement(IwAxisType.Z);
            }
            finally
            {
                if (!m_useAbsoluteTrans)
                {
                    zTrans.Text = "0";
                    zTrans.TextBox.ForceNextSetValue(0);
                }
                zTrans.TextBox.Select(0, zTrans.Text.Length);
                zTrans.AllowAutoFocus = false;
            }
            
        }  
        /// <summary>
        /// Turns a change of the rotation box into an incremental rotation of the gizmo about one
        /// of its local axes, only when something is selected and no other value change is in
        /// progress.
        /// </summary>
        private void rotation_ValueChanged(object sender, EventArgs e)
        {
            var editObj = Global.GetEditObject();
            if (editObj == null ||
                editObj.AbsExecutive == null ||
                editObj.AbsExecutive.CurrentSelection == null ||
                editObj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
                return;

            // These run before the guard check, so even a code write to the rotation box cancels
            // the pending translate and scale state and puts the scale box back to 1.
            m_transAxis = -1;
            m_scaleAxis = -1;
            this.scale.Value = 1;

            TransformGizmo gizmo = this.TransGizmo;
            if (gizmo != null)
                gizmo.ResetLastScale();

            rotation.AllowAutoFocus = true;
            bool prevInside = m_insideValChanged;
            bool newCall = true;
            try
            {
                // Skips the apply step when the box was written by code inside another value
                // change.
                if (!m_insideValChanged &&
                    this.TransGizmo != null)
                {
                    m_insideValChanged = true;
                    double lastRot;
                    if (Double.TryParse(rotation.Value.ToString(), out lastRot))
                    {
                        // Only the difference from the last applied value is rotated. Example: box
                        // goes from 30 to 45, so the gizmo turns 15 and m_origRot becomes 45.
                        double diffRot = lastRot - m_origRot;
                        m_origRot = lastRot;
                        IwAxis2Placement offPlacement = gizmo.LocalPlacement;
                        
                        IwVector3d axis;
                        // Axis comes from the checked rotation toggle, defaulting to Z when
                        // neither X nor Y is checked. Rotating again about the same axis as last
                        // time passes false as the new-call flag.
                        if (this.xRot.Checked)
                        {
                            if (m_rotAxis == 0)
                                newCall = false;
                            m_rotAxis = 0;
                            axis = offPlacement.XAxis;
                        }
                        else if (this.yRot.Checked)
                        {
                            if (m_rotAxis == 1)
                                newCall = false;
                            m_rotAxis = 1;
                            axis = offPlacement.YAxis;
                        }
                        else
                        {
                            if (m_rotAxis == 2)
                                newCall = false;
                            m_rotAxis = 2;
                            axis = offPlacement.ZAxis;
                        }

                        // Controls are disabled and the wait cursor shown while the rotation is
                        // applied; the finally block undoes both.
                        UpdateControlState(false);

                        // Rotation is about the chosen local axis through the gizmo origin read
                        // before rotating.
                        gizmo.RotateAboutAxis(diffRot, offPlacement.Origin, axis);

                        var curMode = Global.GetSelectionCmdMode();
                        if (curMode != null)
                        {
                            // The mode is told about the changed gizmo and re-snaps it; mesh
                            // objects also get a forced mesh transform.
                            curMode.UpdateTransformGizmo(gizmo.DisplayNode, gizmo, newCall);
                            curMode.SnapGizmoPlacementToSelection(false, false);

                            SwUICallback.RefreshStatusBarText();

                            if (editObj is VPGAMeshObject)
                                curMode.ForceMeshTransform();

                            UICallback.RepaintMainWindow();
                        }
                    }
                }

            }
            finally
            {
                // Re-enables the controls, restores the guard and selects the box text so the user
                // can tab between boxes.
                UpdateControlState();
                m_insideValChanged = prevInside;
                
                // Highlight existing number in box so user can tab between boxes
                this.rotation.TextBox.Select(0, rotation.Text.Length);
                rotation.AllowAutoFocus = false;
            }
        }

        /// <summary>
        /// Enables or disables every interactive control together and switches the cursor between
        /// default and wait; called with false before each transform and with the default true
        /// afterwards.
        /// </summary>
        public void UpdateControlState(bool enable = true)
        {
            rotation.Enabled = enable;
            scale.Enabled = enable;
            this.xRot.Enabled = enable;
            this.yRot.Enabled = enable;
            this.zRot.Enabled = enable;
            this.xScale.Enabled = enable;
            this.yScale.Enabled = enable;
            this.zScale.Enabled = enable;
            this.xTrans.Enabled = enable;
            this.yTrans.Enabled = enable;
            this.zTrans.Enabled = enable;
            stepControl.Enabled = enable;
            rotationLockNB.Enabled = enable;
            this.staticRadio.Enabled = enable;
            this.dynamicRadio.Enabled = enable;
            this.tempRadio.Enabled = enable;
            this.rotationLockCheck.Enabled = enable;
            this.absRelCheck.Enabled = enable;
            this.natGizmoCheck.Enabled = enable;
            this.updateButton.Enabled = enable;
            if (enable)
            {
                Cursor.Current = Cursors.Default;
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
            }
        }

        /// <summary>
        /// Applies the translation boxes to the gizmo for the given axis; called by the three
        /// translation handlers.
        /// </summary>
        void SetPlacement(IwAxisType axis)
        {
            var editObj = Global.GetEditObject();
            if (editObj == null ||
                editObj.AbsExecutive == null ||
                editObj.AbsExecutive.CurrentSelection == null ||
                editObj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
                return;

            // Runs before the guard check: a translation clears the rotation and scale state, puts
            // their boxes back to 1 and 0, and zeroes the gizmo's locked angle.
            m_rotAxis = -1;
            m_scaleAxis = -1;
            scale.Value = 1;
            rotation.Value = 0;
             m_origRot = 0;

            TransformGizmo gizmo = this.TransGizmo;
            if (gizmo != null)
            {
                gizmo.ResetLastScale();
                gizmo.lockedTotalAngle = 0.0;
            }
            bool prevInside = m_insideValChanged;
            bool newGizmoCall = true;
            try
            {
                if (!m_insideValChanged &&
                     gizmo != null)
                {
                    m_insideValChanged = true;
                    double xAmt;
                    double yAmt;
                    double zAmt;
                    IwVector3d transAxis;
                    if (Double.TryParse(this.xTrans.Value.ToString(), out xAmt) &&
                        Double.TryParse(this.yTrans.Value.ToString(), out yAmt) &&
                        Double.TryParse(this.zTrans.Value.ToString(), out zAmt))
                    {
                        // Repeating a move on the same axis as the last one passes false as the
                        // new-call flag.
                        if (m_transAxis == (int)axis)
                            newGizmoCall = false;
                        m_transAxis = (int)axis;
                        // Relative moves follow the gizmo's local axes, not the world axes.
                        if (axis == IwAxisType.X)
                            transAxis = gizmo.LocalPlacement.GetXAxis();
                        else if (axis == IwAxisType.Y)
                            transAxis = gizmo.LocalPlacement.GetYAxis();
                        else
                            transAxis = gizmo.LocalPlacement.GetZAxis();

                        IwVector3d mV;
                        // Absolute mode uses all three boxes whatever axis was edited: the move is
                        // target minus current origin. Example: origin (1, 0, 0) and boxes
                        // converting to (3, 0, 0) give a move of (2, 0, 0).
                        if (m_useAbsoluteTrans)
                        {
                            IwVector3d lastLoc =
                                new IwVector3d(SwUtilities.SwToIwUnitValConvert(xAmt),
                                    SwUtilities.SwToIwUnitValConvert(yAmt),
                                    SwUtilities.SwToIwUnitValConvert(zAmt));


                            var lP = gizmo.LocalPlacement;
                            mV = lastLoc - lP.Origin;
                        }
                        else
                        {
                            // Relative mode uses only the edited axis's box. Example: X box -5
                            // gives a vector of length 5 converted, sign -1, so the move is that
                            // length along the negative local X axis.
                            int sign = 1;
                            IwVector3d lastLoc = new IwVector3d(0, 0, 0);
                            if (axis == IwAxisType.X)
                            {
                                lastLoc.x = SwUtilities.SwToIwUnitValConvert(xAmt);
                                sign = xAmt < IwMath.EffectiveZero ? -1 : 1;
                            }
                            else if (axis == IwAxisType.Y)
                            {
                                lastLoc.y = SwUtilities.SwToIwUnitValConvert(yAmt);
                                sign = yAmt < IwMath.EffectiveZero ? -1 : 1;
                            }
                            else
                            {
                                lastLoc.z = SwUtilities.SwToIwUnitValConvert(zAmt);
                                sign = zAmt < IwMath.EffectiveZero ? -1 : 1;
                            }
                            // If sign is negative, we do not need to make the Amt value negative
                            // because we can just use the -transAxis vector to move it in the opp. direction
                            mV = lastLoc.Length() * transAxis * sign;
                        }

                        // Controls stay disabled until the finally block re-enables them.
                        UpdateControlState(false);

                        if (editObj != null)
                        {
                            // The move vector is wrapped in a placement and handed to the gizmo as
                            // a delta; the mode then updates and snaps it, mesh objects get a
                            // forced transform, and the window and status bar refresh.
                            var offPlacement = new IwAxis2Placement(mV);
                            gizmo.SetDeltaPlacement(offPlacement);
                            var curMode = Global.GetSelectionCmdMode();
                            curMode?.UpdateTransformGizmo(gizmo.DisplayNode, gizmo, newGizmoCall);
                            curMode?.SnapGizmoPlacementToSelection(false, false);

                            if (editObj is VPGAMeshObject)
                                curMode.ForceMeshTransform();

                            UICallback.RepaintMainWindow();
                            SwUICallback.RefreshStatusBarText();
                        }
                    }
                }
            }
            finally
            {
                UpdateControlState();
                m_insideValChanged = prevInside;
            }

        }
        /// <summary>
        /// Applies the scale box as a scale of the checked axes, only when something is selected
        /// and no other value change is in progress.
        /// </summary>
        private void scale_ValueChanged(object sender, EventArgs e)
        {
            var editObj = Global.GetEditObject();
            if (editObj == null ||
                editObj.AbsExecutive == null ||
                editObj.AbsExecutive.CurrentSelection == null ||
                editObj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
                return;

            // Runs before the guard check: a scale clears the rotation and translation state, the
            // rotation box and the gizmo's locked angle.
            m_rotAxis = -1;
            m_transAxis = -1;
            rotation.Value = 0;
            m_origRot = 0;

            TransformGizmo gizmo = this.TransGizmo;
            if (gizmo != null)
                gizmo.lockedTotalAngle = 0.0;

            bool prevInside = m_insideValChanged;
            bool newCall = true;
            try
            {
                if (!m_insideValChanged &&
                     gizmo != null)
                {
                    m_insideValChanged = true;
                    // Unchecked axes keep a factor of 1. Example: box 2 with X and Y checked gives
                    // (2, 2, 1).
                    IwVector3d lastScale = new IwVector3d(1.0, 1.0, 1.0);
                    double lastScaleAmt;
                    if (Double.TryParse(scale.Value.ToString(), out lastScaleAmt))
                    {
                        double scaleNoSqrt = lastScaleAmt;
                        // Mask of the checked axes; X and Z give 5. A repeated mask passes false
                        // as the new-call flag.
                        int sCode = 0;
                        if (xScale.Checked)
                        {
                            lastScale.x = lastScale.x * scaleNoSqrt;
                            sCode |= 1;
                        }
                        if (yScale.Checked)
                        {
                            lastScale.y = lastScale.y * scaleNoSqrt;
                            sCode |= 2;
                        }
                        if (zScale.Checked)
                        {
                            lastScale.z = lastScale.z * scaleNoSqrt;
                            sCode |= 4;
                        }
                        if (m_scaleAxis == sCode)
                            newCall = false;
                        m_scaleAxis = sCode;
                    }
                    // If the box value does not parse, the scale stays (1, 1, 1) and the axis mask
                    // is left unchanged, yet the delta is still applied.
                    UpdateControlState(false);

                    if (editObj != null)
                    {
                        // A placement carrying only the scale, with scaling forced on, is handed
                        // to the gizmo as the delta.
                        IwAxis2Placement lastScalePlacement = new IwAxis2Placement(false);

                        lastScalePlacement.Scale = lastScale;
                        lastScalePlacement.ForceScaling();
                        gizmo.SetDeltaPlacement(lastScalePlacement);

                        var selCMode = Global.GetSelectionCmdMode();
                        selCMode?.UpdateTransformGizmo(gizmo.DisplayNode, gizmo, newCall);
                        selCMode?.SnapGizmoPlacementToSelection(false, false);

                        // Marks the edited object's partial control polygon, limit points,
                        // bounding box and gizmo placement for recomputation after the scale.
                        editObj.Invalidate(
                            ValidationTypes.LocalPartialControlPolygon |
                            ValidationTypes.LocalPartialLimitPoints |
                            ValidationTypes.BoundedBox |
                            ValidationTypes.GizmoPlacement);

                        SwUICallback.RefreshStatusBarText();
                        UICallback.RepaintMainWindow();
                    }
                }
            }
            finally
            {
                UpdateControlState();
                m_insideValChanged = prevInside;
            }

        }
        /// <summary>
        /// Scale toggles are independent, unlike rotation toggles; any change resets the rotation
        /// and scale boxes but leaves translation as it is.
        /// </summary>
        void xScale_CheckedChanged(object sender, EventArgs e)
        {
            this.ResetNumberBoxes(false);
        }
        /// <summary>
        /// Same reset as the X scale toggle.
        /// </summary>
        private void yScale_CheckedChanged_1(object sender, EventArgs e)
        {
            this.ResetNumberBoxes(false);
        }

        /// <summary>
        /// Same reset as the X scale toggle.
        /// </summary>
        private void zScale_CheckedChanged(object sender, EventArgs e)
        {
            this.ResetNumberBoxes(false);
        }

        /// <summary>
        /// Loads localized label texts and attaches localized tooltips to the boxes, labels and
        /// toggles.
        /// </summary>
        private void SetText()
        {
            this.rotLbl.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Rotation_Lbl;
            this.scaleLbl.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Scale_Lbl;
            this.label1.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Translation;
            this.absRelCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Absolute_Lbl;
            this.rotationLockCheck.Text = CommandStrings.UIAdvTriad_RotSnap;
            this.natGizmoCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Natural_Lbl;

            // One tooltip instance serves all of these controls.
            SolidWorksImporter.IwToolTip toolTip = new SolidWorksImporter.IwToolTip();
            toolTip.SetToolTip(this.xTrans, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_MoveX_Tip);
            toolTip.SetToolTip(this.yTrans, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_MoveY_Tip);
            toolTip.SetToolTip(this.zTrans, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_MoveZ_Tip);
            toolTip.SetToolTip(this.rotation, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Rotation_Tip);
            toolTip.SetToolTip(this.rotLbl, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Rotation_Tip);
            toolTip.SetToolTip(this.xRot, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Rotation_Tip);
            toolTip.SetToolTip(this.yRot, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Rotation_Tip);
            toolTip.SetToolTip(this.zRot, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Rotation_Tip);
            toolTip.SetToolTip(this.scale, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Scale_Tip);
            toolTip.SetToolTip(this.scaleLbl, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Scale_Tip);
            toolTip.SetToolTip(this.xScale, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Scale_Tip);
            toolTip.SetToolTip(this.yScale, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Scale_Tip);
            toolTip.SetToolTip(this.zScale, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Scale_Tip);
            toolTip.SetToolTip(this.absRelCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Absolute_Tip);
            toolTip.SetToolTip(this.rotationLockCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_RotationCheck);
            toolTip.SetToolTip(this.rotationLockNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_RotationDeg);
            toolTip.SetToolTip(this.natGizmoCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Natural_Tip);
            toolTip.SetToolTip(this.stepLabel,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Step_Tip);
            toolTip.SetToolTip(this.stepControl,
                TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UITriad_Step_Tip);
        }

        /// <summary>
        /// Passes the snap box value to the mode's RotationLockDivide whenever it changes; nothing
        /// happens without a mode, and any exception is swallowed.
        /// </summary>
        private void rotationLockNB_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (SelectionMode != null)
                {
                    double division;
                    // A failed parse leaves division at 0.
                    Double.TryParse(rotationLockNB.Value.ToString(), out division);
                    SelectionMode.RotationLockDivide = division;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// In relative mode clears the translation boxes; in both modes tells the selection mode to
        /// reset its held-mouse state.
        /// </summary>
        public void ResetIfRelative()
        {
            if (!m_useAbsoluteTrans)
            {
                xTrans.Value = 0;
                yTrans.Value = 0;
                zTrans.Value = 0;
            }

            VPGASubObjectSelectionCmdMode curMode = Global.GetSelectionCmdMode();
            if (curMode != null)
                curMode.ResetMouseHeld();
        }

        /// <summary>
        /// Puts scale to 1 and rotation to 0, optionally zeroes translation, clears the cached
        /// scale, applied rotation and the gizmo's locked angle, and clears all three axis trackers
        /// so the next edit starts a fresh gizmo call.
        /// </summary>
        public void ResetNumberBoxes(bool resetTranslation=true)
        {
            if (resetTranslation)
            {
                xTrans.Value = 0;
                yTrans.Value = 0;
                zTrans.Value = 0;
            }
            // Raised only around the scale and rotation writes so their handlers skip the apply
            // step; the translation writes above run outside it.
            bool prevInside = m_insideValChanged;
            try
            {
                m_insideValChanged = true;
                scale.Value = 1;
                rotation.Value = 0;
            }
            finally
            {
                m_insideValChanged = prevInside;
            }
            m_lastScale = new IwVector3d(1, 1, 1);
            m_origRot = 0;
            TransformGizmo gizmo = this.TransGizmo;
            if (gizmo != null)
            {
                gizmo.ResetLastScale();
                gizmo.lockedTotalAngle = 0.0;
            }
            // With every tracker at -1 the next translate, rotate or scale counts as a new call.
            m_transAxis = -1;
            m_rotAxis = -1;
            m_scaleAxis = -1;
        }

        #endregion Event Handlers

        /// <summary>
        /// Checks the pivot radio matching the mode's current lock toggle; does nothing when there
        /// is no mode.
        /// </summary>
        private void LoadRotationCombo()
        {
            if (SelectionMode != null)
            {
                tempRadio.Checked = (SelectionMode.LockToggle == GizmoLockToggle.TemporaryGizmo);
                dynamicRadio.Checked = (SelectionMode.LockToggle == GizmoLockToggle.DynamicGizmo);
                staticRadio.Checked = (SelectionMode.LockToggle == GizmoLockToggle.StaticGizmo);
            }
        }

        /// <summary>
        /// Snaps the gizmo to the selection with the origin hidden, and raises ButtonFlag only
        /// around the two snap calls.
        /// </summary>
        private void updateButton_Click(object sender, EventArgs e)
        {
            SelectionMode.SetOriginVisibility(false);
            SelectionMode.ButtonFlag = true;
            SelectionMode.SnapStaticGizmoToSelection();
            SelectionMode.SnapGizmoPlacementToSelection(false, false);
            SelectionMode.ButtonFlag = false;
            UICallback.RepaintMainWindow();
        }

        /// <summary>
        /// CheckedChanged also fires on uncheck, so only the newly checked radio sets the lock
        /// toggle and re-snaps.
        /// </summary>
        private void dynamicRadio_CheckedChanged(object sender, EventArgs e)
        {
            var obj = sender as RadioButton;
            if (obj != null && obj.Checked)
            {
                SelectionMode.LockToggle = GizmoLockToggle.DynamicGizmo;
                SelectionMode.SnapGizmoPlacementToSelection(false, false);
                UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Same as the dynamic radio, selecting the static lock toggle.
        /// </summary>
        private void staticRadio_CheckedChanged(object sender, EventArgs e)
        {
            var obj = sender as RadioButton;
            if (obj != null && obj.Checked)
            {
                SelectionMode.LockToggle = GizmoLockToggle.StaticGizmo;
                SelectionMode.SnapGizmoPlacementToSelection(false, false);
                UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Origin visibility follows this radio on both check and uncheck, so leaving this mode
        /// hides the origin.
        /// </summary>
        private void tempRadio_CheckedChanged(object sender, EventArgs e)
        {
            var obj = sender as RadioButton;
            if (obj != null)
            {
                SelectionMode.SetOriginVisibility(obj.Checked);
                if (obj.Checked)
                {
                    SelectionMode.LockToggle = GizmoLockToggle.TemporaryGizmo;
                    // The gizmo is moved to the stored lock position before being snapped.
                    SelectionMode.XFormGizmo.LocalPlacement = SelectionMode.GizmoLockPosition;
                    SelectionMode.SnapGizmoPlacementToSelection(false, false);
                    UICallback.RepaintMainWindow();
                }
            }
        }
        
        /// <summary>
        /// Rotation toggles are exclusive: checking one clears the others, and any change resets
        /// the rotation and scale boxes. If all end up unchecked, rotation_ValueChanged uses Z.
        /// </summary>
        private void zRot_CheckedChanged(object sender, EventArgs e)
        {
            if (zRot.Checked)
            {
                xRot.Checked = false;
                yRot.Checked = false;
            }
            this.ResetNumberBoxes(false);
        }
        /// <summary>
        /// Same as the Z toggle, for Y.
        /// </summary>
        private void yRot_CheckedChanged(object sender, EventArgs e)
        {
            if (yRot.Checked)
            {
                xRot.Checked = false;
                zRot.Checked = false;
            }
            this.ResetNumberBoxes(false);   
        }
        /// <summary>
        /// Same as the Z toggle, for X.
        /// </summary>
        private void xRot_CheckedChanged(object sender, EventArgs e)
        {
            if (xRot.Checked)
            {
                yRot.Checked = false;
                zRot.Checked = false;
            }
            this.ResetNumberBoxes(false);
        }

        /// <summary>
        /// Turns rotation snapping on or off for the mode; ignored while m_InitControls is raised.
        /// </summary>
        private void rotationLockCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (m_InitControls)
                return;

            // UsingRotationLock is static, so this choice is shared by every panel and seeds the
            // next one built.
            UsingRotationLock = rotationLockCheck.Checked;
            rotationLockNB.Enabled = UsingRotationLock;

            // If the check is checked, use the last
            // rotation snap angle
            if (UsingRotationLock)
            {
                rotationLockNB.Value = (decimal)m_lastRotSnap;
                if (SelectionMode != null)
                {
                    SelectionMode.RotationLockDivide = m_lastRotSnap;
                }
            }
            else
            {
                // Example: the box at 15 when unchecked saves 15, then zeroes the box and the
                // mode's divide; checking again restores 15 to both.
                double val;
                Double.TryParse(rotationLockNB.Value.ToString(), out val);
                // Save the last angle
                m_lastRotSnap = val;
                rotationLockNB.Value = 0;
                if (SelectionMode != null)
                    SelectionMode.RotationLockDivide = 0;
            }

        }


        /// <summary>
        /// Switching to relative clears the translation boxes; in either mode the boxes are then
        /// refilled from the gizmo, so absolute mode shows the current origin.
        /// </summary>
        private void absRelCheck_CheckedChanged(object sender, EventArgs e)
        {
            m_useAbsoluteTrans = absRelCheck.Checked;
            if (!m_useAbsoluteTrans)
            {
                xTrans.Value = 0;
                yTrans.Value = 0;
                zTrans.Value = 0;
            }
            this.UpdatePlacement();
        }

        /// <summary>
        /// Passes the natural-orientation choice to the mode when one exists.
        /// </summary>
        private void natGizmoCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (SelectionMode != null)
            {
                SelectionMode.UseNaturalGizmoOrientation = natGizmoCheck.Checked;
            }
        }
    }
}
