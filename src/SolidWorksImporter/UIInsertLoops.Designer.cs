namespace SolidWorksImporter
{
	partial class UIInsertLoops
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIInsertLoops));
			this.preserveShapeCheck = new System.Windows.Forms.CheckBox();
			this.sectionsLabel = new System.Windows.Forms.Label();
			this.LoopCountNumberBox = new SolidWorksImporter.ParsedNumberBox();
			this.angleLabel = new System.Windows.Forms.Label();
			this.pinchNumberBox = new SolidWorksImporter.ParsedNumberBox();
			this.scaleLabel = new System.Windows.Forms.Label();
			this.slideNumberBox = new SolidWorksImporter.ParsedNumberBox();
			((System.ComponentModel.ISupportInitialize)(this.LoopCountNumberBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pinchNumberBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.slideNumberBox)).BeginInit();
			this.SuspendLayout();
			// 
			// LoopCountNumberBox
			// 
			    LoopCountNumberBox.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Integer;
			// slideNumberBox
			// 
			    slideNumberBox.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Percent;
			// 
			// pinchNumberBox
			// 
			    pinchNumberBox.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Percent;
			// 
			// preserveShapeCheck
			// 
			this.preserveShapeCheck.AutoSize = true;
			this.preserveShapeCheck.Location = new System.Drawing.Point(7, 3);
			this.preserveShapeCheck.Name = "preserveShapeCheck";
			this.preserveShapeCheck.Size = new System.Drawing.Size(102, 17);
			this.preserveShapeCheck.TabIndex = 0;
			this.preserveShapeCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIInsertLoops_PreserveShape;
			this.preserveShapeCheck.UseVisualStyleBackColor = true;
			this.preserveShapeCheck.CheckedChanged += new System.EventHandler(this.preserveShapeCheck_CheckedChanged);
			// 
			// sectionsLabel
			// 
			this.sectionsLabel.Image = ((System.Drawing.Image)(resources.GetObject("sectionsLabel.Image")));
			this.sectionsLabel.Location = new System.Drawing.Point(4, 27);
			this.sectionsLabel.Name = "sectionsLabel";
			this.sectionsLabel.Size = new System.Drawing.Size(22, 24);
			this.sectionsLabel.TabIndex = 7;
			// 
			// LoopCountNumberBox
			// 
			this.LoopCountNumberBox.Location = new System.Drawing.Point(36, 27);
			this.LoopCountNumberBox.Name = "LoopCountNumberBox";
			this.LoopCountNumberBox.Size = new System.Drawing.Size(130, 24);
			this.LoopCountNumberBox.TabIndex = 1;
			this.LoopCountNumberBox.ValueChanged += new System.EventHandler(this.LoopCountNumberBox_ValueChanged);
			// 
			// angleLabel
			// 
			this.angleLabel.Image = ((System.Drawing.Image)(resources.GetObject("angleLabel.Image")));
			this.angleLabel.Location = new System.Drawing.Point(-1, 90);
			this.angleLabel.Name = "angleLabel";
			this.angleLabel.Size = new System.Drawing.Size(32, 24);
			this.angleLabel.TabIndex = 13;
			// 
			// pinchNumberBox
			// 
			this.pinchNumberBox.Location = new System.Drawing.Point(36, 90);
			this.pinchNumberBox.Name = "pinchNumberBox";
			this.pinchNumberBox.Size = new System.Drawing.Size(130, 24);
			this.pinchNumberBox.TabIndex = 3;
			this.pinchNumberBox.ValueChanged += new System.EventHandler(this.pinchNumberBox_ValueChanged);
			// 
			// scaleLabel
			// 
			this.scaleLabel.Image = ((System.Drawing.Image)(resources.GetObject("scaleLabel.Image")));
			this.scaleLabel.Location = new System.Drawing.Point(-1, 53);
			this.scaleLabel.Name = "scaleLabel";
			this.scaleLabel.Size = new System.Drawing.Size(32, 24);
			this.scaleLabel.TabIndex = 10;
			// 
			// slideNumberBox
			// 
			this.slideNumberBox.Location = new System.Drawing.Point(36, 58);
			this.slideNumberBox.Name = "slideNumberBox";
			this.slideNumberBox.Size = new System.Drawing.Size(130, 24);
			this.slideNumberBox.TabIndex = 2;
			this.slideNumberBox.ValueChanged += new System.EventHandler(this.slideNumberBox_ValueChanged);
			// 
			// UIInsertLoops
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.angleLabel);
			this.Controls.Add(this.pinchNumberBox);
			this.Controls.Add(this.preserveShapeCheck);
			this.Controls.Add(this.scaleLabel);
			this.Controls.Add(this.LoopCountNumberBox);
			this.Controls.Add(this.slideNumberBox);
			this.Controls.Add(this.sectionsLabel);
			this.Name = "UIInsertLoops";
			this.Size = new System.Drawing.Size(200, 300);
			((System.ComponentModel.ISupportInitialize)(this.LoopCountNumberBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pinchNumberBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.slideNumberBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox preserveShapeCheck;
		private System.Windows.Forms.Label sectionsLabel;
		private SolidWorksImporter.ParsedNumberBox LoopCountNumberBox;
		private System.Windows.Forms.Label scaleLabel;
		private SolidWorksImporter.ParsedNumberBox slideNumberBox;
		private System.Windows.Forms.Label angleLabel;
		private SolidWorksImporter.ParsedNumberBox pinchNumberBox;
	}
}
