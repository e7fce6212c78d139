/*
 * Builds the options panel for the bridge command: a segment-count box, start and end weight
 * boxes, and an Extended Bridge check box that is shown only in some cases. Values flow both ways.
 * Each box's ValueChanged handler writes into the TopoBridgeCmd returned by BridgeMode and
 * repaints the main window, while BridgeMode_PropertyChanged copies model changes back into the
 * boxes. BridgeMode and bridgeCmdMode are looked up again from the global command-mode controller
 * on every access, so the panel keeps no reference to the command. The constructor's order
 * matters: the boxes must exist before InitControls gives them limits and values.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using TeltaZo.SubdivisionLibrary;
using TeltaZo.Power;
using TeltaZo.Platform;
using TeltaZo.Platform.SubDCommandModes;
using TeltaZo.SubdivisionLibrary.GlobalFramework;

namespace SolidWorksImporter
{
	public class UIBridgeGroup : UserControl
	{
		#region Class Variable(s)
		/// <summary>
		/// Designer container. InitializeComponent never assigns it, so Dispose only forwards to
		/// the base class, which disposes the controls added to Controls.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Label segmentsLabel;
		private ParsedNumberBox segmentsNumberBox;
		private ParsedNumberBox endWtNumberBox;
		private Label endWtLabel;
		private ParsedNumberBox startWtNumberBox;
		private Label startWtLabel;
		/// <summary>
		/// Created on every construction, but placed on the panel only when an edge selection
		/// exists.
		/// </summary>
		private CheckBox extendedBridgeCheckBox;
		#endregion

		#region Class Construction Destruction
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIBridgeGroup));
			this.segmentsLabel = new System.Windows.Forms.Label();
			this.endWtLabel = new System.Windows.Forms.Label();
			this.startWtLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// segmentsLabel
			// 
			this.segmentsLabel.Image = ((System.Drawing.Image)(resources.GetObject("segmentsLabel.Image")));
			this.segmentsLabel.Location = new System.Drawing.Point(4, 3);
			this.segmentsLabel.Name = "segmentsLabel";
			this.segmentsLabel.Size = new System.Drawing.Size(22, 18);
			this.segmentsLabel.TabIndex = 7;
			// 
			// endWtLabel
			// 
			this.endWtLabel.Image = ((System.Drawing.Image)(resources.GetObject("endWtLabel.Image")));
			this.endWtLabel.Location = new System.Drawing.Point(0, 61);
			this.endWtLabel.Name = "endWtLabel";
			this.endWtLabel.Size = new System.Drawing.Size(31, 18);
			this.endWtLabel.TabIndex = 15;
			// 
			// startWtLabel
			// 
			this.startWtLabel.Image = ((System.Drawing.Image)(resources.GetObject("startWtLabel.Image")));
			this.startWtLabel.Location = new System.Drawing.Point(0, 32);
			this.startWtLabel.Name = "startWtLabel";
			this.startWtLabel.Size = new System.Drawing.Size(31, 18);
			this.startWtLabel.TabIndex = 13;
			this.startWtLabel.Click += new System.EventHandler(this.startWtLabel_Click);
			// 
			// UIBridgeGroup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.endWtLabel);
			this.Controls.Add(this.segmentsLabel);
			this.Controls.Add(this.startWtLabel);
			this.Name = "UIBridgeGroup";
			this.Size = new System.Drawing.Size(200, 200);
			this.ResumeLayout(false);

		}

		#endregion
		#endregion

		#region Class Properties
		/// <summary>
		/// Null whenever there is no edited object or it is not a VPGASubDObject.
		/// </summary>
		private VPGASubDObject Subd
		{
			get { return Global.GetEditObject() as VPGASubDObject; }
		}

		/// <summary>
		/// Returns the bridge command mode only when the top-level mode is a
		/// VPGACommandModeDistributor whose inner mode is exactly VPGABridgeCmdMode. The GetType()
		/// comparison rejects subclasses, and every other case yields null.
		/// </summary>
		private VPGABridgeCmdMode bridgeCmdMode
		{
			get
			{
				if (Global.CommandModeController.CurrentCommandMode is VPGACommandModeDistributor)
				{
					var VPGACommandModeDistributor = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
					AbstractCommandMode currentMode = VPGACommandModeDistributor.CommandModeMgr.CurrentCommandMode;
					if (currentMode.GetType() == typeof(VPGABridgeCmdMode))
					{
						return currentMode as VPGABridgeCmdMode;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Uses the same lookup as bridgeCmdMode but returns the mode's WorkingCommand. It returns
		/// null when the top-level mode is not a distributor, and throws when the distributor is
		/// running any other mode.
		/// </summary>
		private TopoBridgeCmd BridgeMode
		{
			get
			{
				if (Global.CommandModeController.CurrentCommandMode is VPGACommandModeDistributor)
				{
					var VPGACommandModeDistributor = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
					AbstractCommandMode currentMode = VPGACommandModeDistributor.CommandModeMgr.CurrentCommandMode;
					if (currentMode.GetType() == typeof(VPGABridgeCmdMode))
					{
                        VPGABridgeCmdMode bridgeCmdMode = currentMode as VPGABridgeCmdMode;
                        return bridgeCmdMode.WorkingCommand;
					}
					else
					{
						throw new Exception();
					}
				}
				return null;
			}
		}
		#endregion

		#region Class Constructor
		/// <summary>
		/// Setup runs in a fixed order: designer labels, number boxes, check box, limits and values
		/// read from BridgeMode, and last the subscription to the model's PropertyChanged.
		/// </summary>
		public UIBridgeGroup()
		{
			InitializeComponent();
			InitParsedNumberBoxes();
			this.BackColor = SubdivisionEditor.Addin.backColor;
			InitRetopoTools();
			InitControls();
			BridgeMode.PropertyChanged += BridgeMode_PropertyChanged;
		}

		private void InitParsedNumberBoxes()
		{
			// Each box's ValueChanged handler is attached here, before InitControls assigns Value,
			// so any ValueChanged raised by that first assignment already writes to BridgeMode.
			segmentsNumberBox = new ParsedNumberBox();
			((System.ComponentModel.ISupportInitialize)(this.segmentsNumberBox)).BeginInit();
			this.segmentsNumberBox.Location = new System.Drawing.Point(36, 3);
			this.segmentsNumberBox.Name = "segmentsNumberBox";
			this.segmentsNumberBox.Size = new System.Drawing.Size(130, 20);
			this.segmentsNumberBox.TabIndex = 0;
			this.segmentsNumberBox.ValueChanged += new System.EventHandler(this.segmentsNumberBox_ValueChanged);
			endWtNumberBox = new ParsedNumberBox();
			((System.ComponentModel.ISupportInitialize)(this.endWtNumberBox)).BeginInit();
			this.endWtNumberBox.Location = new System.Drawing.Point(36, 61);
			this.endWtNumberBox.Name = "endWtNumberBox";
			this.endWtNumberBox.Size = new System.Drawing.Size(130, 20);
			this.endWtNumberBox.TabIndex = 2;
			this.endWtNumberBox.ValueChanged += new System.EventHandler(this.endWtNumberBox_ValueChanged);
			startWtNumberBox = new ParsedNumberBox();
			((System.ComponentModel.ISupportInitialize)(this.startWtNumberBox)).BeginInit();
			this.startWtNumberBox.Location = new System.Drawing.Point(36, 32);
			this.startWtNumberBox.Name = "startWtNumberBox";
			this.startWtNumberBox.Size = new System.Drawing.Size(130, 20);
			this.startWtNumberBox.TabIndex = 1;
			this.startWtNumberBox.ValueChanged += new System.EventHandler(this.startWtNumberBox_ValueChanged);
			// Segments take whole numbers with functions off, while both weights are unitless and
			// share a slider step of 5.
			this.segmentsNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Integer;
			this.segmentsNumberBox.AllowFunctions = false;
			this.startWtNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
			this.endWtNumberBox.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
			this.startWtNumberBox.SliderIncrement = 5;
			this.endWtNumberBox.SliderIncrement = 5;

			this.Controls.Add(this.endWtNumberBox);
			this.Controls.Add(this.startWtNumberBox);
			this.Controls.Add(this.segmentsNumberBox);
			((System.ComponentModel.ISupportInitialize)(this.segmentsNumberBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.endWtNumberBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.startWtNumberBox)).EndInit();
		}

		private void InitRetopoTools()
		{
			this.extendedBridgeCheckBox = new System.Windows.Forms.CheckBox();

			this.extendedBridgeCheckBox.Location = new System.Drawing.Point(4, 90);
			this.extendedBridgeCheckBox.Margin = new Padding(4);
			this.extendedBridgeCheckBox.Name = "ExtendedBridgeCheck";
			this.extendedBridgeCheckBox.Size = new System.Drawing.Size(160, 17);
			this.extendedBridgeCheckBox.TabIndex = 0;
			this.extendedBridgeCheckBox.Text = "Extended Bridge";
            this.extendedBridgeCheckBox.UseVisualStyleBackColor = true;
            this.extendedBridgeCheckBox.CheckedChanged += ExtendedBridgeMode_CheckBoxChecked;

			// If the current selection is not a PolyEdgeSelection, or has no elements, the method
			// returns and the check box is never added to the panel.
			var selection = Subd.SubDExec.CurrentSelection as PolyEdgeSelection;
			if (selection == null || selection.GetSelectionCount() == 0)
			{
				return;
			}
			this.Controls.Add(this.extendedBridgeCheckBox);
		}

		private void InitControls()
		{
			// Without a bridge command the boxes keep their default limits and values, and
			// UpdateUI is skipped.
			var bridgeMode = BridgeMode;
			if (bridgeMode == null)
				return;

			#region Number of segments
			// Segments range from 1 to 1000 in steps of 1, starting at the command's current
			// count.
			segmentsNumberBox.Increment = new decimal(1);
			segmentsNumberBox.Minimum = new decimal(1);
			segmentsNumberBox.Maximum = new decimal(1000);
			segmentsNumberBox.Value = new decimal(bridgeMode.NumberSegments);
			#endregion
			#region Start Weight
			// Both weights allow -1000 to 1000 with two decimals and a 0.5 step. new
			// decimal(double) converts the command's weight, so 1.25 becomes 1.25m.
			startWtNumberBox.DecimalPlaces = 2;
			startWtNumberBox.Increment = new decimal(0.5);
			startWtNumberBox.Minimum = new decimal(-1000);
			startWtNumberBox.Maximum = new decimal(1000);
			startWtNumberBox.Value = new decimal(bridgeMode.StartWeight);
			#endregion
			#region End Weight
			endWtNumberBox.DecimalPlaces = 2;
			endWtNumberBox.Increment = new decimal(0.5);
			endWtNumberBox.Minimum = new decimal(-1000);
			endWtNumberBox.Maximum = new decimal(1000);
			endWtNumberBox.Value = new decimal(bridgeMode.EndWeight);
			#endregion

			// Each label and its box share one tooltip string.
			IwToolTip toolTip = new IwToolTip();
			toolTip.SetToolTip(segmentsLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIBridge_Segments);
			toolTip.SetToolTip(segmentsNumberBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIBridge_Segments);
			toolTip.SetToolTip(startWtLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIBridge_StartWeight);
			toolTip.SetToolTip(startWtNumberBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIBridge_StartWeight);
			toolTip.SetToolTip(endWtLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIBridge_EndWeight);
			toolTip.SetToolTip(endWtNumberBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIBridge_EndWeight);

            UpdateUI();
		}

		/// <summary>
		/// Enables the three boxes unless symmetry is on and at most one item is selected. With
		/// symmetry on, a selection count of 1 disables them and a count of 2 enables them. Nothing
		/// changes when there is no edit object or executive, and the check box is left as it is.
		/// </summary>
		public void UpdateUI()
		{
			var editObject = Global.GetEditObject() as VPGASubDObject;
			if (editObject != null)
			{
				SubDExecutive subdExec = editObject.SubDExec;

				if (subdExec != null)
				{
                    bool enabled = (!subdExec.UsingSymmetry || subdExec.CurrentSelection.GetSelectionCount() > 1);
					startWtNumberBox.Enabled = enabled;
					segmentsNumberBox.Enabled = enabled;
					endWtNumberBox.Enabled = enabled;
				}
			}
		}
        #endregion

        #region Class Event Methods
        /// <summary>
        /// Copies model changes into the matching box, chosen by property name. Senders that are
        /// not a TopoBridgeCmd are ignored.
        /// </summary>
        private void BridgeMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var bridgeMode = sender as TopoBridgeCmd;
            IwPropertyChangedEventArgs args = e as IwPropertyChangedEventArgs;

            if (bridgeMode != null)
            {
                if (e.PropertyName == "NumberSegments")
                {
                    // When the event is an IwPropertyChangedEventArgs with UpdateCommand false,
                    // the segment minimum rises from 1 to 2 before the value is set. Plain
                    // PropertyChangedEventArgs leave the minimum unchanged.
                    if (args != null && (args.UpdateCommand == false))
                    {
                        segmentsNumberBox.Minimum = 2;
                    }
                    // segmentsNumberBox_ValueChanged is attached to this box, so any ValueChanged
                    // raised here writes the count back into BridgeMode.
                    segmentsNumberBox.Value = bridgeMode.NumberSegments;
                }
                else if (e.PropertyName == "StartWeight")
                {
                    startWtNumberBox.Value = (decimal)bridgeMode.StartWeight;
                }
                else if (e.PropertyName == "EndWeight")
                {
                    endWtNumberBox.Value = (decimal)bridgeMode.EndWeight;
                }
            }
        }

		/// <summary>
		/// Sets the flag on both the command mode and its working command before
		/// SendCurrentCommand, so the command sent already carries the new state. The main window
		/// is repainted afterwards.
		/// </summary>
		private void ExtendedBridgeMode_CheckBoxChecked(object sender, EventArgs e)
		{
			CheckBox extenedBridgeCheckBox = sender as CheckBox;
			bridgeCmdMode.ExtendedBridgeMode = extenedBridgeCheckBox.Checked;
			BridgeMode.extendedBridge = extenedBridgeCheckBox.Checked;
			bridgeCmdMode.SendCurrentCommand();
			UICallback.RepaintMainWindow();
		}

		private void segmentsNumberBox_ValueChanged(object sender, EventArgs e)
		{
			ParsedNumberBox number = sender as ParsedNumberBox;

			// The sender check ties the handler to its own box, and the (int) cast drops any
			// fraction of the decimal value.
			if (number == segmentsNumberBox)
			{
				BridgeMode.NumberSegments = (int)number.Value;
				UICallback.RepaintMainWindow();
			}
		}

		private void rot1NumberBox_ValueChanged(object sender, EventArgs e)
		{
		}

		private void rot2NumberBox_ValueChanged(object sender, EventArgs e)
		{
		}

		private void startWtNumberBox_ValueChanged(object sender, EventArgs e)
		{
			ParsedNumberBox number = sender as ParsedNumberBox;

			if (number == startWtNumberBox)
			{
				// The decimal is converted to double for the command, and the end-weight handler
				// below does the same.
				BridgeMode.StartWeight = (double)number.Value;
				UICallback.RepaintMainWindow();
			}
		}

		private void endWtNumberBox_ValueChanged(object sender, EventArgs e)
		{
			ParsedNumberBox number = sender as ParsedNumberBox;

			if (number == endWtNumberBox)
			{
				BridgeMode.EndWeight = (double)number.Value;
				UICallback.RepaintMainWindow();
			}
		}
		#endregion

		private void startWtLabel_Click(object sender, EventArgs e)
		{

		}
	}
}
