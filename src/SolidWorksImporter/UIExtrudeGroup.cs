/*
 * Binds a distance box and two drop-down lists to the running FaceBevelCmd, found anew on each use
 * through ExtrudeMode. Values flow both ways: an edit in a control is written into the command and
 * a repaint is asked for, and a distance the command changes itself comes back into the box
 * through PropertyChanged. The handler is joined in the constructor and taken off in Dispose. If
 * no FaceBevelCmd runs when the panel is made, the controls stay unfilled and every handler does
 * nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.Platform;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;

namespace SolidWorksImporter
{
    /// <summary>
    /// Panel of the face extrude tool: the extrude distance, the face grouping and the normal
    /// computation of the offset-loops command (the extrude half of the bevel command, whose
    /// panel is UIBevelGroup).
    /// </summary>
    public class UIExtrudeGroup : UserControl
    {
        private ParsedNumberBox extrudeNumberBox;
        private Label distanceLabel;
        private Label groupingLabel;
        private ComboBox groupingCombo;
        private Label computationLabel;
        private ComboBox normalCombo;

        /// <summary>
        /// Set while the controls are filled from the command, so the handlers do not write the
        /// same values back.
        /// </summary>
        private bool m_updateUI;

        /// <summary>
        /// Null whenever the current command is not a FaceBevelCmd, which is why every user checks
        /// it.
        /// </summary>
        private FaceBevelCmd ExtrudeMode
        {
            get { return UIToolCommand.Current<FaceBevelCmd>(); }
        }

        public UIExtrudeGroup()
        {
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;
            InitControls();

            FaceBevelCmd mode = ExtrudeMode;
            // Only the command running at construction is listened to.
            if (mode != null)
                mode.PropertyChanged += ExtrudeMode_PropertyChanged;
        }

        /// <summary>
        /// Mirrors an extrude distance changed elsewhere (the gizmo) into the box, in host units.
        /// </summary>
        private void ExtrudeMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FaceBevelCmd cmd = sender as FaceBevelCmd;
            if (cmd != null && e.PropertyName == "ExtrudeDistance")
            {
                m_updateUI = true;
                // Setting Value raises ValueChanged; the flag keeps that handler from writing the
                // same distance back and repainting again.
                extrudeNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(cmd.ExtrudeDistance.DistanceInUnits);
                m_updateUI = false;
            }
        }

        private void InitControls()
        {
            FaceBevelCmd mode = ExtrudeMode;
            if (mode == null)
                return;

            m_updateUI = true;
            extrudeNumberBox.DecimalPlaces = 2;
            extrudeNumberBox.Increment = 1;
            // Negative distances are allowed, so an extrude can go against the normal.
            extrudeNumberBox.Minimum = -1000000;
            extrudeNumberBox.Maximum = 1000000;
            extrudeNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(mode.ExtrudeDistance.DistanceInUnits);

            // The items are the enum names in declaration order, so an index is the enum value.
            groupingCombo.Items.AddRange(Enum.GetNames(typeof(IwPolyFaceGroupingType)));
            groupingCombo.SelectedIndex = (int)mode.GroupingType;
            normalCombo.Items.AddRange(Enum.GetNames(typeof(IwNormalComputationType)));
            normalCombo.SelectedIndex = (int)mode.NormalComputationType;
            m_updateUI = false;
        }

        private void extrudeNumberBox_ValueChanged(object sender, EventArgs e)
        {
            FaceBevelCmd mode = ExtrudeMode;
            if (!m_updateUI && mode != null)
            {
                // The box holds host units; the command keeps internal units.
                mode.ExtrudeDistance = new Distance(SwUtilities.SwToIwUnitValConvert((double)extrudeNumberBox.Value));
                // The framework's UI callback redraws so the preview follows the new distance.
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void groupingCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            FaceBevelCmd mode = ExtrudeMode;
            // SelectedIndex is -1 when nothing is chosen; casting that would give no valid
            // grouping, so it is skipped.
            if (!m_updateUI && mode != null && groupingCombo.SelectedIndex >= 0)
            {
                mode.GroupingType = (IwPolyFaceGroupingType)groupingCombo.SelectedIndex;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void normalCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            FaceBevelCmd mode = ExtrudeMode;
            if (!m_updateUI && mode != null && normalCombo.SelectedIndex >= 0)
            {
                mode.NormalComputationType = (IwNormalComputationType)normalCombo.SelectedIndex;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The command is looked up again here, so the handler is removed from whichever
                // FaceBevelCmd is current at disposal.
                FaceBevelCmd mode = ExtrudeMode;
                if (mode != null)
                    mode.PropertyChanged -= ExtrudeMode_PropertyChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both lists are DropDownList, so only the enum names added in InitControls can be picked
        /// and an index always maps to an enum value.
        /// </summary>
        private void InitializeComponent()
        {
            this.extrudeNumberBox = new ParsedNumberBox();
            this.distanceLabel = new Label();
            this.groupingLabel = new Label();
            this.groupingCombo = new ComboBox();
            this.computationLabel = new Label();
            this.normalCombo = new ComboBox();
            ((ISupportInitialize)(this.extrudeNumberBox)).BeginInit();
            this.SuspendLayout();
            // 
            // distanceLabel
            // 
            this.distanceLabel.AutoSize = true;
            this.distanceLabel.Location = new Point(4, 5);
            this.distanceLabel.Name = "distanceLabel";
            this.distanceLabel.Text = "Distance";
            // 
            // extrudeNumberBox
            // 
            this.extrudeNumberBox.Location = new Point(60, 3);
            this.extrudeNumberBox.Name = "extrudeNumberBox";
            this.extrudeNumberBox.Size = new Size(106, 20);
            this.extrudeNumberBox.TabIndex = 0;
            this.extrudeNumberBox.ValueChanged += new EventHandler(this.extrudeNumberBox_ValueChanged);
            // 
            // groupingLabel
            // 
            this.groupingLabel.AutoSize = true;
            this.groupingLabel.Location = new Point(4, 32);
            this.groupingLabel.Name = "groupingLabel";
            this.groupingLabel.Text = CommandStrings.UIExtrude_Grouping;
            // 
            // groupingCombo
            // 
            this.groupingCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.groupingCombo.Location = new Point(36, 48);
            this.groupingCombo.Name = "groupingCombo";
            this.groupingCombo.Size = new Size(130, 21);
            this.groupingCombo.TabIndex = 1;
            this.groupingCombo.SelectedIndexChanged += new EventHandler(this.groupingCombo_SelectedIndexChanged);
            // 
            // computationLabel
            // 
            this.computationLabel.AutoSize = true;
            this.computationLabel.Location = new Point(4, 77);
            this.computationLabel.Name = "computationLabel";
            this.computationLabel.Text = CommandStrings.UIExtrude_Normal;
            // 
            // normalCombo
            // 
            this.normalCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.normalCombo.Location = new Point(36, 93);
            this.normalCombo.Name = "normalCombo";
            this.normalCombo.Size = new Size(130, 21);
            this.normalCombo.TabIndex = 2;
            this.normalCombo.SelectedIndexChanged += new EventHandler(this.normalCombo_SelectedIndexChanged);
            // 
            // UIExtrudeGroup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.distanceLabel);
            this.Controls.Add(this.extrudeNumberBox);
            this.Controls.Add(this.groupingLabel);
            this.Controls.Add(this.groupingCombo);
            this.Controls.Add(this.computationLabel);
            this.Controls.Add(this.normalCombo);
            this.Name = "UIExtrudeGroup";
            this.Size = new Size(190, 125);
            ((ISupportInitialize)(this.extrudeNumberBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
