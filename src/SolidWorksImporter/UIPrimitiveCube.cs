/*
 * Provides a panel for sizing and placing a box primitive on a subdivision object, driving a
 * CreateBoxCmd from the user's inputs. The constructor picks a placement plane, either the plane
 * SwUtilities reports as selected or a fixed default, then builds the controls, and InitControls
 * creates the command, seeds its values and sends it. Afterwards each value-changed handler writes
 * one setting into m_box or the shared flags and calls UpdatePrimitive(true). UpdateInternal, an
 * override of the base, rebuilds the placement from m_lastSelectedPlane, m_midPlane, m_isRotated
 * and m_rotationAngle, assigns it to m_box and calls Update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.Platform;
using TeltaZo.VPGA.Graphics;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.NurbsLibrary;
using TeltaZo.IwGeometry;

namespace SolidWorksImporter
{
    public class UIPrimitiveCube : UIPrimitiveBase
    {
        /// <summary>
        /// Assigned only in InitControls, and only when a subdivision object was given; every
        /// handler and UpdateInternal read it.
        /// </summary>
        private CreateBoxCmd m_box;
        #region Default Member functions

        public UIPrimitiveCube(VPGASubDObject subD)
        {
            m_subD = subD;
            m_midPlane = false;
            m_isRotated = false;
            m_rotationAngle = 0.0;
            m_lastSelectedPlane = new IwAxis2Placement(false);
            bool swPlaneExists = false;
            IwAxis2Placement swPlane;
            // The plane must be chosen before InitControls runs, because InitControls hands
            // m_lastSelectedPlane to the command as its first placement.
            SwUtilities.GetSelectedSWPlaneForPrimitives(out swPlaneExists, out swPlane);
            if (swPlaneExists)
            {
                m_lastSelectedPlane = swPlane;
            }
            else
            {
                // Used when nothing is selected: a placement at the origin built from the vectors
                // (1,0,0) and (0,0,-1).
                IwAxis2Placement defaultPlane = new IwAxis2Placement(new IwVector3d(0, 0, 0), new IwVector3d(1, 0, 0), new IwVector3d(0, 0, -1));
                m_lastSelectedPlane = defaultPlane;
            }

            InitializeComponent();
            this.BackColor = SubdivisionEditor.Addin.backColor;
            InitControls();

            // The initial plane is displayed only for the default placement, not for a plane the
            // user already picked.
            if (!swPlaneExists)
            {
                ShowInitialSWPlane();
            }
        }
        protected override void UpdateInternal()
        {
            // The plane origin is treated as the centre of the box footprint, so the corner
            // placement is derived by shifting back half of each size.
            IwAxis2Placement tempPlacement = m_lastSelectedPlane;
            if (m_midPlane)
            {
                double height = m_box.ZHeight.DistanceInUnits;
                // With mid-plane on, the box moves down half its height along Z so it straddles
                // the plane, e.g. height 6 gives a shift of -3.
                tempPlacement.Translate(tempPlacement.ZAxis * height * 0.5 * -1.0);
            }

            // Example: X length 10 and Y width 4 shift the placement by -5 along X and -2 along Y,
            // centring the base on the plane origin.
            tempPlacement.Translate(tempPlacement.XAxis * m_box.XLength.DistanceInUnits * -0.5 );
            tempPlacement.Translate(tempPlacement.YAxis * m_box.YWidth.DistanceInUnits * -0.5);
            if (m_isRotated)
            {
                // The rotation is applied after the offsets and turns the placement about its own
                // Z axis by the angle in degrees.
                tempPlacement.RotateAboutAxisDegrees(m_rotationAngle, tempPlacement.ZAxis);
            }
            m_box.Placement = tempPlacement;
            m_box.Update();
        }

        private void InitControls()
        {
            if (m_subD != null)
            {
                // The command is bound to the subdivision object's executor, and the form's state
                // is pushed into it from here on.
                m_box = new CreateBoxCmd(m_subD.SubDExec);

                m_resizer = new ViewportResizer();

                IwToolTip m_createBoxTip = new IwToolTip();
                m_createBoxTip.SetToolTip(xLengthLabel, CommandStrings.UIPrimBox_XLength);
                m_createBoxTip.SetToolTip(xLengthNB, CommandStrings.UIPrimBox_XLength);
                m_createBoxTip.SetToolTip(yLengthLabel, CommandStrings.UIPrimBox_YLength);
                m_createBoxTip.SetToolTip(yLengthNB, CommandStrings.UIPrimBox_YLength);
                m_createBoxTip.SetToolTip(zLengthLabel, CommandStrings.UIPrimBox_ZLength);
                m_createBoxTip.SetToolTip(zLengthNB, CommandStrings.UIPrimBox_ZLength);
                
                m_createBoxTip.SetToolTip(xSegmentsLabel, CommandStrings.UIPrimBox_XSeg);
                m_createBoxTip.SetToolTip(xSegmentsNB, CommandStrings.UIPrimBox_XSeg);
                m_createBoxTip.SetToolTip(ySegmentsLabel, CommandStrings.UIPrimBox_YSeg);
                m_createBoxTip.SetToolTip(ySegmentsNB, CommandStrings.UIPrimBox_YSeg);
                m_createBoxTip.SetToolTip(zSegmentsLabel, CommandStrings.UIPrimBox_ZSeg);
                m_createBoxTip.SetToolTip(zSegmentsNB, CommandStrings.UIPrimBox_ZSeg);
                
                m_createBoxTip.SetToolTip(midPlaneCheck, CommandStrings.UIPrim_Tip_Midplane);
                m_createBoxTip.SetToolTip(rotationToggleCheck, CommandStrings.UIPrim_Tip_RotationOffset);
                m_createBoxTip.SetToolTip(rotationOffsetNumberBox.TextBox, CommandStrings.UIPrim_Tip_RotationValue);

                int tempSigFigs; 
                // CheckUnits supplies the unit setting, the decimal places for the length boxes
                // and the starting length value written below.
                SwUtilities.CheckUnits(out m_units, out m_sigFigs, out tempSigFigs);
               
                // Setting Value fires the length handlers while m_inInit is raised; the lengths
                // are then read again explicitly so the command holds them regardless.
                m_inInit = true;
                this.xLengthNB.Value = (decimal)tempSigFigs;
                this.yLengthNB.Value = (decimal)tempSigFigs;
                this.zLengthNB.Value = (decimal)tempSigFigs;
                m_inInit = false;
                
                m_box.XLength = GetLength(xLengthNB);
                m_box.YWidth = GetLength(yLengthNB);
                m_box.ZHeight = GetLength(zLengthNB);

                m_box.XSegments = GetIntegerFromNumberBox(xSegmentsNB);
                m_box.YSegments = GetIntegerFromNumberBox(ySegmentsNB);
                m_box.ZSegments = GetIntegerFromNumberBox(zSegmentsNB);
                // The command starts at the unoffset plane; UpdateInternal later replaces this
                // with the centred, optionally rotated placement.
                m_box.Placement = m_lastSelectedPlane;
                // Send is issued once here; later edits go through UpdatePrimitive and Update.
                m_box.Send();

                // Gives the rotation box its 45 degree default before its range is set;
                // m_isRotated stays false, so no rotation is applied yet.
                SetRotationAngle();
                rotationOffsetNumberBox.Minimum = new decimal(0);
                rotationOffsetNumberBox.Maximum = new decimal(360);
                rotationOffsetNumberBox.Increment = new decimal(1);
                rotationOffsetNumberBox.DecimalPlaces = 2;

                xLengthNB.DecimalPlaces = m_sigFigs;
                yLengthNB.DecimalPlaces = m_sigFigs;
                zLengthNB.DecimalPlaces = m_sigFigs;


                // Forces a first refresh so the preview reflects the centring offsets, not just
                // the raw placement sent above.
                UpdatePrimitive(true);
            }
        }


        #endregion

        #region ValueChnage EventHandler's

        /// <summary>
        /// Each value handler copies one control into the matching command property and refreshes;
        /// the lengths go through GetLength, so unit conversion stays in one place.
        /// </summary>
        private void xLengthNB_ValueChanged(object sender, EventArgs e)
        {
            m_box.XLength = GetLength(xLengthNB);
            UpdatePrimitive(true);
        }

        private void yLengthNB_ValueChanged(object sender, EventArgs e)
        {
            m_box.YWidth = GetLength(yLengthNB);
            UpdatePrimitive(true);
        }

        private void zLengthNB_ValueChanged(object sender, EventArgs e)
        {
            m_box.ZHeight = GetLength(zLengthNB);
            UpdatePrimitive(true);
        }

        /// <summary>
        /// Segment counts are read as integers; the designer keeps each segment box at 1 or more.
        /// </summary>
        private void xSegmentsNB_ValueChanged(object sender, EventArgs e)
        {
            m_box.XSegments = GetIntegerFromNumberBox(xSegmentsNB);
            UpdatePrimitive(true);
        }

        private void ySegmentsNB_ValueChanged(object sender, EventArgs e)
        {
            m_box.YSegments = GetIntegerFromNumberBox(ySegmentsNB);
            UpdatePrimitive(true);
        }

        private void zSegmentsNB_ValueChanged(object sender, EventArgs e)
        {
            m_box.ZSegments = GetIntegerFromNumberBox(zSegmentsNB);
            UpdatePrimitive(true);
        }
        private void SetRotationAngle()
        {
            // A quarter turn (360 / 4 = 90) halved gives 45 degrees.
            double t = (360.0 / (double)4);
            t /= 2.0;
            m_rotationAngle = t;
            rotationOffsetNumberBox.Value = (decimal)m_rotationAngle;
        }
        #endregion

        #region Member override functions
        /// <summary>
        /// Re-reads the selection; if no plane is selected, the previous plane is kept and no
        /// refresh happens.
        /// </summary>
        public override void SetPlane()
        {
            bool swPlaneExists = false;
            IwAxis2Placement swPlane;
            SwUtilities.GetSelectedSWPlaneForPrimitives(out swPlaneExists, out swPlane);
            if (swPlaneExists)
            {
                m_lastSelectedPlane = swPlane;
                UpdatePrimitive(true);
            }
        }
        #endregion

        #region Other Control Handlers

        private void midPlaneCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = sender as CheckBox;
            // Only reacts when the sender is this form's mid-plane box.
            if (box == this.midPlaneCheck)
            {
                m_midPlane = this.midPlaneCheck.Checked;
                UpdatePrimitive(true);
            }
        }

        private void rotationToggleCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = sender as CheckBox;
            if (box == this.rotationToggleCheck)
            {
                // The angle box is shown and enabled only while rotation is on; it starts hidden
                // and disabled in the designer setup.
                this.rotationOffsetNumberBox.Enabled = box.Checked;
                this.rotationOffsetNumberBox.Visible = box.Checked;
                m_isRotated = box.Checked;
                UpdatePrimitive(true);
            }
        }

        private void rotationOffsetNumberBox_ValueChanged(object sender, EventArgs e)
        {
            // Takes the angle in degrees, kept between 0 and 360 by the range set in InitControls,
            // and refreshes even when rotation is off.
            m_rotationAngle = (double)this.rotationOffsetNumberBox.Value;
            UpdatePrimitive(true);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.xLengthNB = new SolidWorksImporter.ParsedNumberBox();
            this.yLengthNB = new SolidWorksImporter.ParsedNumberBox();
            this.zLengthNB = new SolidWorksImporter.ParsedNumberBox();
            this.xSegmentsNB = new SolidWorksImporter.ParsedNumberBox();
            this.ySegmentsNB = new SolidWorksImporter.ParsedNumberBox();
            this.zSegmentsNB = new SolidWorksImporter.ParsedNumberBox();
            this.xLengthLabel = new System.Windows.Forms.Label();
            this.yLengthLabel = new System.Windows.Forms.Label();
            this.zLengthLabel = new System.Windows.Forms.Label();
            this.xSegmentsLabel = new System.Windows.Forms.Label();
            this.zSegmentsLabel = new System.Windows.Forms.Label();
            this.ySegmentsLabel = new System.Windows.Forms.Label();
            this.midPlaneCheck = new System.Windows.Forms.CheckBox();
            this.rotationToggleCheck = new System.Windows.Forms.CheckBox();
            this.rotationOffsetNumberBox = new SolidWorksImporter.ParsedNumberBox();
            ((System.ComponentModel.ISupportInitialize)(this.xLengthNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.yLengthNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zLengthNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xSegmentsNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ySegmentsNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zSegmentsNB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotationOffsetNumberBox)).BeginInit();
            this.SuspendLayout();
            // 
            // xLengthNB
            // 
            this.xLengthNB.DecimalPlaces = 3;
            this.xLengthNB.Location = new System.Drawing.Point(96, 2);
            this.xLengthNB.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.xLengthNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.xLengthNB.Name = "xLengthNB";
            this.xLengthNB.Size = new System.Drawing.Size(70, 20);
            this.xLengthNB.TabIndex = 0;
            this.xLengthNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.xLengthNB.ValueChanged += new System.EventHandler(this.xLengthNB_ValueChanged);
            // 
            // yLengthNB
            // 
            this.yLengthNB.DecimalPlaces = 3;
            this.yLengthNB.Location = new System.Drawing.Point(96, 28);
            this.yLengthNB.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.yLengthNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.yLengthNB.Name = "yLengthNB";
            this.yLengthNB.Size = new System.Drawing.Size(70, 20);
            this.yLengthNB.TabIndex = 1;
            this.yLengthNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.yLengthNB.ValueChanged += new System.EventHandler(this.yLengthNB_ValueChanged);
            // 
            // zLengthNB
            // 
            this.zLengthNB.DecimalPlaces = 3;
            this.zLengthNB.Location = new System.Drawing.Point(96, 54);
            this.zLengthNB.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.zLengthNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.zLengthNB.Name = "zLengthNB";
            this.zLengthNB.Size = new System.Drawing.Size(70, 20);
            this.zLengthNB.TabIndex = 2;
            this.zLengthNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.zLengthNB.ValueChanged += new System.EventHandler(this.zLengthNB_ValueChanged);
            // 
            // xSegmentsNB
            // 
            this.xSegmentsNB.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Integer;
            this.ySegmentsNB.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Integer;
            this.zSegmentsNB.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Integer;
            this.xSegmentsNB.Location = new System.Drawing.Point(96, 83);
            this.xSegmentsNB.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.xSegmentsNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.xSegmentsNB.Name = "xSegmentsNB";
            this.xSegmentsNB.Size = new System.Drawing.Size(70, 20);
            this.xSegmentsNB.TabIndex = 3;
            this.xSegmentsNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.xSegmentsNB.ValueChanged += new System.EventHandler(this.xSegmentsNB_ValueChanged);
            // 
            // ySegmentsNB
            // 
            this.ySegmentsNB.Location = new System.Drawing.Point(96, 109);
            this.ySegmentsNB.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.ySegmentsNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ySegmentsNB.Name = "ySegmentsNB";
            this.ySegmentsNB.Size = new System.Drawing.Size(70, 20);
            this.ySegmentsNB.TabIndex = 4;
            this.ySegmentsNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ySegmentsNB.ValueChanged += new System.EventHandler(this.ySegmentsNB_ValueChanged);
            // 
            // zSegmentsNB
            // 
            this.zSegmentsNB.Location = new System.Drawing.Point(96, 135);
            this.zSegmentsNB.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.zSegmentsNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.zSegmentsNB.Name = "zSegmentsNB";
            this.zSegmentsNB.Size = new System.Drawing.Size(70, 20);
            this.zSegmentsNB.TabIndex = 5;
            this.zSegmentsNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.zSegmentsNB.ValueChanged += new System.EventHandler(this.zSegmentsNB_ValueChanged);
            // 
            // xLengthLabel
            // 
            this.xLengthLabel.AutoSize = true;
            this.xLengthLabel.Location = new System.Drawing.Point(4, 4);
            this.xLengthLabel.Name = "xLengthLabel";
            this.xLengthLabel.Size = new System.Drawing.Size(50, 13);
            this.xLengthLabel.TabIndex = 9;
            this.xLengthLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCube_XLengthText;
            // 
            // yLengthLabel
            // 
            this.yLengthLabel.AutoSize = true;
            this.yLengthLabel.Location = new System.Drawing.Point(4, 30);
            this.yLengthLabel.Name = "yLengthLabel";
            this.yLengthLabel.Size = new System.Drawing.Size(50, 13);
            this.yLengthLabel.TabIndex = 10;
            this.yLengthLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCube_YLengthText;
            // 
            // zLengthLabel
            // 
            this.zLengthLabel.AutoSize = true;
            this.zLengthLabel.Location = new System.Drawing.Point(4, 56);
            this.zLengthLabel.Name = "zLengthLabel";
            this.zLengthLabel.Size = new System.Drawing.Size(50, 13);
            this.zLengthLabel.TabIndex = 11;
            this.zLengthLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCube_ZLengthText;
            // 
            // xSegmentsLabel
            // 
            this.xSegmentsLabel.AutoSize = true;
            this.xSegmentsLabel.Location = new System.Drawing.Point(4, 85);
            this.xSegmentsLabel.Name = "xSegmentsLabel";
            this.xSegmentsLabel.Size = new System.Drawing.Size(64, 13);
            this.xSegmentsLabel.TabIndex = 12;
            this.xSegmentsLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCube_XSegmentsText;
            // 
            // zSegmentsLabel
            // 
            this.zSegmentsLabel.AutoSize = true;
            this.zSegmentsLabel.Location = new System.Drawing.Point(4, 137);
            this.zSegmentsLabel.Name = "zSegmentsLabel";
            this.zSegmentsLabel.Size = new System.Drawing.Size(64, 13);
            this.zSegmentsLabel.TabIndex = 14;
            this.zSegmentsLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCube_ZSegmentsText;
            // 
            // ySegmentsLabel
            // 
            this.ySegmentsLabel.AutoSize = true;
            this.ySegmentsLabel.Location = new System.Drawing.Point(4, 111);
            this.ySegmentsLabel.Name = "ySegmentsLabel";
            this.ySegmentsLabel.Size = new System.Drawing.Size(64, 13);
            this.ySegmentsLabel.TabIndex = 13;
            this.ySegmentsLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCube_YSegmentsText;
            // 
            // midPlaneCheck
            // 
            this.midPlaneCheck.AutoSize = true;
            this.midPlaneCheck.Location = new System.Drawing.Point(7, 165);
            this.midPlaneCheck.Name = "midPlaneCheck";
            this.midPlaneCheck.Size = new System.Drawing.Size(72, 17);
            this.midPlaneCheck.TabIndex = 6;
            this.midPlaneCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCube_MidPlaneText;
            this.midPlaneCheck.UseVisualStyleBackColor = true;
            this.midPlaneCheck.CheckedChanged += new System.EventHandler(this.midPlaneCheck_CheckedChanged);
            // 
            // rotationToggleCheck
            // 
            this.rotationToggleCheck.AutoSize = true;
            this.rotationToggleCheck.Location = new System.Drawing.Point(7, 187);
            this.rotationToggleCheck.Name = "rotationToggleCheck";
            this.rotationToggleCheck.Size = new System.Drawing.Size(97, 17);
            this.rotationToggleCheck.TabIndex = 7;
            this.rotationToggleCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCube_RotOffsetText;
            this.rotationToggleCheck.UseVisualStyleBackColor = true;
            this.rotationToggleCheck.CheckedChanged += new System.EventHandler(this.rotationToggleCheck_CheckedChanged);
            // 
            // rotationOffsetNumberBox
            // 
            this.rotationOffsetNumberBox.Enabled = false;
            this.rotationOffsetNumberBox.Location = new System.Drawing.Point(36, 209);
            this.rotationOffsetNumberBox.Name = "rotationOffsetNumberBox";
            this.rotationOffsetNumberBox.Size = new System.Drawing.Size(130, 20);
            this.rotationOffsetNumberBox.TabIndex = 8;
            this.rotationOffsetNumberBox.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Angle;
            this.rotationOffsetNumberBox.Visible = false;
            this.rotationOffsetNumberBox.ValueChanged += new System.EventHandler(this.rotationOffsetNumberBox_ValueChanged);
            // 
            // UIPrimitiveCube
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rotationOffsetNumberBox);
            this.Controls.Add(this.rotationToggleCheck);
            this.Controls.Add(this.midPlaneCheck);
            this.Controls.Add(this.xLengthNB);
            this.Controls.Add(this.yLengthNB);
            this.Controls.Add(this.zLengthNB);
            this.Controls.Add(this.xSegmentsNB);
            this.Controls.Add(this.ySegmentsNB);
            this.Controls.Add(this.zSegmentsNB);
            this.Controls.Add(this.xLengthLabel);
            this.Controls.Add(this.yLengthLabel);
            this.Controls.Add(this.zLengthLabel);
            this.Controls.Add(this.xSegmentsLabel);
            this.Controls.Add(this.ySegmentsLabel);
            this.Controls.Add(this.zSegmentsLabel);
            this.Name = "UIPrimitiveCube";
            this.Size = new System.Drawing.Size(200, 300);
            ((System.ComponentModel.ISupportInitialize)(this.xLengthNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.yLengthNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zLengthNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xSegmentsNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ySegmentsNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zSegmentsNB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotationOffsetNumberBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region Private Member Variables
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Length boxes are given decimal places from the unit settings in InitControls, overriding
        /// the designer's 3.
        /// </summary>
        private ParsedNumberBox xLengthNB;
        private ParsedNumberBox yLengthNB;
        private ParsedNumberBox zLengthNB;
        private ParsedNumberBox xSegmentsNB;
        private ParsedNumberBox ySegmentsNB;
        private ParsedNumberBox zSegmentsNB;
        private Label xLengthLabel;
        private Label yLengthLabel;
        private Label zLengthLabel;
        private Label xSegmentsLabel;
        private Label zSegmentsLabel;
        private Label ySegmentsLabel;
        private CheckBox midPlaneCheck;
        private CheckBox rotationToggleCheck;
        private ParsedNumberBox rotationOffsetNumberBox;
        #endregion

    }
}
