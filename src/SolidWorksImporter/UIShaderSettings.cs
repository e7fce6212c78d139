/*
 * Shows rendering options for the subdivision editor: transparency, zebra stripes, light direction
 * and ambient light. The control holds no settings of its own. Each handler reads its control and
 * pushes the value to IwgfxInterface; for zebra count and orientation it also stores the value in
 * Global.PlatformSettings. The handler then redraws the editor. Zebra on and off is applied by
 * switching the material of each shaded mesh cached for the object being edited. In
 * InitializeComponent, the starting values are assigned before their handlers are attached.
 */
namespace SolidWorksImporter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using TeltaZo.Platform;
    using TeltaZo.SubdivisionLibrary;

    /// <summary>
    /// Rendering Style definition
    /// </summary>
    public class UIShaderSettings : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Standard Design Color
        /// </summary>
        public static IwColor CoolMaterialColor = new IwColor(255, 220, 240, 250);

        /// <summary>
        /// Warm Material Color
        /// </summary>
        public static IwColor WarmMaterialColor = new IwColor(255, 238, 232, 170);

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox transCheck;
        private System.Windows.Forms.NumericUpDown transVal;
        private System.Windows.Forms.GroupBox Zebra;
        private System.Windows.Forms.RadioButton horizRdo;
        private System.Windows.Forms.RadioButton vertRdo;
        private System.Windows.Forms.CheckBox zebraEnable;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.GroupBox Genearl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TrackBar trackBar1;

        /// <summary>
        /// Constructor for Rendering Style form
        /// </summary>
        public UIShaderSettings()
        {
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;

        }

        /// <summary>
        /// Checkbox for transparency
        /// </summary>
        private void transCheck_CheckedChanged(object sender, EventArgs e)
        {
            bool enable = transCheck.Checked;
            transVal.Enabled = enable;
            // Transparency is switched on or off before any amount is sent, and the amount box is
            // enabled only while the check box is on.
            IwgfxInterface.EnableTransparency(enable, false);
            if (enable == true)
            {
                // The local float hides the transVal field, so the box is reached through
                // this.transVal. The engine receives 1 minus the box value, so 0.25 becomes
                // SetTransparency(0.75); 1.0 is sent if the text does not parse.
                float transVal = 1.0f;
                if (float.TryParse(this.transVal.Value.ToString(), out transVal))
                {
                    IwgfxInterface.SetTransparency(1.0f - transVal);
                }
                else
                {
                    IwgfxInterface.SetTransparency(1.0f);
                }
            }
            // Redraw the subD object
            SubdivisionEditor.Addin.SubDEditor.Redraw();
        }
        private void transVal_ValueChanged(object sender, EventArgs e)
        {
            float transVal = 1.0f;
            // Sends 1 minus the box value, as transCheck_CheckedChanged does, whether or not the
            // transparency check box is on.
            if (float.TryParse((sender as NumericUpDown).Value.ToString(), out transVal))
            {
                IwgfxInterface.SetTransparency(1.0f - transVal);
            }
            else
            {
                IwgfxInterface.SetTransparency(1.0f);
            }
            // Redraw the subD object
            SubdivisionEditor.Addin.SubDEditor.Redraw();
        }
        private void zebraEnable_CheckedChanged(object sender, EventArgs e)
        {
            bool val = zebraEnable.Checked;

            // Stripes are shown by switching every shaded cached mesh of the edited object to one
            // material setting and hidden by switching back. Other mesh cache kinds are left as
            // they are, and nothing is redrawn when there is no edited object or no cache.
            VPGASubDObject sd = Global.GetEditObject() as VPGASubDObject;
            if (sd != null)
            {
                if (sd.GraphicCache != null)
                {
                    foreach (AbsGraphicsCacheMesh m in sd.GraphicCache.MeshCaches)
                    {
                        OglShadedGraphicsCacheMesh shadedMesh = m as OglShadedGraphicsCacheMesh;
                        if (shadedMesh != null)
                        {
                            if (val)
                            {
                                shadedMesh.Mesh.SetAllToMaterial(2, 2);
                            }
                            else
                            {
                                shadedMesh.Mesh.SetAllToMaterial(2, 5);
                            }
                        }
                    }

                    SubdivisionEditor.Addin.SubDEditor.Redraw();
                }
            }

            // The stripe controls follow the check box even when no object is being edited.
            label1.Enabled = val;
            numericUpDown1.Enabled = val;
            vertRdo.Enabled = val;
            horizRdo.Enabled = val;
        }
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            int ct = 10;
            // The count comes from parsing the decimal's text, so a value with a fraction fails
            // int.TryParse and changes nothing. The count is stored in the platform settings as
            // well as sent to the graphics layer.
            if (int.TryParse(numericUpDown1.Value.ToString(), out ct))
            {
                Global.PlatformSettings.ZebraStripeCount = ct;
                IwgfxInterface.UpdateZebraLineCount(ct);
                SubdivisionEditor.Addin.SubDEditor.Redraw();
            }

        }
        private void vertRdo_CheckedChanged(object sender, EventArgs e)
        {
            // Each radio handler acts only when its own button becomes checked, so the other
            // button's unchecking raises no second update. Vertical stripes send orientation 0 and
            // horizontal stripes send 1.
            if (vertRdo.Checked == true)
            {
                Global.PlatformSettings.ZebraVerticalStripes = true;
                horizRdo.Checked = false;
                IwgfxInterface.UpdateZebraOrientation(0);
                SubdivisionEditor.Addin.SubDEditor.Redraw();
            }
        }
        private void horizRdo_CheckedChanged(object sender, EventArgs e)
        {
            if (horizRdo.Checked == true)
            {
                Global.PlatformSettings.ZebraVerticalStripes = false;
                vertRdo.Checked = false;
                IwgfxInterface.UpdateZebraOrientation(1);
                SubdivisionEditor.Addin.SubDEditor.Redraw();
            }
        }
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 moves the light to (0, 1, 1) and index 2 to (0, -1, 1). Index 0, or -1 when
            // nothing is selected, falls to the default (0, 0, 1).
            if (comboBox1.SelectedIndex == 1)
            {
                IwgfxInterface.SetLightPosition(new TeltaZo.IwGeometry.IwVector3d(0.0, 1.0, 1.0));
            }
            else if (comboBox1.SelectedIndex == 2)
            {
                IwgfxInterface.SetLightPosition(new TeltaZo.IwGeometry.IwVector3d(0.0, -1.0, 1.0));
            }
            else
            {
                IwgfxInterface.SetLightPosition(new TeltaZo.IwGeometry.IwVector3d(0.0, 0.0, 1.0));
            }
            SubdivisionEditor.Addin.SubDEditor.Redraw();
        }
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            double scaleVal = 0.0;
            // The track bar's integer position is divided by 100 into an equal gray ambient level;
            // for example, position 15 gives (0.15, 0.15, 0.15). With the maximum of 20, the level
            // is at most 0.2.
            if (double.TryParse((sender as TrackBar).Value.ToString(), out scaleVal))
            {
                scaleVal = scaleVal / 100.0;
                IwgfxInterface.SetAmbientLight(new TeltaZo.IwGeometry.IwVector3d(scaleVal, scaleVal, scaleVal));
                SubdivisionEditor.Addin.SubDEditor.Redraw();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every Value and Checked assignment here comes before the matching event hookup. Moving a
        /// hookup above its assignment would make construction call IwgfxInterface and redraw.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIShaderSettings));
            this.transCheck = new System.Windows.Forms.CheckBox();
            this.transVal = new System.Windows.Forms.NumericUpDown();
            this.Zebra = new System.Windows.Forms.GroupBox();
            this.zebraEnable = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.vertRdo = new System.Windows.Forms.RadioButton();
            this.horizRdo = new System.Windows.Forms.RadioButton();
            this.Genearl = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.transVal)).BeginInit();
            this.Zebra.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.Genearl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // transCheck
            // 
            resources.ApplyResources(this.transCheck, "transCheck");
            this.transCheck.Name = "transCheck";
            this.transCheck.UseVisualStyleBackColor = true;
            this.transCheck.CheckedChanged += new System.EventHandler(this.transCheck_CheckedChanged);
            // 
            // transVal
            // 
            this.transVal.DecimalPlaces = 2;
            resources.ApplyResources(this.transVal, "transVal");
            this.transVal.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.transVal.Maximum = new decimal(new int[] {
            95,
            0,
            0,
            131072});
            this.transVal.Name = "transVal";
            this.transVal.Value = new decimal(new int[] {
            20,
            0,
            0,
            131072});
            this.transVal.ValueChanged += new System.EventHandler(this.transVal_ValueChanged);
            // 
            // Zebra
            // 
            this.Zebra.Controls.Add(this.zebraEnable);
            this.Zebra.Controls.Add(this.label1);
            this.Zebra.Controls.Add(this.numericUpDown1);
            this.Zebra.Controls.Add(this.vertRdo);
            this.Zebra.Controls.Add(this.horizRdo);
            resources.ApplyResources(this.Zebra, "Zebra");
            this.Zebra.Name = "Zebra";
            this.Zebra.TabStop = false;
            // 
            // zebraEnable
            // 
            resources.ApplyResources(this.zebraEnable, "zebraEnable");
            this.zebraEnable.Name = "zebraEnable";
            this.zebraEnable.UseVisualStyleBackColor = true;
            this.zebraEnable.CheckedChanged += new System.EventHandler(this.zebraEnable_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // numericUpDown1
            // 
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // vertRdo
            // 
            resources.ApplyResources(this.vertRdo, "vertRdo");
            this.vertRdo.Checked = true;
            this.vertRdo.Name = "vertRdo";
            this.vertRdo.TabStop = true;
            this.vertRdo.UseVisualStyleBackColor = true;
            this.vertRdo.CheckedChanged += new System.EventHandler(this.vertRdo_CheckedChanged);
            // 
            // horizRdo
            // 
            resources.ApplyResources(this.horizRdo, "horizRdo");
            this.horizRdo.Name = "horizRdo";
            this.horizRdo.TabStop = true;
            this.horizRdo.UseVisualStyleBackColor = true;
            this.horizRdo.CheckedChanged += new System.EventHandler(this.horizRdo_CheckedChanged);
            // 
            // Genearl
            // 
            this.Genearl.Controls.Add(this.label3);
            this.Genearl.Controls.Add(this.transCheck);
            this.Genearl.Controls.Add(this.transVal);
            this.Genearl.Controls.Add(this.label2);
            this.Genearl.Controls.Add(this.comboBox1);
            this.Genearl.Controls.Add(this.trackBar1);
            resources.ApplyResources(this.Genearl, "Genearl");
            this.Genearl.Name = "Genearl";
            this.Genearl.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            resources.GetString("comboBox1.Items"),
            resources.GetString("comboBox1.Items1")});
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // trackBar1
            // 
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Maximum = 20;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // UIShaderSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.Genearl);
            this.Controls.Add(this.Zebra);
            this.Name = "UIShaderSettings";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.transVal)).EndInit();
            this.Zebra.ResumeLayout(false);
            this.Zebra.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.Genearl.ResumeLayout(false);
            this.Genearl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
