/*
 * A fixed 171 by 20 strip with three side-by-side checkboxes labeled Faces, Edges and Verts, all
 * on one light background color; no event handlers are attached, so the boxes only hold state.
 */
using System.Windows.Forms;
using TeltaZo;
using SolidWorks.Interop.sldworks;

namespace SolidWorksImporter
{
    public class HideTopologyGroup : UserControl
    {
        public HideTopologyGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base class
        /// release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.facesCheck = new System.Windows.Forms.CheckBox();
            this.edgesCheck = new System.Windows.Forms.CheckBox();
            this.vertsCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // facesCheck
            // 
            this.facesCheck.AutoSize = true;
            this.facesCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(240)))));
            this.facesCheck.Location = new System.Drawing.Point(2, 1);
            this.facesCheck.Name = "facesCheck";
            this.facesCheck.Size = new System.Drawing.Size(55, 17);
            this.facesCheck.TabIndex = 0;
            this.facesCheck.Text = "Faces";
            this.facesCheck.UseVisualStyleBackColor = false;
            // 
            // edgesCheck
            // 
            this.edgesCheck.AutoSize = true;
            this.edgesCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(240)))));
            this.edgesCheck.Location = new System.Drawing.Point(60, 1);
            this.edgesCheck.Name = "edgesCheck";
            this.edgesCheck.Size = new System.Drawing.Size(56, 17);
            this.edgesCheck.TabIndex = 1;
            this.edgesCheck.Text = "Edges";
            this.edgesCheck.UseVisualStyleBackColor = false;
            // 
            // vertsCheck
            // 
            this.vertsCheck.AutoSize = true;
            this.vertsCheck.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(240)))));
            this.vertsCheck.Location = new System.Drawing.Point(118, 1);
            this.vertsCheck.Name = "vertsCheck";
            this.vertsCheck.Size = new System.Drawing.Size(50, 17);
            this.vertsCheck.TabIndex = 2;
            this.vertsCheck.Text = "Verts";
            this.vertsCheck.UseVisualStyleBackColor = false;
            // 
            // HideTopologyGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(240)))));
            this.Controls.Add(this.vertsCheck);
            this.Controls.Add(this.edgesCheck);
            this.Controls.Add(this.facesCheck);
            this.Name = "HideTopologyGroup";
            this.Size = new System.Drawing.Size(171, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox facesCheck;
        private System.Windows.Forms.CheckBox edgesCheck;
        private System.Windows.Forms.CheckBox vertsCheck;


    }
}
