/*
 * Panel that shows and edits the settings of the current loop-insertion command, keeping four
 * controls and the command in step both ways. The constructor lays out the controls, then
 * InitControls sets each box's range and copies the command's current values into it, and only
 * then is the command's PropertyChanged subscribed. After that, a change made on the command is
 * pushed into the matching control, and a user edit in a control is written back to the command,
 * after which the main window is repainted.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using TeltaZo.Platform;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.SubdivisionLibrary.Resources.UserInput;
using CheckBox = System.Windows.Forms.CheckBox;

#endregion

namespace SolidWorksImporter
{
	public partial class UIInsertLoops : UserControl
	{
		private VPGASubDObject Subd
		{
			get { return Global.GetEditObject() as VPGASubDObject; }
		}

		/// <summary>
		/// Copies one changed command value into its control, picked by property name; other
		/// property names, and a sender that is not an InsertLoopsCmd, are ignored.
		/// </summary>
		void ExtrudeMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var EdgeConnect = sender as InsertLoopsCmd;
			if (EdgeConnect != null)
			{
				switch (e.PropertyName)
				{
				case "SlideParameter":
					slideNumberBox.Value = (decimal) EdgeConnect.SlideParameter;
					break;
				case "NumberSegments":
					LoopCountNumberBox.Value = (decimal) EdgeConnect.NumberSegments;
					break;
				case "PinchParameter":
					pinchNumberBox.Value = (decimal) EdgeConnect.PinchParameter;
					break;
				case "CosmeticEdge":
					preserveShapeCheck.Checked = EdgeConnect.CosmeticEdge;
					break;
				}
			}
		}

		/// <summary>
		/// InitializeComponent must run first so the boxes exist before InitControls sets their
		/// ranges and values.
		/// </summary>
		public UIInsertLoops()
		{
			InitializeComponent();
			BackColor = SubdivisionEditor.Addin.backColor;
			InitControls();
			EdgeConnect.PropertyChanged += ExtrudeMode_PropertyChanged;
		}

		private void InitControls()
		{
			// If there is no command, the controls keep their designer defaults and get no
			// tooltips.
			var EdgeConnect = this.EdgeConnect;
			if (EdgeConnect != null)
			{
				// Each range is set before the command's value is copied in; slide spans -100 to
				// 100 in steps of 1, pinch spans -360 to 360 in steps of 5.
				slideNumberBox.DecimalPlaces = 2;
				slideNumberBox.Increment = 1;
				slideNumberBox.Minimum = -100;
				slideNumberBox.Maximum = 100;
				slideNumberBox.Value = (decimal) EdgeConnect.SlideParameter;

				LoopCountNumberBox.Increment = 1;
				LoopCountNumberBox.Minimum = 1;
				LoopCountNumberBox.Maximum = 1000;
				LoopCountNumberBox.Value = (decimal) EdgeConnect.NumberSegments;

				pinchNumberBox.DecimalPlaces = 2;
				pinchNumberBox.Increment = 5;
				pinchNumberBox.Minimum = -360;
				pinchNumberBox.Maximum = 360;
				pinchNumberBox.Value = (decimal) EdgeConnect.PinchParameter;

				preserveShapeCheck.Checked = EdgeConnect.CosmeticEdge;

				IwToolTip ToolTip = new IwToolTip();
				ToolTip.SetToolTip(preserveShapeCheck, CommandStrings.UIInsertLoop_PreserveShape);
				ToolTip.SetToolTip(sectionsLabel, CommandStrings.UIInsertLoop_Count);
				ToolTip.SetToolTip(LoopCountNumberBox, CommandStrings.UIInsertLoop_Count);
				ToolTip.SetToolTip(scaleLabel, CommandStrings.UIInsertLoop_Slide);
				ToolTip.SetToolTip(slideNumberBox, CommandStrings.UIInsertLoop_Slide);
				ToolTip.SetToolTip(angleLabel, CommandStrings.UIInsertLoop_Pinch);
				ToolTip.SetToolTip(pinchNumberBox, CommandStrings.UIInsertLoop_Pinch);
			}
		}

		#region Events

		private void preserveShapeCheck_CheckedChanged(object sender, EventArgs e)
		{
			// Only the preserve-shape box writes CosmeticEdge; the main window is repainted even
			// when there is no command.
			var CheckBox = sender as CheckBox;
			if (CheckBox==preserveShapeCheck)
			{
				if (EdgeConnect != null)
					EdgeConnect.CosmeticEdge = CheckBox.Checked;
				GlobalFramework.UICallback.RepaintMainWindow();
			}
		}

		private void LoopCountNumberBox_ValueChanged(object sender, EventArgs e)
		{
			var ParsedNumberBox = sender as ParsedNumberBox;
			if (ParsedNumberBox==LoopCountNumberBox && EdgeConnect != null)
			{
				// The cast drops any fraction of the box value, so 3.0 becomes 3 segments.
				EdgeConnect.NumberSegments = (int) ParsedNumberBox.Value ;
				GlobalFramework.UICallback.RepaintMainWindow();
			}
		}

		private void slideNumberBox_ValueChanged(object sender, EventArgs e)
		{
			var ParsedNumberBox = sender as ParsedNumberBox;
			if (ParsedNumberBox==slideNumberBox && EdgeConnect != null)
			{
				EdgeConnect.SlideParameter = (int) ParsedNumberBox.Value;
				GlobalFramework.UICallback.RepaintMainWindow();
			}
		}

		private void pinchNumberBox_ValueChanged(object sender, EventArgs e)
		{
			var ParsedNumberBox = sender as ParsedNumberBox;
			if (ParsedNumberBox==pinchNumberBox && EdgeConnect != null)
			{
				EdgeConnect.PinchParameter = (int) ParsedNumberBox.Value;
				GlobalFramework.UICallback.RepaintMainWindow();
			}
		}

		#endregion Events
	}
}
