using System;
using System.Windows.Forms;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.GlobalFramework;
using TeltaZo.SubdivisionLibrary.Objects;
using TeltaZo.IwGeometry;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.Platform;
using TeltaZo.Power;


namespace SolidWorksImporter
{
    public partial class UIAdvancedTriad
    {
        #region DESIGNER CODE

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pivotGroup = new GroupBox();
            updateButton = new Button();
            tempRadio = new RadioButton();
            dynamicRadio = new RadioButton();
            staticRadio = new RadioButton();
            natGizmoCheck = new CheckBox();
            label1 = new Label();
            absRelCheck = new CheckBox();
            xLbl = new Label();
            yLbl = new Label();
            zLbl = new Label();
            rotLbl = new Label();
            zRot = new CheckBox();
            yRot = new CheckBox();
            xRot = new CheckBox();
            rotationLockCheck = new CheckBox();
            scaleLbl = new Label();
            zScale = new CheckBox();
            yScale = new CheckBox();
            xScale = new CheckBox();
            stepLabel = new Label();
            pivotGroup.SuspendLayout();
            SuspendLayout();
            // 
            // pivotGroup
            // 
            pivotGroup.Controls.Add(updateButton);
            pivotGroup.Controls.Add(tempRadio);
            pivotGroup.Controls.Add(dynamicRadio);
            pivotGroup.Controls.Add(staticRadio);
            pivotGroup.Location = new System.Drawing.Point(7, 254);
            pivotGroup.Margin = new Padding(4,4,4,4);
            pivotGroup.Name = "pivotGroup";
            pivotGroup.Padding = new Padding(4,4,4,4);
            pivotGroup.Size = new System.Drawing.Size(193, 107);
            pivotGroup.TabIndex = 6;
            pivotGroup.TabStop = false;
            pivotGroup.Text = "pivot";
            // 
            // updateButton
            // 
            updateButton.Location = new System.Drawing.Point(8, 71);
            updateButton.Margin = new Padding(4,4,4,4);
            updateButton.Name = "updateButton";
            updateButton.Size = new System.Drawing.Size(176, 24);
            updateButton.TabIndex = 5;
            updateButton.Text = "update";
            updateButton.UseVisualStyleBackColor = true;
            updateButton.Click += new System.EventHandler(updateButton_Click);
            // 
            // tempRadio
            // 
            tempRadio.AutoSize = true;
            tempRadio.Location = new System.Drawing.Point(15, 52);
            tempRadio.Margin = new Padding(4,4,4,4);
            tempRadio.Name = "tempRadio";
            tempRadio.Size = new System.Drawing.Size(76, 17);
            tempRadio.TabIndex = 42;
            tempRadio.Text = "tempRadio";
            tempRadio.UseVisualStyleBackColor = true;
            tempRadio.CheckedChanged += new System.EventHandler(tempRadio_CheckedChanged);
            // 
            // dynamicRadio
            // 
            dynamicRadio.AutoSize = true;
            dynamicRadio.Checked = true;
            dynamicRadio.Location = new System.Drawing.Point(15, 15);
            dynamicRadio.Margin = new Padding(4,4,4,4);
            dynamicRadio.Name = "dynamicRadio";
            dynamicRadio.Size = new System.Drawing.Size(92, 17);
            dynamicRadio.TabIndex = 2;
            dynamicRadio.TabStop = true;
            dynamicRadio.Text = "dynamicRadio";
            dynamicRadio.UseVisualStyleBackColor = true;
            dynamicRadio.CheckedChanged += new System.EventHandler(dynamicRadio_CheckedChanged);
            // 
            // staticRadio
            // 
            staticRadio.AutoSize = true;
            staticRadio.Location = new System.Drawing.Point(15, 32);
            staticRadio.Margin = new Padding(4,4,4,4);
            staticRadio.Name = "staticRadio";
            staticRadio.Size = new System.Drawing.Size(78, 17);
            staticRadio.TabIndex = 3;
            staticRadio.Text = "staticRadio";
            staticRadio.UseVisualStyleBackColor = true;
            staticRadio.CheckedChanged += new System.EventHandler(staticRadio_CheckedChanged);
            // 
            // natGizmoCheck
            // 
            natGizmoCheck.Location = new System.Drawing.Point(7, 4);
            natGizmoCheck.Name = "natGizmoCheck";
            natGizmoCheck.Size = new System.Drawing.Size(131, 17);
            natGizmoCheck.TabIndex = 21;
            natGizmoCheck.Text = "Natural Orientation";
            natGizmoCheck.UseVisualStyleBackColor = true;
            natGizmoCheck.CheckedChanged += new System.EventHandler(natGizmoCheck_CheckedChanged);
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(4, 24);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(111, 11);
            label1.TabIndex = 22;
            label1.Text = "Translation";
            // 
            // absRelCheck
            // 
            absRelCheck.AutoSize = true;
            absRelCheck.Location = new System.Drawing.Point(95, 23);
            absRelCheck.Name = "absRelCheck";
            absRelCheck.Size = new System.Drawing.Size(67, 17);
            absRelCheck.TabIndex = 23;
            absRelCheck.Text = "Absolute";
            absRelCheck.UseVisualStyleBackColor = true;
            absRelCheck.CheckedChanged += new System.EventHandler(absRelCheck_CheckedChanged);
            // 
            // xLbl
            // 
            xLbl.AutoSize = true;
            xLbl.Location = new System.Drawing.Point(7, 48);
            xLbl.Name = "xLbl";
            xLbl.Size = new System.Drawing.Size(14, 13);
            xLbl.TabIndex = 24;
            xLbl.Text = "X";
            // 
            // yLbl
            // 
            yLbl.AutoSize = true;
            yLbl.Location = new System.Drawing.Point(7, 74);
            yLbl.Name = "yLbl";
            yLbl.Size = new System.Drawing.Size(14, 13);
            yLbl.TabIndex = 25;
            yLbl.Text = "Y";
            // 
            // zLbl
            // 
            zLbl.AutoSize = true;
            zLbl.Location = new System.Drawing.Point(7, 100);
            zLbl.Name = "zLbl";
            zLbl.Size = new System.Drawing.Size(14, 13);
            zLbl.TabIndex = 26;
            zLbl.Text = "Z";
            // 
            // rotLbl
            // 
            rotLbl.Location = new System.Drawing.Point(4, 123);
            rotLbl.Name = "rotLbl";
            rotLbl.Size = new System.Drawing.Size(47, 11);
            rotLbl.TabIndex = 27;
            rotLbl.Text = "Rotation";
            // 
            // zRot
            // 
            zRot.Appearance = Appearance.Button;
            zRot.AutoSize = true;
            zRot.Location = new System.Drawing.Point(142, 137);
            zRot.Name = "zRot";
            zRot.Size = new System.Drawing.Size(24, 23);
            zRot.TabIndex = 30;
            zRot.Text = "Z";
            zRot.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            zRot.UseVisualStyleBackColor = true;
            zRot.CheckedChanged += new System.EventHandler(zRot_CheckedChanged);
            // 
            // yRot
            // 
            yRot.Appearance = Appearance.Button;
            yRot.AutoSize = true;
            yRot.Location = new System.Drawing.Point(118, 137);
            yRot.Name = "yRot";
            yRot.Size = new System.Drawing.Size(24, 23);
            yRot.TabIndex = 29;
            yRot.Text = "Y";
            yRot.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            yRot.UseVisualStyleBackColor = true;
            yRot.CheckedChanged += new System.EventHandler(yRot_CheckedChanged);
            // 
            // xRot
            // 
            xRot.Appearance = Appearance.Button;
            xRot.AutoSize = true;
            xRot.Location = new System.Drawing.Point(94, 137);
            xRot.Name = "xRot";
            xRot.Size = new System.Drawing.Size(24, 23);
            xRot.TabIndex = 28;
            xRot.Text = "X";
            xRot.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            xRot.UseVisualStyleBackColor = true;
            xRot.CheckedChanged += new System.EventHandler(xRot_CheckedChanged);
            // 
            // rotationLockCheck
            // 
            rotationLockCheck.Location = new System.Drawing.Point(7, 167);
            rotationLockCheck.Margin = new Padding(4,4,4,4);
            rotationLockCheck.Name = "rotationLockCheck";
            rotationLockCheck.Size = new System.Drawing.Size(160, 17);
            rotationLockCheck.TabIndex = 31;
            rotationLockCheck.Text = "rotSnap";
            rotationLockCheck.UseVisualStyleBackColor = true;
            rotationLockCheck.CheckedChanged += new System.EventHandler(rotationLockCheck_CheckedChanged);
            // 
            // scaleLbl
            // 
            scaleLbl.Location = new System.Drawing.Point(3, 215);
            scaleLbl.Name = "scaleLbl";
            scaleLbl.Size = new System.Drawing.Size(34, 14);
            scaleLbl.TabIndex = 32;
            scaleLbl.Text = "Scale";
            // 
            // zScale
            // 
            zScale.Appearance = Appearance.Button;
            zScale.AutoSize = true;
            zScale.Location = new System.Drawing.Point(142, 226);
            zScale.Name = "zScale";
            zScale.Size = new System.Drawing.Size(24, 23);
            zScale.TabIndex = 35;
            zScale.Text = "Z";
            zScale.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            zScale.UseVisualStyleBackColor = true;
            zScale.CheckedChanged += new System.EventHandler(zScale_CheckedChanged);
            // 
            // yScale
            // 
            yScale.Appearance = Appearance.Button;
            yScale.AutoSize = true;
            yScale.Location = new System.Drawing.Point(118, 226);
            yScale.Name = "yScale";
            yScale.Size = new System.Drawing.Size(24, 23);
            yScale.TabIndex = 34;
            yScale.Text = "Y";
            yScale.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            yScale.UseVisualStyleBackColor = true;
            yScale.CheckedChanged += new System.EventHandler(yScale_CheckedChanged_1);
            // 
            // xScale
            // 
            xScale.Appearance = Appearance.Button;
            xScale.AutoSize = true;
            xScale.Location = new System.Drawing.Point(94, 226);
            xScale.Name = "xScale";
            xScale.Size = new System.Drawing.Size(24, 23);
            xScale.TabIndex = 33;
            xScale.Text = "X";
            xScale.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            xScale.UseVisualStyleBackColor = true;
            xScale.CheckedChanged += new System.EventHandler(xScale_CheckedChanged);
            // 
            // stepLabel
            // 
            stepLabel.AutoSize = true;
            stepLabel.Location = new System.Drawing.Point(170, 24);
            stepLabel.Name = "stepLabel";
            stepLabel.Size = new System.Drawing.Size(32, 13);
            stepLabel.TabIndex = 36;
            stepLabel.Text = "Step:";
            // 
            // UIAdvancedTriad
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(207, 361);
            Controls.Add(stepLabel);
            Controls.Add(zScale);
            Controls.Add(yScale);
            Controls.Add(xScale);
            Controls.Add(scaleLbl);
            Controls.Add(rotationLockCheck);
            Controls.Add(zRot);
            Controls.Add(yRot);
            Controls.Add(xRot);
            Controls.Add(rotLbl);
            Controls.Add(zLbl);
            Controls.Add(yLbl);
            Controls.Add(xLbl);
            Controls.Add(absRelCheck);
            Controls.Add(label1);
            Controls.Add(natGizmoCheck);
            Controls.Add(pivotGroup);
            Name = "UIAdvancedTriad";
            Text = "Text";

            pivotGroup.ResumeLayout(false);
            pivotGroup.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
        #region FIELDS
        private System.ComponentModel.IContainer components;

        // NumberBox
        private SolidWorksImporter.ParsedNumberBox rotationLockNB;
        private SolidWorksImporter.ParsedNumberBox xTrans;
        private SolidWorksImporter.ParsedNumberBox yTrans;
        private SolidWorksImporter.ParsedNumberBox zTrans;
        private SolidWorksImporter.ParsedNumberBox rotation;
        private SolidWorksImporter.ParsedNumberBox scale;
        private SolidWorksImporter.ParsedNumberBox stepControl;

        // Group Box
        private System.Windows.Forms.GroupBox pivotGroup;

        // Radio Buttons
        RadioButton tempRadio;
        RadioButton dynamicRadio;
        RadioButton staticRadio;

        // Buttons
        Button updateButton;

        private CheckBox natGizmoCheck;
        private System.Windows.Forms.Label label1;
        private CheckBox absRelCheck;
        private System.Windows.Forms.Label xLbl;
        private System.Windows.Forms.Label yLbl;
        private System.Windows.Forms.Label zLbl;
        private System.Windows.Forms.Label rotLbl;
        private System.Windows.Forms.CheckBox zRot;
        private System.Windows.Forms.CheckBox yRot;
        private System.Windows.Forms.CheckBox xRot;
        private System.Windows.Forms.CheckBox rotationLockCheck;
        private System.Windows.Forms.Label scaleLbl;
        private System.Windows.Forms.CheckBox zScale;
        private System.Windows.Forms.CheckBox yScale;
        private System.Windows.Forms.CheckBox xScale;
        public static bool UsingRotationLock = true;
        private Label stepLabel;
        #endregion FIELDS
    }
}
