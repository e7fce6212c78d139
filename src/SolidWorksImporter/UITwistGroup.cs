/*
 * Shows one angle box bound to SnapAngleDeg of the current BendSelectedCmd; editing the box writes
 * the angle and repaints the main window. The box is filled only once, in the constructor, and
 * nothing updates it when the command changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
    /// <summary>
    /// Panel of the twist tool. The twist is dragged with the rotation gizmo of the bend
    /// command; the panel sets the angle the drag snaps to (0 for no snapping), like
    /// UIBendGroup.
    /// </summary>
    public class UITwistGroup : UserControl
    {
        private ParsedNumberBox snapNumberBox;
        private Label snapLabel;

        private BendSelectedCmd TwistMode
        {
            get { return UIToolCommand.Current<BendSelectedCmd>(); }
        }

        public UITwistGroup()
        {
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;
            InitControls();
        }

        private void InitControls()
        {
            BendSelectedCmd mode = TwistMode;
            // With no bend command current, the box keeps its default range and value.
            if (mode == null)
                return;

            snapNumberBox.Minimum = 0;
            snapNumberBox.Maximum = 180;
            snapNumberBox.Increment = 1;
            // There is no m_updateUI guard here, so if this assignment raises ValueChanged, the
            // handler writes the same angle back.
            snapNumberBox.Value = mode.SnapAngleDeg;
        }

        private void snapNumberBox_ValueChanged(object sender, EventArgs e)
        {
            BendSelectedCmd mode = TwistMode;
            if (mode != null)
            {
                // The cast truncates: 22.5 becomes 22.
                mode.SnapAngleDeg = (int)snapNumberBox.Value;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void InitializeComponent()
        {
            this.snapNumberBox = new ParsedNumberBox();
            this.snapLabel = new Label();
            ((ISupportInitialize)(this.snapNumberBox)).BeginInit();
            this.SuspendLayout();
            this.snapNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Angle;
            // 
            // snapLabel
            // 
            this.snapLabel.AutoSize = true;
            this.snapLabel.Location = new Point(4, 5);
            this.snapLabel.Name = "snapLabel";
            this.snapLabel.Text = "Snap Angle";
            // 
            // snapNumberBox
            // 
            this.snapNumberBox.Location = new Point(70, 3);
            this.snapNumberBox.Name = "snapNumberBox";
            this.snapNumberBox.Size = new Size(96, 20);
            this.snapNumberBox.TabIndex = 0;
            this.snapNumberBox.ValueChanged += new EventHandler(this.snapNumberBox_ValueChanged);
            // 
            // UITwistGroup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.snapLabel);
            this.Controls.Add(this.snapNumberBox);
            this.Name = "UITwistGroup";
            this.Size = new Size(190, 32);
            ((ISupportInitialize)(this.snapNumberBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
