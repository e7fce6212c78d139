/*
 * Lets the user edit three settings of the OverrideTangencyMode command: strength, rotation angle
 * and tangency type. The constructor fills the type combo from the OneOffConstraintType names,
 * then InitControls sets ranges, loads current values and attaches tooltips. Each control's change
 * handler writes the user's edit to the command and repaints the main window, while
 * PropertyChanged from the command flows back into the number boxes. The shared m_updateUI flag
 * marks writes this code makes itself, so the handlers do not echo them back to the command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GF = TeltaZo.SubdivisionLibrary.GlobalFramework;

namespace SolidWorksImporter {
	public partial class UITangencyOverrideGroup : System.Windows.Forms.UserControl {
		#region Data Architecture

		/// <summary>
		/// Returns the current SubD in the edit stack, if applicable
		/// </summary>
		private TeltaZo.Platform.VPGASubDObject Subd {
			get {
				// Returns null if the current edit object is not a VPGASubDObject.
				return TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;
			}
		}

		/// <summary>
		/// True while this code sets control values itself; every change handler checks it and then
		/// skips writing to the command and repainting.
		/// </summary>
		bool m_updateUI;

		#endregion

		#region UI Constructors

		public UITangencyOverrideGroup() {
			InitializeComponent();

			// OverrideTangencyMode is used here and at the subscription below without a null
			// check, so it must be non-null when the control is built.
			LoadComboBoxes();
			BackColor = SubdivisionEditor.Addin.backColor;

			InitControls();

			OverrideTangencyMode.PropertyChanged += new PropertyChangedEventHandler(TangencyOverrideMode_PropertyChanged);
		}

		void TangencyOverrideMode_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			TeltaZo.SubdivisionLibrary.OverrideTangencyCmd oTCmd = sender as TeltaZo.SubdivisionLibrary.OverrideTangencyCmd;
			if (oTCmd == null)
				return;

			// The flag is raised around each write so the number-box handlers do not set back the
			// value the command just reported.
			if (e.PropertyName == "TangencyStrength") {
				m_updateUI = true;
				strengthNumberBox.Value = (decimal)(oTCmd.TangencyStrength);
				m_updateUI = false;
			}
			else if (e.PropertyName == "RotationAngle") {
				m_updateUI = true;
				angleNumberBox.Value = (decimal)(oTCmd.RotationAngle.InDegrees());
				m_updateUI = false;
			}
		}

		private void LoadComboBoxes() {
			m_updateUI = true;

			tangencyCombo.Items.Clear();

			string[] oneOffConstraintTypes = Enum.GetNames(typeof(TeltaZo.SubdivisionLibrary.OneOffConstraintType));
			tangencyCombo.Items.AddRange(oneOffConstraintTypes);
			// Enum.GetNames orders names by underlying value, so casting TangencyType to int picks
			// the matching name only when the values run 0, 1, 2 and so on; a type with value 2
			// selects the third name.
			tangencyCombo.SelectedItem = oneOffConstraintTypes[(int)OverrideTangencyMode.TangencyType];

			m_updateUI = false;
		}

		private void InitControls() {
			TeltaZo.SubdivisionLibrary.OverrideTangencyCmd oTCmd = OverrideTangencyMode;
			if (oTCmd == null)
				return;

			// Strength runs from 0 to 10 in steps of 0.1; the limits are set before the current
			// value is loaded.
			strengthNumberBox.DecimalPlaces = 2;
			strengthNumberBox.Increment = (decimal)0.1;
			strengthNumberBox.Minimum = (decimal)0;
			strengthNumberBox.Maximum = (decimal)10;
			strengthNumberBox.Value = (decimal)(oTCmd.TangencyStrength);

			// Rotation angle covers a full turn either way, -360 to 360 degrees, in steps of 5.
			angleNumberBox.DecimalPlaces = 2;
			angleNumberBox.Increment = (decimal)5;
			angleNumberBox.Minimum = (decimal)(-360);
			angleNumberBox.Maximum = (decimal)(360);
			angleNumberBox.Value = (decimal)(oTCmd.RotationAngle.InDegrees());

			IwToolTip toolTip = new IwToolTip();
			// Each tip goes on both the icon label and its input, so hovering either shows the
			// same text.
			toolTip.SetToolTip(strengthLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIOverrideTangency_Strength);
			toolTip.SetToolTip(strengthNumberBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIOverrideTangency_Strength);
			toolTip.SetToolTip(angleLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIOverrideTangency_Angle);
			toolTip.SetToolTip(angleNumberBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIOverrideTangency_Angle);
			toolTip.SetToolTip(tangencyLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIOverrideTangency_TangencyType);
			toolTip.SetToolTip(tangencyCombo, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIOverrideTangency_TangencyType);
		}

		#endregion

		#region UI Control Handlers

		private void strengthNumberBox_ValueChanged(object sender, EventArgs e) {
			ParsedNumberBox pNBox = sender as ParsedNumberBox;
			if (pNBox == null)
				return;

			if (pNBox == strengthNumberBox && !m_updateUI) {
				OverrideTangencyMode.TangencyStrength = (double)pNBox.Value;

				GF.UICallback.RepaintMainWindow();
			}
		}

		private void angleNumberBox_ValueChanged(object sender, EventArgs e) {
			ParsedNumberBox pNBox = sender as ParsedNumberBox;
			if (pNBox == null)
				return;

			if (pNBox == angleNumberBox && !m_updateUI) {
				OverrideTangencyMode.RotationAngle = new TeltaZo.Power.Angle(TeltaZo.Power.AngleUnits.Degrees, (double)pNBox.Value);

				GF.UICallback.RepaintMainWindow();
			}
		}

		private void tangencyCombo_SelectedIndexChanged(object sender, EventArgs e) {
			ComboBox clickedCombo = sender as ComboBox;
			if (clickedCombo == null)
				return;

			if (!m_updateUI) {
				// The selected index is cast straight to OneOffConstraintType, the reverse of the
				// index mapping in LoadComboBoxes.
				OverrideTangencyMode.TangencyType = (TeltaZo.SubdivisionLibrary.OneOffConstraintType)tangencyCombo.SelectedIndex;

				GF.UICallback.RepaintMainWindow();
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if ( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UITangencyOverrideGroup));
			this.strengthNumberBox = new ParsedNumberBox();
			this.strengthLabel = new System.Windows.Forms.Label();
			this.angleNumberBox = new ParsedNumberBox();
			this.angleLabel = new System.Windows.Forms.Label();
			this.tangencyLabel = new System.Windows.Forms.Label();
			this.tangencyCombo = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.strengthNumberBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.angleNumberBox)).BeginInit();
			this.SuspendLayout();
			// 
			// strengthNumberBox
			// 
			this.strengthNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
			this.strengthNumberBox.BackColor = System.Drawing.Color.White;
			this.strengthNumberBox.Location = new System.Drawing.Point(36, 3);
			this.strengthNumberBox.Name = "strengthNumberBox";
			this.strengthNumberBox.Size = new System.Drawing.Size(130, 20);
			this.strengthNumberBox.TabIndex = 0;
			this.strengthNumberBox.ValueChanged += new System.EventHandler(this.strengthNumberBox_ValueChanged);
			// 
			// strengthLabel
			// 
			this.strengthLabel.Image = ((System.Drawing.Image)(resources.GetObject("strengthLabel.Image")));
			this.strengthLabel.Location = new System.Drawing.Point(-1, -2);
			this.strengthLabel.Name = "strengthLabel";
			this.strengthLabel.Size = new System.Drawing.Size(33, 28);
			this.strengthLabel.TabIndex = 10;
			// 
			// angleNumberBox
			// 
			this.angleNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Angle;
			this.angleNumberBox.BackColor = System.Drawing.Color.White;
			this.angleNumberBox.Location = new System.Drawing.Point(36, 32);
			this.angleNumberBox.Name = "angleNumberBox";
			this.angleNumberBox.Size = new System.Drawing.Size(130, 20);
			this.angleNumberBox.TabIndex = 2;
			this.angleNumberBox.ValueChanged += new System.EventHandler(this.angleNumberBox_ValueChanged);
			// 
			// angleLabel
			// 
			this.angleLabel.Image = ((System.Drawing.Image)(resources.GetObject("angleLabel.Image")));
			this.angleLabel.Location = new System.Drawing.Point(0, 28);
			this.angleLabel.Name = "angleLabel";
			this.angleLabel.Size = new System.Drawing.Size(30, 26);
			this.angleLabel.TabIndex = 7;
			// 
			// tangencyLabel
			// 
			this.tangencyLabel.AutoSize = true;
			this.tangencyLabel.Location = new System.Drawing.Point(4, 64);
			this.tangencyLabel.Name = "tangencyLabel";
			this.tangencyLabel.Size = new System.Drawing.Size(35, 13);
			this.tangencyLabel.TabIndex = 11;
			this.tangencyLabel.Text = "Tangency Type";
			// 
			// tangencyCombo
			// 
			this.tangencyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tangencyCombo.FormattingEnabled = true;
			this.tangencyCombo.Location = new System.Drawing.Point(36, 84);
			this.tangencyCombo.Name = "tangencyCombo";
			this.tangencyCombo.Size = new System.Drawing.Size(130, 21);
			this.tangencyCombo.TabIndex = 12;
			this.tangencyCombo.SelectedIndexChanged += new System.EventHandler(this.tangencyCombo_SelectedIndexChanged);
			// 
			// UITangencyOverrideGroup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tangencyCombo);
			this.Controls.Add(this.tangencyLabel);
			this.Controls.Add(this.strengthNumberBox);
			this.Controls.Add(this.angleNumberBox);
			this.Controls.Add(this.angleLabel);
			this.Controls.Add(this.strengthLabel);
			this.Name = "UITangencyOverrideGroup";
			this.Size = new System.Drawing.Size(215, 199);
			((System.ComponentModel.ISupportInitialize)(this.strengthNumberBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.angleNumberBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private ParsedNumberBox strengthNumberBox;
		private System.Windows.Forms.Label strengthLabel;
		private ParsedNumberBox angleNumberBox;
		private System.Windows.Forms.Label angleLabel;
		private System.Windows.Forms.Label tangencyLabel;
		private System.Windows.Forms.ComboBox tangencyCombo;
		#endregion
	}
}
