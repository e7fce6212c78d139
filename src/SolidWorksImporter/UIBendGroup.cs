/*
 * Displays and edits the bend command exposed as BendMode. The constructor builds the controls,
 * seeds the snap angle, then subscribes to the command's PropertyChanged so the read-only angle
 * label follows BendAngle. Snap-angle edits go back to the command and repaint the main window.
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
  public partial class UIBendGroup : UserControl
  {
    private VPGASubDObject Subd
    {
      get { return Global.GetEditObject() as VPGASubDObject; }
    }

    public UIBendGroup()
    {
      InitializeComponent();
      InitControls();
      BackColor = SubdivisionEditor.Addin.backColor;

      BendMode.PropertyChanged += BendMode_PropertyChanged;
    }

    void BendMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Events from senders that are not a BendSelectedCmd are ignored, and only a BendAngle
      // change updates the label.
      BendSelectedCmd cmd = sender as BendSelectedCmd;
      if(cmd != null)
      {
        if(String.Compare(e.PropertyName, "BendAngle") == 0)
        {
          double angleValue = cmd.BendAngle.InDegrees();
          // Rounding to three places keeps the label short, e.g. 30.12345 degrees shows as
          // 30.123°.
          angleValue = Math.Round(angleValue, 3);
          angleTextBox.Text = angleValue.ToString() + "°";
        }
      }
    }

    private void InitControls()
    {
      BendSelectedCmd bendMode = BendMode;
      // Defaults are applied only when the command exists, and the range 1 to 180 is set before
      // the value so 45 falls inside it.
      if(bendMode != null)
      {
        angleTextBox.Text = "0.0°";
        
        snapAngleNumberBox.DecimalPlaces = 0;
        snapAngleNumberBox.Increment = (decimal)1.0;
        snapAngleNumberBox.Minimum = 1;
        snapAngleNumberBox.Maximum = 180;
        snapAngleNumberBox.Value = 45;
      }
    }

    private void snapAngleNumberBox_ValueChanged(object sender, EventArgs e)
    {
      ParsedNumberBox numberBox = sender as ParsedNumberBox;
      if(numberBox == snapAngleNumberBox)
      {
        // DecimalPlaces is 0, so the int cast keeps whole degrees.
        BendMode.SnapAngleDeg = (int)numberBox.Value;
        GlobalFramework.UICallback.RepaintMainWindow();
      }
    }

    private void angleLabel_Click(object sender, EventArgs e)
    {

    }

    private void angleTextBox_TextChanged(object sender, EventArgs e)
    {

    }
  }
}
