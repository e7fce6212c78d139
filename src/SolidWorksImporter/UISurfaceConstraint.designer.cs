using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SolidWorksImporter
{
    partial class UISurfaceConstraint
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.constraintLabel = new System.Windows.Forms.Label();
            this.oneOffConstraintType = new System.Windows.Forms.Label();
            this.constraintComboBox = new System.Windows.Forms.ComboBox();
            this.oneOffConstraintComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // constraintLabel
            // 
            this.constraintLabel.AutoSize = true;
            this.constraintLabel.Location = new System.Drawing.Point(3, 0);
            this.constraintLabel.Name = "constraintLabel";
            this.constraintLabel.Size = new System.Drawing.Size(80, 13);
            this.constraintLabel.TabIndex = 0;
            this.constraintLabel.Text = "Constraint type:";
            // 
            // oneOffConstraintType
            // 
            this.oneOffConstraintType.AutoSize = true;
            this.oneOffConstraintType.Location = new System.Drawing.Point(10, 44);
            this.oneOffConstraintType.Name = "oneOffConstraintType";
            this.oneOffConstraintType.Size = new System.Drawing.Size(117, 13);
            this.oneOffConstraintType.TabIndex = 1;
            this.oneOffConstraintType.Text = "One off constraint type:";
            // 
            // constraintComboBox
            // 
            this.constraintComboBox.FormattingEnabled = true;
            this.constraintComboBox.Location = new System.Drawing.Point(26, 20);
            this.constraintComboBox.Name = "constraintComboBox";
            this.constraintComboBox.Size = new System.Drawing.Size(121, 21);
            this.constraintComboBox.TabIndex = 2;
            this.constraintComboBox.SelectedIndexChanged += new System.EventHandler(this.constraintComboBox_SelectedIndexChanged);
            // 
            // oneOffConstraintComboBox
            // 
            this.oneOffConstraintComboBox.FormattingEnabled = true;
            this.oneOffConstraintComboBox.Location = new System.Drawing.Point(26, 60);
            this.oneOffConstraintComboBox.Name = "oneOffConstraintComboBox";
            this.oneOffConstraintComboBox.Size = new System.Drawing.Size(121, 21);
            this.oneOffConstraintComboBox.TabIndex = 3;
            this.oneOffConstraintComboBox.SelectedIndexChanged += new System.EventHandler(this.oneOffConstraintComboBox_SelectedIndexChanged);
            // 
            // UISurfaceConstraint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.oneOffConstraintComboBox);
            this.Controls.Add(this.constraintComboBox);
            this.Controls.Add(this.oneOffConstraintType);
            this.Controls.Add(this.constraintLabel);
            this.Name = "UISurfaceConstraint";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label constraintLabel;
        private System.Windows.Forms.Label oneOffConstraintType;
        private System.Windows.Forms.ComboBox constraintComboBox;
        private System.Windows.Forms.ComboBox oneOffConstraintComboBox;




    }
}
