/*
 * A floating tool window whose buttons change how sub-object selection behaves in the current
 * editing session. Five buttons set an edge filter on the selection command mode, reached through
 * the global command mode controller and its distributor. If either level is not the expected
 * type, the click does nothing. A sixth button grows the current face selection to every face that
 * shares a UserLong1 value with a selected face. Showing, hiding, placement and the linked
 * checkbox are handled by the FloatingWindow base.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TeltaZo.Platform;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources;
using TeltaZo.SubdivisionLibrary.Resources.Strings;

namespace SolidWorksImporter
{
    public class SelectionOptionsWindow : FloatingWindow
    {

        #region Members
        private IContainer components;
        private GroupBox edgeFilterGroupBox;
        private Button button4;
        private Button button3;
        private Button button2;
        private Button button1;
        private Button button5;
        private Button button6;
        private GroupBox faceFilterGroupBox; 
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent runs after the base Init, so its layout is added to a form that
        /// already carries Init's font and back colour, which the designer code leaves unchanged.
        /// </summary>
        public SelectionOptionsWindow(CheckBox linkedUIToggle) 
            : base(linkedUIToggle)
        {
            InitializeComponent();
        }

        public SelectionOptionsWindow(CheckBox linkedUIToggle, int left, int top) 
            : base(linkedUIToggle, left, top)
        {
            InitializeComponent();
        } 
        #endregion

        /// <summary>
        /// The controller's current mode must be the distributor, and the distributor's own current
        /// mode must be the sub-object selection mode. Otherwise the filter is left as it was.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            var modeDist = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
            if (modeDist != null)
            {
                var subObjMode = modeDist.CommandModeMgr.CurrentCommandMode as VPGASubObjectSelectionCmdMode;
                if (subObjMode != null)
                {
                    subObjMode.EdgeFilter = EdgeSelectionFilter.CoplanarKeep;
                }
            }
        }

        /// <summary>
        /// Same lookup as button1_Click, as are the next three handlers; only the EdgeFilter value
        /// assigned differs.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            var modeDist = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
            if (modeDist != null)
            {
                var subObjMode = modeDist.CommandModeMgr.CurrentCommandMode as VPGASubObjectSelectionCmdMode;
                if (subObjMode != null)
                {
                    subObjMode.EdgeFilter = EdgeSelectionFilter.CoplanarRemove;
                }
            }
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            var modeDist = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
            if (modeDist != null)
            {
                var subObjMode = modeDist.CommandModeMgr.CurrentCommandMode as VPGASubObjectSelectionCmdMode;
                if (subObjMode != null)
                {
                    subObjMode.EdgeFilter = EdgeSelectionFilter.KeepWeight;
                }
            }
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            var modeDist = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
            if (modeDist != null)
            {
                var subObjMode = modeDist.CommandModeMgr.CurrentCommandMode as VPGASubObjectSelectionCmdMode;
                if (subObjMode != null)
                {
                    subObjMode.EdgeFilter = EdgeSelectionFilter.KeepWeightFullPatch;
                }
            }

        }

        private void button5_Click(object sender, System.EventArgs e)
        {
            var modeDist = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
            if (modeDist != null)
            {
                var subObjMode = modeDist.CommandModeMgr.CurrentCommandMode as VPGASubObjectSelectionCmdMode;
                if (subObjMode != null)
                {
                    subObjMode.EdgeFilter = EdgeSelectionFilter.KeepWeightNotCompletePatch;
                }
            }
        }

        /// <summary>
        /// Works on the object being edited rather than on the command mode. It acts only when that
        /// object's current selection is a face selection holding at least one face.
        /// </summary>
        private void button6_Click(object sender, System.EventArgs e)
        {
            VPGASubDObject vpgaSubDEdit = Global.GetEditObject() as VPGASubDObject;
            if (vpgaSubDEdit == null)
            {
                return;
            }
            var sel = vpgaSubDEdit.SubDExec.CurrentSelection as PolyFaceSelection;
            if (sel != null)
            {
                if (sel.GetSelectionCount() > 0)
                {
                    var faceArr = sel.GetSelectedFaces();
                    // Example: selected faces with UserLong1 values 3, 3 and 7 give the set {3,
                    // 7}, so every face carrying 3 or 7 is selected below.
                    var boundaryIds = new HashSet<int>();
                    foreach (var face in faceArr)
                    {
                        int boundaryChoice = face.UserLong1;
                        if (!boundaryIds.Contains(boundaryChoice))
                        {
                            boundaryIds.Add(boundaryChoice);
                        }
                    }
                    
                    // The values are collected before the clear, since clearing first would leave
                    // no selected faces to read them from.
                    vpgaSubDEdit.SubDExec.ClearSelection();

                    // Every face of the control mesh is scanned, so the new selection also
                    // contains the originally selected faces, which match their own values.
                    var allFaces = vpgaSubDEdit.SubDExec.ControlMesh.GetPolyFaces();
                    foreach (var face in allFaces)
                    {
                        int boundaryChoice = face.UserLong1;
                        if (boundaryIds.Contains(boundaryChoice))
                        {
                            vpgaSubDEdit.SubDExec.CurrentSelection.Add(face.UniqueId);
                        }

                    }
                    // Invalidating the edit object and repainting the main window makes the
                    // changed selection appear on screen.
                    vpgaSubDEdit.Invalidate(ValidationTypes.ControlMeshChanged);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
               
            }
        }

        #region Generated Window Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose; the base class then
            // releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.edgeFilterGroupBox = new System.Windows.Forms.GroupBox();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.faceFilterGroupBox = new System.Windows.Forms.GroupBox();
            this.edgeFilterGroupBox.SuspendLayout();
            this.faceFilterGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // edgeFilterGroupBox
            // 
            this.edgeFilterGroupBox.Controls.Add(this.button5);
            this.edgeFilterGroupBox.Controls.Add(this.button4);
            this.edgeFilterGroupBox.Controls.Add(this.button3);
            this.edgeFilterGroupBox.Controls.Add(this.button2);
            this.edgeFilterGroupBox.Controls.Add(this.button1);
            this.edgeFilterGroupBox.Location = new System.Drawing.Point(12, 12);
            this.edgeFilterGroupBox.Name = "edgeFilterGroupBox";
            this.edgeFilterGroupBox.Size = new System.Drawing.Size(164, 196);
            this.edgeFilterGroupBox.TabIndex = 2;
            this.edgeFilterGroupBox.TabStop = false;
            this.edgeFilterGroupBox.Text = CommandStrings.UISelOptWindow_EdgeSelFilt;
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(6, 19);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(152, 29);
            this.button6.TabIndex = 5;
            this.button6.Text = CommandStrings.UISelOptWindow_SelectBoundaryByFace;
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(6, 159);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(152, 29);
            this.button5.TabIndex = 4;
            this.button5.Text = CommandStrings.UISelOptWindow_KeepPartWeighted;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(6, 124);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(152, 29);
            this.button4.TabIndex = 3;
            this.button4.Text = CommandStrings.UISelOptWindow_Keep100Weighted;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(6, 89);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(152, 29);
            this.button3.TabIndex = 2;
            this.button3.Text = CommandStrings.UISelOptWindow_KeepAllWeighted;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(6, 54);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(152, 29);
            this.button2.TabIndex = 1;
            this.button2.Text = CommandStrings.UISelOptWindow_RemoveCoplanar;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(6, 19);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(152, 29);
            this.button1.TabIndex = 0;
            this.button1.Text = CommandStrings.UISelOptWindow_KeepCoplanar;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // faceFilterGroupBox
            // 
            this.faceFilterGroupBox.Controls.Add(this.button6);
            this.faceFilterGroupBox.Location = new System.Drawing.Point(12, 214);
            this.faceFilterGroupBox.Name = "faceFilterGroupBox";
            this.faceFilterGroupBox.Size = new System.Drawing.Size(164, 57);
            this.faceFilterGroupBox.TabIndex = 3;
            this.faceFilterGroupBox.TabStop = false;
            this.faceFilterGroupBox.Text = CommandStrings.UISelOptWindow_FaceSelFilt;
            // 
            // SelectionOptionsWindow
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(188, 279);
            this.Controls.Add(this.faceFilterGroupBox);
            this.Controls.Add(this.edgeFilterGroupBox);
            this.MaximizeBox = false;
            this.Name = "SelectionOptionsWindow";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = CommandStrings.UISelOptWindow_SelectFilters;
            this.TopMost = true;
            this.edgeFilterGroupBox.ResumeLayout(false);
            this.faceFilterGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion

    }
}
