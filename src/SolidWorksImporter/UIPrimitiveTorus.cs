/*
 * Builds a WinForms panel for setting up a torus primitive on a subdivision object and previewing
 * it as values change. The constructor takes its placement from the selected SolidWorks plane, or
 * from a fixed axis if none is selected, then creates the controls and calls InitControls.
 * InitControls creates the torus command, seeds the radii from the SolidWorks default and sends
 * the command once. After that, each control handler writes its value into the command or into the
 * shared placement flags and calls UpdatePrimitive. UpdateInternal rebuilds the final placement
 * from m_lastSelectedPlane, m_midPlane, m_isRotated and m_rotationAngle.
 */
using System;
using System.Windows.Forms;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;
using System.Linq;
using TeltaZo.PlatformInterface.SW;

namespace SolidWorksImporter
{

public class UIPrimitiveTorus : UIPrimitiveBase
{
    #region Members

    /// <summary>
    /// Stays null until InitControls runs with a non-null subD; the handlers and UpdateInternal
    /// dereference it without checking.
    /// </summary>
    private CreateTorusCmd m_torus;

    #endregion

    #region Constructor and Init

    public UIPrimitiveTorus(VPGASubDObject subD)
        : base()
    {
        m_subD = subD;
        m_midPlane = false;
        m_isRotated = false;
        m_rotationAngle = 0;

        m_lastSelectedPlane = new IwAxis2Placement(false);

        bool worked;
        IwAxis2Placement swPlane;
        SwUtilities.GetSelectedSWPlaneForPrimitives(out worked, out swPlane);

        if (worked)
            m_lastSelectedPlane = swPlane;
        else
        {
            // Fallback placement at the origin, used when no SolidWorks plane could be read.
            IwAxis2Placement axis = new IwAxis2Placement(new IwVector3d(0,0,0), new IwVector3d(1,0,0), new IwVector3d(0,0,-1));
            m_lastSelectedPlane = axis;
        }

        InitializeComponent();

        this.BackColor = SubdivisionEditor.Addin.backColor;

        InitControls();

        // The initial plane is shown only in the fallback case, because a selected plane is
        // already visible to the user.
        if (!worked)
            ShowInitialSWPlane();
    }

    //init to initial torus settings
    void InitControls()
    {
        if (m_subD != null)
        {
            m_torus = new CreateTorusCmd(m_subD.SubDExec);

            m_resizer = new ViewportResizer();

            //tool tips
            IwToolTip toolTip = new IwToolTip();
            toolTip.SetToolTip(majRadLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MajRad);
            toolTip.SetToolTip(majRadNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MajRad);
            toolTip.SetToolTip(minRadLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MinRad);
            toolTip.SetToolTip(minRadNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MinRad);
            toolTip.SetToolTip(majSegLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MajSeg);
            toolTip.SetToolTip(majRadSegNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MajSeg);
            toolTip.SetToolTip(minSegLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MinSeg);
            toolTip.SetToolTip(minRadSegNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MinSeg);
            toolTip.SetToolTip(midPlaneCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrim_Tip_Midplane);
            toolTip.SetToolTip(rotationToggleCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrim_Tip_RotationOffset);
            toolTip.SetToolTip(rotationOffsetNumberBox.TextBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrim_Tip_RotationValue);

            //Get default radius value from SW
            int defRadius;
            // Fills m_units and m_sigFigs, and gives the default radius that the two radius boxes
            // are derived from.
            SwUtilities.CheckUnits(out m_units, out m_sigFigs, out defRadius);

            //update the init action
            m_inInit = true;
            // The 2.0 and 4.0 divisors keep the division in floating point; for example, a default
            // of 10 gives a major radius of 5 and a minor radius of 2.5.
            majRadNB.Value = (decimal)(defRadius/2.0);
            minRadNB.Value = (decimal)(defRadius/4.0);
            m_inInit = false;

            // The radii are copied into the command here, after m_inInit is cleared, so the
            // command holds the SolidWorks-based defaults before the first Send.
            m_torus.Radius1 = GetDoubleFromNumberBox(majRadNB);
            m_torus.Radius2 = GetDoubleFromNumberBox(minRadNB);
            m_torus.LargeRadiusSegments = GetIntegerFromNumberBox(majRadSegNB);
            m_torus.SmallRadiusSegments = GetIntegerFromNumberBox(minRadSegNB);
            m_torus.Placement = m_lastSelectedPlane;
            m_torus.Send();

            // Precision is applied after the defaults have been written, using the significant
            // figures reported by CheckUnits.
            majRadNB.DecimalPlaces = m_sigFigs;
            minRadNB.DecimalPlaces = m_sigFigs;

            // Must come after LargeRadiusSegments is set above, because the angle is derived from
            // it.
            SetRotationAngle();

            rotationOffsetNumberBox.Minimum = 0;
            rotationOffsetNumberBox.Maximum = 360;
            rotationOffsetNumberBox.Increment = 1;
            rotationOffsetNumberBox.DecimalPlaces = 2;

            //redraw
            UpdatePrimitive(true);
        }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Starts from the last selected plane and shifts it along its Z axis by half of sqrt(2) times
    /// the minor radius unless mid-plane is checked; a minor radius of 2.5 gives about 1.768. It
    /// then rotates about the same Z axis, applies the result to the command and updates it.
    /// </summary>
    protected override void UpdateInternal()
    {
        // get a copy of the last selected plane
        IwAxis2Placement placement = m_lastSelectedPlane;

        // translate accordingly
        if (!m_midPlane)
        {
            // Offset is sqrt2/2 times the minor radius. Translation along
            // the normal to the placement plane (Z-axis).
            double offset = m_torus.Radius2.DistanceInUnits * Math.Sqrt(2);
            placement.Translate(placement.ZAxis * offset * 0.5);
        }

        // rotate accordingly
        if (m_isRotated)
        {
            // Rotation axis is the Placement z axis.
            placement.RotateAboutAxisDegrees(m_rotationAngle, placement.ZAxis);
        }

        m_torus.Placement = placement;
        m_torus.Update();
    }

    /// <summary>
    /// Sets the rotation to half the angular spacing of the major segments: 8 segments give 360/8 =
    /// 45 degrees, so 22.5. Both the field and the box are updated.
    /// </summary>
    private void SetRotationAngle(bool reset = false)
    {
        int segs = m_torus.LargeRadiusSegments;
        double offset = 360.0/segs;

        // the offset required to rotate is 1/2 of the uniform offset.
        offset /= 2.0;

        // set the rotation
        m_rotationAngle = offset;
        rotationOffsetNumberBox.Value = (decimal)m_rotationAngle;
    }
    #endregion

    #region Event Handlers

    private void majRadNB_ValueChanged(object sender, EventArgs e)
    {
        m_torus.Radius1 = GetDoubleFromNumberBox(majRadNB);
        UpdatePrimitive(true);
    }
    private void minRadNB_ValueChanged(object sender, EventArgs e)
    {
        m_torus.Radius2 = GetDoubleFromNumberBox(minRadNB);
        UpdatePrimitive(true);
    }
    private void majRadSegNB_ValueChanged(object sender, EventArgs e)
    {
        m_torus.LargeRadiusSegments = GetIntegerFromNumberBox(majRadSegNB);
        // The segment count is written first so that SetRotationAngle reads the new value; any
        // angle the user typed in is replaced.
        SetRotationAngle();
        UpdatePrimitive(true);
    }
    private void minRadSegNB_ValueChanged(object sender, EventArgs e)
    {
        m_torus.SmallRadiusSegments = GetIntegerFromNumberBox(minRadSegNB);
        UpdatePrimitive(true);
    }

    // change in roation value
    private void rotationOffsetNumberBox_ValueChanged(object sender, EventArgs e)
    {
        // A user-entered angle lasts only until the major segment count changes again.
        m_rotationAngle = (double)rotationOffsetNumberBox.Value;
        UpdatePrimitive(true);
    }

    /// <summary>
    /// When no plane can be read, the previous plane and preview stay as they are.
    /// </summary>
    public override void SetPlane()
    {
        bool worked;
        IwAxis2Placement swPlane;
        SwUtilities.GetSelectedSWPlaneForPrimitives(out worked, out swPlane);

        if (worked)
        {
            m_torus.Placement = swPlane;
            m_lastSelectedPlane = swPlane;
            UpdatePrimitive(true);
        }
    }
    #endregion

    #region Handlers

    // jump to middle of the plane toggle
    private void midPlaneCheck_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox checkBox = sender as CheckBox;

        // Acts only when the event comes from this specific check box.
        if (checkBox == this.midPlaneCheck)
        {
            m_midPlane = checkBox.Checked;
            UpdatePrimitive(true);
        }
    }

    // rotation offset toggle
    private void rotationToggleCheck_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox checkBox = sender as CheckBox;

        if (checkBox == this.rotationToggleCheck)
        {
            // The angle box is shown and enabled only while rotation is on; its value is kept
            // while it is hidden.
            this.rotationOffsetNumberBox.Enabled = checkBox.Checked;
            this.rotationOffsetNumberBox.Visible = checkBox.Checked;
            m_isRotated = checkBox.Checked;
            UpdatePrimitive(true);
        }
    }
    #endregion

    #region Internals

    /// <summary>
    /// Releases components only when it has been created, then lets the base class dispose the
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and its design-time defaults: segment counts start at 3 and can go up to
    /// 1000 or 1000000, and the radius boxes start at 0.5 and 0.25 with a minimum of 0.001.
    /// InitControls later replaces the radii and their precision.
    /// </summary>
    private void InitializeComponent()
    {
            this.minSegLabel = new System.Windows.Forms.Label();
            this.majSegLabel = new System.Windows.Forms.Label();
            this.minRadLabel = new System.Windows.Forms.Label();
            this.majRadLabel = new System.Windows.Forms.Label();
            this.minRadSegNB = new ParsedNumberBox();
            this.majRadSegNB = new ParsedNumberBox();
            this.minRadNB = new ParsedNumberBox();
            this.majRadNB = new ParsedNumberBox();
            this.midPlaneCheck = new System.Windows.Forms.CheckBox();
            this.rotationToggleCheck = new System.Windows.Forms.CheckBox();
            this.rotationOffsetNumberBox = new ParsedNumberBox();
            ((System.ComponentModel.ISupportInitialize)(this.minRadSegNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.majRadSegNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minRadNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.majRadNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotationOffsetNumberBox)).BeginInit();
            this.SuspendLayout();
            this.majRadSegNB.TypeOfUnits = UnitsTextBox.UnitType.Integer;
            this.minRadSegNB.TypeOfUnits = UnitsTextBox.UnitType.Integer;
            this.rotationOffsetNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Angle;
            // 
            // minSegLabel
            // 
            this.minSegLabel.AutoSize = true;
            this.minSegLabel.Location = new System.Drawing.Point(4, 92);
            this.minSegLabel.Name = "minSegLabel";
            this.minSegLabel.Size = new System.Drawing.Size(119, 13);
            this.minSegLabel.TabIndex = 10;
            this.minSegLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MinRadSegText;
            // 
            // majSegLabel
            // 
            this.majSegLabel.AutoSize = true;
            this.majSegLabel.Location = new System.Drawing.Point(4, 65);
            this.majSegLabel.Name = "majSegLabel";
            this.majSegLabel.Size = new System.Drawing.Size(119, 13);
            this.majSegLabel.TabIndex = 9;
            this.majSegLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MajRadSegText;
            // 
            // minRadLabel
            // 
            this.minRadLabel.AutoSize = true;
            this.minRadLabel.Location = new System.Drawing.Point(4, 31);
            this.minRadLabel.Name = "minRadLabel";
            this.minRadLabel.Size = new System.Drawing.Size(69, 13);
            this.minRadLabel.TabIndex = 8;
            this.minRadLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MinorRadText;
            // 
            // majRadLabel
            // 
            this.majRadLabel.AutoSize = true;
            this.majRadLabel.Location = new System.Drawing.Point(4, 5);
            this.majRadLabel.Name = "majRadLabel";
            this.majRadLabel.Size = new System.Drawing.Size(69, 13);
            this.majRadLabel.TabIndex = 7;
            this.majRadLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MajorRadText;
            // 
            // minRadSegNB
            // 
            this.minRadSegNB.Location = new System.Drawing.Point(129, 90);
            this.minRadSegNB.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.minRadSegNB.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.minRadSegNB.Name = "minRadSegNB";
            this.minRadSegNB.Size = new System.Drawing.Size(37, 20);
            this.minRadSegNB.TabIndex = 3;
            this.minRadSegNB.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.minRadSegNB.ValueChanged += new System.EventHandler(this.minRadSegNB_ValueChanged);
            // 
            // majRadSegNB
            // 
            this.majRadSegNB.Location = new System.Drawing.Point(129, 63);
            this.majRadSegNB.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.majRadSegNB.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.majRadSegNB.Name = "majRadSegNB";
            this.majRadSegNB.Size = new System.Drawing.Size(37, 20);
            this.majRadSegNB.TabIndex = 2;
            this.majRadSegNB.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.majRadSegNB.ValueChanged += new System.EventHandler(this.majRadSegNB_ValueChanged);
            // 
            // minRadNB
            // 
            this.minRadNB.DecimalPlaces = 3;
            this.minRadNB.Location = new System.Drawing.Point(96, 29);
            this.minRadNB.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.minRadNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.minRadNB.Name = "minRadNB";
            this.minRadNB.Size = new System.Drawing.Size(70, 20);
            this.minRadNB.TabIndex = 1;
            this.minRadNB.Value = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.minRadNB.ValueChanged += new System.EventHandler(this.minRadNB_ValueChanged);
            // 
            // majRadNB
            // 
            this.majRadNB.DecimalPlaces = 3;
            this.majRadNB.Location = new System.Drawing.Point(96, 3);
            this.majRadNB.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.majRadNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.majRadNB.Name = "majRadNB";
            this.majRadNB.Size = new System.Drawing.Size(70, 20);
            this.majRadNB.TabIndex = 0;
            this.majRadNB.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.majRadNB.ValueChanged += new System.EventHandler(this.majRadNB_ValueChanged);
            // 
            // midPlaneCheck
            // 
            this.midPlaneCheck.AutoSize = true;
            this.midPlaneCheck.Location = new System.Drawing.Point(7, 116);
            this.midPlaneCheck.Name = "midPlaneCheck";
            this.midPlaneCheck.Size = new System.Drawing.Size(72, 17);
            this.midPlaneCheck.TabIndex = 4;
            this.midPlaneCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_MidPlaneText;
            this.midPlaneCheck.UseVisualStyleBackColor = true;
            this.midPlaneCheck.CheckedChanged += new System.EventHandler(this.midPlaneCheck_CheckedChanged);
            // 
            // rotationToggleCheck
            // 
            this.rotationToggleCheck.AutoSize = true;
            this.rotationToggleCheck.Location = new System.Drawing.Point(7, 140);
            this.rotationToggleCheck.Name = "rotationToggleCheck";
            this.rotationToggleCheck.Size = new System.Drawing.Size(97, 17);
            this.rotationToggleCheck.TabIndex = 5;
            this.rotationToggleCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimTorus_RotOffsetText;
            this.rotationToggleCheck.UseVisualStyleBackColor = true;
            this.rotationToggleCheck.CheckedChanged += new System.EventHandler(this.rotationToggleCheck_CheckedChanged);
            // 
            // rotationOffsetNumberBox
            // 
            this.rotationOffsetNumberBox.Enabled = false;
            this.rotationOffsetNumberBox.Location = new System.Drawing.Point(36, 160);
            this.rotationOffsetNumberBox.Name = "rotationOffsetNumberBox";
            this.rotationOffsetNumberBox.Size = new System.Drawing.Size(130, 20);
            this.rotationOffsetNumberBox.TabIndex = 6;
            this.rotationOffsetNumberBox.Visible = false;
            this.rotationOffsetNumberBox.ValueChanged += new System.EventHandler(this.rotationOffsetNumberBox_ValueChanged);
            // 
            // UIPrimitiveTorus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rotationOffsetNumberBox);
            this.Controls.Add(this.rotationToggleCheck);
            this.Controls.Add(this.midPlaneCheck);
            this.Controls.Add(this.majRadNB);
            this.Controls.Add(this.minRadNB);
            this.Controls.Add(this.majRadSegNB);
            this.Controls.Add(this.minRadSegNB);
            this.Controls.Add(this.minSegLabel);
            this.Controls.Add(this.majSegLabel);
            this.Controls.Add(this.minRadLabel);
            this.Controls.Add(this.majRadLabel);
            this.Name = "UIPrimitiveTorus";
            this.Size = new System.Drawing.Size(200, 300);
            ((System.ComponentModel.ISupportInitialize)(this.minRadSegNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.majRadSegNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minRadNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.majRadNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotationOffsetNumberBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    /// <summary>
    /// Dispose releases this container only when it is non-null.
    /// </summary>
    System.ComponentModel.IContainer components;

    private System.Windows.Forms.Label minSegLabel;
    private System.Windows.Forms.Label majSegLabel;
    private System.Windows.Forms.Label minRadLabel;
    private System.Windows.Forms.Label majRadLabel;
    private ParsedNumberBox minRadSegNB;
    private ParsedNumberBox majRadSegNB;
    private ParsedNumberBox minRadNB;
    private ParsedNumberBox majRadNB;
    private System.Windows.Forms.CheckBox midPlaneCheck;
    private System.Windows.Forms.CheckBox rotationToggleCheck;
    private ParsedNumberBox rotationOffsetNumberBox;

    #endregion

}

}
