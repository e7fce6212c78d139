/*
 * Two WinForms windows for a SolidWorks add-in. UISmoothGroup is a user control with two slider
 * number boxes: edits to the radius go through unit conversion into the active smoothing command,
 * and edits to the strength go into its command mode. Both are looked up again from the global
 * command mode controller on every access, so the control depends on the smoothing mode being
 * current when it is built and used. LicenseAgreement is a fixed tool window that builds its
 * controls, fills in the EULA text, and then places itself relative to the SolidWorks frame.
 */
using System;
using System.Runtime.InteropServices;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System.Windows.Forms;
using System.Drawing;
using TeltaZo.Platform;
using IwGeometry = TeltaZo.IwGeometry;
using SubdivisionLibrary = TeltaZo.SubdivisionLibrary;
using ResourcesClrNative = TeltaZo.SubdivisionLibrary.Resources;
using SmoothCmd = TeltaZo.SubdivisionLibrary.FaceSmoothCmd;

namespace SolidWorksImporter
{
        #region Classes
        #region UISmoothGroup
        /// <summary>
        /// This is the user control to modify the smoothing command
        /// </summary>
        public class UISmoothGroup : UserControl
        {
            #region Constructors

            /// <summary>
            /// Standard constructor for the UI group. Initializes and adds controls.
            /// </summary>
            public UISmoothGroup()
            {
                // The control mesh's bounding box is evaluated at parameters 0.5, 0.5, 0.5 to get
                // the point where the viewport's world size of one pixel is measured.
                IwGeometry.IwExtent3d extents = new IwGeometry.IwExtent3d();
                Subd.SubDExec.ControlMesh.CalculateBoundingBox(ref extents);
                double pixelSize =
                    Global.ActiveViewport.GetOnePixelSizeInWorldSpace(extents.Evaluate(0.5, 0.5, 0.5));
                // Scales the gizmo size from pixels to world units, with 0.01 as the floor. For
                // example, a gizmo size of 50 at 0.001 per pixel gives 0.05, while a product of
                // 0.004 is raised to 0.01.
                double radius = Global.PlatformSettings.GizmoSize * pixelSize;
                if (radius < 0.01)
                    radius = 0.01;
                // The radius is set before InitControls because InitControls reads
                // smoothCmd.Radius to fill the radius box.
                this.smoothCmdMode.brush.Radius = radius;
                this.smoothCmd.Radius = radius;

                // InitControls must run first because it creates the number boxes, and
                // InitializeComponent creates the labels. AddToolTips then needs both the boxes
                // and the labels to exist.
                InitControls();
                InitializeComponent();

                this.BackColor = SubdivisionEditor.Addin.backColor;

                AddToolTips();
                // Repaints so the brush with its new radius shows at once.
                SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }
            #endregion
            #region Initialization
            /// <summary>
            /// This function initiates the controls
            /// </summary>
            private void InitControls()
            {
                // The number boxes are built here, outside the designer method, so they can be
                // filled from the live command.
                this.radiusBox = new ParsedNumberBox();
				radiusBox.HasSlider = true;
                this.strengthBox = new ParsedNumberBox();
				strengthBox.HasSlider = true;

                ((System.ComponentModel.ISupportInitialize)(this.radiusBox)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.strengthBox)).BeginInit();

                this.radiusBox.DecimalPlaces = 2;
                this.radiusBox.Location = new System.Drawing.Point(36, 3);
                this.radiusBox.Name = "radiusBox";
                this.radiusBox.Size = new System.Drawing.Size(130, 20);
                this.radiusBox.TabIndex = 0;
                this.radiusBox.Increment = new decimal(.1);
                // The stored radius is converted into SolidWorks units for display. The value is
                // assigned before the ValueChanged handler is attached, so this first fill does
                // not write back to the command.
                this.radiusBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(smoothCmd.Radius, swLengthUnit_e.swINCHES, 3);
                this.radiusBox.ValueChanged += new EventHandler(this.RadiusBox_ValueChanged);
                radiusBox.Minimum = new decimal(0);

                this.strengthBox.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
                this.strengthBox.DecimalPlaces = 4;
                this.strengthBox.Location = new System.Drawing.Point(36, 35);
                this.strengthBox.Name = "strengthBox";
                this.strengthBox.Size = new System.Drawing.Size(130, 20);
                this.strengthBox.TabIndex = 0;
                this.strengthBox.Increment = new decimal(.01);
                // The initial strength comes from the command's Strength, but
                // StrengthBox_ValueChanged writes edits into the command mode's strength field.
                this.strengthBox.Value = (decimal)this.smoothCmd.Strength;
                this.strengthBox.ValueChanged += new EventHandler(this.StrengthBox_ValueChanged);
                strengthBox.Minimum = new decimal(0);

                // Layout stays suspended while the boxes are added, then resumes once, followed by
                // a single explicit layout pass.
                this.SuspendLayout();
                this.Controls.Add(this.radiusBox);
                this.Controls.Add(this.strengthBox);
                // 
                // UISmoothGroup
                // 
                ((System.ComponentModel.ISupportInitialize)(this.radiusBox)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.strengthBox)).EndInit();
                this.ResumeLayout(false);
                this.PerformLayout();
            }
            #endregion

            #region MiscFunctions
            /// <summary>
            /// Each box and its icon label get the same tip text, so hovering over either one
            /// explains the field.
            /// </summary>
            private void AddToolTips()
            {
                IwToolTip toolTip = new IwToolTip();

                toolTip.SetToolTip(this.radiusBox, ResourcesClrNative.Strings.CommandStrings.UISmoothing_Tip_Radius);
                toolTip.SetToolTip(this.radiusLabel, ResourcesClrNative.Strings.CommandStrings.UISmoothing_Tip_Radius);

                toolTip.SetToolTip(this.strengthBox, ResourcesClrNative.Strings.CommandStrings.UISmoothing_Tip_Strength);
                toolTip.SetToolTip(this.strengthLabel, ResourcesClrNative.Strings.CommandStrings.UISmoothing_Tip_Strength);
            }
            #endregion
			#region Event Handler
            /// <summary>
            /// The sender is checked against radiusBox before acting. The displayed value is
            /// converted back from SolidWorks units into the command's units, then the window is
            /// repainted so the change is visible.
            /// </summary>
            private void RadiusBox_ValueChanged(object sender, EventArgs e)
            {
                ParsedNumberBox box = sender as ParsedNumberBox;
                if (box == this.radiusBox)
                {
                    smoothCmd.Radius = SwUtilities.SwToIwUnitValConvert((double)box.Value);
                    SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
            /// <summary>
            /// Strength is unitless, so the box value is stored without conversion.
            /// </summary>
            private void StrengthBox_ValueChanged(object sender, EventArgs e)
            {
                ParsedNumberBox box = sender as ParsedNumberBox;

                if (box == this.strengthBox)
                {
                    smoothCmdMode.strength = (double)box.Value;
                }
            }
            #endregion

            #region Properties
            /// <summary>
            /// The cast yields null when the edit object is not a VPGASubDObject, and the
            /// constructor dereferences it without a check.
            /// </summary>
            private VPGASubDObject Subd
            {
                get
                {
                    return Global.GetEditObject() as VPGASubDObject;
                }
            }
            /// <summary>
            /// Resolved again on each access. It returns null when the current mode is not a
            /// VPGACommandModeDistributor, and it throws when the distributor's current mode is not
            /// exactly VPGASubDSmoothCmdMode, since the type comparison is exact and rejects
            /// subclasses.
            /// </summary>
            private VPGASubDSmoothCmdMode smoothCmdMode
            {
                get
                {
                    var cmdMode = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
                    if (cmdMode != null)
                    {
                        var cmdModeMgr = cmdMode.CommandModeMgr;
                        var command = cmdModeMgr.CurrentCommandMode;
                        if (command.GetType() == typeof(VPGASubDSmoothCmdMode))
                            return command as VPGASubDSmoothCmdMode;
                        else
                            throw new System.Exception();
                    }
                    return null;
                }
            }
            /// <summary>
            /// Uses the same lookup as smoothCmdMode but returns the mode's m_SmoothCmd field, with
            /// the same null and throw cases.
            /// </summary>
            private SmoothCmd smoothCmd
            {
                get
                {
                    var cmdMode = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
                    if (cmdMode != null)
                    {
                        var cmdModeMgr = cmdMode.CommandModeMgr;
                        var command = cmdModeMgr.CurrentCommandMode;
                        if (command.GetType() == typeof(VPGASubDSmoothCmdMode))
                            return (command as VPGASubDSmoothCmdMode).m_SmoothCmd;
                        else
                            throw new System.Exception();
                    }
                    return null;
                }
            }

            #endregion
            #region Disposal
			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				// The components container is released only on an explicit dispose, not on
				// finalization.
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}
            #endregion

            #region Windows Form Stuff
            #region Instance Variables
            /// <summary> 
            /// Required designer variable.
            /// </summary>
            private System.ComponentModel.IContainer components = null;
            /// <summary>
            /// The number boxes are public so code outside the control can reach them.
            /// </summary>
            public ParsedNumberBox radiusBox;
            public ParsedNumberBox strengthBox;
            private Label radiusLabel;
            private Label strengthLabel;
            #endregion
            #region Layout and Design
            #region InitializeComponent()
            // <summary>
            /// Required method for Designer support - do not modify 
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                System.ComponentModel.ComponentResourceManager resources =
                    new System.ComponentModel.ComponentResourceManager(
                    typeof(UISmoothGroup));
                this.radiusLabel = new System.Windows.Forms.Label();
                this.strengthLabel = new System.Windows.Forms.Label();
                this.SuspendLayout();
                // 
                // radiusLabel
                // 
                this.radiusLabel.Image =
                    ((System.Drawing.Image)(resources.GetObject("radiusLabel.Image")));
                this.radiusLabel.Location = new System.Drawing.Point(-1, -2);
                this.radiusLabel.Name = "radiusLabel";
                this.radiusLabel.Size = new System.Drawing.Size(33, 28);
                this.radiusLabel.TabIndex = 4;
                // 
                // strengthLabel
                // 
                this.strengthLabel.Image =
                    ((System.Drawing.Image)(resources.GetObject("strengthLabel.Image")));
                this.strengthLabel.Location = new System.Drawing.Point(0, 34);
                this.strengthLabel.Name = "strengthLabel";
                this.strengthLabel.Size = new System.Drawing.Size(33, 28);
                this.strengthLabel.TabIndex = 5;
                // 
                // UISmoothGroup
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.strengthLabel);
                this.Controls.Add(this.radiusLabel);
                this.Name = "UISmoothGroup";
                this.Size = new System.Drawing.Size(272, 273);
                this.ResumeLayout(false);
            }
            #endregion
            #endregion
            #endregion
        }
        #endregion
        #region LicenseAgreement
        #region References
        /// <summary>
        /// A modal-style EULA window with a read-only scrolling text box and an OK button that
        /// closes it.
        /// </summary>
        public class LicenseAgreement : System.Windows.Forms.Form
        {
            private System.Windows.Forms.Button okButton;
            private System.Windows.Forms.TextBox licenseText;
            private System.ComponentModel.IContainer components;

            public LicenseAgreement()
            {
                InitializeComponent();
                LoadEULA();
                // Placement runs after InitializeComponent, which sets StartPosition to Manual so
                // that the Left and Top values assigned here are honored.
                PlaceWindow();
            }

            /// <summary>
            /// Offsets the window from the top-left corner of the SolidWorks frame, found through
            /// its window handle. With an open model, the feature manager width is added to both
            /// coordinates: a frame at (100, 50) with width 200 gives (315, 250). Without a model
            /// the window goes to (130, 85). Any exception is swallowed, leaving the window at its
            /// default location, and nothing happens when Addin is null.
            /// </summary>
            private void PlaceWindow()
            {
                if (SubdivisionEditor.Addin != null)
                {

                    try
                    {
                        SolidWorks.Interop.sldworks.ModelDoc2 model =
                            SubdivisionEditor.Addin.ActiveModDoc as SolidWorks.Interop.sldworks.ModelDoc2;
                        SolidWorks.Interop.sldworks.Frame edwFrame = SubdivisionEditor.Addin.SwApp.Frame();
                        if (edwFrame != null)
                        {
                            IntPtr wnd = (IntPtr)edwFrame.GetHWndx64();

                            SwUICallback.RECT rect = new SwUICallback.RECT();
                            SwUICallback.GetWindowRect(new HandleRef(SubdivisionEditor.Addin.SubDEditor, wnd), out rect);
                            int top = rect.Top;
                            int left = rect.Left;
                            int newLeft = left + 15;
                            int newTop = top;

                            if (model != null)
                            {
                                int featMgrWidth = model.GetFeatureManagerWidth();
                                newLeft += featMgrWidth;
                                newTop += featMgrWidth;
                            }
                            else
                            {
                                newLeft += 15;
                                newTop += 35;
                            }
                            this.Left = newLeft;
                            this.Top = newTop;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            /// <summary>
            /// Public, so callers can reload the text, which comes from the add-in's string
            /// resources.
            /// </summary>
            public void LoadEULA()
            {
                string EULAStr = SolidWorksImporter.Resources.Strings.EULA.EULA_String;
                this.licenseText.Text = EULAStr;
            }
            /// <summary>
            /// Closing is the only action, and nothing about acceptance is recorded here.
            /// </summary>
            private void okButton_Click(object sender, System.EventArgs e)
            {
                Close();
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            #endregion

            #region Windows Form Designer generated code

            /// <summary>
            /// The read-only multiline text box fills most of the client area, with the OK button
            /// below its right edge. FixedToolWindow prevents resizing, and the manual start
            /// position leaves placement to PlaceWindow.
            /// </summary>
            private void InitializeComponent()
            {
                this.okButton = new System.Windows.Forms.Button();
                this.licenseText = new System.Windows.Forms.TextBox();
                this.SuspendLayout();
                // 
                // okButton
                // 
                this.okButton.Location = new System.Drawing.Point(371, 326);
                this.okButton.Name = "okButton";
                this.okButton.Size = new System.Drawing.Size(93, 23);
                this.okButton.TabIndex = 1;
                this.okButton.Text = "OK";
                this.okButton.UseVisualStyleBackColor = true;
                this.okButton.Click += new System.EventHandler(this.okButton_Click);

                // 
                // licenseText
                // 
                this.licenseText.Location = new System.Drawing.Point(12, 12);
                this.licenseText.Multiline = true;
                this.licenseText.Name = "licenseText";
                this.licenseText.ReadOnly = true;
                this.licenseText.ScrollBars = ScrollBars.Vertical;
                this.licenseText.Size = new System.Drawing.Size(452, 300);
                this.licenseText.TabIndex = 2;
                // 
                // LicenseAgreement
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(476, 361);
                this.Controls.Add(this.licenseText);
                this.Controls.Add(this.okButton);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
                this.Name = "LicenseAgreement";
                this.ShowIcon = false;
                this.StartPosition = FormStartPosition.Manual;
                this.Text = "quadaTro License Agreement";
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }
        #endregion
        #endregion
        #endregion
}
