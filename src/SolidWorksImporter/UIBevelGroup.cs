/*
 * Binds the bevel command's settings to a small editing panel with three number boxes (extrude
 * distance, bevel amount, section count) and two drop-downs (face grouping, normal computation).
 * The constructor builds the controls, fills the drop-downs from enum names, then seeds the boxes
 * from BevelMode. Each later edit in a control is written straight back to BevelMode, followed by
 * a repaint of the main window. Changes made on the command side come back through its
 * PropertyChanged event and are copied into the matching box. Extrude values are converted between
 * the two unit systems in both directions, while bevel and section values pass through unchanged.
 */
namespace SolidWorksImporter
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Forms;
    using TeltaZo.Platform;
    using TeltaZo.Power;
    using TeltaZo.SubdivisionLibrary;
    using TeltaZo.SubdivisionLibrary.Resources.Strings;

    public partial class UIBevelGroup : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        private ParsedNumberBox extrudeNumberBox;
        private ParsedNumberBox sectionsNumberBox;
        private ParsedNumberBox bevelNumberBox;
        private System.Windows.Forms.Label groupingLabel;
        private System.Windows.Forms.ComboBox groupingCombo;
        private System.Windows.Forms.Label computationLabel;
        private System.Windows.Forms.ComboBox normalCombo;
        private System.Windows.Forms.Label distanceLabel;
        private System.Windows.Forms.Label scaleLabel;
        private System.Windows.Forms.Label segmentsLabel;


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIBevelGroup));
            this.extrudeNumberBox = new SolidWorksImporter.ParsedNumberBox();
            this.sectionsNumberBox = new SolidWorksImporter.ParsedNumberBox();
            this.bevelNumberBox = new SolidWorksImporter.ParsedNumberBox();
            this.groupingLabel = new System.Windows.Forms.Label();
            this.groupingCombo = new System.Windows.Forms.ComboBox();
            this.computationLabel = new System.Windows.Forms.Label();
            this.normalCombo = new System.Windows.Forms.ComboBox();
            this.distanceLabel = new System.Windows.Forms.Label();
            this.scaleLabel = new System.Windows.Forms.Label();
            this.segmentsLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.extrudeNumberBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sectionsNumberBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bevelNumberBox)).BeginInit();
            this.SuspendLayout();
            // 
            // bevelNumberBox
            // 
            this.bevelNumberBox.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Percent;
            this.bevelNumberBox.AllowFunctions = false;
            this.sectionsNumberBox.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Integer;

            // 
            //  extrudeNumberBox 
            //  
            this.extrudeNumberBox.Location = new System.Drawing.Point(36, 3);
            this.extrudeNumberBox.Name = "extrudeNumberBox";
            this.extrudeNumberBox.Size = new System.Drawing.Size(130, 20);
            this.extrudeNumberBox.TabIndex = 0;
            this.extrudeNumberBox.ValueChanged += new System.EventHandler(this.extrudeNumberBox_ValueChanged);
            // 
            //  sectionsNumberBox 
            //  
            this.sectionsNumberBox.Location = new System.Drawing.Point(36, 61);
            this.sectionsNumberBox.Name = "sectionsNumberBox";
            this.sectionsNumberBox.Size = new System.Drawing.Size(130, 20);
            this.sectionsNumberBox.TabIndex = 2;
            this.sectionsNumberBox.ValueChanged += new System.EventHandler(this.sectionsNumberBox_ValueChanged);
            // 
            // bevelNumberBox
            // 
            this.bevelNumberBox.Location = new System.Drawing.Point(36, 32);
            this.bevelNumberBox.Name = "bevelNumberBox";
            this.bevelNumberBox.Size = new System.Drawing.Size(130, 20);
            this.bevelNumberBox.TabIndex = 1;
            this.bevelNumberBox.ValueChanged += new System.EventHandler(this.bevelNumberBox_ValueChanged);
            // 
            // groupingLabel
            // 
            this.groupingLabel.AutoSize = true;
            this.groupingLabel.Location = new System.Drawing.Point(4, 93);
            this.groupingLabel.Name = "groupingLabel";
            this.groupingLabel.Size = new System.Drawing.Size(53, 13);
            this.groupingLabel.TabIndex = 11;
            this.groupingLabel.Text = CommandStrings.UIExtrude_Grouping;
            // 
            // groupingCombo
            // 
            this.groupingCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupingCombo.FormattingEnabled = true;
            this.groupingCombo.Location = new System.Drawing.Point(36, 109);
            this.groupingCombo.Name = "groupingCombo";
            this.groupingCombo.Size = new System.Drawing.Size(130, 21);
            this.groupingCombo.TabIndex = 3;
            this.groupingCombo.SelectedIndexChanged += new System.EventHandler(this.groupingCombo_SelectedIndexChanged);
            // 
            // computationLabel
            // 
            this.computationLabel.AutoSize = true;
            this.computationLabel.Location = new System.Drawing.Point(4, 140);
            this.computationLabel.Name = "computationLabel";
            this.computationLabel.Size = new System.Drawing.Size(43, 13);
            this.computationLabel.TabIndex = 13;
            this.computationLabel.Text = CommandStrings.UIExtrude_Normal;
            // 
            // normalCombo
            // 
            this.normalCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.normalCombo.FormattingEnabled = true;
            this.normalCombo.Location = new System.Drawing.Point(36, 156);
            this.normalCombo.Name = "normalCombo";
            this.normalCombo.Size = new System.Drawing.Size(130, 21);
            this.normalCombo.TabIndex = 4;
            this.normalCombo.SelectedIndexChanged += new System.EventHandler(this.normalCombo_SelectedIndexChanged);
            // 
            // distanceLabel
            // 
            this.distanceLabel.Image = (System.Drawing.Image)resources.GetObject("distanceLabel.Image");
            this.distanceLabel.Location = new System.Drawing.Point(-1, -2);
            this.distanceLabel.Name = "distanceLabel";
            this.distanceLabel.Size = new System.Drawing.Size(33, 28);
            this.distanceLabel.TabIndex = 20;
            // 
            // scaleLabel
            // 
            this.scaleLabel.Image = (System.Drawing.Image)resources.GetObject("scaleLabel.Image");
            this.scaleLabel.Location = new System.Drawing.Point(0, 30);
            this.scaleLabel.Name = "scaleLabel";
            this.scaleLabel.Size = new System.Drawing.Size(30, 27);
            this.scaleLabel.TabIndex = 21;
            // 
            // segmentsLabel
            // 
            this.segmentsLabel.Image = (System.Drawing.Image)resources.GetObject("segmentsLabel.Image");
            this.segmentsLabel.Location = new System.Drawing.Point(4, 62);
            this.segmentsLabel.Name = "segmentsLabel";
            this.segmentsLabel.Size = new System.Drawing.Size(22, 18);
            this.segmentsLabel.TabIndex = 22;
            // 
            // UIBevelGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.segmentsLabel);
            this.Controls.Add(this.scaleLabel);
            this.Controls.Add(this.distanceLabel);
            this.Controls.Add(this.normalCombo);
            this.Controls.Add(this.computationLabel);
            this.Controls.Add(this.bevelNumberBox);
            this.Controls.Add(this.groupingCombo);
            this.Controls.Add(this.sectionsNumberBox);
            this.Controls.Add(this.groupingLabel);
            this.Controls.Add(this.extrudeNumberBox);
            this.Name = "UIBevelGroup";
            this.Size = new System.Drawing.Size(190, 220);
            this.Load += new System.EventHandler(this.UIBevelGroup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.extrudeNumberBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sectionsNumberBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bevelNumberBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Yields the object currently being edited, or null when it is not a VPGASubDObject,
        /// because the as cast returns null instead of throwing.
        /// </summary>
        VPGASubDObject Subd { get { return Global.GetEditObject() as VPGASubDObject; } }

        public UIBevelGroup()
        {
            InitializeComponent();
            // Runs before InitControls. Setting SelectedItem here already raises the
            // SelectedIndexChanged handlers, which write the same enum value back to BevelMode and
            // repaint.
            LoadComboBoxes();

            BackColor = SubdivisionEditor.Addin.backColor;

            // The PropertyChanged handler is attached only after this call, so it is not yet
            // subscribed while the seeded values flow back into BevelMode through the ValueChanged
            // handlers.
            InitControls();

            // Setup Events
            BevelMode.PropertyChanged += BevelMode_PropertyChanged;
        }

        void BevelMode_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only senders that are a FaceBevelCmd are handled; any other sender is ignored.
            FaceBevelCmd control = sender as FaceBevelCmd;
            if (control != null)
            {
                if (e.PropertyName == "ExtrudeDistance")
                {
                    // IwToSwUnitValConvert turns the command's stored distance into the units
                    // shown in the box, the inverse of the conversion in
                    // extrudeNumberBox_ValueChanged.
                    extrudeNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(control.ExtrudeDistance.DistanceInUnits);
                }
                if (e.PropertyName == "BevelDistance")
                {
                    bevelNumberBox.Value = (decimal)control.BevelDistance.DistanceInUnits;
                    // Returning here ends the method once the bevel box is updated; a property
                    // name can match only one branch, so the outcome is the same as falling
                    // through.
                    return;
                }
                if (e.PropertyName == "NumberSections")
                {
                    sectionsNumberBox.Value = (decimal)control.NumberSections;
                }
            }

        }

        /// <summary>
        /// Each box gets its limits before its starting value: extrude from -1000000 to 1000000
        /// with two decimals, bevel from -1000 to 49.9999, sections from 1 to 100000. Nothing is
        /// configured when BevelMode is null.
        /// </summary>
        private void InitControls()
        {
            FaceBevelCmd bevel = BevelMode;
            if (bevel != null)
            {


                extrudeNumberBox.DecimalPlaces = 2;
                extrudeNumberBox.Increment = 1;
                extrudeNumberBox.Minimum = -1000000;
                extrudeNumberBox.Maximum = 1000000;

                extrudeNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(bevel.ExtrudeDistance.DistanceInUnits);

                bevelNumberBox.DecimalPlaces = 2;
                bevelNumberBox.Increment = 1;
                bevelNumberBox.Minimum = (decimal)-1000;

                bevelNumberBox.Maximum = (decimal)49.9999;
                bevelNumberBox.Value = (decimal)bevel.BevelDistance.DistanceInUnits;

                sectionsNumberBox.Increment = 1;
                sectionsNumberBox.Minimum = 1;
                sectionsNumberBox.Maximum = 100000;

                sectionsNumberBox.Value = (decimal)bevel.NumberSections;

                // Each label and its box share one tooltip text, so hovering over either shows the
                // same hint.
                IwToolTip toolTip1 = new IwToolTip();
                toolTip1.SetToolTip(distanceLabel, CommandStrings.UIBevel_ExtrudeCheck);
                toolTip1.SetToolTip(extrudeNumberBox, CommandStrings.UIBevel_ExtrudeCheck);
                toolTip1.SetToolTip(scaleLabel, CommandStrings.UIBevel_BevelCheck);
                toolTip1.SetToolTip(bevelNumberBox, CommandStrings.UIBevel_BevelCheck);
                toolTip1.SetToolTip(segmentsLabel, CommandStrings.UIBevel_SectionsCheck);
                toolTip1.SetToolTip(sectionsNumberBox, CommandStrings.UIBevel_SectionsCheck);
                toolTip1.SetToolTip(groupingLabel, CommandStrings.UIBevel_Grouping);
                toolTip1.SetToolTip(groupingCombo, CommandStrings.UIBevel_Grouping);
                toolTip1.SetToolTip(computationLabel, CommandStrings.UIBevel_Normal);
                toolTip1.SetToolTip(normalCombo, CommandStrings.UIBevel_Normal);
            }
        }

        private void LoadComboBoxes()
        {
            // for grouping
            groupingCombo.Items.Clear();
            // Enum.GetNames lists names ordered by value, and the current setting is found by
            // using the enum value as an array index. This works only while the enum values run 0,
            // 1, 2 without gaps; for example, value 2 selects names[2], whose list index 2 is
            // later cast back to value 2.
            string[] names = Enum.GetNames(typeof(IwPolyFaceGroupingType));
            groupingCombo.Items.AddRange(names);
            groupingCombo.SelectedItem = names[(int)BevelMode.GroupingType];

            // for normal computation
            normalCombo.Items.Clear();
            names = Enum.GetNames(typeof(IwNormalComputationType));
            normalCombo.Items.AddRange(names);
            normalCombo.SelectedItem = names[(int)BevelMode.NormalComputationType];
        }

        private void extrudeNumberBox_ValueChanged(object sender, System.EventArgs e)
        {
            ParsedNumberBox box = sender as ParsedNumberBox;
            if (box == extrudeNumberBox)
            {
                // The box shows display units, so the value goes through SwToIwUnitValConvert
                // before it becomes the command's Distance, the reverse of the conversion used
                // when the box is filled.
                BevelMode.ExtrudeDistance = new Distance(SwUtilities.SwToIwUnitValConvert((double)box.Value));
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void bevelNumberBox_ValueChanged(object sender, System.EventArgs e)
        {
            ParsedNumberBox box = sender as ParsedNumberBox;
            if (box == bevelNumberBox)
            {
                // The bevel amount is taken as typed with no unit conversion, matching the Percent
                // unit type set on this box.
                BevelMode.BevelDistance = new Distance((double)box.Value);
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }
        private void sectionsNumberBox_ValueChanged(object sender, System.EventArgs e)
        {
            ParsedNumberBox box = sender as ParsedNumberBox;
            if (box == sectionsNumberBox)
            {
                // The cast drops any fraction, so 3.7 would become 3.
                BevelMode.NumberSections = (int)box.Value;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void groupingCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                // SelectedIndex is cast straight to the enum, relying on the same
                // index-equals-value order that LoadComboBoxes uses to fill the list.
                BevelMode.GroupingType = (IwPolyFaceGroupingType)groupingCombo.SelectedIndex;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void normalCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box != null)
            {
                // This uses the same index-to-enum cast as the grouping list, so it carries the
                // same ordering rule.
                BevelMode.NormalComputationType = (IwNormalComputationType)normalCombo.SelectedIndex;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void UIBevelGroup_Load(object sender, EventArgs e)
        {

        }
    }
}
