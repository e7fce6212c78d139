/*
 * Binds one number box to the extension distance of the current topology extend command,
 * converting between library units and displayed units in both directions. The constructor first
 * configures the box and pushes the starting distance into the command. Only then does it set
 * m_init and subscribe to the command's PropertyChanged, so outside changes to ExtensionDistance
 * are shown in the box, while user edits go back to the command and trigger a repaint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolidWorksImporter
{
    public partial class UIExtendGroup : UserControl
    {
        /// <summary>
        /// Stays false during construction so that the Value assignment in InitControls does not
        /// write back to the command.
        /// </summary>
        bool m_init;
        TeltaZo.Platform.VPGASubDObject Subd => TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;

        public UIExtendGroup()
        {
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;
            LoadComboBoxes();
            InitControls();
            m_init = true;

            ExtendMode.PropertyChanged += ExtendMode_PropertyChanged;
        }

        void ExtendMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TeltaZo.SubdivisionLibrary.TopoExtendCmd mode = sender as TeltaZo.SubdivisionLibrary.TopoExtendCmd;
            // Only ExtensionDistance changes are mirrored into the box; other property
            // notifications are ignored.
            if ((mode != null) && e.PropertyName == "ExtensionDistance")
            {
                extendNumberBox.Value = (decimal)(SwUtilities.IwToSwUnitValConvert(mode.ExtensionDistance.DistanceInUnits));
            }
        }

        void InitControls()
        {
            TeltaZo.SubdivisionLibrary.TopoExtendCmd mode = ExtendMode;
            if (mode != null)
            {
                extendNumberBox.DecimalPlaces = 2;
                extendNumberBox.Increment = 1.0M;
                // The lower bound is a small positive number rather than zero, so zero and
                // negative distances cannot be entered.
                extendNumberBox.Minimum = (decimal)TeltaZo.IwGeometry.IwMath.EffectiveZeroSquareRoot;
                extendNumberBox.Maximum = 1000000M;
                extendNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(mode.InitialExtendDistance);

                // The magnitude type and the starting distance are set between SkipUpdates and
                // ResumeUpdates; keep these two calls paired.
                mode.SkipUpdates();
                mode.MagnitudeType = TeltaZo.SubdivisionLibrary.IwMagnitudeType.AbsoluteType;
                mode.ExtensionDistance = new TeltaZo.Power.Distance(mode.InitialExtendDistance);
                mode.ResumeUpdates();

                IwToolTip toolTip = new IwToolTip();
                toolTip.SetToolTip(distanceLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIExtend_Distance);
                toolTip.SetToolTip(extendNumberBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIExtend_Distance);
            }
        }
        
        void LoadComboBoxes()
        {

        }

        void extendNumberBox_ValueChanged(object sender, EventArgs e)
        {
            if (m_init)
            {
                ParsedNumberBox numberBox = sender as ParsedNumberBox;
                if (numberBox == extendNumberBox)
                {
                    // Converts the displayed value back to library units before storing it on the
                    // command.
                    ExtendMode.ExtensionDistance = new TeltaZo.Power.Distance(SwUtilities.SwToIwUnitValConvert(Convert.ToDouble(numberBox.Value)));
                    TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void magnitudeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }

        private void extTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }
    }
}
