/*
 * A modal options dialog for importing OBJ meshes, which reads and writes import settings held in
 * static state on SwAddin and SwAddin.SubDToSW instead of keeping its own copy. On Load it sets
 * the radio buttons, check box and quality combo from that state. Their CheckedChanged and
 * SelectedIndexChanged handlers then write each change straight back, and the same handlers resize
 * and reposition the controls to show or hide the subdivision options. Closing the form calls
 * SaveConfig and records the close time on SwAddin.
 */
using TeltaZo.IwGeometry;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolidWorksImporter
{
    //***********************************************************
    //Custom version of the FBX dialog box, but tailored for .OBJ
    //***********************************************************
    public class ObjImportOptions : Form
    {
        /// <summary>
        /// Y position just below the subdivision options group, computed in OpenSubDOptions and
        /// used there to place surfPerPolyButton.
        /// </summary>
        private int subDHeight;
        private int scannedMeshHeight;

        private IContainer components;
        private RadioButton surfPerPolyButton;
        private RadioButton subDButton;
        private Button button1;
        private GroupBox groupBox1;
        private GroupBox subDOptionsGrp;
        private Label label1;
        private ComboBox subDQualityCombo;
        private CheckBox importToCurrent;
        private LinkLabel linkLabel1;


        /// <summary>
        /// Filled in a fixed order in the constructor, so an item's position in this list is the
        /// key an index looks up.
        /// </summary>
        private IwTArray<IwUnits> unitsToComboBoxMap = new IwTArray<IwUnits>();
        public bool UpdateUnitsOnPartnerForm = true;
        /// <summary>
        /// Stays true while the constructor builds the controls and only becomes false after
        /// InitializeComponent and the FormClosed hookup.
        /// </summary>
        public bool initializing = true;

        //Constructor
        public ObjImportOptions()
        {
            unitsToComboBoxMap.Add(IwUnits.inches);
            unitsToComboBoxMap.Add(IwUnits.feet);
            unitsToComboBoxMap.Add(IwUnits.yards);
            unitsToComboBoxMap.Add(IwUnits.millimetres);
            unitsToComboBoxMap.Add(IwUnits.centimetres);
            unitsToComboBoxMap.Add(IwUnits.decimetres);
            unitsToComboBoxMap.Add(IwUnits.metres);
            unitsToComboBoxMap.Add(IwUnits.miles);
            unitsToComboBoxMap.Add(IwUnits.kilometres);
            unitsToComboBoxMap.Add(IwUnits.megametres);

            // Must run before any control field is touched; every handler below dereferences
            // controls created here.
            InitializeComponent();

            FormClosed += new FormClosedEventHandler(ObjImportOptions_FormClosed);

            initializing = false;
        }


        private void subDButton_CheckedChanged(object sender, EventArgs e)
        {
            if (subDButton.Checked)
            {
                SwAddin.SubDToSW.ImportType = SubDObjectToSW.ImportOBJType.SubD;
                OpenSubDOptions();
            }
            else
            {
                CloseSubDOptions();
            }
        }

        private void ObjImportOptions_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveConfig();
        }

        public void SaveConfig()
        {
        }

        private void LoadSettings()
        {
        }

        private void OpenSubDOptions()
        {
            subDOptionsGrp.Enabled = true;
            subDOptionsGrp.Visible = true;
            // With the designer sizes, 19 + 17 + 43 + 7 = 86, which places the planar button 7
            // pixels below the options group.
            subDHeight = subDButton.Location.Y + subDButton.Height + subDOptionsGrp.Height + 7;
            surfPerPolyButton.Location = new Point(subDButton.Location.X, subDHeight);
            // Continuing the example, 86 + 17 + 10 gives a group height of 113, and the Okay
            // button lands at 38 + 113 + 10 = 161.
            groupBox1.Height = subDHeight + surfPerPolyButton.Height + 10;
            button1.Location = new Point(button1.Location.X, groupBox1.Location.Y + groupBox1.Height + 10);

            linkLabel1.Location = new Point(0, 159);
        }

        private void CloseSubDOptions()
        {
            subDOptionsGrp.Enabled = false;
            subDOptionsGrp.Visible = false;
            // Puts the planar button directly under the subdivision button, at 19 + 17 = 36 with
            // the designer sizes.
            surfPerPolyButton.Location = new Point(subDButton.Location.X, subDButton.Location.Y + subDButton.Height);
        }

        private void ObjImportOptions_Load(object sender, EventArgs e)
        {
            // Each button is checked and then unchecked so that its CheckedChanged handler runs
            // its open and close pair, and the final state matches the stored type. Because the
            // handlers overwrite ImportType, the ScannedMesh case sets it back afterwards. Within
            // the shared group box, checking one radio button also unchecks the other, which fires
            // that button's handler too.
            switch(SwAddin.SubDToSW.ImportType)
            {
                case SubDObjectToSW.ImportOBJType.ScannedMesh:
                    subDButton.Checked = true;
                    subDButton.Checked = false;
                    surfPerPolyButton.Checked = true;
                    surfPerPolyButton.Checked = false;
                    SwAddin.SubDToSW.ImportType = SubDObjectToSW.ImportOBJType.ScannedMesh;
                    break;
                case SubDObjectToSW.ImportOBJType.SubD:
                    surfPerPolyButton.Checked = true;
                    surfPerPolyButton.Checked = false;
                    subDButton.Checked = true;
                    break;
                case SubDObjectToSW.ImportOBJType.Planar:
                    subDButton.Checked = true;
                    subDButton.Checked = false;
                    surfPerPolyButton.Checked = true;
                    break;
            }

            //Set the check box to reflect SwAddin variable
            importToCurrent.Checked = SwAddin.ImportToCurrentDocument;
            // Assumes SubdivisionQuality is a valid index from 0 (Coarse) to 3 (Very Fine),
            // because ComboBox throws ArgumentOutOfRangeException otherwise. The assignment also
            // fires subDQualityCombo_SelectedIndexChanged, which writes the same value back.
            subDQualityCombo.SelectedIndex = SwAddin.SubDToSW.SubdivisionQuality;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            SwAddin.OptionsLastClosedTime = DateTime.Now;
        }

        private void surfPerPolyButton_CheckedChanged(object sender, EventArgs e)
        {
            if (surfPerPolyButton.Checked == true)
            {
                SwAddin.SubDToSW.ImportType = SubDObjectToSW.ImportOBJType.Planar;
                OpenSurfPerPolyOptions();
            }
            else
            {
                CloseSurfPerPolyOptions();
            }
        }

        private void OpenSurfPerPolyOptions()
        {
            groupBox1.Height = 60;
            button1.Location = new Point(button1.Location.X, groupBox1.Location.Y + groupBox1.Height + 10);
            // Adds 60 pixels that CloseSurfPerPolyOptions removes again, so opens and closes must
            // stay paired or the window drifts in size.
            this.Height += 60;
        }

        private void CloseSurfPerPolyOptions()
        {
            this.Height -= 60;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void scannedMeshButton_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void OpenScannedMeshOptions()
        {
            // Sizes the group from scannedMeshHeight, and the window grows by that amount plus 5,
            // which CloseScannedMeshOptions subtracts again.
            groupBox1.Height = scannedMeshHeight + surfPerPolyButton.Height + 7;
            button1.Location = new Point(button1.Location.X, groupBox1.Location.Y + groupBox1.Height + 10);
            this.Height += scannedMeshHeight + 5;
        }

        private void CloseScannedMeshOptions()
        {
            this.Height -= scannedMeshHeight + 5;
        }

        private void subDQualityCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo's index is stored as the quality value itself, with no mapping between the
            // two.
            SwAddin.SubDToSW.SubdivisionQuality = subDQualityCombo.SelectedIndex;
        }

        private void triangulateInvalidQuads_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void surfApproxCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void avgAngleUpDown_ValueChanged(object sender, EventArgs e)
        {
        }

        private void knotSpacingUpDown_ValueChanged(object sender, EventArgs e)
        {
        }

        private void surfaceShapeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void meshSmoothCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void edgeDetectionUpDown_ValueChanged(object sender, EventArgs e)
        {
        }

        private void unitsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void importToCurrent_CheckedChanged(object sender, EventArgs e)
        {
            //Update the SwAddin values to reflect the check box
            SwAddin.ImportToCurrentDocument = importToCurrent.Checked;
            // The one check box drives two settings, so visibility by default always follows the
            // import-to-current choice.
            GlobalOptionsWindow.SwBodyVisibleByDefault = importToCurrent.Checked;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Any exception from launching the browser is swallowed, so a failed launch leaves the
            // dialog open with no message.
            try
            {
                System.Diagnostics.Process.Start("http://www.example-software.example/");
            }
            catch(Exception)
            {

            }
        }// linkLabel1_LinkClicked()

        public void UnitsChanged(int objIndex, int fbxIndex)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when Dispose is called explicitly, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls with the subdivision options group hidden, so its space is only
        /// claimed once OpenSubDOptions runs. It also wires every event handler, which means
        /// property changes made after this call fire those handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.surfPerPolyButton = new System.Windows.Forms.RadioButton();
            this.subDButton = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.subDOptionsGrp = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.subDQualityCombo = new System.Windows.Forms.ComboBox();
            this.importToCurrent = new System.Windows.Forms.CheckBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.subDOptionsGrp.SuspendLayout();
            this.SuspendLayout();
            // 
            // surfPerPolyButton
            // 
            this.surfPerPolyButton.AutoSize = true;
            this.surfPerPolyButton.Location = new System.Drawing.Point(6, 82);
            this.surfPerPolyButton.Name = "surfPerPolyButton";
            this.surfPerPolyButton.Size = new System.Drawing.Size(111, 17);
            this.surfPerPolyButton.TabIndex = 0;
            this.surfPerPolyButton.TabStop = true;
            this.surfPerPolyButton.Text = "Planar Conversion";
            this.surfPerPolyButton.UseVisualStyleBackColor = true;
            this.surfPerPolyButton.CheckedChanged += new System.EventHandler(this.surfPerPolyButton_CheckedChanged);
            // 
            // subDButton
            // 
            this.subDButton.AutoSize = true;
            this.subDButton.Location = new System.Drawing.Point(12, 19);
            this.subDButton.Name = "subDButton";
            this.subDButton.Size = new System.Drawing.Size(119, 17);
            this.subDButton.TabIndex = 2;
            this.subDButton.TabStop = true;
            this.subDButton.Text = "Subdivision Surface";
            this.subDButton.UseVisualStyleBackColor = true;
            this.subDButton.CheckedChanged += new System.EventHandler(this.subDButton_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(290, 154);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "Okay";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.subDOptionsGrp);
            this.groupBox1.Controls.Add(this.subDButton);
            this.groupBox1.Controls.Add(this.surfPerPolyButton);
            this.groupBox1.Location = new System.Drawing.Point(12, 38);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(353, 110);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Import Type";
            // 
            // subDOptionsGrp
            // 
            this.subDOptionsGrp.Controls.Add(this.label1);
            this.subDOptionsGrp.Controls.Add(this.subDQualityCombo);
            this.subDOptionsGrp.Location = new System.Drawing.Point(32, 33);
            this.subDOptionsGrp.Name = "subDOptionsGrp";
            this.subDOptionsGrp.Size = new System.Drawing.Size(287, 43);
            this.subDOptionsGrp.TabIndex = 5;
            this.subDOptionsGrp.TabStop = false;
            this.subDOptionsGrp.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Subdivision Quality";
            // 
            // subDQualityCombo
            // 
            this.subDQualityCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subDQualityCombo.FormattingEnabled = true;
            this.subDQualityCombo.Items.AddRange(new object[] {
            "Coarse",
            "Medium",
            "Fine",
            "Very Fine"});
            this.subDQualityCombo.Location = new System.Drawing.Point(138, 13);
            this.subDQualityCombo.Name = "subDQualityCombo";
            this.subDQualityCombo.Size = new System.Drawing.Size(121, 21);
            this.subDQualityCombo.TabIndex = 6;
            this.subDQualityCombo.SelectedIndexChanged += new System.EventHandler(this.subDQualityCombo_SelectedIndexChanged);
            // 
            // importToCurrent
            // 
            this.importToCurrent.AutoSize = true;
            this.importToCurrent.Location = new System.Drawing.Point(24, 13);
            this.importToCurrent.Name = "importToCurrent";
            this.importToCurrent.Size = new System.Drawing.Size(156, 17);
            this.importToCurrent.TabIndex = 6;
            this.importToCurrent.Text = "Import to Current Document";
            this.importToCurrent.UseVisualStyleBackColor = true;
            this.importToCurrent.CheckedChanged += new System.EventHandler(this.importToCurrent_CheckedChanged);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(2, 159);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(203, 13);
            this.linkLabel1.TabIndex = 7;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "example-software.example - Help and Updates";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // ObjImportOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 194);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.importToCurrent);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ObjImportOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Power Subdivision Surface Importer";
            this.Load += new System.EventHandler(this.ObjImportOptions_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.subDOptionsGrp.ResumeLayout(false);
            this.subDOptionsGrp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
