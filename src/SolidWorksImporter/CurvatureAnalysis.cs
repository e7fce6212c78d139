using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.Windows.Utility;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.Power;
using TeltaZo.Power.Platform.Resources.Strings;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using static SolidWorksImporter.SubdivisionEditor;

namespace SolidWorksImporter
{
    public class CurvatureAnalysis : FloatingWindow
    {
        public CurvatureAnalysis(CheckBox linkedUIToggle) : base(linkedUIToggle)
        {
            InitializeComponent();

            //set up the input text boxes
            LoadParsedNumberBoxes();

            if (subd != null)
            {
                // Turn on the curvature visual.  Only the curvature visual does anything; but by invalidating,
                // we ensure that curvature is calculated.
                subd.Invalidate(ValidationTypes.Curvature);

                // The curvature values will now be displayed in the UI.
                SetMinMaxCurvatureTextBox();

                // Complete the setup of the values in the controls.
                InitUI();      
            }

            GlobalFramework.UICallback.RepaintMainWindow();
        }

        public void SetMinMaxCurvatureTextBox()
        {
            m_updateUI = true;
            double m;
            double M;

            m = System.Math.Round(SwUtilities.IwToSwUnitValConvert(HSLColor.globalCurvatureMax), 4);
            M = System.Math.Round(SwUtilities.IwToSwUnitValConvert(HSLColor.globalCurvatureMin), 4);

            maxCurvatureTextBox.Text = m + modelUnits;
            minCurvatureTextBox.Text = M + modelUnits;
            m_updateUI = false;
        }

        private string modelUnits
        {
            get
            {
                // find the model dimensions
                short[] dimValue = {1, 1, 1, 1, 1};
                if (Addin.ActiveModDoc == null) return "";
                dimValue = Addin.ActiveModDoc.GetUnits();
                swLengthUnit_e dimUnit = (swLengthUnit_e) dimValue[0];
                return " " + SwUtilities.GetUnitName(dimUnit);
            }
        }

        private swLengthUnit_e documentUnits
        {
            get
            {
                // find the model dimensions
                short[] dimValue = {1, 1, 1, 1, 1};
                if (Addin.ActiveModDoc == null) return swLengthUnit_e.swINCHES;
                dimValue = Addin.ActiveModDoc.GetUnits();
                swLengthUnit_e dimUnit = (swLengthUnit_e) dimValue[0];
                return dimUnit;
            }
        }

        public VPGASubDObject subd
        {
            get { return Global.GetEditObject() as VPGASubDObject; }
        }

        private void InitUI()
        {
            IwToolTip localIwToolTip = new IwToolTip();

            localIwToolTip.SetToolTip(maxCurvatureTextBox.TextBox, CommandStrings.UICurvature_Tip_MaxVal);
            localIwToolTip.SetToolTip(minCurvatureTextBox.TextBox, CommandStrings.UICurvature_Tip_MinVal);
            localIwToolTip.SetToolTip(curvatureCombo, CommandStrings.UICurvature_Tip_CurvatureSetting);
            localIwToolTip.SetToolTip(recalculateButton, CommandStrings.UICurvature_Tip_Recalculate);

            m_updateUI = true;

            if (subd.curvatureDisplayType == CurvatureDisplayType.MinRadiusOfCurvature)
            {
                this.curvatureCombo.SelectedIndex = 0;
            }
            else
            {
                this.curvatureCombo.SelectedIndex = 1;
            }

            m_updateUI = false;

            this.button1.BackgroundImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
        }

        public override void InitializeOnShow()
        {
            if (this.subd != null)
            {
                SetMinMaxCurvatureTextBox();
                HSLColor.useManualUserCurvatureMinMax = true;
            }
        }
        #region UI INITIALIZATION

        private ParsedNumberBox maxCurvatureTextBox;
        private ParsedNumberBox minCurvatureTextBox;

        #region WINDOWS FORM UI COMPONENTS

        private IContainer components;
        private bool m_updateUI;

        private void LoadParsedNumberBoxes()
        {
            this.maxCurvatureTextBox = new ParsedNumberBox();
            this.minCurvatureTextBox = new ParsedNumberBox();
            ((System.ComponentModel.ISupportInitialize) (this.maxCurvatureTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.minCurvatureTextBox)).BeginInit();
            // 
            // maxCurvatureTextBox
            // 
            this.maxCurvatureTextBox.Location = new System.Drawing.Point(56, 73);
            this.maxCurvatureTextBox.Name = "maxCurvatureTextBox";
            this.maxCurvatureTextBox.Size = new System.Drawing.Size(90, 20);
            this.maxCurvatureTextBox.TabIndex = 5;
            this.maxCurvatureTextBox.ValueChanged += new System.EventHandler(this.OnMaximumValueTextBoxChanged);
            // 
            // minCurvatureTextBox
            // 
            this.minCurvatureTextBox.Location = new System.Drawing.Point(56, 150);
            this.minCurvatureTextBox.Name = "minCurvatureTextBox";
            this.minCurvatureTextBox.Size = new System.Drawing.Size(90, 20);
            this.minCurvatureTextBox.TabIndex = 6;
            this.minCurvatureTextBox.ValueChanged += new System.EventHandler(this.OnMinimumValueTextBoxChanged);

            this.maxCurvatureTextBox.HasSpinner = false;
            this.minCurvatureTextBox.HasSpinner = false;
            this.maxCurvatureTextBox.HasSlider = false;
            this.minCurvatureTextBox.HasSlider = false;
            this.SuspendLayout();
            this.Controls.Add(this.maxCurvatureTextBox);
            this.Controls.Add(this.minCurvatureTextBox);
            ((System.ComponentModel.ISupportInitialize) (this.maxCurvatureTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.minCurvatureTextBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (CurvatureAnalysis));
            this.styleLabel = new System.Windows.Forms.Label();
            this.curvatureCombo = new System.Windows.Forms.ComboBox();
            this.curvatureRangeLabel = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.recalculateButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // styleLabel
            // 
            this.styleLabel.AutoSize = true;
            this.styleLabel.Location = new System.Drawing.Point(7, 9);
            this.styleLabel.Name = "styleLabel";
            this.styleLabel.Size = new System.Drawing.Size(30, 13);
            this.styleLabel.TabIndex = 1;
            this.styleLabel.Text = "Style";
            // 
            // curvatureCombo
            // 
            this.curvatureCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.curvatureCombo.FormattingEnabled = true;
            this.curvatureCombo.Items.AddRange(new object[]
                {
                    "Min Radius Of Curvature",
                    "Max Radius Of Curvature"
                });
            this.curvatureCombo.Location = new System.Drawing.Point(10, 26);
            this.curvatureCombo.Name = "curvatureCombo";
            this.curvatureCombo.Size = new System.Drawing.Size(146, 21);
            this.curvatureCombo.TabIndex = 2;
            this.curvatureCombo.SelectedIndexChanged += new System.EventHandler(this.curvatureCombo_SelectedIndexChanged);
            // 
            // curvatureRangeLabel
            // 
            this.curvatureRangeLabel.AutoSize = true;
            this.curvatureRangeLabel.Location = new System.Drawing.Point(10, 54);
            this.curvatureRangeLabel.Name = "curvatureRangeLabel";
            this.curvatureRangeLabel.Size = new System.Drawing.Size(88, 13);
            this.curvatureRangeLabel.TabIndex = 3;
            this.curvatureRangeLabel.Text = "Curvature Range";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.button1.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("button1.BackgroundImage")));
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.button1.Location = new System.Drawing.Point(13, 70);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(36, 101);
            this.button1.TabIndex = 4;
            this.button1.UseVisualStyleBackColor = false;
            // 
            // recalculateButton
            // 
            this.recalculateButton.Location = new System.Drawing.Point(13, 177);
            this.recalculateButton.Name = "recalculateButton";
            this.recalculateButton.Size = new System.Drawing.Size(143, 23);
            this.recalculateButton.TabIndex = 7;
            this.recalculateButton.Text = "Recalculate";
            this.recalculateButton.UseVisualStyleBackColor = true;
            this.recalculateButton.Click += new System.EventHandler(this.recalculateButton_Click);
            // 
            // CurvatureAnalysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(170, 213);
            this.Controls.Add(this.recalculateButton);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.curvatureRangeLabel);
            this.Controls.Add(this.curvatureCombo);
            this.Controls.Add(this.styleLabel);
            this.Enabled = false;
            this.Name = "CurvatureAnalysis";
            this.Text = "Curvature Analysis";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label styleLabel;
        private ComboBox curvatureCombo;
        private Label curvatureRangeLabel;
        private ImageList imageList1;
        private Button button1;
        private double minimumCurvatureTolerance = IwMath.EffectiveZeroSquareRoot*100.0;
        private Button recalculateButton;

        #endregion

        private void recalculateButton_Click(object sender, EventArgs e)
        {
            HSLColor.useManualUserCurvatureMinMax = false;
#if DEBUG
            Stopwatch curvatureTimer = new Stopwatch();
            curvatureTimer.Start();
#endif
            HSLColor.globalCurvatureMax = -IwMath.BigDouble;
            HSLColor.globalCurvatureMin = IwMath.BigDouble;

            subd.Invalidate(ValidationTypes.Curvature);
            if (HSLColor.globalCurvatureMax < minimumCurvatureTolerance) HSLColor.globalCurvatureMax = 0;
            if (HSLColor.globalCurvatureMin < minimumCurvatureTolerance) HSLColor.globalCurvatureMin = 0;
            SetMinMaxCurvatureTextBox();
            
            
            GlobalFramework.UICallback.RepaintMainWindow();
#if DEBUG
            curvatureTimer.Stop();
            Debug.WriteLine("Analysis Time curvature: " + curvatureTimer.ElapsedMilliseconds);
#endif
        }

        private void curvatureCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (subd == null || m_updateUI) return;

            HSLColor.useManualUserCurvatureMinMax = false;

#if DEBUG
            Stopwatch curvatureTimer = new Stopwatch();
            curvatureTimer.Start();
#endif
            subd.curvatureDisplayType = (CurvatureDisplayType) curvatureCombo.SelectedIndex;

            subd.Invalidate(ValidationTypes.Curvature);

            SetMinMaxCurvatureTextBox();

#if DEBUG
            curvatureTimer.Stop();
#endif

            GlobalFramework.UICallback.RepaintMainWindow();
        }


        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            Addin.ExecuteShader(CommandLabels.ShaderDisplayDefault);
            base.OnFormClosing(e);
        }

        /// <summary>
        /// get the value from the number box and converts to SW UNIT firt, and then to Internal to Power
        /// </summary>
        /// <param name="numberBox"></param>
        /// <returns></returns>
        private double GetLength(ParsedNumberBox numberBox)
        {
            return Converttosw((double) (double) numberBox.Value);
        }

        private double Converttosw(double val)
        {
            return SwUtilities.SwToIwUnitValConvert(val, documentUnits, 15);
        }

        private void OnMaximumValueTextBoxChanged(object sender, EventArgs e)
        {
            if (!m_updateUI)
            {
                HSLColor.globalCurvatureMax = GetLength(maxCurvatureTextBox);
                HSLColor.useManualUserCurvatureMinMax = true;
                subd.Invalidate(ValidationTypes.Curvature);
                if (HSLColor.globalCurvatureMax < minimumCurvatureTolerance) HSLColor.globalCurvatureMax = 0;
                SetMinMaxCurvatureTextBox();
                
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void OnMinimumValueTextBoxChanged(object sender, EventArgs e)
        {
            if (!m_updateUI)
            {
                HSLColor.globalCurvatureMin = GetLength(minCurvatureTextBox);
                HSLColor.useManualUserCurvatureMinMax = true;
                subd.Invalidate(ValidationTypes.Curvature);
                if (HSLColor.globalCurvatureMin < minimumCurvatureTolerance) HSLColor.globalCurvatureMin = 0;
                SetMinMaxCurvatureTextBox();
                
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }
    }
}
