namespace SolidWorksImporter
{
    partial class UIRetopoGroup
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
            this.hideMeshCheckBox = new System.Windows.Forms.CheckBox();
            this.enableZBuffCheckBox = new System.Windows.Forms.CheckBox();
            this.constrainToMeshCheckBox = new System.Windows.Forms.CheckBox();
            this.closestSnapRadio = new System.Windows.Forms.RadioButton();
            this.normalSnapRadio = new System.Windows.Forms.RadioButton();
            this.selectConstrainedCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // hideMeshCheckBox
            // 
            this.hideMeshCheckBox.AutoSize = true;
            this.hideMeshCheckBox.Location = new System.Drawing.Point(3, 3);
            this.hideMeshCheckBox.Name = "hideMeshCheckBox";
            this.hideMeshCheckBox.Size = new System.Drawing.Size(124, 17);
            this.hideMeshCheckBox.TabIndex = 19;
            this.hideMeshCheckBox.Text = "Hide reference mesh";
            this.hideMeshCheckBox.UseVisualStyleBackColor = true;
            this.hideMeshCheckBox.CheckedChanged += new System.EventHandler(this.hideMeshCheckBox_CheckedChanged);
            // 
            // enableZBuffCheckBox
            // 
            this.enableZBuffCheckBox.AutoSize = true;
            this.enableZBuffCheckBox.Checked = true;
            this.enableZBuffCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableZBuffCheckBox.Location = new System.Drawing.Point(3, 22);
            this.enableZBuffCheckBox.Name = "enableZBuffCheckBox";
            this.enableZBuffCheckBox.Size = new System.Drawing.Size(111, 17);
            this.enableZBuffCheckBox.TabIndex = 20;
            this.enableZBuffCheckBox.Text = "Enable z buffering";
            this.enableZBuffCheckBox.UseVisualStyleBackColor = true;
            this.enableZBuffCheckBox.CheckedChanged += new System.EventHandler(this.enableZBuffCheckBox_CheckedChanged);
            // 
            // constrainToMeshCheckBox
            // 
            this.constrainToMeshCheckBox.AutoSize = true;
            this.constrainToMeshCheckBox.Checked = true;
            this.constrainToMeshCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.constrainToMeshCheckBox.Location = new System.Drawing.Point(3, 41);
            this.constrainToMeshCheckBox.Name = "constrainToMeshCheckBox";
            this.constrainToMeshCheckBox.Size = new System.Drawing.Size(122, 17);
            this.constrainToMeshCheckBox.TabIndex = 21;
            this.constrainToMeshCheckBox.Text = "Constrained to mesh";
            this.constrainToMeshCheckBox.UseVisualStyleBackColor = true;
            this.constrainToMeshCheckBox.CheckedChanged += new System.EventHandler(this.constrainToMeshCheckBox_CheckedChanged);
            // 
            // closestSnapRadio
            // 
            this.closestSnapRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.closestSnapRadio.BackgroundImage = Properties.Resources.snap_closest_pt_24;
            this.closestSnapRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.closestSnapRadio.Location = new System.Drawing.Point(3, 86);
            this.closestSnapRadio.Name = "closestSnapRadio";
            this.closestSnapRadio.Size = new System.Drawing.Size(35, 35);
            this.closestSnapRadio.TabIndex = 22;
            this.closestSnapRadio.TabStop = true;
            this.closestSnapRadio.UseVisualStyleBackColor = true;
            this.closestSnapRadio.CheckedChanged += new System.EventHandler(this.closestSnapRadio_CheckedChanged_1);
            // 
            // normalSnapRadio
            // 
            this.normalSnapRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.normalSnapRadio.BackgroundImage = Properties.Resources.snap_normal_24;
            this.normalSnapRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.normalSnapRadio.Location = new System.Drawing.Point(44, 86);
            this.normalSnapRadio.Name = "normalSnapRadio";
            this.normalSnapRadio.Size = new System.Drawing.Size(35, 35);
            this.normalSnapRadio.TabIndex = 23;
            this.normalSnapRadio.TabStop = true;
            this.normalSnapRadio.UseVisualStyleBackColor = true;
            this.normalSnapRadio.CheckedChanged += new System.EventHandler(this.normalSnapRadio_CheckedChanged_1);
            // 
            // selectConstrainedCheck
            // 
            this.selectConstrainedCheck.AutoSize = true;
            this.selectConstrainedCheck.Location = new System.Drawing.Point(3, 60);
            this.selectConstrainedCheck.Name = "selectConstrainedCheck";
            this.selectConstrainedCheck.Size = new System.Drawing.Size(115, 17);
            this.selectConstrainedCheck.TabIndex = 24;
            this.selectConstrainedCheck.Text = "Select Constrained";
            this.selectConstrainedCheck.UseVisualStyleBackColor = true;
            this.selectConstrainedCheck.CheckedChanged += new System.EventHandler(this.selectConstrainedCheck_CheckedChanged);
            // 
            // UIRetopoGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.selectConstrainedCheck);
            this.Controls.Add(this.normalSnapRadio);
            this.Controls.Add(this.closestSnapRadio);
            this.Controls.Add(this.constrainToMeshCheckBox);
            this.Controls.Add(this.enableZBuffCheckBox);
            this.Controls.Add(this.hideMeshCheckBox);
            this.Name = "UIRetopoGroup";
            this.Size = new System.Drawing.Size(150, 158);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox hideMeshCheckBox;
        private System.Windows.Forms.CheckBox enableZBuffCheckBox;
        private System.Windows.Forms.CheckBox constrainToMeshCheckBox;
        public System.Windows.Forms.RadioButton closestSnapRadio;
        public System.Windows.Forms.RadioButton normalSnapRadio;
        private System.Windows.Forms.CheckBox selectConstrainedCheck;
    }
}
