/*
 * Lets the user edit the desired angle of the SetAngleMode command. InitControls loads the
 * command's current angle into a number box; user edits go back to the command as a degree Angle
 * and repaint the main window, and DesiredAngle changes the command reports through
 * PropertyChanged are pushed back into the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GF = TeltaZo.SubdivisionLibrary.GlobalFramework;

namespace SolidWorksImporter {
	public partial class UISetAngleGroup : System.Windows.Forms.UserControl {
		#region Data Architecture

		/// <summary>
		/// Returns the current SubD in the edit stack, if applicable
		/// </summary>
		private TeltaZo.Platform.VPGASubDObject Subd {
			// Yields null when the current edit object is not a VPGASubDObject, since the as cast
			// fails quietly.
			get {
				return TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;
			}
		}

		#endregion

		public UISetAngleGroup() {
			InitializeComponent();
			// InitControls must run after InitializeComponent, which creates desiredAngNumBox; if
			// SetAngleMode is null it returns early and the box keeps its designer settings.
			InitControls();
			BackColor = SubdivisionEditor.Addin.backColor;

			if (SetAngleMode != null)
				SetAngleMode.PropertyChanged += new PropertyChangedEventHandler(SetAngleMode_PropertyChanged);
		}

		void SetAngleMode_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			TeltaZo.SubdivisionLibrary.TopoSetAngleAlignCmd sACmd = sender as TeltaZo.SubdivisionLibrary.TopoSetAngleAlignCmd;

			if (sACmd == null)
				return;

			// Setting Value here can raise ValueChanged, so desiredAngNumBox_ValueChanged may
			// write the same angle back to the command and repaint.
			if (e.PropertyName == "DesiredAngle") {
				desiredAngNumBox.Value = (decimal)(sACmd.DesiredAngle.AngleInUnits);
			}
		}

		private void InitControls() {
			TeltaZo.SubdivisionLibrary.TopoSetAngleAlignCmd sACmd = SetAngleMode;
			if (sACmd == null)
				return;

			// The box allows 5 to 355 with two decimals and steps of 1; the command's angle is
			// loaded after the maximum is set but before the minimum.
			desiredAngNumBox.DecimalPlaces = 2;
			desiredAngNumBox.Increment = (decimal)1;
			desiredAngNumBox.Maximum = (decimal)355;
			desiredAngNumBox.Value = (decimal)(sACmd.DesiredAngle.AngleInUnits);
			desiredAngNumBox.Minimum = (decimal)5;
		}

		private void desiredAngNumBox_ValueChanged(object sender, EventArgs e) {
			ParsedNumberBox pNBox = sender as ParsedNumberBox;
			if (pNBox == null)
				return;

			if (pNBox == desiredAngNumBox) {
				// The box value is read as degrees, so 90.00 in the box becomes a 90 degree Angle
				// on the command, and the repaint shows it at once.
				SetAngleMode.DesiredAngle = new TeltaZo.Power.Angle(TeltaZo.Power.AngleUnits.Degrees, (double)pNBox.Value);
				GF.UICallback.RepaintMainWindow();
			}
		}

		#region Windows Form Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.desiredAngNumBox = new ParsedNumberBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.desiredAngNumBox)).BeginInit();
			this.SuspendLayout();
			// 
			// desiredAngNumBox
			// 
			this.desiredAngNumBox.TypeOfUnits = UnitsTextBox.UnitType.Angle;
			this.desiredAngNumBox.Location = new System.Drawing.Point(89, 20);
			this.desiredAngNumBox.Name = "desiredAngNumBox";
			this.desiredAngNumBox.Size = new System.Drawing.Size(61, 20);
			this.desiredAngNumBox.TabIndex = 1;
			this.desiredAngNumBox.ValueChanged += new System.EventHandler(this.desiredAngNumBox_ValueChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.desiredAngNumBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(7, 9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(163, 51);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Set Angle Parameters";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(73, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Desired Angle";
			// 
			// UISetAngleGroup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "UISetAngleGroup";
			this.Size = new System.Drawing.Size(173, 68);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.desiredAngNumBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private ParsedNumberBox desiredAngNumBox;
		private System.Windows.Forms.Label label1;
	}
}
