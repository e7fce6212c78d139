/*
 * Dialog that records how closed sketch loops are converted, whether to extrude from the mid
 * plane, and an optional segment count. Handlers copy control state into private fields as the
 * user edits; okButton only closes the form, and the caller then reads the results through the
 * getters and UsingSampleOverride.
 */
using System;
using System.Windows.Forms;
using TeltaZo.SubdivisionLibrary.Subdivision;

namespace SolidWorksImporter
{
    public partial class SketchOptions : Form
    {
        /// <summary>
        /// Segments seeds both numSegments and the slider, whose range is 0 to 80 from the
        /// designer, so a value outside it throws when assigned to Value.
        /// </summary>
        public SketchOptions(int Segments)
        {
            InitializeComponent();
            numSegments = Segments;
            midPlane = false;
            conversionType = ClosedLoopSetting.CappedSolid;
            segmentsSlider.Value = Segments;         

        }

        public int GetNumSegments()
        {
            return numSegments;
        }

        public bool GetMidPlane()
        {
            return midPlane;
        }

        public ClosedLoopSetting GetConversionSetting()
        {
            return conversionType;
        }


        private void okButton_Click(object sender, EventArgs e)
        {            
            Close();
        }

        private int numSegments;
        private bool midPlane;
        private ClosedLoopSetting conversionType;

        /// <summary>
        /// capRadio sits on the form while baseRadio sits in groupBox2, so WinForms does not make
        /// them exclusive and each handler unchecks the other by hand; only the newly checked
        /// button acts.
        /// </summary>
        private void capRadio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;
            if (button != null)
            {
                if (button == capRadio)
                {
                    if (button.Checked)
                    {
                        conversionType = ClosedLoopSetting.CappedSolid;
                        baseRadio.Checked = false;
                        midPlaneCheck.Enabled = true;
                    }
                }
            }
        }

        private void baseRadio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = sender as RadioButton;
            if (button != null)
            {
                if (button == baseRadio)
                {
                    if (button.Checked)
                    {
                        conversionType = ClosedLoopSetting.Base;
                        capRadio.Checked = false;
                        midPlaneCheck.Enabled = false;
                    }

                }
            }
        }

        private void midPlaneCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox midPlane = sender as CheckBox;
            if (midPlane == midPlaneCheck)
            {
                this.midPlane = midPlane.Checked;
            }

        }

        /// <summary>
        /// The slider starts disabled in the designer, so it can be dragged only while this box is
        /// checked.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            segmentsSlider.Enabled = overrideSamples.Checked;
        }

        public bool UsingSampleOverride()
        {
            return overrideSamples.Checked;
        }

        private void segmentsSlider_Scroll(object sender, EventArgs e)
        {
            TrackBar slider = sender as TrackBar;
            // Values below 3 are raised to 3: dragging to 1 stores 3, while 6 stays 6, though the
            // slider still shows the raw value.
            numSegments = Math.Max(3,slider.Value);
        }

    }
}
