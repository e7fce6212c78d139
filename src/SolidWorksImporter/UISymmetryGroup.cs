/*
 * Shows the settings of the active symmetry command mode as two check boxes and writes changes
 * back to it. On construction, Init reads the current values from that mode, and each later check
 * change pushes the new value to it. m_inInit holds those pushes off while Init sets the boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static SolidWorksImporter.SubdivisionEditor;
using TeltaZo.Platform;

namespace SolidWorksImporter
{
    public class UISymmetryGroup : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox largerCheck;
        private System.Windows.Forms.CheckBox axisAlignCheck;
        /// <summary>
        /// True while Init copies settings from the command mode, so the change handlers don't send
        /// those values back.
        /// </summary>
        private bool m_inInit = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.largerCheck = new System.Windows.Forms.CheckBox();
            this.axisAlignCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // largerCheck
            // 
            this.largerCheck.AutoSize = true;
            this.largerCheck.Checked = true;
            this.largerCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.largerCheck.Location = new System.Drawing.Point(7, 3);
            this.largerCheck.Name = "largerCheck";
            this.largerCheck.Size = new System.Drawing.Size(123, 17);
            this.largerCheck.TabIndex = 1;
            this.largerCheck.Text = "Keep Larger Section";
            this.largerCheck.UseVisualStyleBackColor = true;
            this.largerCheck.CheckedChanged += new System.EventHandler(this.largerCheck_CheckedChanged);
            // 
            // axisAlignCheck
            // 
            this.axisAlignCheck.AutoSize = true;
            this.axisAlignCheck.Checked = true;
            this.axisAlignCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.axisAlignCheck.Location = new System.Drawing.Point(7, 26);
            this.axisAlignCheck.Name = "axisAlignCheck";
            this.axisAlignCheck.Size = new System.Drawing.Size(122, 17);
            this.axisAlignCheck.TabIndex = 2;
            this.axisAlignCheck.Text = "Force axis alignment";
            this.axisAlignCheck.UseVisualStyleBackColor = true;
            this.axisAlignCheck.CheckedChanged += new System.EventHandler(this.axisAlignCheck_CheckedChanged);
            // 
            // UISymmetryGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axisAlignCheck);
            this.Controls.Add(this.largerCheck);
            this.Name = "UISymmetryGroup";
            this.Size = new System.Drawing.Size(200, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        public UISymmetryGroup()
        {
            InitializeComponent();
            this.BackColor = Addin.backColor;
            Init();
        }

        /// <summary>
        /// Copies the active symmetry mode's settings into the boxes. When the current command mode
        /// is not a distributor holding a symmetry mode, the designer defaults, both checked, stay.
        /// </summary>
        private void Init()           
        {
            m_inInit = true;
            VPGACommandModeDistributor Temp = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
            if (Temp != null && Temp.CommandModeMgr != null)
            {
                VPGASymmetryCmdMode Mode = Temp.CommandModeMgr.CurrentCommandMode as VPGASymmetryCmdMode;
                if (Mode != null)
                {
                    largerCheck.Checked = Mode.GetShouldKeepLarger();
                    axisAlignCheck.Checked = Mode.GetForceAxisAligned();
                }
            }
            m_inInit = false;
        }

        /// <summary>
        /// Sends the new value to the current symmetry mode; does nothing during Init or when no
        /// symmetry mode is active.
        /// </summary>
        private void largerCheck_CheckedChanged(object sender, EventArgs e)
        {          
            if (!m_inInit)
            {
                VPGACommandModeDistributor Temp = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
                if (Temp != null && Temp.CommandModeMgr != null)
                {
                    VPGASymmetryCmdMode Mode = Temp.CommandModeMgr.CurrentCommandMode as VPGASymmetryCmdMode;
                    if (Mode != null)
                    {
                         Mode.KeepLargerSection(largerCheck.Checked);
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup as largerCheck_CheckedChanged, passing on the axis-alignment flag.
        /// </summary>
        private void axisAlignCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_inInit)
            {
                VPGACommandModeDistributor Temp = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
                if (Temp != null && Temp.CommandModeMgr != null)
                {
                    VPGASymmetryCmdMode Mode = Temp.CommandModeMgr.CurrentCommandMode as VPGASymmetryCmdMode;
                    if (Mode != null)
                    {
                         Mode.ForceAxisAlignment(axisAlignCheck.Checked);
                    }
                }
            }
        }
    }
}
