/*
 * A Windows Forms panel of four checkboxes that mirror the angle, perpendicular, parallel and
 * vertex-alignment snapping settings of the poly-edge creation command in the current distributor
 * mode. On construction it copies those settings into the boxes, or hides itself when no such
 * command is running. Each box's handler writes the box's state back to the command and repaints
 * the main window. DrawMode resolves the command again on every access, so the panel always works
 * on the current command.
 */
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolidWorksImporter
{
    public class UIInsertEdgesGroup : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox vertexCheck;
        private System.Windows.Forms.CheckBox parallelCheck;
        private System.Windows.Forms.CheckBox perpendicularCheck;
        private System.Windows.Forms.CheckBox angleCheck;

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
            this.vertexCheck = new System.Windows.Forms.CheckBox();
            this.parallelCheck = new System.Windows.Forms.CheckBox();
            this.perpendicularCheck = new System.Windows.Forms.CheckBox();
            this.angleCheck = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // vertexCheck
            // 
            this.vertexCheck.AutoSize = true;
            this.vertexCheck.Location = new System.Drawing.Point(7, 66);
            this.vertexCheck.Name = "vertexCheck";
            this.vertexCheck.Size = new System.Drawing.Size(138, 17);
            this.vertexCheck.TabIndex = 3;
            this.vertexCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIInsertEdges_VertAlignSnaps;
            this.vertexCheck.UseVisualStyleBackColor = true;
            this.vertexCheck.CheckedChanged += new System.EventHandler(this.vertexCheck_CheckedChanged);
            // 
            // parallelCheck
            // 
            this.parallelCheck.AutoSize = true;
            this.parallelCheck.Location = new System.Drawing.Point(7, 45);
            this.parallelCheck.Name = "parallelCheck";
            this.parallelCheck.Size = new System.Drawing.Size(108, 17);
            this.parallelCheck.TabIndex = 2;
            this.parallelCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIInsertEdges_ParallelSnap;
            this.parallelCheck.UseVisualStyleBackColor = true;
            this.parallelCheck.CheckedChanged += new System.EventHandler(this.parallelCheck_CheckedChanged);
            // 
            // perpendicularCheck
            // 
            this.perpendicularCheck.AutoSize = true;
            this.perpendicularCheck.Location = new System.Drawing.Point(7, 24);
            this.perpendicularCheck.Name = "perpendicularCheck";
            this.perpendicularCheck.Size = new System.Drawing.Size(139, 17);
            this.perpendicularCheck.TabIndex = 1;
            this.perpendicularCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIInsertEdges_PerpSnap;
            this.perpendicularCheck.UseVisualStyleBackColor = true;
            this.perpendicularCheck.CheckedChanged += new System.EventHandler(this.perpendicularCheck_CheckedChanged);
            // 
            // angleCheck
            // 
            this.angleCheck.AutoSize = true;
            this.angleCheck.Location = new System.Drawing.Point(7, 3);
            this.angleCheck.Name = "angleCheck";
            this.angleCheck.Size = new System.Drawing.Size(101, 17);
            this.angleCheck.TabIndex = 0;
            this.angleCheck.Text = TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIInsertEdges_AngleSnap;
            this.angleCheck.UseVisualStyleBackColor = true;
            this.angleCheck.CheckedChanged += new System.EventHandler(this.angleCheck_CheckedChanged);
            // 
            // UIInsertEdgesGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vertexCheck);
            this.Controls.Add(this.parallelCheck);
            this.Controls.Add(this.angleCheck);
            this.Controls.Add(this.perpendicularCheck);
            this.Name = "UIInsertEdgesGroup";
            this.Size = new System.Drawing.Size(173, 86);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VPGASubDObject Subd
        {
            get
            {
                // Returns the current edit object as a SubD, or null for any other kind of object.
                return Global.GetEditObject() as VPGASubDObject;
            }
        }

        /// <summary>
        /// Returns the command only when the top-level mode is a distributor whose current mode is
        /// exactly VPGACreatePolyEdgesCmdMode; otherwise it returns null.
        /// </summary>
        private CreatePolyEdgeCmd DrawMode
        {
            get
            {
                VPGACommandModeDistributor distMode = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
                if (distMode != null)
                {
                    AbstractCommandMode mode = distMode.CommandModeMgr.CurrentCommandMode;
                    if (mode.GetType() == typeof(VPGACreatePolyEdgesCmdMode))
                        return (mode as VPGACreatePolyEdgesCmdMode).createPolyEdgeCommand;
                }

                return null;
            }
        }
        
        public UIInsertEdgesGroup()
        {
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;
            // Must follow InitializeComponent, because it sets the checkboxes that method creates.
            InitControls();
        }

        private void InitControls()
        {
            // Without an edge-drawing command, the panel is hidden and no settings or tooltips are
            // loaded.
            if (DrawMode == null)
            {
                this.Visible = false;
                return;
            }

            // The handlers are already attached, so a box that becomes checked here fires its
            // handler, which writes the same value back and repaints.
            this.angleCheck.Checked = this.DrawMode.ViewportAngleSnapping;
            this.perpendicularCheck.Checked = this.DrawMode.ViewportPurpendicularSnapping;
            this.parallelCheck.Checked = this.DrawMode.ViewportParallelSnapping;
            this.vertexCheck.Checked = this.DrawMode.ViewportVertexAlignmentSnapping;

            //Add tooltips
            IwToolTip angleSnapToolTip = new IwToolTip();
            // A single tooltip object serves all four boxes.
            angleSnapToolTip.SetToolTip(angleCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIInsertEdge_AngleSnap);
            angleSnapToolTip.SetToolTip(perpendicularCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIInsertEdge_Perp);
            angleSnapToolTip.SetToolTip(parallelCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIInsertEdge_Parallel);
            angleSnapToolTip.SetToolTip(vertexCheck, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIInsertEdge_VertAlign);
        }

        private void angleCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            // The sender check makes this handler act only for its own box; the other three
            // handlers follow the same pattern.
            if (chk == angleCheck)
            {
                this.DrawMode.ViewportAngleSnapping = chk.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void perpendicularCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if (chk == perpendicularCheck)
            {
                this.DrawMode.ViewportPurpendicularSnapping = chk.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void parallelCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if (chk == parallelCheck)
            {
                this.DrawMode.ViewportParallelSnapping = chk.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void vertexCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if (chk == vertexCheck)
            {
                this.DrawMode.ViewportVertexAlignmentSnapping = chk.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }
    }
}
