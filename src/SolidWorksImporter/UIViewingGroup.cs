/*
 * Keeps a display-options panel and the subdivision object being edited in step in both
 * directions. UpdateUI and UpdateControls copy the object's display mode, face, edge and vertex
 * visibility, subdivision level and transparency into radio buttons, toggle buttons and two
 * ParsedNumberBox fields. The CheckedChanged and ValueChanged handlers write user changes back to
 * the object, or run display commands through the add-in, and then repaint. The edited object is
 * looked up afresh on every access and may be null. Two flags, set around programmatic updates,
 * stop some of those handlers from echoing a change back as a command.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TeltaZo.Platform;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.GlobalFramework;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.Utility;

namespace SolidWorksImporter
{
    public class UIViewingGroup : UserControl
    {
        /// <summary>
        /// Set by UpdateControls while it mirrors an outside command, so the radio and visibility
        /// handlers do not run that command again.
        /// </summary>
        private bool m_suppressCommand;
        /// <summary>
        /// Set during InitControls. The radio handlers and subLevels_ValueChanged ignore changes
        /// made while it is true, but the visibility and transparency handlers do not check it.
        /// </summary>
        private bool m_isInInitControls;
        int minSize; //The smallest the width may go before finally cutting off

        /// <summary>
        /// Reads Global's edit object on each access; null when nothing is being edited or the
        /// object is not a VPGASubDObject.
        /// </summary>
        private VPGASubDObject Subd { get { return Global.GetEditObject() as VPGASubDObject; } }

        public UIViewingGroup()
        {
            InitializeComponent();

            this.BackColor = SubdivisionEditor.Addin.backColor;

            // The number boxes are built here in code, so they exist before InitControls sets
            // their tooltips and UpdateUI reads them.
            InitParsedNumberBoxes();

            InitControls();
            // Recorded after all controls are created; the resize handler fits group boxes to the
            // feature manager only when its width plus 20 exceeds this value.
            minSize = Width;
        }

        private void InitParsedNumberBoxes()
        {
            float dpiX;
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = graphics.DpiX;
                float dpiY = graphics.DpiY;
            }
            // Scales the vertical positions for screen DPI relative to 96. For example, at 120 DPI
            // the multiplier is 1.25, so subLevels goes to y=136 and transVal to y=193, while x
            // stays 36.
            double multiplier = dpiX / 96.0f;

            subLevels = new ParsedNumberBox();
            transVal = new ParsedNumberBox();

            ((System.ComponentModel.ISupportInitialize)(subLevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(transVal)).BeginInit();

            //
            // subLevels
            //
            subLevels.TypeOfUnits = UnitsTextBox.UnitType.Integer;
            subLevels.HasSlider = true;

            //
            // transVal
            //
            transVal.TypeOfUnits = UnitsTextBox.UnitType.Percent;

            transVal.AllowFunctions = false;
            transVal.HasSlider = true;

            //
            //UIViewing Group
            //

            subLevels.Location = new System.Drawing.Point(36, (int)(109 * multiplier));

            // Subdivision levels range from 0 to 6.
            subLevels.Maximum = new System.Decimal(new int[] {
            6,
            0,
            0,
            0});
            subLevels.Minimum = new System.Decimal(new int[] {
            0,
            0,
            0,
            0});
            subLevels.Name = "subLevels";
            subLevels.Size = new System.Drawing.Size(130, 20);
            subLevels.TabIndex = 6;
            subLevels.ValueChanged += new System.EventHandler(this.subLevels_ValueChanged);

            transVal.DecimalPlaces = 2;
            transVal.Enabled = false;
            transVal.Location = new System.Drawing.Point(36, (int)(155 * multiplier));
            // The transparency percent ranges from 5 to 95 with two decimals and starts disabled
            // at 20 until the check box is ticked.
            transVal.Maximum = new System.Decimal(new int[] {
            95,
            0,
            0,
            0});
            transVal.Minimum = new System.Decimal(new int[] {
            5,
            0,
            0,
            0});
            transVal.Name = "transVal";
            transVal.Size = new System.Drawing.Size(130, 20);
            transVal.TabIndex = 12;
            transVal.Value = new System.Decimal(new int[] {
            20,
            0,
            0,
            0});
            // Attached after the initial value is set, so assigning 20 above does not run
            // SetTransparency.
            transVal.ValueChanged +=
                new System.EventHandler(this.transVal_ValueChanged);

            this.Controls.Add(this.subLevels);
            this.Controls.Add(this.transVal);

            ((System.ComponentModel.ISupportInitialize)(this.subLevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transVal)).EndInit();

            this.SuspendLayout();
            // Called with false to match transCheck starting unchecked.
            SwUICallback.ExpandOrCollapseNumberBox(this.transCheck, this.transVal, false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void InitControls()
        {
            // The flag is cleared in finally, so an exception in UpdateUI or tooltip setup cannot
            // leave the subLevels and radio handlers muted.
            m_isInInitControls = true;
            try
            {
                // Visibility check boxes changed here still fire their handlers, which write the
                // same values back to the object and repaint.
                UpdateUI();

                IwToolTip tip = new IwToolTip();

                tip.SetToolTip(controlRadio, CommandStrings.UISubDApp_Tip_Control);
                tip.SetToolTip(subdRadio, CommandStrings.UISubDApp_Tip_SubD);
                tip.SetToolTip(cageRadio, CommandStrings.UISubDApp_Tip_SubDCage);
                tip.SetToolTip(facesCheck, CommandStrings.UIViewing_Face);
                tip.SetToolTip(edgesCheck, CommandStrings.UIViewing_Edge);
                tip.SetToolTip(vertsCheck, CommandStrings.UIViewing_Vertex);
                tip.SetToolTip(transCheck, CommandStrings.UIViewing_Transparency);
                tip.SetToolTip(transVal, CommandStrings.UIViewing_TransLevel);
                tip.SetToolTip(label1, CommandStrings.UIViewing_SubdLevel);
                tip.SetToolTip(subLevels, CommandStrings.UIViewing_SubdLevel);

                subLevels.AllowAutoFocus = false;
                transVal.AllowAutoFocus = false;

                // Label texts come from the command strings and replace the designer's default
                // texts.
                label1.Text = CommandStrings.UIViewingGrp_SubDLevels;
                transCheck.Text = CommandStrings.UIViewingGrp_Transparency;
            }
            finally
            {
                m_isInInitControls = false;
            }
        }

        public void UpdateUI()
        {
            // Shown first; the shader check below hides it again when shaders are not in use.
            if (transCheck.Visible == false)
                transCheck.Visible = true;

            if (Subd != null)
            {
                facesCheck.Checked = !Subd.HideFaces;
                edgesCheck.Checked = !Subd.HideEdges;
                vertsCheck.Checked = !Subd.HideVertices;

                // A display mode other than these three leaves the radio buttons as they were.
                if (Subd.DisplayMode == DisplayMode.Control)
                {
                    controlRadio.Checked = true;
                }
                else if (Subd.DisplayMode == DisplayMode.V9SubDCage)
                {
                    cageRadio.Checked = true;
                }
                else if (Subd.DisplayMode == DisplayMode.V9SubD)
                {
                    subdRadio.Checked = true;
                }

                subLevels.Value = Subd.SubdivisionLevel;
            }

            // Transparency controls are offered only when the graphics interface reports shaders;
            // otherwise both are hidden.
            if (IwgfxInterface.IsUsingShaders(false))
            {
                if (Subd != null)
                {
                    double obtainedTrans = Subd.Transparency;
                    // A stored value t is shown as (1 - t) * 100 percent, so 0.8 becomes 20.
                    // Values of exactly 1.0 or 0.0 leave both transparency controls unchanged.
                    if (obtainedTrans != 1.0 && obtainedTrans != 0.0)
                    {
                        // The value is set before the check box, so when ticking the box fires
                        // transCheck_CheckedChanged, its SetTransparency call uses the new
                        // percentage.
                        transVal.Value = Convert.ToDecimal((1 - obtainedTrans) * 100);
                        transCheck.Checked = true;
                    }
                }
            }
            else
            {
                transCheck.Visible = false;
                transVal.Visible = false;
            }

            // Expands or collapses the number box to follow the final check state.
            SwUICallback.ExpandOrCollapseNumberBox(transCheck, transVal, transCheck.Checked);
        }

        /// <summary>
        /// Mirrors a command run elsewhere onto the controls, matched by its label;
        /// "TopoVisibility" re-reads the three visibility flags, and unknown names change nothing.
        /// </summary>
        public void UpdateControls(String commandName)
        {
            // Holds the radio and visibility handlers off while the controls change, so the
            // command is not executed a second time.
            m_suppressCommand = true;

            if (commandName == UISubdApplicationCommands.DisplayControlRibbonCmd.Label)
            {
                controlRadio.Checked = true;
            }
            else if (commandName == UISubdApplicationCommands.DisplaySubdCageRibbonCmd.Label)
            {
                cageRadio.Checked = true;
            }
            else if (commandName == UISubdApplicationCommands.DisplaySubdRibbonCmd.Label)
            {
                subdRadio.Checked = true;
            }
            else if (commandName == "TopoVisibility" && Subd != null)
            {
                facesCheck.Checked = !Subd.HideFaces;
                edgesCheck.Checked = !Subd.HideEdges;
                vertsCheck.Checked = !Subd.HideVertices;
            }

            m_suppressCommand = false;
        }

        public void DisableControlMesh()
        {
            // If the control mesh is currently shown, switches to the subdivision mesh display
            // before disabling its radio button, so the disabled mode is not left active.
            if (Subd != null && Subd.DisplayMode == DisplayMode.Control)
            {
                SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.DisplaySubDMesh);
            }
            controlRadio.Enabled = false;
        }
        public void EnableControlMesh()
        {
            controlRadio.Enabled = true;
        }

        private void facesCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (m_suppressCommand) return;

            System.Windows.Forms.CheckBox check = sender as System.Windows.Forms.CheckBox;

            if (check == facesCheck)
            {
                // The check box shows visibility, so the stored hide flag is its inverse.
                Subd.HideFaces = !check.Checked;
                UICallback.RepaintMainWindow();
            }
        }

        private void edgesCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (m_suppressCommand) return;

            System.Windows.Forms.CheckBox check = sender as System.Windows.Forms.CheckBox;

            if (check == edgesCheck)
            {
                Subd.HideEdges = !check.Checked;
                UICallback.RepaintMainWindow();
            }
        }

        private void vertsCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (m_suppressCommand) return;

            System.Windows.Forms.CheckBox check = sender as System.Windows.Forms.CheckBox;

            if (check == vertsCheck)
            {
                Subd.HideVertices = !check.Checked;
                UICallback.RepaintMainWindow();
            }
        }

        private void subLevels_ValueChanged(object sender, EventArgs e)
        {
            // Skips changes during InitControls, where UpdateUI copies the level from the object
            // itself.
            if (m_isInInitControls) return;

            ParsedNumberBox box = sender as ParsedNumberBox;

            if (box == subLevels)
            {
                if (Subd != null)
                {
                    // The decimal is cast to int, and the topology is marked invalid so the object
                    // reflects the new level.
                    Subd.SubdivisionLevel = (int)box.Value;
                    Subd.Invalidate(ValidationTypes.Topology);
                }
                // Repaints even when there is no edited object.
                UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// When transparency is ticked this applies 1 - percent / 100, so 20 gives 0.8. When the
        /// box is unticked or the text fails to parse, it applies 1.0, the value UpdateUI treats as
        /// off. Nothing happens without an edited object.
        /// </summary>
        public void SetTransparency()
        {
            bool value = transCheck.Checked;
            float conversion = 1.0f;

            if (Subd != null)
            {
                if (value)
                {
                    // Both the decimal-to-string conversion and float.TryParse use the current
                    // culture, so the decimal separator matches.
                    if (float.TryParse(transVal.Value.ToString(), out conversion))
                    {
                        Subd.SetTransparency(1 - (conversion / 100.0f));
                        return;
                    }
                }
                Subd.SetTransparency(1.0);
            }
        }
        /// <summary>
        /// Has no suppression guard, so it also runs when UpdateUI ticks the box.
        /// </summary>
        private void transCheck_CheckedChanged(object sender, EventArgs e)
        {
            bool value = transCheck.Checked;
            transVal.Enabled = value;

            // Records the state on the active part context only when a context is open.
            if (TeltaZo.Platform.Global.OpenContext != null)
            {
                SubdivisionEditor.Addin.ContextDocMgr.ActivePartContext.TransparencyEnabled = value;
            }
            SwUICallback.ExpandOrCollapseNumberBox(transCheck, transVal, value);
            SetTransparency();

            SubdivisionEditor.Addin.SubDEditor.Redraw();
        }

        private void transVal_ValueChanged(object sender, EventArgs e)
        {
            SetTransparency();

            SubdivisionEditor.Addin.SubDEditor.Redraw();
        }

        private void controlRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand && !m_isInInitControls)
            {
                RadioButton check = sender as RadioButton;

                // A radio group raises CheckedChanged for both the button losing and the button
                // gaining the check; testing Checked runs the command once per switch.
                if (check == controlRadio && check.Checked)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.DisplayControlMesh);
                    UICallback.RepaintMainWindow();
                }
            }
        }

        private void subdRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand && !m_isInInitControls)
            {
                RadioButton check = sender as RadioButton;

                if (check == subdRadio && check.Checked)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.DisplaySubDMesh);
                    UICallback.RepaintMainWindow();
                }
            }
        }

        private void cageRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand && !m_isInInitControls)
            {
                RadioButton check = sender as RadioButton;

                if (check == cageRadio && check.Checked)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.DisplaySubDCage);
                    UICallback.RepaintMainWindow();
                }
            }

        }

        /// <summary>
        /// Fits each direct child whose type is exactly GroupBox to the feature manager pane width
        /// less 20. This happens only when that width is positive and the width plus 20 exceeds
        /// minSize. For example, a width of 200 with minSize 167 gives 180, while a width of 140
        /// (160, not above 167) leaves the box unchanged.
        /// </summary>
        private void UIViewingGroup_Resize(object sender, EventArgs e)
        {
            //Adjust width to fit within FeatureManager width
            //assume user is allowed to drag feature manager to preferred width
            UIViewingGroup thisObj = sender as UIViewingGroup;
            foreach (Control con in thisObj.Controls)
            {
                if(con.GetType() == typeof(GroupBox))
                {
                    GroupBox gb = con as GroupBox;

                    int FMWidth = SwUtilities.GetFeatureManagerWidth();
                    int rightMargin = 20;

                    //Add 20 so the width fits nicely
                    int totalWidth = FMWidth + rightMargin;

                    //Make it fit FeatureManager only if it would not go below the minimum
                    if ((FMWidth > 0) && (totalWidth > minSize))
                        gb.Width = FMWidth - rightMargin;

                }
            }
        }

        #region Win Form Designer
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ParsedNumberBox subLevels;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox vertsCheck;
        private System.Windows.Forms.CheckBox edgesCheck;
        private System.Windows.Forms.CheckBox facesCheck;
        public System.Windows.Forms.CheckBox transCheck;
        private ParsedNumberBox transVal;
        private System.Windows.Forms.RadioButton controlRadio;
        private System.Windows.Forms.RadioButton subdRadio;
        private System.Windows.Forms.RadioButton cageRadio;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIViewingGroup));
            this.label1 = new System.Windows.Forms.Label();
            this.vertsCheck = new System.Windows.Forms.CheckBox();
            this.edgesCheck = new System.Windows.Forms.CheckBox();
            this.facesCheck = new System.Windows.Forms.CheckBox();
            this.transCheck = new System.Windows.Forms.CheckBox();
            this.controlRadio = new System.Windows.Forms.RadioButton();
            this.subdRadio = new System.Windows.Forms.RadioButton();
            this.cageRadio = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Sub levels";
            // 
            // vertsCheck
            // 
            this.vertsCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.vertsCheck.BackColor = System.Drawing.Color.Transparent;
            this.vertsCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vertsCheck.BackgroundImage")));
            this.vertsCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.vertsCheck.Checked = true;
            this.vertsCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vertsCheck.Location = new System.Drawing.Point(87, 47);
            this.vertsCheck.Name = "vertsCheck";
            this.vertsCheck.Size = new System.Drawing.Size(35, 35);
            this.vertsCheck.TabIndex = 5;
            this.vertsCheck.UseVisualStyleBackColor = true;
            this.vertsCheck.CheckedChanged += new System.EventHandler(this.vertsCheck_CheckedChanged);
            // 
            // edgesCheck
            // 
            this.edgesCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.edgesCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edgesCheck.BackgroundImage")));
            this.edgesCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.edgesCheck.Checked = true;
            this.edgesCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.edgesCheck.Location = new System.Drawing.Point(47, 47);
            this.edgesCheck.Name = "edgesCheck";
            this.edgesCheck.Size = new System.Drawing.Size(35, 35);
            this.edgesCheck.TabIndex = 4;
            this.edgesCheck.UseVisualStyleBackColor = true;
            this.edgesCheck.CheckedChanged += new System.EventHandler(this.edgesCheck_CheckedChanged);
            // 
            // facesCheck
            // 
            this.facesCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.facesCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("facesCheck.BackgroundImage")));
            this.facesCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.facesCheck.Checked = true;
            this.facesCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.facesCheck.Location = new System.Drawing.Point(7, 47);
            this.facesCheck.Name = "facesCheck";
            this.facesCheck.Size = new System.Drawing.Size(35, 35);
            this.facesCheck.TabIndex = 3;
            this.facesCheck.UseVisualStyleBackColor = true;
            this.facesCheck.CheckedChanged += new System.EventHandler(this.facesCheck_CheckedChanged);
            // 
            // transCheck
            // 
            this.transCheck.AutoSize = true;
            this.transCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.transCheck.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.transCheck.Location = new System.Drawing.Point(7, 134);
            this.transCheck.Name = "transCheck";
            this.transCheck.Size = new System.Drawing.Size(91, 17);
            this.transCheck.TabIndex = 11;
            this.transCheck.Text = "Transparency";
            this.transCheck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transCheck.UseVisualStyleBackColor = true;
            this.transCheck.Visible = false;
            this.transCheck.CheckedChanged += new System.EventHandler(this.transCheck_CheckedChanged);
            // 
            // controlRadio
            // 
            this.controlRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.controlRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("controlRadio.BackgroundImage")));
            this.controlRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.controlRadio.Location = new System.Drawing.Point(7, 6);
            this.controlRadio.Name = "controlRadio";
            this.controlRadio.Size = new System.Drawing.Size(35, 35);
            this.controlRadio.TabIndex = 13;
            this.controlRadio.TabStop = true;
            this.controlRadio.UseVisualStyleBackColor = true;
            this.controlRadio.CheckedChanged += new System.EventHandler(this.controlRadio_CheckedChanged);
            // 
            // subdRadio
            // 
            this.subdRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.subdRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("subdRadio.BackgroundImage")));
            this.subdRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.subdRadio.Location = new System.Drawing.Point(47, 6);
            this.subdRadio.Name = "subdRadio";
            this.subdRadio.Size = new System.Drawing.Size(35, 35);
            this.subdRadio.TabIndex = 14;
            this.subdRadio.TabStop = true;
            this.subdRadio.UseVisualStyleBackColor = true;
            this.subdRadio.CheckedChanged += new System.EventHandler(this.subdRadio_CheckedChanged);
            // 
            // cageRadio
            // 
            this.cageRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.cageRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cageRadio.BackgroundImage")));
            this.cageRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cageRadio.Location = new System.Drawing.Point(87, 6);
            this.cageRadio.Name = "cageRadio";
            this.cageRadio.Size = new System.Drawing.Size(35, 35);
            this.cageRadio.TabIndex = 15;
            this.cageRadio.TabStop = true;
            this.cageRadio.UseVisualStyleBackColor = true;
            this.cageRadio.CheckedChanged += new System.EventHandler(this.cageRadio_CheckedChanged);
            // 
            // UIViewingGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.facesCheck);
            this.Controls.Add(this.vertsCheck);
            this.Controls.Add(this.cageRadio);
            this.Controls.Add(this.edgesCheck);
            this.Controls.Add(this.subdRadio);
            this.Controls.Add(this.controlRadio);
            this.Controls.Add(this.transCheck);
            this.Controls.Add(this.label1);
            this.Name = "UIViewingGroup";
            this.Size = new System.Drawing.Size(167, 154);
            this.Resize += new System.EventHandler(this.UIViewingGroup_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
