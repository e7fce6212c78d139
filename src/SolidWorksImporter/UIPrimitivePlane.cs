/*
 * A panel that builds a rectangular plane primitive through a CreateRectangleCmd and keeps it in
 * step with its number boxes and checkboxes. The constructor picks a placement from the selected
 * SolidWorks plane or a fixed fallback, builds the controls, and then InitControls creates the
 * command, seeds the sizes from the document units and sends it. Each control handler writes one
 * value into the command or into a field, then calls UpdatePrimitive(true). UpdateInternal shifts
 * and optionally rotates the stored placement, pushes it to the command, rebuilds it and can
 * reverse the faces.
 */
using System;
using System.Windows.Forms;
using TeltaZo;
using TeltaZo.Poly;
using TeltaZo.IwGeometry;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;

namespace SolidWorksImporter
{
    /// <summary>
    /// This component is the UI used to create a Plane primitive
    /// </summary>
    public class UIPrimitivePlane : UIPrimitiveBase
    {
        #region Fields

        /// <summary>
        /// Created only in InitControls when m_subD is not null; the handlers and UpdateInternal
        /// dereference it without checks.
        /// </summary>
        private TeltaZo.SubdivisionLibrary.CreateRectangleCmd m_plane;
        /// <summary>
        /// Read after each m_plane.Update() in UpdateInternal to decide whether every face of the
        /// control mesh gets its orientation reversed.
        /// </summary>
        private bool m_flipNormals = false;

        #endregion // Fields

        #region Construction and Destruction

        public UIPrimitivePlane(TeltaZo.Platform.VPGASubDObject subD)
        {
            m_subD = subD;

            // Rotation by default is off and 0 deg
            m_isRotated = false;
            m_rotationAngle = 0.0;
            m_lastSelectedPlane = new IwAxis2Placement(false);

            // Check if the user selected a default plane
            bool isSet = false;
            IwAxis2Placement placement;
            SwUtilities.GetSelectedSWPlaneForPrimitives(out isSet, out placement);

            if (isSet)
            {
                m_lastSelectedPlane = placement;
            }
            else
            {
                // Fallback placement at the origin with direction vectors (1,0,0) and (0,0,-1),
                // used when no plane is selected.
                IwAxis2Placement plane = new IwAxis2Placement(new IwVector3d(0.0, 0.0, 0.0), new IwVector3d(1.0, 0.0, 0.0), new IwVector3d(0.0, 0.0, -1.0));
                m_lastSelectedPlane = plane;
            }

            InitializeComponent();
            // Set after InitializeComponent so the add-in color replaces any designer color.
            this.BackColor = SubdivisionEditor.Addin.backColor;
            // Must follow InitializeComponent, because InitControls assigns tooltips and values to
            // the controls it creates.
            this.InitControls();

            // We do this here because the primitive is initialized and displayed after we set the size in solidworks, which then causes the SetPlane function to be called
            // But if we weren't able to set the plane in SW, we will set the plane here instead
            if (!isSet)
            {
                this.ShowInitialSWPlane();
            }
        }

        #endregion // Construction and Destruction

        #region Methods

        protected override void UpdateInternal()
        {
            IwAxis2Placement p = m_lastSelectedPlane;
            // Moves the origin back by half the length along XAxis and half the width along YAxis;
            // with length 10 and width 4 the origin moves -5 along X and -2 along Y.
            p.Translate(p.XAxis * -0.5 * m_plane.XLength.DistanceInUnits);
            p.Translate(p.YAxis * -0.5 * m_plane.YWidth.DistanceInUnits);

            // The angle is in degrees, about the Z axis of the already shifted placement; while
            // the toggle is off the angle is kept but not applied.
            if (m_isRotated)
            {
                // Rotate 
                p.RotateAboutAxisDegrees(m_rotationAngle, p.ZAxis);
            }

            m_plane.Placement = p;

            // The mesh is rebuilt first, so the reversal below acts on the faces of the current
            // build.
            m_plane.Update();

            if (m_flipNormals)
            {
                var faces = new IwTArray<IwPolyFace>();
                m_plane.SubDExec.ControlMesh.GetPolyFaces(faces);

                foreach (var f in faces)
                {
                    f.ReverseOrientation();
                }
            }
        }

        private void InitControls()
        {
            if (this.m_subD != null)
            {
                m_plane = new CreateRectangleCmd(this.m_subD.SubDExec);
                m_resizer = new ViewportResizer();

                // Set the tooltips for the components
                IwToolTip toolTip = new IwToolTip();
                toolTip.SetToolTip(this.lengthLabel, CommandStrings.UIPrimPlane_XLength);
                toolTip.SetToolTip(this.lengthNB, CommandStrings.UIPrimPlane_XLength);
                toolTip.SetToolTip(this.widthLabel, CommandStrings.UIPrimPlane_YLength);
                toolTip.SetToolTip(this.widthNB, CommandStrings.UIPrimPlane_YLength);
                toolTip.SetToolTip(this.xSegLabel, CommandStrings.UIPrimPlane_XSeg);
                toolTip.SetToolTip(this.lengthSegNB, CommandStrings.UIPrimPlane_XSeg);
                toolTip.SetToolTip(this.ySegLabel, CommandStrings.UIPrimPlane_YSeg);
                toolTip.SetToolTip(this.widthSegNB, CommandStrings.UIPrimPlane_YSeg);
                toolTip.SetToolTip(this.flipNormalsCheck, CommandStrings.UIPrimPlane_FlipNormals);
                toolTip.SetToolTip(this.rotationToggleCheck, CommandStrings.UIPrim_Tip_RotationOffset);
                toolTip.SetToolTip(this.rotationOffsetNumberBox.TextBox, CommandStrings.UIPrim_Tip_RotationValue);

                // Units
                int defaultSize;
                // Gives the units, the number of decimal places and the default size used for both
                // dimension boxes.
                SwUtilities.CheckUnits(out m_units, out m_sigFigs, out defaultSize);

                // Setting Value here raises the boxes' ValueChanged handlers, and m_inInit is set
                // around exactly these assignments.
                m_inInit = true;
                this.lengthNB.Value = defaultSize;
                this.widthNB.Value = defaultSize;
                m_inInit = false;

                // Reads the values back from the boxes, so the command gets whatever the boxes
                // accepted within their Minimum and Maximum.
                m_plane.XLength = GetDoubleFromNumberBox(this.lengthNB);
                m_plane.YWidth = GetDoubleFromNumberBox(this.widthNB);
                m_plane.XSegments = GetIntegerFromNumberBox(this.lengthSegNB);
                m_plane.YSegments = GetIntegerFromNumberBox(this.widthSegNB);
                m_plane.Placement = m_lastSelectedPlane;

                m_plane.Send();

                // The range has to be set before SetRotationAngle assigns 45, which lies inside 0
                // to 360.
                rotationOffsetNumberBox.Minimum = new decimal(0.0);
                rotationOffsetNumberBox.Maximum = new decimal(360.0);
                rotationOffsetNumberBox.Increment = new decimal(1.0);
                rotationOffsetNumberBox.DecimalPlaces = 2;
                this.SetRotationAngle();

                // Decimal places follow the unit precision and are set after the default values
                // are assigned.
                this.lengthNB.DecimalPlaces = m_sigFigs;
                this.widthNB.DecimalPlaces = m_sigFigs;

                this.UpdatePrimitive(true);
            }
        }

        #region NumberBox Methods

        /// <summary>
        /// Per the designer wiring, numericUpDown2 belongs to widthNB, 1 to lengthNB, 3 to
        /// lengthSegNB and 4 to widthSegNB.
        /// </summary>
        private void numericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            m_plane.YWidth = GetDoubleFromNumberBox(this.widthNB);
            this.UpdatePrimitive(true);
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            m_plane.XLength = GetDoubleFromNumberBox(this.lengthNB);
            this.UpdatePrimitive(true);
        }

        private void numericUpDown3_ValueChanged(object sender, EventArgs e)
        {
            m_plane.XSegments = GetIntegerFromNumberBox(this.lengthSegNB);
            this.UpdatePrimitive(true);
        }

        private void numericUpDown4_ValueChanged(object sender, EventArgs e)
        {
            m_plane.YSegments = GetIntegerFromNumberBox(this.widthSegNB);
            this.UpdatePrimitive(true);
        }

        /// <summary>
        /// Default offset of half a quarter turn: 360 / 4 = 90, halved to 45 degrees; assigning the
        /// box value also raises rotationOffsetNumberBox_ValueChanged.
        /// </summary>
        private void SetRotationAngle()
        {
            int numSegs = 4;
            double sectorSize = 360.0 / ((double)numSegs);

            sectorSize /= 2.0; // Half of the segment

            m_rotationAngle = sectorSize;
            rotationOffsetNumberBox.Value = new decimal(m_rotationAngle);
        }

        /// <summary>
        /// Queries the selected plane again; if none is set, the last placement is kept and no
        /// update runs.
        /// </summary>
        public override void SetPlane()
        {
            bool isSet = false;
            IwAxis2Placement placement;
            SwUtilities.GetSelectedSWPlaneForPrimitives(out isSet, out placement);

            if (isSet)
            {
                m_lastSelectedPlane = placement;
                this.UpdatePrimitive(true);
            }
        }

        private void rotationToggleCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The handler acts only when the sender is rotationToggleCheck; the angle box is shown
            // and enabled together with the toggle.
            CheckBox cb = sender as CheckBox;
            if (cb == this.rotationToggleCheck)
            {
                this.rotationOffsetNumberBox.Enabled = cb.Checked;
                this.rotationOffsetNumberBox.Visible = cb.Checked;
                m_isRotated = cb.Checked;
                this.UpdatePrimitive(true);
            }
        }

        private void rotationOffsetNumberBox_ValueChanged(object sender, EventArgs e)
        {
            // The box value is a decimal and is converted to a double in degrees for
            // UpdateInternal.
            m_rotationAngle = (double)((decimal)this.rotationOffsetNumberBox.Value);
            this.UpdatePrimitive(true);
        }

        private void flipNormalsCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Only stores the flag; the faces are reversed during the next UpdateInternal.
            CheckBox cb = sender as CheckBox;
            if (cb == this.flipNormalsCheck)
            {
                m_flipNormals = cb.Checked;
                this.UpdatePrimitive(true);
            }
        }

        #endregion // NumberBox Methods

        #endregion // Methods

        #region Windows Form Designer generated code

        /// <summary> 
        /// Disposes resources used by this component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called explicitly, before the base
            // release.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lengthNB = new ParsedNumberBox();
            this.widthNB = new ParsedNumberBox();
            this.lengthSegNB = new ParsedNumberBox();
            this.widthSegNB = new ParsedNumberBox();
            this.lengthLabel = new Label();
            this.widthLabel = new Label();
            this.xSegLabel = new Label();
            this.ySegLabel = new Label();
            this.rotationToggleCheck = new CheckBox();
            this.rotationOffsetNumberBox = new ParsedNumberBox();
            this.flipNormalsCheck = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.lengthNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lengthSegNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthSegNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotationOffsetNumberBox)).BeginInit();
            this.lengthSegNB.TypeOfUnits = UnitsTextBox.UnitType.Integer;
            this.widthSegNB.TypeOfUnits = UnitsTextBox.UnitType.Integer;
            this.rotationOffsetNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Angle;
            this.SuspendLayout();
            // 
            // lengthNB
            // 
            this.lengthNB.DecimalPlaces = 3;
            this.lengthNB.Location = new System.Drawing.Point(96, 3);
            this.lengthNB.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.lengthNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.lengthNB.Name = "lengthNB";
            this.lengthNB.Size = new System.Drawing.Size(70, 20);
            this.lengthNB.TabIndex = 0;
            this.lengthNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lengthNB.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // widthNB
            // 
            this.widthNB.DecimalPlaces = 3;
            this.widthNB.Location = new System.Drawing.Point(96, 28);
            this.widthNB.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.widthNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.widthNB.Name = "widthNB";
            this.widthNB.Size = new System.Drawing.Size(70, 20);
            this.widthNB.TabIndex = 1;
            this.widthNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.widthNB.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
            // 
            // lengthSegNB
            // 
            this.lengthSegNB.Location = new System.Drawing.Point(96, 54);
            this.lengthSegNB.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.lengthSegNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lengthSegNB.Name = "lengthSegNB";
            this.lengthSegNB.Size = new System.Drawing.Size(70, 20);
            this.lengthSegNB.TabIndex = 2;
            this.lengthSegNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lengthSegNB.ValueChanged += new System.EventHandler(this.numericUpDown3_ValueChanged);
            // 
            // widthSegNB
            // 
            this.widthSegNB.Location = new System.Drawing.Point(96, 79);
            this.widthSegNB.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.widthSegNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.widthSegNB.Name = "widthSegNB";
            this.widthSegNB.Size = new System.Drawing.Size(70, 20);
            this.widthSegNB.TabIndex = 3;
            this.widthSegNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.widthSegNB.ValueChanged += new System.EventHandler(this.numericUpDown4_ValueChanged);
            // 
            // lengthLabel
            // 
            this.lengthLabel.AutoSize = true;
            this.lengthLabel.Location = new System.Drawing.Point(4, 5);
            this.lengthLabel.Name = "lengthLabel";
            this.lengthLabel.Size = new System.Drawing.Size(0, 13);
            this.lengthLabel.TabIndex = 6;
            this.lengthLabel.Text = CommandStrings.UIPrimCube_XLengthText;
            // 
            // widthLabel
            // 
            this.widthLabel.AutoSize = true;
            this.widthLabel.Location = new System.Drawing.Point(4, 30);
            this.widthLabel.Name = "widthLabel";
            this.widthLabel.Size = new System.Drawing.Size(0, 13);
            this.widthLabel.TabIndex = 7;
            this.widthLabel.Text = CommandStrings.UIPrimCube_YLengthText;
            // 
            // xSegLabel
            // 
            this.xSegLabel.AutoSize = true;
            this.xSegLabel.Location = new System.Drawing.Point(4, 56);
            this.xSegLabel.Name = "xSegLabel";
            this.xSegLabel.Size = new System.Drawing.Size(0, 13);
            this.xSegLabel.TabIndex = 8;
            this.xSegLabel.Text = CommandStrings.UIPrimCube_XSegmentsText;
            // 
            // ySegLabel
            // 
            this.ySegLabel.AutoSize = true;
            this.ySegLabel.Location = new System.Drawing.Point(4, 81);
            this.ySegLabel.Name = "ySegLabel";
            this.ySegLabel.Size = new System.Drawing.Size(0, 13);
            this.ySegLabel.TabIndex = 9;
            this.ySegLabel.Text = CommandStrings.UIPrimCube_YSegmentsText;
            // 
            // rotationToggleCheck
            // 
            this.rotationToggleCheck.AutoSize = true;
            this.rotationToggleCheck.Location = new System.Drawing.Point(7, 133);
            this.rotationToggleCheck.Name = "rotationToggleCheck";
            this.rotationToggleCheck.Size = new System.Drawing.Size(15, 14);
            this.rotationToggleCheck.TabIndex = 4;
            this.rotationToggleCheck.Text = CommandStrings.UIPrimPlane_RotOffsetText;
            this.rotationToggleCheck.UseVisualStyleBackColor = true;
            this.rotationToggleCheck.CheckedChanged += new System.EventHandler(this.rotationToggleCheck_CheckedChanged);
            // 
            // rotationOffsetNumberBox
            // 
            this.rotationOffsetNumberBox.Enabled = false;
            this.rotationOffsetNumberBox.Location = new System.Drawing.Point(36, 154);
            this.rotationOffsetNumberBox.Name = "rotationOffsetNumberBox";
            this.rotationOffsetNumberBox.Size = new System.Drawing.Size(130, 20);
            this.rotationOffsetNumberBox.TabIndex = 5;
            this.rotationOffsetNumberBox.Visible = false;
            this.rotationOffsetNumberBox.ValueChanged += new System.EventHandler(this.rotationOffsetNumberBox_ValueChanged);
            // 
            // flipNormalsCheck
            // 
            this.flipNormalsCheck.AutoSize = true;
            this.flipNormalsCheck.Location = new System.Drawing.Point(7, 110);
            this.flipNormalsCheck.Name = "flipNormalsCheck";
            this.flipNormalsCheck.Size = new System.Drawing.Size(83, 17);
            this.flipNormalsCheck.TabIndex = 10;
            this.flipNormalsCheck.Text = "Flip SubD Normals";
            this.flipNormalsCheck.UseVisualStyleBackColor = true;
            this.flipNormalsCheck.CheckedChanged += new System.EventHandler(this.flipNormalsCheck_CheckedChanged);
            // 
            // UIPrimitivePlane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flipNormalsCheck);
            this.Controls.Add(this.rotationOffsetNumberBox);
            this.Controls.Add(this.rotationToggleCheck);
            this.Controls.Add(this.lengthNB);
            this.Controls.Add(this.widthNB);
            this.Controls.Add(this.lengthSegNB);
            this.Controls.Add(this.widthSegNB);
            this.Controls.Add(this.ySegLabel);
            this.Controls.Add(this.xSegLabel);
            this.Controls.Add(this.widthLabel);
            this.Controls.Add(this.lengthLabel);
            this.Name = "UIPrimitivePlane";
            this.Size = new System.Drawing.Size(200, 300);
            ((System.ComponentModel.ISupportInitialize)(this.lengthNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lengthSegNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthSegNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotationOffsetNumberBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion // Windows Form Designer generated code

        #region Members

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // subclass data members
        private ParsedNumberBox lengthNB;
        private ParsedNumberBox widthNB;
        private ParsedNumberBox lengthSegNB;
        private ParsedNumberBox widthSegNB;
        private Label lengthLabel;
        private Label widthLabel;
        private Label xSegLabel;
        private Label ySegLabel;
        private System.Windows.Forms.CheckBox rotationToggleCheck;
        /// <summary>
        /// Starts hidden and disabled; only rotationToggleCheck_CheckedChanged shows it and enables
        /// it.
        /// </summary>
        private ParsedNumberBox rotationOffsetNumberBox;
        private System.Windows.Forms.CheckBox flipNormalsCheck;
        #endregion Members
    }
}
