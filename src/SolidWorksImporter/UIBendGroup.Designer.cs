namespace SolidWorksImporter
{
  partial class UIBendGroup
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.degreeLabel = new System.Windows.Forms.Label();
      this.snapAngleNumberBox = new ParsedNumberBox();
      this.angleLabel = new System.Windows.Forms.Label();
      this.angleTextBox = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.snapAngleNumberBox)).BeginInit();
      this.SuspendLayout();
      this.snapAngleNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Angle;
      this.snapAngleNumberBox.SliderIncrement = 5;
      // 
      // degreeLabel
      // 
      this.degreeLabel.AutoSize = true;
      this.degreeLabel.Location = new System.Drawing.Point(4, 35);
      this.degreeLabel.Name = "degreeLabel";
      this.degreeLabel.Size = new System.Drawing.Size(62, 13);
      this.degreeLabel.TabIndex = 13;
      this.degreeLabel.Text = "Snap Angle";
      // 
      // snapAngleNumberBox
      // 
      this.snapAngleNumberBox.Location = new System.Drawing.Point(96, 33);
      this.snapAngleNumberBox.Name = "snapAngleNumberBox";
      this.snapAngleNumberBox.Size = new System.Drawing.Size(70, 20);
      this.snapAngleNumberBox.TabIndex = 1;
      this.snapAngleNumberBox.ValueChanged += new System.EventHandler(this.snapAngleNumberBox_ValueChanged);
      // 
      // angleLabel
      // 
      this.angleLabel.AutoSize = true;
      this.angleLabel.Location = new System.Drawing.Point(4, 5);
      this.angleLabel.Name = "angleLabel";
      this.angleLabel.Size = new System.Drawing.Size(34, 13);
      this.angleLabel.TabIndex = 9;
      this.angleLabel.Text = "Angle";
      this.angleLabel.Click += new System.EventHandler(this.angleLabel_Click);
      // 
      // angleTextBox
      // 
      this.angleTextBox.Location = new System.Drawing.Point(96, 2);
      this.angleTextBox.Name = "angleTextBox";
      this.angleTextBox.Size = new System.Drawing.Size(70, 20);
      this.angleTextBox.TabIndex = 0;
      this.angleTextBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.angleTextBox.TextChanged += new System.EventHandler(this.angleTextBox_TextChanged);
      // 
      // UIBendGroup
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.angleTextBox);
      this.Controls.Add(this.degreeLabel);
      this.Controls.Add(this.angleLabel);
      this.Controls.Add(this.snapAngleNumberBox);
      this.Name = "UIBendGroup";
      this.Size = new System.Drawing.Size(200, 300);
      ((System.ComponentModel.ISupportInitialize)(this.snapAngleNumberBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label degreeLabel;
    private ParsedNumberBox snapAngleNumberBox;
    private System.Windows.Forms.Label angleLabel;
    private System.Windows.Forms.Label angleTextBox;
  }
}
