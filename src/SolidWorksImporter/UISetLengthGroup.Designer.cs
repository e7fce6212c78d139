namespace SolidWorksImporter
{
    partial class UISetLengthGroup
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.desiredLengthNumBox = new SolidWorksImporter.ParsedNumberBox();
            this.label1 = new System.Windows.Forms.Label();
            this.unitTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.desiredLengthNumBox)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.unitTextBox);
            this.groupBox1.Controls.Add(this.desiredLengthNumBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(0, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(170, 54);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Set Length Parameters";
            // 
            // desiredLengthNumBox
            // 
            this.desiredLengthNumBox.Location = new System.Drawing.Point(52, 23);
            this.desiredLengthNumBox.Name = "desiredLengthNumBox";
            this.desiredLengthNumBox.Size = new System.Drawing.Size(55, 20);
            this.desiredLengthNumBox.TabIndex = 1;
            this.desiredLengthNumBox.ValueChanged += new System.EventHandler(this.desiredLengthNumBox_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Length";
            // 
            // unitTextBox
            // 
            this.unitTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.unitTextBox.Location = new System.Drawing.Point(113, 25);
            this.unitTextBox.Name = "unitTextBox";
            this.unitTextBox.ReadOnly = true;
            this.unitTextBox.Size = new System.Drawing.Size(35, 13);
            this.unitTextBox.TabIndex = 2;
            // 
            // UISetLengthGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "UISetLengthGroup";
            this.Size = new System.Drawing.Size(173, 63);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.desiredLengthNumBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private ParsedNumberBox desiredLengthNumBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox unitTextBox;
    }
}
