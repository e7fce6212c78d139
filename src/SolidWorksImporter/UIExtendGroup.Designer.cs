namespace SolidWorksImporter
{
    partial class UIExtendGroup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIExtendGroup));
            this.extendNumberBox = new ParsedNumberBox();
            this.distanceLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.extendNumberBox)).BeginInit();
            this.SuspendLayout();
            // 
            // extendNumberBox
            // 
            this.extendNumberBox.Location = new System.Drawing.Point(36, 4);
            this.extendNumberBox.Name = "extendNumberBox";
            this.extendNumberBox.Size = new System.Drawing.Size(130, 20);
            this.extendNumberBox.TabIndex = 0;
            this.extendNumberBox.ValueChanged += new System.EventHandler(this.extendNumberBox_ValueChanged);
            // 
            // distanceLabel
            // 
            this.distanceLabel.Image = ((System.Drawing.Image)(resources.GetObject("distanceLabel.Image")));
            this.distanceLabel.Location = new System.Drawing.Point(1, -2);
            this.distanceLabel.Name = "distanceLabel";
            this.distanceLabel.Size = new System.Drawing.Size(31, 29);
            this.distanceLabel.TabIndex = 3;
            // 
            // UIExtendGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.distanceLabel);
            this.Controls.Add(this.extendNumberBox);
            this.Name = "UIExtendGroup";
            this.Size = new System.Drawing.Size(173, 122);
            ((System.ComponentModel.ISupportInitialize)(this.extendNumberBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ParsedNumberBox extendNumberBox;
        private System.Windows.Forms.Label distanceLabel;


    }
}
