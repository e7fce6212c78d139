/*
 * Shows the quality and conversion-type drop-downs used when turning a subdivision object into a
 * SolidWorks model. Each choice is written to SwAddin.SubDToSW and, when a VPGASubDObject is being
 * edited, to its executive by casting the list index to the matching enum. The constructor fills
 * both lists from the given object or from defaults, and that selection already runs the handlers.
 */
using System.Windows.Forms;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary.Resources.Strings;

namespace SolidWorksImporter
{
	public class UIConversionOptions : UserControl
	{
		#region Class Variable(s)
		private System.ComponentModel.IContainer components;

		private ComboBox comboBox1;
		private Label qualityLabel;
		private Label typeLabel;
		private ComboBox typeCombo;
		/// <summary>
		/// Panel width just after InitializeComponent. Resize uses it as the threshold for widening
		/// group boxes.
		/// </summary>
		private int minSize;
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
			comboBox1 = new System.Windows.Forms.ComboBox();
			qualityLabel = new System.Windows.Forms.Label();
			typeLabel = new System.Windows.Forms.Label();
			typeCombo = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();

			comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBox1.FormattingEnabled = true;
			comboBox1.Items.AddRange(new object[] {
			TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIConversionOpts_Coarse,
            TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIConversionOpts_Medium,
			TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIConversionOpts_Fine,
			TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIConversionOpts_VeryFine});
			comboBox1.Location = new System.Drawing.Point(36, 19);
			comboBox1.Name = "comboBox1";
			comboBox1.Size = new System.Drawing.Size(130, 21);
			comboBox1.TabIndex = 0;
			comboBox1.SelectedIndexChanged += new System.EventHandler(comboBox1_SelectedIndexChanged);
			// 
			// qualityLabel
			// 

			qualityLabel.AutoSize = true;
			qualityLabel.Location = new System.Drawing.Point(4, 2);
			qualityLabel.Name = "qualityLabel";
			qualityLabel.Size = new System.Drawing.Size(42, 13);
			qualityLabel.TabIndex = 1;
			qualityLabel.Text = CommandStrings.UIConversionOpts_Quality;
			// 
			// typeLabel
			// 
			typeLabel.AutoSize = true;
			typeLabel.Location = new System.Drawing.Point(4, 44);
			typeLabel.Name = "typeLabel";
			typeLabel.Size = new System.Drawing.Size(34, 13);
			typeLabel.TabIndex = 3;
			typeLabel.Text = CommandStrings.UIConversionOpts_Type;
			// 
			// typeCombo
			// 
			typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			typeCombo.FormattingEnabled = true;
			typeCombo.Items.AddRange(new object[] {
			TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIConversionOpts_Normal,
			TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIConversionOpts_1To1Planar,
			TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIConversionOpts_1To1Nurbs,
			TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIConversionOpts_ProxyBox});
			typeCombo.Location = new System.Drawing.Point(36, 61);
			typeCombo.Name = "typeCombo";
			typeCombo.Size = new System.Drawing.Size(130, 21);
			typeCombo.TabIndex = 2;
			typeCombo.SelectedIndexChanged += new System.EventHandler(typeCombo_SelectedIndexChanged);
			// 
			// UIConversionOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(typeLabel);
			this.Controls.Add(typeCombo);
			this.Controls.Add(qualityLabel);
			this.Controls.Add(comboBox1);
			this.Name = "UIConversionOptions";
			this.Size = new System.Drawing.Size(171, 89);
			this.Resize += new System.EventHandler(UIConversionOptions_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion

		#region Class Properties
		#endregion

		#region Class Constructor
		public UIConversionOptions(VPGASubDObject subd)
		{
			InitializeComponent();

			// initialize the drop down to selected subd options, or default options
			if (subd != null)
			{
				// Enum values are used as list positions, so the item order must match the order
				// of SubDQuality and SubDConversionType.
				comboBox1.SelectedIndex = (int)subd.SubDExec.SubDConversionQuality;
				typeCombo.SelectedIndex = (int)subd.SubDExec.SubDConversionType;
			}
			else
			{
				// The defaults select the second quality entry (Medium) and the first type entry
				// (Normal).
				comboBox1.SelectedIndex = (int)1;
				typeCombo.SelectedIndex = (int)0;
			}

			minSize = this.Width;

			this.BackColor = SubdivisionEditor.Addin.backColor;

			IwToolTip toolTip = new IwToolTip();

			toolTip.SetToolTip(qualityLabel, CommandStrings.UIConversion_Quality);
			toolTip.SetToolTip(comboBox1, CommandStrings.UIConversion_Quality);

			toolTip.SetToolTip(typeLabel, CommandStrings.UIConversion_Type);
			toolTip.SetToolTip(typeCombo, CommandStrings.UIConversion_Type);
		}
		#endregion

		#region Class Event Methods
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The addin setting is updated even when no VPGASubDObject is being edited.
			SwAddin.SubDToSW.SubdivisionQuality = comboBox1.SelectedIndex;

			VPGASubDObject subd = Global.GetEditObject() as VPGASubDObject;
			if (subd != null)
			{
				subd.SubDExec.SubDConversionQuality = (TeltaZo.SubdivisionLibrary.IwSSExec.SubDQuality)comboBox1.SelectedIndex;
			}
		}

		private void typeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			VPGASubDObject subd = Global.GetEditObject() as VPGASubDObject;
			if (subd != null)
			{
				subd.SubDExec.SubDConversionType = (TeltaZo.SubdivisionLibrary.IwSSExec.SubDConversionType)typeCombo.SelectedIndex;
			}

			SwAddin.SubDToSW.ConversionType = typeCombo.SelectedIndex;
		}

		/// <summary>
		/// Each direct GroupBox child gets the feature-manager width minus 20, but only when that
		/// width is positive and the width plus 20 exceeds minSize. With minSize 171, a width of
		/// 300 gives 280, while 140 leaves the group unchanged because 160 is not above 171.
		/// </summary>
		private void UIConversionOptions_Resize(object sender, System.EventArgs e)
		{
			UIConversionOptions me = sender as UIConversionOptions;
			Control.ControlCollection myCollections = me.Controls;
			int count = myCollections.Count;
			for (int ix = 0; ix < count; ix++)
			{
				Control thisControl = myCollections[ix];
				if (thisControl.GetType() == typeof(GroupBox))
				{
					GroupBox myGroup = thisControl as GroupBox;
					int featMgrWidth = SwUtilities.GetFeatureManagerWidth();
					int pad = 20;
					int outerEdge = featMgrWidth + pad;
					if (featMgrWidth > 0 && outerEdge > minSize)
					{
						myGroup.Width = featMgrWidth - pad;
					}
				}
			}
		}
		#endregion
	}
}
