using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.Power.Platform.Resources.Strings;

namespace SolidWorksImporter
{
    /// <summary>
    /// Panel of the wrap-around (auto fill grid) tool. The boundary to fill is picked in the view,
    /// as the page message says; Apply runs the WrapAround command on it through
    /// SwAddin.ExecuteCommand. Other pick-then-apply tools take the same panel with their command.
    /// </summary>
    public class UIAutoFillGrid : UserControl
    {
        private Label instructionLabel;
        private Button applyButton;
        private readonly string m_commandLabel;

        public UIAutoFillGrid()
            : this(CommandLabels.WrapAround, "Pick the boundary to fill, then Apply.")
        {
        }

        protected UIAutoFillGrid(string commandLabel, string instruction)
        {
            m_commandLabel = commandLabel;
            InitializeComponent();
            instructionLabel.Text = instruction;
            Name = GetType().Name;
            BackColor = SubdivisionEditor.Addin.backColor;
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            SubdivisionEditor.Addin.ExecuteCommand(m_commandLabel);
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
            // UIAutoFillGrid
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.instructionLabel);
            this.Controls.Add(this.applyButton);
            this.Size = new Size(190, 65);
            this.ResumeLayout(false);
        }
    }
}
