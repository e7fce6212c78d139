namespace SolidWorksImporter
{
  partial class UIEdgeExtrudeGroup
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIEdgeExtrudeGroup));
      this.extrudeDistanceLabel = new System.Windows.Forms.Label();
      this.extrudeWidhtScaleLabel = new System.Windows.Forms.Label();
      this.extrudeDistNumberBox = new ParsedNumberBox();
      this.extrudeWidthNumBox = new ParsedNumberBox();
      this.normalTypeCombo = new System.Windows.Forms.ComboBox();
      this.normalTypeLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.extrudeDistNumberBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.extrudeWidthNumBox)).BeginInit();
      this.SuspendLayout();
      this.extrudeWidthNumBox.TypeOfUnits = UnitsTextBox.UnitType.Percent;
      // 
      // extrudeDistanceLabel
      // 
      this.extrudeDistanceLabel.Image = ((System.Drawing.Image)(resources.GetObject("extrudeDistanceLabel.Image")));
      this.extrudeDistanceLabel.Location = new System.Drawing.Point(-1, -2);
      this.extrudeDistanceLabel.Name = "extrudeDistanceLabel";
      this.extrudeDistanceLabel.Size = new System.Drawing.Size(33, 28);
      this.extrudeDistanceLabel.TabIndex = 4;
      // 
      // extrudeWidhtScaleLabel
      // 
      this.extrudeWidhtScaleLabel.Image = ((System.Drawing.Image)(resources.GetObject("extrudeWidhtScaleLabel.Image")));
      this.extrudeWidhtScaleLabel.Location = new System.Drawing.Point(0, 30);
      this.extrudeWidhtScaleLabel.Name = "extrudeWidhtScaleLabel";
      this.extrudeWidhtScaleLabel.Size = new System.Drawing.Size(33, 27);
      this.extrudeWidhtScaleLabel.TabIndex = 16;
      // 
      // extrudeDistNumberBox
      // 
      this.extrudeDistNumberBox.Location = new System.Drawing.Point(38, 4);
      this.extrudeDistNumberBox.Name = "extrudeDistNumberBox";
      this.extrudeDistNumberBox.Size = new System.Drawing.Size(130, 20);
      this.extrudeDistNumberBox.TabIndex = 0;
      this.extrudeDistNumberBox.ValueChanged += new System.EventHandler(this.extrudeDistNumberBox_ValueChanged);
      // 
      // extrudeWidthNumBox
      // 
      this.extrudeWidthNumBox.Location = new System.Drawing.Point(38, 33);
      this.extrudeWidthNumBox.Name = "extrudeWidthNumBox";
      this.extrudeWidthNumBox.Size = new System.Drawing.Size(130, 20);
      this.extrudeWidthNumBox.TabIndex = 1;
      this.extrudeWidthNumBox.ValueChanged += new System.EventHandler(this.extrudeWidthNumBox_ValueChanged);
      // 
      // normalTypeCombo
      // 
      this.normalTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.normalTypeCombo.FormattingEnabled = true;
      this.normalTypeCombo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.normalTypeCombo.Location = new System.Drawing.Point(38, 81);
      this.normalTypeCombo.Name = "normalTypeCombo";
      this.normalTypeCombo.Size = new System.Drawing.Size(129, 21);
      this.normalTypeCombo.TabIndex = 3;
      this.normalTypeCombo.SelectedIndexChanged += new System.EventHandler(this.normalTypeCombo_SelectedIndexChanged);
      // 
      // normalTypeLabel
      // 
      this.normalTypeLabel.AutoSize = true;
      this.normalTypeLabel.Location = new System.Drawing.Point(3, 61);
      this.normalTypeLabel.Name = "normalTypeLabel";
      this.normalTypeLabel.Size = new System.Drawing.Size(67, 13);
      this.normalTypeLabel.TabIndex = 23;
      this.normalTypeLabel.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIEdgeExtrude_NormalType;
      // 
      // UIEdgeExtrudeGroup
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.normalTypeLabel);
      this.Controls.Add(this.normalTypeCombo);
      this.Controls.Add(this.extrudeWidthNumBox);
      this.Controls.Add(this.extrudeDistNumberBox);
      this.Controls.Add(this.extrudeWidhtScaleLabel);
      this.Controls.Add(this.extrudeDistanceLabel);
      this.Name = "UIEdgeExtrudeGroup";
      this.Size = new System.Drawing.Size(200, 300);
      ((System.ComponentModel.ISupportInitialize)(this.extrudeDistNumberBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.extrudeWidthNumBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label extrudeDistanceLabel;
    private System.Windows.Forms.Label extrudeWidhtScaleLabel;
    private ParsedNumberBox extrudeDistNumberBox;
    private ParsedNumberBox extrudeWidthNumBox;
    private System.Windows.Forms.ComboBox normalTypeCombo;
    private System.Windows.Forms.Label normalTypeLabel;
  }
}
