/*
 * Binds the edge extrude command exposed as EdgeExtrudeMode to three controls: a height distance,
 * a width percentage and a normal computation choice. The constructor fills the combo and seeds
 * the boxes from the command. Only after that does it subscribe to the command's PropertyChanged,
 * so later command changes refresh the boxes. User edits in any control are written to the
 * command, followed by a main window repaint. Heights are converted with SwUtilities between the
 * command's units and the displayed units in both directions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;

using TeltaZo.Platform;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.SubdivisionLibrary.UI;
using TeltaZo.SubdivisionLibrary.UI.Common;

namespace SolidWorksImporter
{
  public partial class UIEdgeExtrudeGroup : UserControl
  {
    private VPGASubDObject Subd
    {
      get { return Global.GetEditObject() as VPGASubDObject; }
    }

    public UIEdgeExtrudeGroup()
    {
      InitializeComponent();
      LoadComboBoxes();
      BackColor = SubdivisionEditor.Addin.backColor;
      InitControls();

      EdgeExtrudeMode.PropertyChanged += EdgeExtrudeMode_PropertyChanged;
    }

    void EdgeExtrudeMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      EdgeExtrudeCmd cmd = sender as EdgeExtrudeCmd;
      if(cmd != null)
      {
        // The height arrives in command units and is converted for display;
        // extrudeDistNumberBox_ValueChanged applies the reverse conversion.
        if(String.Compare(e.PropertyName, "ExtrudeHeightDistance") == 0)
        {
          extrudeDistNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(cmd.ExtrudeHeightDistance.DistanceInUnits);
        }
        else if(String.Compare(e.PropertyName, "ExtrudeParameter") == 0)
        {
          extrudeWidthNumBox.Value = (decimal)cmd.ExtrudeParameter;
        }
      }
    }

    private void InitControls()
    {
      EdgeExtrudeCmd edgeExtrudeCmd = EdgeExtrudeMode;
      if(edgeExtrudeCmd != null)
      {
        extrudeDistNumberBox.DecimalPlaces = 2;
        extrudeDistNumberBox.Increment = (decimal)1.0;
        // Heights may be negative, with two decimals, within plus or minus one million display
        // units.
        extrudeDistNumberBox.Minimum = -1000000;
        extrudeDistNumberBox.Maximum = 1000000;
        extrudeDistNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(edgeExtrudeCmd.ExtrudeHeightDistance.DistanceInUnits);

        // The edge type is switched to percent between SkipUpdates and ResumeUpdates, which
        // matches the Percent unit type given to the width box.
        edgeExtrudeCmd.SkipUpdates();
        edgeExtrudeCmd.ExtrudeEdgeType = IwMagnitudeType.ePercent;
        edgeExtrudeCmd.ResumeUpdates();

        extrudeWidthNumBox.Value = (decimal)edgeExtrudeCmd.ExtrudeParameter;
        extrudeWidthNumBox.DecimalPlaces = 2;
        extrudeWidthNumBox.Increment = (decimal)1;
        // User width entries are held between 5 and 95 percent.
        extrudeWidthNumBox.Minimum = 5;
        extrudeWidthNumBox.Maximum = 95;
      }
    }

    private void LoadComboBoxes()
    {
      normalTypeCombo.Items.Clear();
      // Only the first two names are offered. Enum.GetNames orders names by value, and
      // normalTypeCombo_SelectedIndexChanged casts the item index straight to the enum, so index 0
      // and 1 must equal those values.
      string[] strNormalTypeNames = Enum.GetNames(typeof(IwNormalComputationType));
      normalTypeCombo.Items.Add(strNormalTypeNames[0]);
      normalTypeCombo.Items.Add(strNormalTypeNames[1]);
      normalTypeCombo.SelectedItem = strNormalTypeNames[0];
      // The command is set to eComputedPerEdge here, after the selection, whatever the selection
      // handler wrote.
      EdgeExtrudeMode.NormalComputationType = IwNormalComputationType.eComputedPerEdge;
    }

    private void extrudeDistNumberBox_ValueChanged(object sender, EventArgs e)
    {
      ParsedNumberBox numberBox = sender as ParsedNumberBox;
      if(numberBox == extrudeDistNumberBox)
      {
        EdgeExtrudeMode.ExtrudeHeightDistance = new Distance(SwUtilities.SwToIwUnitValConvert((double)numberBox.Value));
        GlobalFramework.UICallback.RepaintMainWindow();
      }
    }

    private void extrudeWidthNumBox_ValueChanged(object sender, EventArgs e)
    {
      ParsedNumberBox numberBox = sender as ParsedNumberBox;
      if(numberBox == extrudeWidthNumBox)
      {
        // The percentage is passed on unchanged, e.g. 50 in the box sets ExtrudeParameter to 50.
        EdgeExtrudeMode.ExtrudeParameter = (double)numberBox.Value;
        GlobalFramework.UICallback.RepaintMainWindow();
      }
    }

    private void edgeTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    private void normalTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      ComboBox comboBox = sender as ComboBox;
      if(comboBox != null)
      {
        EdgeExtrudeMode.NormalComputationType = (IwNormalComputationType)normalTypeCombo.SelectedIndex;
        GlobalFramework.UICallback.RepaintMainWindow();
      }
    }
  }
}
