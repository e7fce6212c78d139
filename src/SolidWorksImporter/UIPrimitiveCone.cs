/*
 * Shows a WinForms panel for a cone's top and bottom radius, height, side count and cap and side
 * segment counts, and feeds each value into a CreateConeCmd built on the SubD object's executor.
 * The constructor picks a base placement: the selected SolidWorks plane if there is one, else a
 * fixed default. InitControls then seeds the boxes and the command, sends the command, and sets
 * the default rotation offset. Each change handler writes one command field and calls
 * UpdatePrimitive(true). UpdateInternal builds the final placement from the shared fields
 * m_lastSelectedPlane, m_midPlane, m_isRotated and m_rotationAngle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
	public class UIPrimitiveCone : UIPrimitiveBase
	{
		/// <summary>
		/// Created only in InitControls when m_subD is not null; every change handler and
		/// UpdateInternal dereference it.
		/// </summary>
		private CreateConeCmd m_cone;
		private System.ComponentModel.IContainer components;

		public UIPrimitiveCone(VPGASubDObject subD)
		{
			m_subD = subD;

			m_midPlane = false;
			m_isRotated = false;
			m_rotationAngle = 0.0;

			// A placeholder; both branches below replace it.
			m_lastSelectedPlane = new IwAxis2Placement(false);
			// changing the default plane for cylinders, cones, spheres, cubes
			bool planeSelected = false;
			IwAxis2Placement selectedSWPlane;
			SwUtilities.GetSelectedSWPlaneForPrimitives(out planeSelected, out selectedSWPlane);

			if(planeSelected)
			{
				m_lastSelectedPlane = selectedSWPlane;
			}
			else
			{
				// Fallback placement at the origin, used when no SolidWorks plane is selected;
				// ShowInitialSWPlane runs later only in that case.
				IwAxis2Placement defaultPlane = new IwAxis2Placement(new IwVector3d(0, 0, 0), new IwVector3d(1, 0, 0), new IwVector3d(0, 0, -1));
				m_lastSelectedPlane = defaultPlane;
			}

			// Must run before InitControls, which attaches tooltips to and sets values on the
			// controls created here.
			InitializeComponent();
			BackColor = SubdivisionEditor.Addin.backColor;
			
			InitControls();
			
			if(!planeSelected)
			{
				ShowInitialSWPlane();
			}
		}

		protected override void UpdateInternal()
		{
			IwAxis2Placement primPlacement = m_lastSelectedPlane;
			if(m_midPlane)
			{
				// Moves the placement back along its Z axis by half the height, so the cone is
				// centred on the plane; with height 2 the shift is 1 unit toward -Z.
				primPlacement.Translate( (primPlacement.ZAxis * -0.5) * m_cone.ZHeight.DistanceInUnits);
			}
			
			if(m_isRotated)
			{
				// get the unit vector representing the z plane without any translations
				IwUnitVector zAxis = primPlacement.ZAxis;
				// Rotates about the placement's own Z axis, so the offset spins the cone in place
				// rather than tilting it.
				primPlacement.RotateAboutAxisDegrees(m_rotationAngle, zAxis);
			}
			
			// The placement must be assigned before Update so the command rebuilds at the new
			// position.
			m_cone.Placement = primPlacement;
			m_cone.Update();
		}

		private void InitControls()
		{
			if(m_subD != null)
			{
				m_cone = new CreateConeCmd(m_subD.SubDExec);

				m_resizer = new ViewportResizer();

				IwToolTip toolTip = new IwToolTip();

				toolTip.SetToolTip(tRadLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_TRad);
				toolTip.SetToolTip(tRadNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_TRad);

				toolTip.SetToolTip(bRadLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_BRad);
				toolTip.SetToolTip(bRadNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_BRad);

				toolTip.SetToolTip(heightLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_Height);
				toolTip.SetToolTip(heightNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_Height);

				toolTip.SetToolTip(sideLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_Sides);
				toolTip.SetToolTip(sidesNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_Sides);

				toolTip.SetToolTip(capLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_CapSeg);
				toolTip.SetToolTip(capNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_CapSeg);

				toolTip.SetToolTip(sideSegLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_SideSeg);
				toolTip.SetToolTip(sideSegNB, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_SideSeg);

				toolTip.SetToolTip(midPlaneCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrim_Tip_Midplane);
				toolTip.SetToolTip(rotationToggleCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrim_Tip_RotationOffset);
				toolTip.SetToolTip(rotationOffsetNumberBox.TextBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrim_Tip_RotationValue);

				int rowHeight;
				// Fills the unit type, the decimal places used for the radius boxes and a base
				// size used to seed the dimensions.
				SwUtilities.CheckUnits(out m_units, out m_sigFigs, out rowHeight);

				// The flag is true only while the seeded values are written; the handlers in this
				// class do not read it.
				m_inInit = true;

				heightNB.Value = rowHeight;

				// Bottom radius is half the base size and top radius a tenth; a base size of 20
				// gives height 20, bottom 10 and top 2.
				bRadNB.Value = (decimal)(rowHeight / 2.0);
				tRadNB.Value = (decimal)(rowHeight / 10.0);

				m_inInit = false;

				// Copies all six box values into the command after seeding, so the command matches
				// what the boxes show before the first Send.
				m_cone.TopRadius = GetDoubleFromNumberBox(tRadNB);
				m_cone.BottomRadius = GetDoubleFromNumberBox(bRadNB);
				m_cone.ZHeight = GetDoubleFromNumberBox(heightNB);
				m_cone.NumSides = GetIntegerFromNumberBox(sidesNB);
				m_cone.ConcentricSegments = GetIntegerFromNumberBox(capNB);
				m_cone.ZSegments = GetIntegerFromNumberBox(sideSegNB);
				m_cone.Placement = m_lastSelectedPlane;

				m_cone.Send();

				tRadNB.DecimalPlaces = m_sigFigs;
				bRadNB.DecimalPlaces = m_sigFigs;

				// Starts the offset at half of one side's angle before the box gets its 0–360
				// range.
				SetRotationAngle();
				rotationOffsetNumberBox.Minimum = 0;
				rotationOffsetNumberBox.Maximum = 360;
				rotationOffsetNumberBox.Increment = 1;
				rotationOffsetNumberBox.DecimalPlaces = 2;
				UpdatePrimitive(true);
			}
		}

		#region Event Handlers

		private ParsedNumberBox tRadNB;
		private ParsedNumberBox bRadNB;
		private ParsedNumberBox heightNB;
		private ParsedNumberBox sidesNB;
		private ParsedNumberBox capNB;
		private ParsedNumberBox sideSegNB;
		private Label tRadLabel;
		private Label bRadLabel;
		private Label heightLabel;
		private Label sideLabel;
		private Label capLabel;
		private Label sideSegLabel;
		private CheckBox midPlaneCheck;
		private CheckBox rotationToggleCheck;
		private ParsedNumberBox rotationOffsetNumberBox;
		
		private void tRadNB_ValueChanged(object sender, EventArgs e)
		{
			m_cone.TopRadius = GetDoubleFromNumberBox(tRadNB);
			UpdatePrimitive(true);
		}

		private void bRadNB_ValueChanged(object sender, EventArgs e)
		{
			m_cone.BottomRadius = GetDoubleFromNumberBox(bRadNB);
			UpdatePrimitive(true);
		}

		private void heightNB_ValueChanged(object sender, EventArgs e)
		{
			m_cone.ZHeight = GetDoubleFromNumberBox(heightNB);
			UpdatePrimitive(true);
		}

		private void sidesNB_ValueChanged(object sender, EventArgs e)
		{
			m_cone.NumSides = GetIntegerFromNumberBox(sidesNB); 
			// A new side count resets the offset to half the new side angle, replacing any value
			// the user typed.
			SetRotationAngle();
			UpdatePrimitive(true);
		}

		private void capNB_ValueChanged(object sender, EventArgs e)
		{
			m_cone.ConcentricSegments = GetIntegerFromNumberBox(capNB);
			UpdatePrimitive(true);
		}

		private void sideSegNB_ValueChanged(object sender, EventArgs e)
		{
			m_cone.ZSegments = GetIntegerFromNumberBox(sideSegNB);
			UpdatePrimitive(true);
		}

		public override void SetPlane()
		{
			bool planeSelected = false;
			IwAxis2Placement selectedSWPlane;
			// Keeps the previous plane and skips the update when nothing is selected.
			SwUtilities.GetSelectedSWPlaneForPrimitives(out planeSelected, out selectedSWPlane);

			if(planeSelected)
			{
				m_lastSelectedPlane = selectedSWPlane;
				UpdatePrimitive(true);
			}

		}

		private void SetRotationAngle(bool reset = false)
		{
			// half the angle covered by one side of the cone
			int sides = m_cone.NumSides;
			// For 4 sides, 360/4 = 90 and half of that is 45 degrees; at the minimum of 3 sides
			// this gives 60.
			double totalAngle = 360.0 / sides;
			totalAngle = totalAngle / 2;

			m_rotationAngle = totalAngle;

			rotationOffsetNumberBox.Value = (decimal)m_rotationAngle;
			
		}

		private void midPlaneCheck_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
			
			// Acts only when the event comes from this checkbox.
			if(checkBox == midPlaneCheck)
			{
				m_midPlane = checkBox.Checked;
				UpdatePrimitive(true);
			}
		}

		private void rotationToggleCheck_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;

			if(checkBox == rotationToggleCheck)
			{
				// The offset box is usable and shown only while rotation is on; m_rotationAngle
				// keeps its value when rotation is off, but UpdateInternal ignores it then.
				rotationOffsetNumberBox.Enabled = checkBox.Checked;
				rotationOffsetNumberBox.Visible = checkBox.Checked;
				m_isRotated = checkBox.Checked;

				UpdatePrimitive(true);
			}
		}

		private void rotationOffsetNumberBox_ValueChanged(object sender, EventArgs e)
		{
			// Applies the typed angle in degrees; UpdateInternal uses it only while m_isRotated is
			// true.
			m_rotationAngle = (double)rotationOffsetNumberBox.Value;
			UpdatePrimitive(true);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on an explicit dispose, then lets the base
			// class release its own resources.
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			tRadNB = new ParsedNumberBox();
			bRadNB = new ParsedNumberBox();
			heightNB = new ParsedNumberBox();
			sidesNB = new ParsedNumberBox();
			capNB = new ParsedNumberBox();
			sideSegNB = new ParsedNumberBox();
			tRadLabel = new Label();
			bRadLabel = new Label();
			heightLabel = new Label();
			sideLabel = new Label();
			capLabel = new Label();
			sideSegLabel = new Label();
			midPlaneCheck = new CheckBox();
			rotationToggleCheck = new CheckBox();
			rotationOffsetNumberBox = new ParsedNumberBox();
			((System.ComponentModel.ISupportInitialize)(tRadNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(bRadNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(heightNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(sidesNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(capNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(sideSegNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(rotationOffsetNumberBox)).BeginInit();
			SuspendLayout();
			// 
			// sidesNB
			// 
			sidesNB.TypeOfUnits = UnitsTextBox.UnitType.Integer;
			// 
			// capNB
			// 
			capNB.TypeOfUnits = UnitsTextBox.UnitType.Integer;
			// 
			// sideSegNB
			// 
			sideSegNB.TypeOfUnits = UnitsTextBox.UnitType.Integer;			
			// 
			// rotationOffsetNumberBox
			// 
			rotationOffsetNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Angle;
			// 
			// tRadNB
			// 
			tRadNB.DecimalPlaces = 3;
			tRadNB.Location = new Point(96, 3);
			tRadNB.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			tRadNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
			tRadNB.Name = "tRadNB";
			tRadNB.Size = new Size(70, 20);
			tRadNB.TabIndex = 0;
			tRadNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			tRadNB.ValueChanged += tRadNB_ValueChanged;
			// 
			// bRadNB
			// 
			bRadNB.DecimalPlaces = 3;
			bRadNB.Location = new Point(96, 30);
			bRadNB.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			bRadNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
			bRadNB.Name = "bRadNB";
			bRadNB.Size = new Size(70, 20);
			bRadNB.TabIndex = 1;
			bRadNB.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			bRadNB.ValueChanged += bRadNB_ValueChanged;
			// 
			// heightNB
			// 
			heightNB.DecimalPlaces = 3;
			heightNB.Location = new Point(96, 57);
			heightNB.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			heightNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
			heightNB.Name = "heightNB";
			heightNB.Size = new Size(70, 20);
			heightNB.TabIndex = 2;
			heightNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			heightNB.ValueChanged += heightNB_ValueChanged;
			// 
			// sidesNB
			// 
			sidesNB.Location = new Point(96, 84);
			sidesNB.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			sidesNB.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			sidesNB.Name = "sidesNB";
			sidesNB.Size = new Size(70, 20);
			sidesNB.TabIndex = 3;
			sidesNB.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			sidesNB.ValueChanged += sidesNB_ValueChanged;
			// 
			// capNB
			// 
			capNB.Location = new Point(96, 111);
			capNB.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			capNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			capNB.Name = "capNB";
			capNB.Size = new Size(70, 20);
			capNB.TabIndex = 4;
			capNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			capNB.ValueChanged += capNB_ValueChanged;
			// 
			// sideSegNB
			// 
			sideSegNB.Location = new Point(96, 138);
			sideSegNB.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			sideSegNB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			sideSegNB.Name = "sideSegNB";
			sideSegNB.Size = new Size(70, 20);
			sideSegNB.TabIndex = 5;
			sideSegNB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			sideSegNB.ValueChanged += sideSegNB_ValueChanged;
			// 
			// tRadLabel
			// 
			tRadLabel.AutoSize = true;
			tRadLabel.Location = new Point(4, 5);
			tRadLabel.Name = "tRadLabel";
			tRadLabel.Size = new Size(62, 13);
			tRadLabel.TabIndex = 9;
			tRadLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_TopRadiusText;
			// 
			// bRadLabel
			// 
			bRadLabel.AutoSize = true;
			bRadLabel.Location = new Point(4, 32);
			bRadLabel.Name = "bRadLabel";
			bRadLabel.Size = new Size(76, 13);
			bRadLabel.TabIndex = 10;
			bRadLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_BottomRadiusText;
			// 
			// heightLabel
			// 
			heightLabel.AutoSize = true;
			heightLabel.Location = new Point(4, 59);
			heightLabel.Name = "heightLabel";
			heightLabel.Size = new Size(38, 13);
			heightLabel.TabIndex = 11;
			heightLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_HeightText;
			// 
			// sideLabel
			// 
			sideLabel.AutoSize = true;
			sideLabel.Location = new Point(4, 86);
			sideLabel.Name = "sideLabel";
			sideLabel.Size = new Size(33, 13);
			sideLabel.TabIndex = 12;
			sideLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_SidesText;
			// 
			// capLabel
			// 
			capLabel.AutoSize = true;
			capLabel.Location = new Point(4, 113);
			capLabel.Name = "capLabel";
			capLabel.Size = new Size(76, 13);
			capLabel.TabIndex = 13;
			capLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_CapSegmentsText;
			// 
			// sideSegLabel
			// 
			sideSegLabel.AutoSize = true;
			sideSegLabel.Location = new Point(4, 140);
			sideSegLabel.Name = "sideSegLabel";
			sideSegLabel.Size = new Size(78, 13);
			sideSegLabel.TabIndex = 14;
			sideSegLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_SideSegmentsText;
			// 
			// midPlaneCheck
			// 
			midPlaneCheck.AutoSize = true;
			midPlaneCheck.Location = new Point(7, 168);
			midPlaneCheck.Name = "midPlaneCheck";
			midPlaneCheck.Size = new Size(72, 17);
			midPlaneCheck.TabIndex = 6;
			midPlaneCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_MidPlaneText;
			midPlaneCheck.UseVisualStyleBackColor = true;
			midPlaneCheck.CheckedChanged += midPlaneCheck_CheckedChanged;
			// 
			// rotationToggleCheck
			// 
			rotationToggleCheck.AutoSize = true;
			rotationToggleCheck.Location = new Point(7, 191);
			rotationToggleCheck.Name = "rotationToggleCheck";
			rotationToggleCheck.Size = new Size(97, 17);
			rotationToggleCheck.TabIndex = 7;
			rotationToggleCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_RotOffsetText;
			rotationToggleCheck.UseVisualStyleBackColor = true;
			rotationToggleCheck.CheckedChanged += rotationToggleCheck_CheckedChanged;
			// 
			// rotationOffsetNumberBox
			// 
			rotationOffsetNumberBox.Enabled = false;
			rotationOffsetNumberBox.Location = new Point(36, 213);
			rotationOffsetNumberBox.Name = "numericUpDown1";
			rotationOffsetNumberBox.Size = new Size(130, 20);
			rotationOffsetNumberBox.TabIndex = 8;
			rotationOffsetNumberBox.Visible = false;
			rotationOffsetNumberBox.ValueChanged += rotationOffsetNumberBox_ValueChanged;
			// 
			// UIPrimitiveCone
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(rotationOffsetNumberBox);
			Controls.Add(rotationToggleCheck);
			Controls.Add(midPlaneCheck);
			Controls.Add(tRadNB);
			Controls.Add(bRadNB);
			Controls.Add(heightNB);
			Controls.Add(sidesNB);
			Controls.Add(capNB);
			Controls.Add(sideSegNB);
			Controls.Add(sideSegLabel);
			Controls.Add(capLabel);
			Controls.Add(sideLabel);
			Controls.Add(heightLabel);
			Controls.Add(bRadLabel);
			Controls.Add(tRadLabel);
			Name = "UIPrimitiveCone";
			Size = new Size(200, 300);
			((System.ComponentModel.ISupportInitialize)(tRadNB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(bRadNB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(heightNB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(sidesNB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(capNB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(sideSegNB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(rotationOffsetNumberBox)).EndInit();
			ResumeLayout(false);
			PerformLayout();

		}

		#endregion
	}
}
