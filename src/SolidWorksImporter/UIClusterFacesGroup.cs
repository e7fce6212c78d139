/*
 * Builds one button, captioned with the face-cluster selection command's label, that runs that
 * command through the add-in on each click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.Power.Platform.Resources.Strings;

namespace SolidWorksImporter
{
    /// <summary>
    /// Panel of the cluster-faces tool: selects the face clusters the tool found, through the
    /// same command as the reference mesh panel (UIReferenceMeshSelectionGroup).
    /// </summary>
    public class UIClusterFacesGroup : UserControl
    {
        private Button selectClustersButton;

        public UIClusterFacesGroup()
        {
            InitializeComponent();
            // The colour is read from SubdivisionEditor.Addin, so the add-in must already be set
            // when the panel is made; a null Addin would throw here.
            BackColor = SubdivisionEditor.Addin.backColor;
        }

        private void selectClustersButton_Click(object sender, EventArgs e)
        {
            SubdivisionEditor.Addin.ExecuteCommand(CommandLabels.FaceClusterSelection);
        }

        private void InitializeComponent()
        {
            this.selectClustersButton = new Button();
            this.SuspendLayout();
            // 
            // selectClustersButton
            // 
            this.selectClustersButton.Location = new Point(7, 3);
            this.selectClustersButton.Name = "selectClustersButton";
            this.selectClustersButton.Size = new Size(160, 23);
            this.selectClustersButton.TabIndex = 0;
            this.selectClustersButton.Text = CommandLabels.FaceClusterSelection;
            this.selectClustersButton.UseVisualStyleBackColor = true;
            this.selectClustersButton.Click += new EventHandler(this.selectClustersButton_Click);
            // 
            // UIClusterFacesGroup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.selectClustersButton);
            this.Name = "UIClusterFacesGroup";
            this.Size = new Size(190, 32);
            this.ResumeLayout(false);
        }
    }
}
