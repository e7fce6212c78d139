using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
	/// <summary>
	/// Options panel of the cylinder primitive. A cylinder is built as a cone whose top and bottom
	/// radii are the same, so the panel drives a CreateConeCmd with one radius box.
	/// </summary>
	public class UIPrimitiveCylinder : UIPrimitiveBase
	{
		private CreateConeCmd m_cylinder;
		private System.ComponentModel.IContainer components;

		public UIPrimitiveCylinder(VPGASubDObject subD)
		{
			m_subD = subD;

			m_midPlane = false;
			m_isRotated = false;
			m_rotationAngle = 0.0;

			// The plane is chosen before InitControls, which places the first cylinder on it.
			m_lastSelectedPlane = new IwAxis2Placement(false);
			bool planeSelected = false;
			IwAxis2Placement selectedSWPlane;
			SwUtilities.GetSelectedSWPlaneForPrimitives(out planeSelected, out selectedSWPlane);

			if(planeSelected)
			{
				m_lastSelectedPlane = selectedSWPlane;
			}
			else
			{
				// Same fallback placement as the other primitives: origin at zero, built from
				// (1,0,0) and (0,0,-1).
				IwAxis2Placement defaultPlane = new IwAxis2Placement(new IwVector3d(0, 0, 0), new IwVector3d(1, 0, 0), new IwVector3d(0, 0, -1));
				m_lastSelectedPlane = defaultPlane;
			}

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
				// Shifts the base back along Z by half the height so the cylinder straddles the
				// plane.
				primPlacement.Translate((primPlacement.ZAxis * -0.5) * m_cylinder.ZHeight.DistanceInUnits);
			}

			// The offset spins about the placement's own Z axis, after the mid-plane shift.
			if(m_isRotated)
			{
				IwUnitVector zAxis = primPlacement.ZAxis;
				primPlacement.RotateAboutAxisDegrees(m_rotationAngle, zAxis);
			}

			m_cylinder.Placement = primPlacement;
			m_cylinder.Update();
		}

		private void InitControls()
		{
			if(m_subD != null)
			{
				m_cylinder = new CreateConeCmd(m_subD.SubDExec);

				m_resizer = new ViewportResizer();

				IwToolTip toolTip = new IwToolTip();
				toolTip.SetToolTip(radLabel, "Radius of the cylinder.");
				toolTip.SetToolTip(radNB, "Radius of the cylinder.");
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
				SwUtilities.CheckUnits(out m_units, out m_sigFigs, out rowHeight);

				// The boxes are seeded from the unit size while m_inInit is set: height one unit
				// size, radius half of it.
				m_inInit = true;
				heightNB.Value = rowHeight;
				radNB.Value = (decimal)(rowHeight / 2.0);
				m_inInit = false;

				m_cylinder.TopRadius = GetDoubleFromNumberBox(radNB);
				m_cylinder.BottomRadius = GetDoubleFromNumberBox(radNB);
				m_cylinder.ZHeight = GetDoubleFromNumberBox(heightNB);
				m_cylinder.NumSides = GetIntegerFromNumberBox(sidesNB);
				m_cylinder.ConcentricSegments = GetIntegerFromNumberBox(capNB);
				m_cylinder.ZSegments = GetIntegerFromNumberBox(sideSegNB);
				m_cylinder.Placement = m_lastSelectedPlane;

				m_cylinder.Send();

				radNB.DecimalPlaces = m_sigFigs;
				heightNB.DecimalPlaces = m_sigFigs;

				SetRotationAngle();
				rotationOffsetNumberBox.Minimum = 0;
				rotationOffsetNumberBox.Maximum = 360;
				rotationOffsetNumberBox.Increment = 1;
				rotationOffsetNumberBox.DecimalPlaces = 2;
				UpdatePrimitive(true);
			}
		}

		#region Event Handlers

		private ParsedNumberBox radNB;
		private ParsedNumberBox heightNB;
		private ParsedNumberBox sidesNB;
		private ParsedNumberBox capNB;
		private ParsedNumberBox sideSegNB;
		private Label radLabel;
		private Label heightLabel;
		private Label sideLabel;
		private Label capLabel;
		private Label sideSegLabel;
		private CheckBox midPlaneCheck;
		private CheckBox rotationToggleCheck;
		private ParsedNumberBox rotationOffsetNumberBox;

		private void radNB_ValueChanged(object sender, EventArgs e)
		{
			// One radius drives both ends, which keeps the cone a cylinder.
			m_cylinder.TopRadius = GetDoubleFromNumberBox(radNB);
			m_cylinder.BottomRadius = GetDoubleFromNumberBox(radNB);
			UpdatePrimitive(true);
		}

		private void heightNB_ValueChanged(object sender, EventArgs e)
		{
			m_cylinder.ZHeight = GetDoubleFromNumberBox(heightNB);
			UpdatePrimitive(true);
		}

		private void sidesNB_ValueChanged(object sender, EventArgs e)
		{
			// A new side count resets the rotation offset to the half-side angle for that count.
			m_cylinder.NumSides = GetIntegerFromNumberBox(sidesNB);
			SetRotationAngle();
			UpdatePrimitive(true);
		}

		private void capNB_ValueChanged(object sender, EventArgs e)
		{
			m_cylinder.ConcentricSegments = GetIntegerFromNumberBox(capNB);
			UpdatePrimitive(true);
		}

		private void sideSegNB_ValueChanged(object sender, EventArgs e)
		{
			m_cylinder.ZSegments = GetIntegerFromNumberBox(sideSegNB);
			UpdatePrimitive(true);
		}

		public override void SetPlane()
		{
			bool planeSelected = false;
			IwAxis2Placement selectedSWPlane;
			SwUtilities.GetSelectedSWPlaneForPrimitives(out planeSelected, out selectedSWPlane);

			// When nothing is selected, the previous plane and cylinder stay unchanged.
			if(planeSelected)
			{
				m_lastSelectedPlane = selectedSWPlane;
				UpdatePrimitive(true);
			}
		}

		private void SetRotationAngle()
		{
			// half the angle covered by one side of the cylinder
			int sides = m_cylinder.NumSides;
			double totalAngle = 360.0 / sides;
			totalAngle = totalAngle / 2;

			m_rotationAngle = totalAngle;
			rotationOffsetNumberBox.Value = (decimal)m_rotationAngle;
		}

		private void midPlaneCheck_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox checkBox = sender as CheckBox;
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
				// The angle box is shown and enabled only while rotation is on.
				rotationOffsetNumberBox.Enabled = checkBox.Checked;
				rotationOffsetNumberBox.Visible = checkBox.Checked;
				m_isRotated = checkBox.Checked;

				UpdatePrimitive(true);
			}
		}

		private void rotationOffsetNumberBox_ValueChanged(object sender, EventArgs e)
		{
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
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the controls: a box per value, each with its label, then the mid-plane and
		/// rotation options, laid out like the cone panel.
		/// </summary>
		private void InitializeComponent()
		{
			radNB = new ParsedNumberBox();
			heightNB = new ParsedNumberBox();
			sidesNB = new ParsedNumberBox();
			capNB = new ParsedNumberBox();
			sideSegNB = new ParsedNumberBox();
			radLabel = new Label();
			heightLabel = new Label();
			sideLabel = new Label();
			capLabel = new Label();
			sideSegLabel = new Label();
			midPlaneCheck = new CheckBox();
			rotationToggleCheck = new CheckBox();
			rotationOffsetNumberBox = new ParsedNumberBox();
			((System.ComponentModel.ISupportInitialize)(radNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(heightNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(sidesNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(capNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(sideSegNB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(rotationOffsetNumberBox)).BeginInit();
			SuspendLayout();

			sidesNB.TypeOfUnits = UnitsTextBox.UnitType.Integer;
			capNB.TypeOfUnits = UnitsTextBox.UnitType.Integer;
			sideSegNB.TypeOfUnits = UnitsTextBox.UnitType.Integer;
			rotationOffsetNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Angle;
			// 
			// radNB
			// 
			radNB.DecimalPlaces = 3;
			radNB.Location = new Point(96, 3);
			radNB.Maximum = 100000;
			radNB.Minimum = 0.001M;
			radNB.Name = "radNB";
			radNB.Size = new Size(70, 20);
			radNB.TabIndex = 0;
			radNB.Value = 0.5M;
			radNB.ValueChanged += radNB_ValueChanged;
			// 
			// heightNB
			// 
			heightNB.DecimalPlaces = 3;
			heightNB.Location = new Point(96, 30);
			heightNB.Maximum = 1000000;
			heightNB.Minimum = 0.001M;
			heightNB.Name = "heightNB";
			heightNB.Size = new Size(70, 20);
			heightNB.TabIndex = 1;
			heightNB.Value = 1;
			heightNB.ValueChanged += heightNB_ValueChanged;
			// 
			// sidesNB
			// 
			sidesNB.Location = new Point(96, 57);
			sidesNB.Maximum = 10000;
			sidesNB.Minimum = 3;
			sidesNB.Name = "sidesNB";
			sidesNB.Size = new Size(70, 20);
			sidesNB.TabIndex = 2;
			sidesNB.Value = 4;
			sidesNB.ValueChanged += sidesNB_ValueChanged;
			// 
			// capNB
			// 
			capNB.Location = new Point(96, 84);
			capNB.Maximum = 10000;
			capNB.Minimum = 1;
			capNB.Name = "capNB";
			capNB.Size = new Size(70, 20);
			capNB.TabIndex = 3;
			capNB.Value = 1;
			capNB.ValueChanged += capNB_ValueChanged;
			// 
			// sideSegNB
			// 
			sideSegNB.Location = new Point(96, 111);
			sideSegNB.Maximum = 100000;
			sideSegNB.Minimum = 1;
			sideSegNB.Name = "sideSegNB";
			sideSegNB.Size = new Size(70, 20);
			sideSegNB.TabIndex = 4;
			sideSegNB.Value = 1;
			sideSegNB.ValueChanged += sideSegNB_ValueChanged;
			// 
			// radLabel
			// 
			radLabel.AutoSize = true;
			radLabel.Location = new Point(4, 5);
			radLabel.Name = "radLabel";
			radLabel.Size = new Size(40, 13);
			radLabel.TabIndex = 9;
			radLabel.Text = "Radius";
			// 
			// heightLabel
			// 
			heightLabel.AutoSize = true;
			heightLabel.Location = new Point(4, 32);
			heightLabel.Name = "heightLabel";
			heightLabel.Size = new Size(38, 13);
			heightLabel.TabIndex = 10;
			heightLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_HeightText;
			// 
			// sideLabel
			// 
			sideLabel.AutoSize = true;
			sideLabel.Location = new Point(4, 59);
			sideLabel.Name = "sideLabel";
			sideLabel.Size = new Size(33, 13);
			sideLabel.TabIndex = 11;
			sideLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_SidesText;
			// 
			// capLabel
			// 
			capLabel.AutoSize = true;
			capLabel.Location = new Point(4, 86);
			capLabel.Name = "capLabel";
			capLabel.Size = new Size(76, 13);
			capLabel.TabIndex = 12;
			capLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_CapSegmentsText;
			// 
			// sideSegLabel
			// 
			sideSegLabel.AutoSize = true;
			sideSegLabel.Location = new Point(4, 113);
			sideSegLabel.Name = "sideSegLabel";
			sideSegLabel.Size = new Size(78, 13);
			sideSegLabel.TabIndex = 13;
			sideSegLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_SideSegmentsText;
			// 
			// midPlaneCheck
			// 
			midPlaneCheck.AutoSize = true;
			midPlaneCheck.Location = new Point(7, 141);
			midPlaneCheck.Name = "midPlaneCheck";
			midPlaneCheck.Size = new Size(72, 17);
			midPlaneCheck.TabIndex = 5;
			midPlaneCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_MidPlaneText;
			midPlaneCheck.UseVisualStyleBackColor = true;
			midPlaneCheck.CheckedChanged += midPlaneCheck_CheckedChanged;
			// 
			// rotationToggleCheck
			// 
			rotationToggleCheck.AutoSize = true;
			rotationToggleCheck.Location = new Point(7, 164);
			rotationToggleCheck.Name = "rotationToggleCheck";
			rotationToggleCheck.Size = new Size(97, 17);
			rotationToggleCheck.TabIndex = 6;
			rotationToggleCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIPrimCone_RotOffsetText;
			rotationToggleCheck.UseVisualStyleBackColor = true;
			rotationToggleCheck.CheckedChanged += rotationToggleCheck_CheckedChanged;
			// 
			// rotationOffsetNumberBox
			// 
			rotationOffsetNumberBox.Enabled = false;
			rotationOffsetNumberBox.Location = new Point(36, 186);
			rotationOffsetNumberBox.Name = "rotationOffsetNumberBox";
			rotationOffsetNumberBox.Size = new Size(130, 20);
			rotationOffsetNumberBox.TabIndex = 7;
			rotationOffsetNumberBox.Visible = false;
			rotationOffsetNumberBox.ValueChanged += rotationOffsetNumberBox_ValueChanged;
			// 
			// UIPrimitiveCylinder
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(rotationOffsetNumberBox);
			Controls.Add(rotationToggleCheck);
			Controls.Add(midPlaneCheck);
			Controls.Add(radNB);
			Controls.Add(heightNB);
			Controls.Add(sidesNB);
			Controls.Add(capNB);
			Controls.Add(sideSegNB);
			Controls.Add(sideSegLabel);
			Controls.Add(capLabel);
			Controls.Add(sideLabel);
			Controls.Add(heightLabel);
			Controls.Add(radLabel);
			Name = "UIPrimitiveCylinder";
			Size = new Size(200, 300);
			((System.ComponentModel.ISupportInitialize)(radNB)).EndInit();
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
