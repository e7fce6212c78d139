using System;
using System.Windows.Forms;

using TeltaZo.Power;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;

using swconst = SolidWorks.Interop.swconst;
using sw = SolidWorks.Interop.sldworks;

namespace SolidWorksImporter
{
    public partial class UISetLengthGroup : UserControl
    {
        /// <summary>
        /// Resolves the edited object on every read instead of caching it, so it follows whichever
        /// object is currently being edited.
        /// </summary>
        private VPGASubDObject Subd
        {
            get
            {
                VPGASubDObject subd = Global.GetEditObject() as VPGASubDObject;
                return subd;
            }
        }

        /// <summary>
        /// Length unit of the active SolidWorks document.
        /// </summary>
        private swconst.swLengthUnit_e lengthUnit;

        #region "constructor"

        /// <summary>
        /// constructor
        /// </summary>
        public UISetLengthGroup()
        {
            InitializeComponent();

            InitControls();

            //set the ui background color
            BackColor = SubdivisionEditor.Addin.backColor;

            // Keeps the box in step when the desired length is changed elsewhere, not only from
            // this control.
            if (SetLengthMode != null)
                SetLengthMode.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SetLengthMode_PropertyChanged);
        }

        #endregion

        #region "event handlers"

        void SetLengthMode_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TopoSetLengthDistCmd cmd = sender as TopoSetLengthDistCmd;
            // Only DesiredLength changes from a TopoSetLengthDistCmd are mirrored; other
            // properties and senders are ignored.
            if ((cmd != null) && (e.PropertyName == "DesiredLength"))
            {
                // Converts from the universal internal length into the document's unit, rounded to
                // 4 places.
                double desiredLength = SwUtilities.IwToSwUnitValConvert(SetLengthMode.DesiredLength.InUniversal(),
                                                   lengthUnit, 4);
                desiredLengthNumBox.Value = (decimal)desiredLength;
            }
        }
        #endregion

        #region "helpers"

        /// <summary>
        /// Fills the box from the current set-length command; if there is none, the controls keep
        /// their designer defaults.
        /// </summary>
        private void InitControls()
        {
            TopoSetLengthDistCmd setLengthCmd = SetLengthMode;

            if (setLengthCmd != null)
            {
                //default to mm, four decimal places
                short decimals = 4;
                // Millimetres and 4 decimals are used when the document does not report its units.
                lengthUnit = swconst.swLengthUnit_e.swMM;

                sw.ModelDoc2 doc = SubdivisionEditor.Addin.iSwApp.ActiveDoc as sw.ModelDoc2;
                short[] results = doc.GetUnits();
                if (results != null)
                {
                    // Only the length unit and the decimal count are used; the other entries are
                    // read but not applied.
                    lengthUnit = (swconst.swLengthUnit_e)results[0]; //  This is the current Length Unit in SW
                    short angleUnit = results[1];  //  This is the current Angle Unit in SW 
                    short moneyUnit = results[2];  //  This is the Currency Unit in SW 
                    decimals = results[3];   //  This is the Number of Decimal places for the current Unit System 
                    short numberToRoundTo = results[4];  //  This is the Number to Round to in the current unit system 
                }

                // The first display uses the document's own decimal count, while property-change
                // updates always use 4.
                double convertedLength = SwUtilities.IwToSwUnitValConvert(SetLengthMode.DesiredLength.InUniversal(), lengthUnit, decimals);
                string unitLabel = SwUtilities.GetUnitLabel(lengthUnit);

                this.unitTextBox.Text = unitLabel;
                // The box shows 2 decimals whatever precision the document uses.
                this.desiredLengthNumBox.DecimalPlaces = 2;
                this.desiredLengthNumBox.Increment = (decimal)1.0;

                
                // Negative lengths are refused; the upper bound only keeps the decimal conversion
                // in range.
                this.desiredLengthNumBox.Minimum = (decimal)0.0;
                this.desiredLengthNumBox.Maximum = (decimal)1000000000000.0;
                this.desiredLengthNumBox.Value = (decimal)convertedLength;
            }
        }

        #endregion

        #region "control handlers"

        /// <summary>
        /// Handle the length numeric box value change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void desiredLengthNumBox_ValueChanged(object sender, EventArgs e)
        {
            // Reacts only to this control's own box.
            ParsedNumberBox box = sender as ParsedNumberBox;
            if (box == desiredLengthNumBox)
            {
                // Converts back to universal units with 10 places, so little precision is lost on
                // the round trip.
                double desiredLength = SwUtilities.SwToIwUnitValConvert((double)box.Value, lengthUnit, 10);
                SetLengthMode.DesiredLength = new Distance(desiredLength);
                // Repaints so the new target length shows at once.
                TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        #endregion
    }
}
