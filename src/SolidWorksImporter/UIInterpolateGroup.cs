/*
 * Three buttons, each passing a CommandLabels string to
 * SubdivisionEditor.Addin.ExecuteInterpolation; the panel keeps no state of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.Power.Platform.Resources.Strings;

namespace SolidWorksImporter
{
    /// <summary>
    /// Panel of the interpolation-mesh tool: adds the selected reference faces as interpolation
    /// targets, previews the selected interpolation, or removes all of them. Each button goes
    /// through SwAddin.ExecuteInterpolation, the same entry as the ribbon items.
    /// </summary>
    public class UIInterpolateGroup : UserControl
    {
        private Button addButton;
        private Button previewButton;
        private Button removeAllButton;

        public UIInterpolateGroup()
        {
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // The same label is the button's Text, so the caption and the string passed here stay
            // identical.
            SubdivisionEditor.Addin.ExecuteInterpolation(CommandLabels.AddInterpolation);
        }

        private void previewButton_Click(object sender, EventArgs e)
        {
            SubdivisionEditor.Addin.ExecuteInterpolation(CommandLabels.PreviewSelectedInterpolation);
        }

        private void removeAllButton_Click(object sender, EventArgs e)
        {
            SubdivisionEditor.Addin.ExecuteInterpolation(CommandLabels.BrepTweakRemoveAll);
        }

        /// <summary>
        /// Buttons are stacked 28 px apart in a 190 by 90 panel, with tab order from top to bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.addButton = new Button();
            this.previewButton = new Button();
            this.removeAllButton = new Button();
            this.SuspendLayout();
            // 
            // addButton
            // 
            this.addButton.Location = new Point(7, 3);
            this.addButton.Name = "addButton";
            this.addButton.Size = new Size(160, 23);
            this.addButton.TabIndex = 0;
            this.addButton.Text = CommandLabels.AddInterpolation;
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new EventHandler(this.addButton_Click);
            // 
            // previewButton
            // 
            this.previewButton.Location = new Point(7, 31);
            this.previewButton.Name = "previewButton";
            this.previewButton.Size = new Size(160, 23);
            this.previewButton.TabIndex = 1;
            this.previewButton.Text = CommandLabels.PreviewSelectedInterpolation;
            this.previewButton.UseVisualStyleBackColor = true;
            this.previewButton.Click += new EventHandler(this.previewButton_Click);
            // 
            // removeAllButton
            // 
            this.removeAllButton.Location = new Point(7, 59);
            this.removeAllButton.Name = "removeAllButton";
            this.removeAllButton.Size = new Size(160, 23);
            this.removeAllButton.TabIndex = 2;
            this.removeAllButton.Text = CommandLabels.BrepTweakRemoveAll;
            this.removeAllButton.UseVisualStyleBackColor = true;
            this.removeAllButton.Click += new EventHandler(this.removeAllButton_Click);
            // 
            // UIInterpolateGroup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.previewButton);
            this.Controls.Add(this.removeAllButton);
            this.Name = "UIInterpolateGroup";
            this.Size = new Size(190, 90);
            this.ResumeLayout(false);
        }
    }
}
