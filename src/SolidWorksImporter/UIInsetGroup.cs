/*
 * Edits the inset size and section count of the current FaceBevelCmd in two number boxes. Each
 * box's ValueChanged handler writes into the command found through UIToolCommand.Current and
 * repaints the main window. The command's PropertyChanged events are copied back into the boxes.
 * The m_updateUI flag is raised whenever the panel fills a box itself, so those changes are not
 * written back to the command. The constructor subscribes only if an inset command is current at
 * that moment, and Dispose detaches the handler again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.Platform;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
    /// <summary>
    /// Panel of the face inset tool: the inset size (percent of the face) and the number of
    /// sections of the offset-loops command (the inset half of the bevel command, whose panel is
    /// UIBevelGroup).
    /// </summary>
    public class UIInsetGroup : UserControl
    {
        private ParsedNumberBox insetNumberBox;
        private ParsedNumberBox sectionsNumberBox;
        private Label insetLabel;
        private Label sectionsLabel;

        /// <summary>
        /// Set while the boxes are filled from the command, so the handlers do not write back.
        /// </summary>
        private bool m_updateUI;

        /// <summary>
        /// Looked up again on each access, so it is null once another tool or no tool is current;
        /// every use here checks for null.
        /// </summary>
        private FaceBevelCmd InsetMode
        {
            get { return UIToolCommand.Current<FaceBevelCmd>(); }
        }

        public UIInsetGroup()
        {
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;
            InitControls();

            // If no FaceBevelCmd is current at construction, the panel never hears of changes made
            // elsewhere.
            FaceBevelCmd mode = InsetMode;
            if (mode != null)
                mode.PropertyChanged += InsetMode_PropertyChanged;
        }

        /// <summary>
        /// Mirrors an inset size or section count changed elsewhere into its box.
        /// </summary>
        private void InsetMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FaceBevelCmd cmd = sender as FaceBevelCmd;
            if (cmd == null)
                return;

            // Raised before setting either box so its ValueChanged handler does not assign the
            // same value back and repaint.
            m_updateUI = true;
            // Only these two property names are copied; any other name leaves the boxes as they
            // are.
            if (e.PropertyName == "BevelDistance")
                insetNumberBox.Value = (decimal)cmd.BevelDistance.DistanceInUnits;
            else if (e.PropertyName == "NumberSections")
                sectionsNumberBox.Value = cmd.NumberSections;
            m_updateUI = false;
        }

        private void InitControls()
        {
            FaceBevelCmd mode = InsetMode;
            if (mode == null)
                return;

            m_updateUI = true;
            // The inset size is a percentage, so it is shown without unit conversion; it stays
            // just below 50 so opposite sides of a face cannot meet.
            insetNumberBox.DecimalPlaces = 2;
            insetNumberBox.Increment = 1;
            insetNumberBox.Minimum = 0;
            insetNumberBox.Maximum = (decimal)49.9999;
            insetNumberBox.Value = (decimal)mode.BevelDistance.DistanceInUnits;

            sectionsNumberBox.Increment = 1;
            sectionsNumberBox.Minimum = 1;
            // Whole sections from 1 to 100000.
            sectionsNumberBox.Maximum = 100000;
            sectionsNumberBox.Value = mode.NumberSections;
            m_updateUI = false;
        }

        private void insetNumberBox_ValueChanged(object sender, EventArgs e)
        {
            FaceBevelCmd mode = InsetMode;
            if (!m_updateUI && mode != null)
            {
                // The percentage goes into Distance as it is, with no document-unit conversion:
                // 12.5 in the box becomes Distance(12.5).
                mode.BevelDistance = new Distance((double)insetNumberBox.Value);
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void sectionsNumberBox_ValueChanged(object sender, EventArgs e)
        {
            FaceBevelCmd mode = InsetMode;
            if (!m_updateUI && mode != null)
            {
                // The decimal-to-int cast truncates, so 3.7 would become 3.
                mode.NumberSections = (int)sectionsNumberBox.Value;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                FaceBevelCmd mode = InsetMode;
                if (mode != null)
                    mode.PropertyChanged -= InsetMode_PropertyChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ValueChanged handlers are wired here, before InitControls fills the boxes, which is
        /// why InitControls raises m_updateUI first.
        /// </summary>
        private void InitializeComponent()
        {
            this.insetNumberBox = new ParsedNumberBox();
            this.sectionsNumberBox = new ParsedNumberBox();
            this.insetLabel = new Label();
            this.sectionsLabel = new Label();
            ((ISupportInitialize)(this.insetNumberBox)).BeginInit();
            ((ISupportInitialize)(this.sectionsNumberBox)).BeginInit();
            this.SuspendLayout();
            this.insetNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Percent;
            this.insetNumberBox.AllowFunctions = false;
            this.sectionsNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Integer;
            // 
            // insetLabel
            // 
            this.insetLabel.AutoSize = true;
            this.insetLabel.Location = new Point(4, 5);
            this.insetLabel.Name = "insetLabel";
            this.insetLabel.Text = "Inset";
            // 
            // insetNumberBox
            // 
            this.insetNumberBox.Location = new Point(60, 3);
            this.insetNumberBox.Name = "insetNumberBox";
            this.insetNumberBox.Size = new Size(106, 20);
            this.insetNumberBox.TabIndex = 0;
            this.insetNumberBox.ValueChanged += new EventHandler(this.insetNumberBox_ValueChanged);
            // 
            // sectionsLabel
            // 
            this.sectionsLabel.AutoSize = true;
            this.sectionsLabel.Location = new Point(4, 32);
            this.sectionsLabel.Name = "sectionsLabel";
            this.sectionsLabel.Text = "Sections";
            // 
            // sectionsNumberBox
            // 
            this.sectionsNumberBox.Location = new Point(60, 30);
            this.sectionsNumberBox.Name = "sectionsNumberBox";
            this.sectionsNumberBox.Size = new Size(106, 20);
            this.sectionsNumberBox.TabIndex = 1;
            this.sectionsNumberBox.ValueChanged += new EventHandler(this.sectionsNumberBox_ValueChanged);
            // 
            // UIInsetGroup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.insetLabel);
            this.Controls.Add(this.insetNumberBox);
            this.Controls.Add(this.sectionsLabel);
            this.Controls.Add(this.sectionsNumberBox);
            this.Name = "UIInsetGroup";
            this.Size = new Size(190, 60);
            ((ISupportInitialize)(this.insetNumberBox)).EndInit();
            ((ISupportInitialize)(this.sectionsNumberBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
