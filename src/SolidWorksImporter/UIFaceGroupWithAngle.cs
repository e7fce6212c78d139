using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.Power.Platform.Resources.Strings;

namespace SolidWorksImporter
{
    /// <summary>
    /// Panel of the face-group-with-angle tool. The faces to group are picked in the view; Apply
    /// runs the FaceGroupWithAngle command on them through SwAddin.ExecuteCommand.
    /// </summary>
    public class UIFaceGroupWithAngle : UserControl
    {
        private Label instructionLabel;
        private Button applyButton;

        public UIFaceGroupWithAngle()
        {
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            SubdivisionEditor.Addin.ExecuteCommand(CommandLabels.FaceGroupWithAngle);
        }

        private void InitializeComponent()
        {
            this.instructionLabel = new Label();
            this.applyButton = new Button();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new Point(4, 3);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new Size(163, 30);
            this.instructionLabel.Text = "Pick the faces to group, then Apply.";
            // 
            // applyButton
            // 
            this.applyButton.Location = new Point(7, 36);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new Size(75, 23);
            this.applyButton.TabIndex = 0;
            this.applyButton.Text = "Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new EventHandler(this.applyButton_Click);
            // 
            // UIFaceGroupWithAngle
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.instructionLabel);
            this.Controls.Add(this.applyButton);
            this.Name = "UIFaceGroupWithAngle";
            this.Size = new Size(190, 65);
            this.ResumeLayout(false);
        }
    }
}
