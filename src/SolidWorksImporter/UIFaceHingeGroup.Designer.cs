using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolidWorksImporter
{
    partial class UIFaceHingeGroup
    {

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolidWorksImporter.UIFaceHingeGroup));
            this.sectionsNumberBox = new SolidWorksImporter.ParsedNumberBox();
            this.angleNumberBox = new SolidWorksImporter.ParsedNumberBox();
            this.distanceLabel = new System.Windows.Forms.Label();
            this.segmentsLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.sectionsNumberBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angleNumberBox)).BeginInit();
            this.SuspendLayout();
            // 
            // sectionsNumberBox
            // 
            this.sectionsNumberBox.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Integer;
            this.sectionsNumberBox.AllowFunctions = false;
            this.sectionsNumberBox.Location = new System.Drawing.Point(36, 3);
            this.sectionsNumberBox.Name = "sectionsNumberBox";
            this.sectionsNumberBox.Size = new System.Drawing.Size(130, 20);
            this.sectionsNumberBox.TabIndex = 1;
            this.sectionsNumberBox.ValueChanged += new System.EventHandler(this.sectionsNumberBox_ValueChanged);
            // 
            // angleNumberBox
            // 
            this.angleNumberBox.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Angle;
            this.angleNumberBox.Location = new System.Drawing.Point(36, 30);
            this.angleNumberBox.Name = "angleNumberBox";
            this.angleNumberBox.Size = new System.Drawing.Size(130, 20);
            this.angleNumberBox.TabIndex = 0;
            this.angleNumberBox.ValueChanged += new System.EventHandler(this.angleNumberBox_ValueChanged);
            // 
            // distanceLabel
            // 
            this.distanceLabel.Image = ((System.Drawing.Image)(resources.GetObject("distanceLabel.Image")));
            this.distanceLabel.Location = new System.Drawing.Point(-1, 26);
            this.distanceLabel.Name = "distanceLabel";
            this.distanceLabel.Size = new System.Drawing.Size(33, 28);
            this.distanceLabel.TabIndex = 19;
            // 
            // segmentsLabel
            // 
            this.segmentsLabel.Image = ((System.Drawing.Image)(resources.GetObject("segmentsLabel.Image")));
            this.segmentsLabel.Location = new System.Drawing.Point(4, 5);
            this.segmentsLabel.Name = "segmentsLabel";
            this.segmentsLabel.Size = new System.Drawing.Size(22, 18);
            this.segmentsLabel.TabIndex = 20;
            // 
            // UIFaceHingeGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.segmentsLabel);
            this.Controls.Add(this.distanceLabel);
            this.Controls.Add(this.sectionsNumberBox);
            this.Controls.Add(this.angleNumberBox);
            this.Name = "UIFaceHingeGroup";
            this.Size = new System.Drawing.Size(200, 300);
            ((System.ComponentModel.ISupportInitialize)(this.sectionsNumberBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angleNumberBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ParsedNumberBox angleNumberBox;
        private ParsedNumberBox sectionsNumberBox;
        private Label distanceLabel;
        private Label segmentsLabel;
    }
}
