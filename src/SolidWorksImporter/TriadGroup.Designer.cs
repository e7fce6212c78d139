namespace SolidWorksImporter
{
    partial class TriadGroup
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
            this.worldRadio = new System.Windows.Forms.RadioButton();
            this.screenRadio = new System.Windows.Forms.RadioButton();
            this.geomRadio = new System.Windows.Forms.RadioButton();
            this.rotSnapLabel = new System.Windows.Forms.Label();
            this.rotationSnapCombo = new System.Windows.Forms.ComboBox();
            this.updateButton = new System.Windows.Forms.Button();
            this.tempRadio = new System.Windows.Forms.RadioButton();
            this.dynamicRadio = new System.Windows.Forms.RadioButton();
            this.staticRadio = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.orientationPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // worldRadio
            // 
            this.worldRadio.AutoSize = true;
            this.worldRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.worldRadio.Location = new System.Drawing.Point(113, 16);
            this.worldRadio.Name = "worldRadio";
            this.worldRadio.Size = new System.Drawing.Size(53, 17);
            this.worldRadio.TabIndex = 2;
            this.worldRadio.Text = "World";
            this.worldRadio.UseVisualStyleBackColor = true;
            this.worldRadio.CheckedChanged += new System.EventHandler(this.worldRadio_CheckedChanged);
            // 
            // screenRadio
            // 
            this.screenRadio.AutoSize = true;
            this.screenRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.screenRadio.Location = new System.Drawing.Point(56, 16);
            this.screenRadio.Name = "screenRadio";
            this.screenRadio.Size = new System.Drawing.Size(59, 17);
            this.screenRadio.TabIndex = 1;
            this.screenRadio.TabStop = true;
            this.screenRadio.Text = "Screen";
            this.screenRadio.UseVisualStyleBackColor = true;
            this.screenRadio.CheckedChanged += new System.EventHandler(this.screenRadio_CheckedChanged);
            // 
            // geomRadio
            // 
            this.geomRadio.AutoSize = true;
            this.geomRadio.Checked = true;
            this.geomRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.geomRadio.Location = new System.Drawing.Point(6, 16);
            this.geomRadio.Name = "geomRadio";
            this.geomRadio.Size = new System.Drawing.Size(53, 17);
            this.geomRadio.TabIndex = 0;
            this.geomRadio.TabStop = true;
            this.geomRadio.Text = "Geom";
            this.geomRadio.UseVisualStyleBackColor = true;
            this.geomRadio.CheckedChanged += new System.EventHandler(this.geomRadio_CheckedChanged);
            // 
            // rotSnapLabel
            // 
            this.rotSnapLabel.AutoSize = true;
            this.rotSnapLabel.Location = new System.Drawing.Point(5, 143);
            this.rotSnapLabel.Name = "rotSnapLabel";
            this.rotSnapLabel.Size = new System.Drawing.Size(75, 13);
            this.rotSnapLabel.TabIndex = 1;
            this.rotSnapLabel.Text = "Rotation Snap";
            this.rotSnapLabel.Click += new System.EventHandler(this.rotSnapLabel_Click);
            // 
            // rotationSnapCombo
            // 
            this.rotationSnapCombo.FormattingEnabled = true;
            this.rotationSnapCombo.Location = new System.Drawing.Point(82, 140);
            this.rotationSnapCombo.Name = "rotationSnapCombo";
            this.rotationSnapCombo.Size = new System.Drawing.Size(84, 21);
            this.rotationSnapCombo.TabIndex = 2;
            this.rotationSnapCombo.SelectedIndexChanged += new System.EventHandler(this.rotationSnapCombo_SelectedIndexChanged);
            this.rotationSnapCombo.SelectedValueChanged += new System.EventHandler(this.rotationSnapCombo_SelectedValueChanged);
            // 
            // updateButton
            // 
            this.updateButton.Location = new System.Drawing.Point(5, 110);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(161, 24);
            this.updateButton.TabIndex = 3;
            this.updateButton.Text = "Move Static to Selection";
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // tempRadio
            // 
            this.tempRadio.AutoSize = true;
            this.tempRadio.Location = new System.Drawing.Point(12, 88);
            this.tempRadio.Name = "tempRadio";
            this.tempRadio.Size = new System.Drawing.Size(138, 17);
            this.tempRadio.TabIndex = 2;
            this.tempRadio.Text = "Static - Change Position";
            this.tempRadio.UseVisualStyleBackColor = true;
            this.tempRadio.CheckedChanged += new System.EventHandler(this.tempRadio_CheckedChanged);
            // 
            // dynamicRadio
            // 
            this.dynamicRadio.AutoSize = true;
            this.dynamicRadio.Checked = true;
            this.dynamicRadio.Location = new System.Drawing.Point(12, 52);
            this.dynamicRadio.Name = "dynamicRadio";
            this.dynamicRadio.Size = new System.Drawing.Size(66, 17);
            this.dynamicRadio.TabIndex = 1;
            this.dynamicRadio.TabStop = true;
            this.dynamicRadio.Text = "Dynamic";
            this.dynamicRadio.UseVisualStyleBackColor = true;
            this.dynamicRadio.CheckedChanged += new System.EventHandler(this.dynamicRadio_CheckedChanged);
            // 
            // staticRadio
            // 
            this.staticRadio.AutoSize = true;
            this.staticRadio.Location = new System.Drawing.Point(12, 70);
            this.staticRadio.Name = "staticRadio";
            this.staticRadio.Size = new System.Drawing.Size(127, 17);
            this.staticRadio.TabIndex = 0;
            this.staticRadio.Text = "Static - Move Objects";
            this.staticRadio.UseVisualStyleBackColor = true;
            this.staticRadio.CheckedChanged += new System.EventHandler(this.staticRadio_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Triad Selection and Positioning";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Orientation";
            // 
            // TriadGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.orientationPanel.Controls.Add(this.worldRadio);
            this.orientationPanel.Controls.Add(this.label2);
            this.orientationPanel.Controls.Add(this.screenRadio);
            this.orientationPanel.Controls.Add(this.geomRadio);
            this.orientationPanel.Location = new System.Drawing.Point(0, 0);
            this.orientationPanel.Name = "orientationPanel";
            this.orientationPanel.Size = new System.Drawing.Size(170, 34);
            this.Controls.Add(this.orientationPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.tempRadio);
            this.Controls.Add(this.rotationSnapCombo);
            this.Controls.Add(this.dynamicRadio);
            this.Controls.Add(this.staticRadio);
            this.Controls.Add(this.rotSnapLabel);
            this.Name = "TriadGroup";
            this.Size = new System.Drawing.Size(170, 167);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton worldRadio;
        private System.Windows.Forms.RadioButton screenRadio;
        private System.Windows.Forms.RadioButton geomRadio;
        private System.Windows.Forms.Label rotSnapLabel;
        private System.Windows.Forms.ComboBox rotationSnapCombo;
        private System.Windows.Forms.Button updateButton;
        private System.Windows.Forms.RadioButton tempRadio;
        private System.Windows.Forms.RadioButton dynamicRadio;
        private System.Windows.Forms.RadioButton staticRadio;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel orientationPanel;
    }
}
