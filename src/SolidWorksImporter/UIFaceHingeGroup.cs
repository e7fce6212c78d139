/*
 * Panel that shows and edits the active face hinge command's two parameters: how many sections it
 * makes and its rotation angle. On construction it fetches the command from the active command
 * mode and fills the two number boxes with the command's values and limits. It then subscribes to
 * the command's PropertyChanged, so changes made elsewhere update the boxes. Edits typed into
 * either box are written back to the command, and the main window is repainted. Every access goes
 * through HingeMode, which looks the command up again each time rather than keeping it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TeltaZo.IwGeometry;

using TeltaZo.Platform;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
    public partial class UIFaceHingeGroup : UserControl
    {
        #region Properties

        /// <summary>
        /// The as-cast yields null when the object being edited is not a VPGASubDObject.
        /// </summary>
        VPGASubDObject Subd
        {
            get
            {
                return Global.GetEditObject() as VPGASubDObject;
            }
        }

        /// <summary>
        /// Retrieves the FaceHingeCmd from the current VPGACommandModeDistributor.
        /// Returns null when no distributor is active and throws when the active mode is not a face hinge mode.
        /// </summary>
        FaceHingeCmd HingeMode
        {
            get
            {
                VPGACommandModeDistributor mode = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;

                if (mode != null)
                {
                    AbstractCommandMode abstractMode = mode.CommandModeMgr.CurrentCommandMode;

                    // This is an exact type check, so a subclass of VPGAFaceHingeCmdMode does not
                    // match and falls through to the throw.
                    if (abstractMode.GetType() == typeof(VPGAFaceHingeCmdMode))
                        return (abstractMode as VPGAFaceHingeCmdMode).FaceHingeCommand;
                    else
                        throw new Exception();
                }
                return null;
            }
        }

        #endregion

        private IContainer components;
        #region Contructors & Destructor

        public UIFaceHingeGroup()
        {
            // InitializeComponent must run first, because InitControls and the subscription below
            // use the number boxes it creates.
            InitializeComponent();

            this.BackColor = SubdivisionEditor.Addin.backColor;

            this.InitControls();

            // The panel subscribes to the command's change notifications, so changes to its values
            // from outside the panel are reflected in the boxes.
            HingeMode.PropertyChanged += new PropertyChangedEventHandler(HingeMode_PropertyChanged);
        }

        private void InitControls()
        {
            // Reads HingeMode once, so the values and limits below all come from the same command
            // instance.
            FaceHingeCmd cmd = HingeMode;

            if (cmd != null)
            {
                int numberSections = cmd.NumberSections;
                // The sections box is an integer field that steps by 1 between 1 and 1000, and it
                // starts at the command's current count.
                this.sectionsNumberBox.Increment = new decimal(1.0);
                this.sectionsNumberBox.Minimum = new decimal(1.0);
                this.sectionsNumberBox.Maximum = new decimal(1000.0);
                this.sectionsNumberBox.Value = new decimal(numberSections);

                // The angle box shows two decimals and ranges from -360 to 360 degrees; for
                // example, an angle of 45 degrees shows as 45.00.
                this.angleNumberBox.DecimalPlaces = 2;
                this.angleNumberBox.Increment = new decimal(1.0);
                this.angleNumberBox.Minimum = new decimal(-360.0);
                this.angleNumberBox.Maximum = new decimal(360.0);
                this.angleNumberBox.Value = new decimal(cmd.RotationAngle.InDegrees());

                // One tooltip object gives each icon label the same text as the box beside it.
                IwToolTip toolTip = new IwToolTip();

                toolTip.SetToolTip(this.segmentsLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIHinge_Sections);
                toolTip.SetToolTip(this.sectionsNumberBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIHinge_Sections);
                toolTip.SetToolTip(this.distanceLabel, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIHinge_Angle);
                toolTip.SetToolTip(this.angleNumberBox, TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UIHinge_Angle);
            }
        }

        private void HingeMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FaceHingeCmd mode = sender as FaceHingeCmd;

            if (mode != null)
            {
                // Notifications are matched by exact property name, and any other property name is
                // ignored.
                if (e.PropertyName == "NumberSections")
                    this.sectionsNumberBox.Value = new decimal(mode.NumberSections);
                else if (e.PropertyName == "RotationAngle")
                    this.angleNumberBox.Value = new decimal(mode.RotationAngle.InDegrees());
            }
        }

        #endregion

        #region Events

        #region sectionsNumberBox
        private void sectionsNumberBox_ValueChanged(object sender, EventArgs e)
        {
            ParsedNumberBox parsedNumberBox = sender as ParsedNumberBox;

            // The identity check ensures this handler only acts on events raised by its own box.
            if (parsedNumberBox == this.sectionsNumberBox)
            {
                // The cast to int truncates the decimal toward zero, so 3.9 becomes 3.
                this.HingeMode.NumberSections = (int)parsedNumberBox.Value;

                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }
        #endregion

        #region angleNumberBox
        private void angleNumberBox_ValueChanged(object sender, EventArgs e)
        {
            ParsedNumberBox parsedNumberBox = sender as ParsedNumberBox;

            if (parsedNumberBox == this.angleNumberBox)
            {
                // The box holds degrees, so the angle is built with AngleUnits.Degrees; a value of
                // 90.00 becomes a 90-degree Angle.
                this.HingeMode.RotationAngle = new TeltaZo.Power.Angle(AngleUnits.Degrees, (double)(parsedNumberBox.Value));

                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }
        #endregion

        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
