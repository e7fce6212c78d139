/*
 * Binds one number box to the thicken distance of the current face thicken command, converting
 * between library units and displayed units. The box is set up from the command first, and
 * PropertyChanged is subscribed only afterwards. From then on, changes to ThickenDistance made
 * elsewhere update the box, while user edits are written back to the command and followed by a
 * repaint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolidWorksImporter
{
    public partial class UIThickenGroup : UserControl
    {
        TeltaZo.Platform.VPGASubDObject Subd => TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;

        public UIThickenGroup()
        {
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;
            LoadComboBoxes();
            InitControls();

            ThickenMode.PropertyChanged += ThickenMode_PropertyChanged;
        }

        void ThickenMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TeltaZo.SubdivisionLibrary.FaceThickenCmd mode = sender as TeltaZo.SubdivisionLibrary.FaceThickenCmd;
            if ((mode != null) && e.PropertyName == "ThickenDistance")
            {
                thickenNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(mode.ThickenDistance.DistanceInUnits);
            }
        }

        void InitControls()
        {
            TeltaZo.SubdivisionLibrary.FaceThickenCmd mode = ThickenMode;
            if (mode != null)
            {
                thickenNumberBox.DecimalPlaces = 2;
                // Unlike the extend panel, the range spans -1000 to 1000 in steps of 0.05, so
                // negative thickness values are accepted.
                thickenNumberBox.Increment = .05M;
                thickenNumberBox.Minimum = -1000M;
                thickenNumberBox.Maximum = 1000M;
                thickenNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(mode.ThickenDistance.DistanceInUnits);

                IwToolTip toolTip = new IwToolTip();
                toolTip.SetToolTip(distanceLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIThicken_Distance);
                toolTip.SetToolTip(thickenNumberBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIThicken_Distance);
            }
        }

        void LoadComboBoxes()
        {

        }

        /// <summary>
        /// There is no initialization guard here, so the Value assignment in InitControls also
        /// passes through this handler and writes the converted value back to the command.
        /// </summary>
        void thickenNumberBox_ValueChanged(object sender, EventArgs e)
        {
            ParsedNumberBox numberBox = sender as ParsedNumberBox;
            if (numberBox == thickenNumberBox)
            {
                ThickenMode.ThickenDistance = new TeltaZo.Power.Distance(SwUtilities.SwToIwUnitValConvert(Convert.ToDouble(numberBox.Value)));
                TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }
        }
    }
}
