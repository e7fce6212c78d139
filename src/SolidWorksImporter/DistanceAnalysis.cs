/*
 * A floating window that shows and edits the minimum and maximum of a distance range, held in
 * static fields of HSLColor, for the subd object currently open in edit mode. The range is stored
 * in internal units and shown in the active SolidWorks document's length units. Each user edit
 * converts the value back, invalidates the subd's colour, shader and locate data, clamps the
 * value, rewrites both text boxes and repaints the main window. Recalculate and the distance combo
 * turn manual mode off, and typed values turn it on. m_updateUI keeps the text-box handlers from
 * reacting while the code itself writes the text.
 */
namespace SolidWorksImporter
{
    using System;
    using System.Windows.Forms;
    using TeltaZo.SubdivisionLibrary;
    using TeltaZo.SubdivisionLibrary.Resources.Strings;
    using TeltaZo.Platform;
    using TeltaZo.Power;
    using TeltaZo.IwGeometry;
    using SolidWorks.Interop.sldworks;
    using SolidWorks.Interop.swconst;

    /// <summary>
    /// The UI for distance analysis.
    /// </summary>
    public class DistanceAnalysis : FloatingWindow
    {
        /// <summary>
        /// Flag to explain whether the UI is being updated or not.
        /// </summary>
        private bool m_updateUI = false;

        /// <summary>
        /// Takes the checkbox that the FloatingWindow base links to this window.
        /// </summary>
        public DistanceAnalysis(CheckBox linkedUIToggle)
            : base(linkedUIToggle)
        {
           
            // Runs first so the designer controls and the components container exist before the
            // number boxes are added beside them.
            InitializeComponent();
            // The number boxes must exist before SetMinMaxDistanceTextBox or InitUI touch them.
            LoadParsedNumberBoxes();
            // With no subd in edit mode, nothing is invalidated and both boxes keep their empty
            // text.
            if (subd != null)
            {
                // Marks the HSL, colour, shader and locate data stale so the distance colouring is
                // rebuilt for this window.
                subd.Invalidate(ValidationTypes.HSLColor |
                                ValidationTypes.Color |
                                ValidationTypes.Shader |
                                ValidationTypes.Locates |
                                ValidationTypes.RgbColor |
                                ValidationTypes.FaceShader |
                                ValidationTypes.FaceRgbColor |
                                ValidationTypes.FaceHSLColor |
                                ValidationTypes.FaceColor |
                                ValidationTypes.EdgeColor);
                SetMinMaxDistanceTextBox();
            }
            // Attaches tooltips to the number boxes' inner TextBox, so it has to follow
            // LoadParsedNumberBoxes.
            InitUI();
        }

        #region Public Functions

        /// <summary>
        /// A function to change the UI when needed.
        /// </summary>
        public void SetMinMaxDistanceTextBox()
        {
            // Setting Text can raise ValueChanged; the flag makes both handlers return at once
            // instead of writing the range back.
            m_updateUI = true;

            // Converts from internal to document units and rounds to 4 decimals, so a converted
            // 12.345678 is shown as "12.3457" followed by the unit suffix.
            double maxVal = Math.Round(SwUtilities.IwToSwUnitValConvert(HSLColor.globalDistanceMax), 4);
            double minVal = Math.Round(SwUtilities.IwToSwUnitValConvert(HSLColor.globalDistanceMin), 4);

            maxDistanceTextBox.Text = maxVal.ToString() + modelUnits;
            minDistanceTextBox.Text = minVal.ToString() + modelUnits;

            // Reset so that later edits by the user are handled again.
            m_updateUI = false;
        }

        /// <summary>
        /// Returns the model units.
        /// </summary>
        private string modelUnits
        {
            get
            {
                short[] vtUnits = new short[5];
                // With no active document, the suffix is empty and the box shows only the number.
                if (SubdivisionEditor.Addin.ActiveModDoc == null)
                    return "";
                else
                {
                    vtUnits = SubdivisionEditor.Addin.ActiveModDoc.GetUnits();
                    // Only the first entry of GetUnits is read, as the length unit.
                    swLengthUnit_e lengthUnit = (swLengthUnit_e)vtUnits[0];
                    return " " + SwUtilities.GetUnitName(lengthUnit);
                }
            }

        }

        private swLengthUnit_e documentUnits
        {
            get
            {
                short[] vtUnits = new short[5];
                // Falls back to inches when no document is active, so conversions still get a
                // unit.
                if (SubdivisionEditor.Addin.ActiveModDoc == null)
                    return swLengthUnit_e.swINCHES;
                else
                {
                    vtUnits = SubdivisionEditor.Addin.ActiveModDoc.GetUnits();
                    swLengthUnit_e lengthUnit = (swLengthUnit_e)vtUnits[0];
                    return lengthUnit;
                }
            }
        }

        /// <summary>
        /// Returns the subd currently open in edit mode.
        /// </summary>
        public VPGASubDObject subd
        {
            get
            {
                // The as-cast gives null when nothing is being edited or the edit object is
                // another type, which is why most callers test for null.
                return Global.GetEditObject() as VPGASubDObject;
            }
        }

        /// <summary>
        /// Distances below this value are treated as zero after recalculation.
        /// </summary>
        private double minimumDistanceTolerance = IwMath.EffectiveZeroSquareRoot * 100d;

        #endregion Public Functions

        #region Private Functions

        /// <summary>
        /// Initializes the UI based on the current settings.
        /// </summary>
        private void InitUI()
        {
            // One tooltip object serves all three controls.
            IwToolTip tip = new IwToolTip();

            tip.SetToolTip(this.maxDistanceTextBox.TextBox,
                           CommandStrings.UIDistance_Tip_Max);

            tip.SetToolTip(this.minDistanceTextBox.TextBox,
                           CommandStrings.UIDistance_Tip_Min);

         

            tip.SetToolTip(this.recalculateButton,
                           CommandStrings.UIDistance_Tip_Recalculate);
         
        }


        public override void InitializeOnShow()
        {
            // When the window is shown for a subd, the boxes are refreshed and the current range
            // is then kept as a manual range.
            if (subd != null)
            {
                SetMinMaxDistanceTextBox();
                HSLColor.useManualUserDistanceMinMax = true;
            }
        }

        /// <summary>
        /// Loads the UI using custom double<->string handling class.
        /// </summary>
        private void LoadParsedNumberBoxes()
        {
            // These boxes are built here in code, not in InitializeComponent, and
            // BeginInit/EndInit bracket their setup.
            this.maxDistanceTextBox = new ParsedNumberBox();
            this.minDistanceTextBox = new ParsedNumberBox();
            ((System.ComponentModel.ISupportInitialize)(this.maxDistanceTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDistanceTextBox)).BeginInit();
       
            
            this.maxDistanceTextBox.Location = new System.Drawing.Point(56, 36);
            this.maxDistanceTextBox.Name = "maxDistanceTextBox";
            this.maxDistanceTextBox.Size = new System.Drawing.Size(90, 20);
            this.maxDistanceTextBox.TabIndex = 5;
            // Typed values reach the range through these two handlers.
            this.maxDistanceTextBox.ValueChanged += new System.EventHandler(this.OnMaximumValueTextBoxChanged);
            this.maxDistanceTextBox.HasSpinner = false;

            this.minDistanceTextBox.Location = new System.Drawing.Point(56, 111);
            this.minDistanceTextBox.Name = "minDistanceTextBox";
            this.minDistanceTextBox.Size = new System.Drawing.Size(90, 20);
            this.minDistanceTextBox.TabIndex = 6;
            this.minDistanceTextBox.ValueChanged += new System.EventHandler(this.OnMinimumValueTextBoxChanged);
            this.minDistanceTextBox.HasSpinner = false;
            // Both boxes show neither a spinner nor a slider, only a text field.
            this.maxDistanceTextBox.HasSlider = false;
            this.minDistanceTextBox.HasSlider = false;
            // Layout is suspended only while the two boxes are added, then resumed and performed.
            this.SuspendLayout();
           
            
            this.Controls.Add(this.maxDistanceTextBox);
            this.Controls.Add(this.minDistanceTextBox);
            ((System.ComponentModel.ISupportInitialize)(this.maxDistanceTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minDistanceTextBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A simple func for recalculating the distance analysis.
        /// </summary>
        private void recalculateButton_Click(object sender, EventArgs e)
        {
            // Manual mode is switched off so the range comes from the data rather than from the
            // boxes.
            HSLColor.useManualUserDistanceMinMax = false;
            // Max starts at the most negative value and min at the largest, so any measured
            // distance replaces both.
            HSLColor.globalDistanceMax = -IwMath.BigDouble;
            HSLColor.globalDistanceMin = IwMath.BigDouble;

            // The range is read back right after this invalidation.
            subd.Invalidate(ValidationTypes.HSLColor |
                            ValidationTypes.Color |
                            ValidationTypes.Shader |
                            ValidationTypes.Locates |
                            ValidationTypes.RgbColor |
                            ValidationTypes.FaceShader |
                            ValidationTypes.FaceRgbColor |
                            ValidationTypes.FaceHSLColor |
                            ValidationTypes.FaceColor |
                            ValidationTypes.EdgeColor);

            // Values under the tolerance (EffectiveZeroSquareRoot times 100) become 0; a max left
            // at -BigDouble, because no distance replaced it, also becomes 0.
            if (HSLColor.globalDistanceMax < minimumDistanceTolerance)
                HSLColor.globalDistanceMax = 0;

            // A min left at BigDouble is not below the tolerance and stays as it is.
            if (HSLColor.globalDistanceMin < minimumDistanceTolerance)
                HSLColor.globalDistanceMin = 0;


            // Shows the new range, rounded, in document units.
            SetMinMaxDistanceTextBox();

            // Repaints so the viewport shows the new colouring.
            GlobalFramework.UICallback.RepaintMainWindow();
        }


        /// <summary>
        /// A function for when the combo box is changed for HSL, this
        /// triggers the user to recalculate the analysis.
        /// </summary>
        private void distanceCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo can change with no subd open; then nothing is done.
            if (subd == null)
                return;

            // Unlike Recalculate, the current range values are not reset before invalidating.
            HSLColor.useManualUserDistanceMinMax = false;

            subd.Invalidate(ValidationTypes.HSLColor |
                            ValidationTypes.Color |
                            ValidationTypes.Shader |
                            ValidationTypes.Locates |
                            ValidationTypes.RgbColor |
                            ValidationTypes.FaceShader |
                            ValidationTypes.FaceRgbColor |
                            ValidationTypes.FaceHSLColor |
                            ValidationTypes.FaceColor |
                            ValidationTypes.EdgeColor);

            SetMinMaxDistanceTextBox();

            GlobalFramework.UICallback.RepaintMainWindow();
        }

        /// <summary>
        /// Overrided to ensure the shader is set back to 
        /// default when the form is closed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Restores the default shader display before the base class closes the form.
            SubdivisionEditor.Addin.ExecuteShader(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.ShaderDisplayDefault);
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Generic function to convert the length types.
        /// </summary>
        /// <param name="numberBox"></param>
        /// <returns></returns>
        private double GetLength(ParsedNumberBox numberBox)
        {
            // Casts the box value to double and converts it from document units to internal units.
            return Converttosw((double)numberBox.Value);
        }

        private double Converttosw(double val)
        {
            // Converts with SwToIwUnitValConvert, using the active document's length unit, or
            // inches if none, and the argument 15.
            return SwUtilities.SwToIwUnitValConvert(val, documentUnits, 15);
        }

        /// <summary>
        /// Function to check the user input on the max textbox.
        /// </summary>
        private void OnMaximumValueTextBoxChanged(object sender, System.EventArgs e)
        {
            // Skipped when SetMinMaxDistanceTextBox is writing the text.
            if (!m_updateUI)
            {
                // Stores the typed maximum in internal units.
                HSLColor.globalDistanceMax = GetLength(maxDistanceTextBox);
                // Marks the range as user-set.
                HSLColor.useManualUserDistanceMinMax = true;

                subd.Invalidate(ValidationTypes.HSLColor |
                                ValidationTypes.Color |
                                ValidationTypes.Shader |
                                ValidationTypes.Locates |
                                ValidationTypes.RgbColor |
                                ValidationTypes.FaceShader |
                                ValidationTypes.FaceRgbColor |
                                ValidationTypes.FaceHSLColor |
                                ValidationTypes.FaceColor |
                                ValidationTypes.EdgeColor);


                // Negative maxima are clamped to 0 after invalidation, e.g. -2 is stored and shown
                // as 0.
                if (HSLColor.globalDistanceMax < 0)
                    HSLColor.globalDistanceMax = 0;

                // Rewrites the box with the clamped, rounded value; the m_updateUI guard keeps
                // this from re-entering the handler.
                SetMinMaxDistanceTextBox();

                GlobalFramework.UICallback.RepaintMainWindow();

            }
        }

        /// <summary>
        /// Function to check the user input on the min textbox.
        /// </summary>
        private void OnMinimumValueTextBoxChanged(object sender, System.EventArgs e)
        {
            if (!m_updateUI)
            {
                // Same flow as the maximum handler, but for the lower bound.
                HSLColor.globalDistanceMin = GetLength(minDistanceTextBox);
                HSLColor.useManualUserDistanceMinMax = true;

                subd.Invalidate(ValidationTypes.HSLColor |
                                ValidationTypes.Color |
                                ValidationTypes.Shader |
                                ValidationTypes.Locates |
                                ValidationTypes.RgbColor |
                                ValidationTypes.FaceShader |
                                ValidationTypes.FaceRgbColor |
                                ValidationTypes.FaceHSLColor |
                                ValidationTypes.FaceColor |
                                ValidationTypes.EdgeColor);

                // Negative minima become 0, so the shown minimum is never below zero.
                if (HSLColor.globalDistanceMin < 0)
                    HSLColor.globalDistanceMin = 0;

                SetMinMaxDistanceTextBox();

                // Repaint so the new lower bound shows in the colouring.
                GlobalFramework.UICallback.RepaintMainWindow();  
            }

        }


        /// <summary>
        /// Disposes the components container, which owns imageList1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the label, the image list, a flat button1 with a stretched background image from
        /// resources, and the Recalculate button; the form starts with Enabled false.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistanceAnalysis));
            this.distanceRangeLabel = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.recalculateButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // distanceRangeLabel
            // 
            this.distanceRangeLabel.AutoSize = true;
            this.distanceRangeLabel.Location = new System.Drawing.Point(6, 10);
            this.distanceRangeLabel.Name = "distanceRangeLabel";
            this.distanceRangeLabel.Size = new System.Drawing.Size(84, 13);
            this.distanceRangeLabel.TabIndex = 3;
            this.distanceRangeLabel.Text = "Range";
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
            this.button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button1.BackgroundImage")));
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.button1.Location = new System.Drawing.Point(9, 33);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(36, 101);
            this.button1.TabIndex = 4;
            this.button1.UseVisualStyleBackColor = false;
            // 
            // recalculateButton
            // 
            this.recalculateButton.Location = new System.Drawing.Point(9, 140);
            this.recalculateButton.Name = "recalculateButton";
            this.recalculateButton.Size = new System.Drawing.Size(138, 23);
            this.recalculateButton.TabIndex = 7;
            this.recalculateButton.Text = "Recalculate";
            this.recalculateButton.UseVisualStyleBackColor = true;
            this.recalculateButton.Click += new System.EventHandler(this.recalculateButton_Click);
            // 
            // DistanceAnalysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(159, 171);
            this.Controls.Add(this.recalculateButton);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.distanceRangeLabel);
            this.Enabled = false;
            this.Text = "Distance";
            this.Name = "DistanceAnalysis";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Private Functions

        #region UI Elements

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The two number boxes are assigned in LoadParsedNumberBoxes, not in InitializeComponent.
        /// </summary>
        private ParsedNumberBox maxDistanceTextBox;
        private ParsedNumberBox minDistanceTextBox;
        private Label distanceRangeLabel;
        private ImageList imageList1;
        private Button button1;
        /// <summary>
        /// Its Click handler is recalculateButton_Click.
        /// </summary>
        private Button recalculateButton;

        #endregion
     
    }
}
