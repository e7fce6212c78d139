using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.Power.Platform.Resources.Strings;

namespace SolidWorksImporter
{
    /// <summary>
    /// Floating window with the alignment tools (align to X, Y or Z, linear, parallel,
    /// perpendicular, equal length, coplanar). Each button runs its command on the current
    /// selection through SwAddin.ExecuteCommand, like the ribbon's alignment flyout.
    /// </summary>
    public class UIAlignment : FloatingWindow
    {
        /// <summary>
        /// The commands, in the order their buttons are laid out.
        /// </summary>
        private static readonly string[] s_commands =
        {
            CommandLabels.AlignX,
            CommandLabels.AlignY,
            CommandLabels.AlignZ,
            CommandLabels.AlignLinear,
            CommandLabels.AlignParallel,
            CommandLabels.AlignPerpendicular,
            CommandLabels.AlignEqualLength,
            CommandLabels.AlignCoplanar
        };

        /// <summary>
        /// Public constructor giving the linked UI toggle button
        /// </summary>
        public UIAlignment(CheckBox linkedUIToggle) :
            base(linkedUIToggle)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Public constructor giving the window placement and the linked UI toggle button
        /// </summary>
        public UIAlignment(CheckBox linkedUIToggle, int left, int top) :
            base(linkedUIToggle, left, top)
        {
            InitializeComponent();
        }

        private void alignButton_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (button != null && SubdivisionEditor.Addin != null)
            {
                SubdivisionEditor.Addin.ExecuteCommand((string)button.Tag);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            for (int i = 0; i < s_commands.Length; i++)
            {
                // Two columns of four buttons.
                Button button = new Button();
                button.Location = new Point(6 + (i / 4) * 110, 6 + (i % 4) * 28);
                button.Name = "alignButton" + i;
                button.Size = new Size(104, 23);
                button.TabIndex = i;
                button.Tag = s_commands[i];
                button.Text = s_commands[i];
                button.UseVisualStyleBackColor = true;
                button.Click += new EventHandler(this.alignButton_Click);
                this.Controls.Add(button);
            }
            this.ClientSize = new Size(226, 120);
            this.Name = "UIAlignment";
            this.Text = "Alignment";
            this.ResumeLayout(false);
        }
    }
}
