/*
 * Import dialog that shows the geometry's extent in the SolidWorks document's length unit next to
 * its extent in a chosen import unit. The dialog also stores the chosen unit in the global FBX and
 * OBJ options. The public totalBBox starts out empty, and the Load handler and every unit change
 * compute the size labels from it. OK and Cancel both close the window; continueImport is left
 * true or false for the caller to read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using Microsoft.Win32;
using SolidWorks.Interop.swconst;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
    public partial class UIImportOptions : FloatingWindow
    {
        public int selectedIndex;

        /// <summary>
        /// True only after OK is clicked; Cancel or closing the window any other way leaves it
        /// false.
        /// </summary>
        public bool continueImport;
        public IwExtent3d totalBBox;
        swLengthUnit_e documentUnits;

        IwExtent3d m_boundingBox;
        public UIImportOptions(CheckBox linkedUIToggle)
            : base(linkedUIToggle)
        {
            InitializeComponent();
            this.CenterToParent();
            totalBBox = new IwExtent3d();
            totalBBox.Init();
            this.continueImport = false;
            // With no active document the constructor stops here, leaving documentUnits at its
            // default and the labels showing their designer text.
            if (SubdivisionEditor.Addin.ActiveModDoc == null)
            {
                return;
            }
            short[] units;
            units = SubdivisionEditor.Addin.ActiveModDoc.GetUnits();
            // Element 0 of the GetUnits array holds the length unit.
            documentUnits = (swLengthUnit_e)units[0];

            swUnitsLabel.Text = SwUtilities.GetUnitName(documentUnits);
            // documentUnits is set before this line because setting SelectedIndex raises
            // comboBox1_SelectedIndexChanged, which reads it through ChangeScreenSizeLabels.
            comboBox1.SelectedIndex = SwUtilities.GetUnitIndex(documentUnits);

            // These values come from the control mesh extent; the Load handler later replaces them
            // with the extent of totalBBox.
            xLengthModelSizeLabel.Text = (boundingBox.Max.x - boundingBox.Min.x).ToString();
            yLengthModelSizeLabel.Text = (boundingBox.Max.y - boundingBox.Min.y).ToString();
            zLengthModelSizeLabel.Text = (boundingBox.Max.z - boundingBox.Min.z).ToString();
            this.ChangeScreenSizeLabels();

        }

        private VPGASubDObject subd
        {
            get
            {
                // A direct cast throws InvalidCastException if the object being edited is a
                // different type.
                return (VPGASubDObject)Global.GetEditObject();
            }
        }

        private IwExtent3d boundingBox
        {
            get
            {
                // The extent is computed on demand from the control mesh; if the mesh gives an
                // empty extent, it is recomputed on every access.
                if (m_boundingBox.IsEmpty)
                {
                    m_boundingBox = new IwExtent3d();
                    m_boundingBox.Init();
                    subd.SubDExec.ControlMesh.CalculateBoundingBox(ref m_boundingBox);
                }
                return m_boundingBox;
            }
        }

        private double TruncateToSignificantDigits(double d, int digits)
        {
            // Zero is handled separately because Log10(0) is negative infinity.
            if (d == 0)
                return 0;

            // The scale sets the step of the last kept digit. For example, d = 1234.567 with 6
            // digits gives a scale of 0.01, and the result is 1234.56. Truncation rounds toward
            // zero for negative values.
            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))) + 1 - digits);
            return scale * Math.Truncate(d / scale);
        }

        private void ChangeScreenSizeLabels()

        {
            double xLength = boundingBox.Max.x;
            double xLengthMin = boundingBox.Min.x;
            double yLength = boundingBox.Max.y;
            double yLengthMin = boundingBox.Min.y;
            double zLength = boundingBox.Max.z;
            double zLengthMin = boundingBox.Min.z;

            double swUnits = SwUtilities.IwToSwUnitValConvert(1.0, documentUnits, 15);
            // The cast assumes the list order matches the swLengthUnit_e numbering, from
            // Millimeters at 0 to UIN at 10.
            double importUnits = SwUtilities.IwToSwUnitValConvert(1.0, (swLengthUnit_e)comboBox1.SelectedIndex, 15);

            // Ratio between converting 1.0 into the document unit and into the chosen unit. For
            // example, if the two calls return 25.4 and 1.0, every extent is multiplied by 25.4.
            double unitChange = swUnits / importUnits;

            // The matrix scales only the diagonal, with 1 in the homogeneous slot, so the corners
            // of totalBBox are scaled without being translated.
            IwMatrix scale = new IwMatrix(4, 4);
            scale[0, 0] = unitChange;
            scale[1, 1] = unitChange;
            scale[2, 2] = unitChange;
            scale[3, 3] = 1.0;
            IwVector3d returnedVec = scale.MultiplyVector3By4x4(totalBBox.Max);
            IwVector3d returnedVec2 = scale.MultiplyVector3By4x4(totalBBox.Min);
            xLengthScreenSizeLabel.Text = TruncateToSignificantDigits((returnedVec.x - returnedVec2.x), 6).ToString();
            yLengthScreenSizeLabel.Text = TruncateToSignificantDigits((returnedVec.y - returnedVec2.y), 6).ToString();
            zLengthScreenSizeLabel.Text = TruncateToSignificantDigits((returnedVec.z - returnedVec2.z), 6).ToString();

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedIndex = comboBox1.SelectedIndex;
            // A single choice sets both the FBX and the OBJ import units.
            GlobalOptionsWindow.s_options.FbxUnits = (swLengthUnit_e)comboBox1.SelectedIndex;
            GlobalOptionsWindow.s_options.ObjUnits = (swLengthUnit_e)comboBox1.SelectedIndex;
            this.ChangeScreenSizeLabels();
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Neither override calls its base method, so FormClosing and FormClosed handlers attached
        /// to this window are not raised.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
        }
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            continueImport = true;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            continueImport = false;
            this.Close();
        }

        private void importOpbionGroupBox_SizeChanged(object sender, EventArgs e)
        {
            int height = Size.Height;

        }

        private void UIImportOptions_Load(object sender, EventArgs e)
        {
            // This repeats the option update from the selection the constructor made, so the
            // globals match even if SelectedIndex was not changed.
            selectedIndex = comboBox1.SelectedIndex;
            GlobalOptionsWindow.s_options.FbxUnits = (swLengthUnit_e)comboBox1.SelectedIndex;
            GlobalOptionsWindow.s_options.ObjUnits = (swLengthUnit_e)comboBox1.SelectedIndex;

            double xLength = this.totalBBox.Max.x;
            double xLengthMin = this.totalBBox.Min.x;
            double yLength = this.totalBBox.Max.y;
            double yLengthMin = this.totalBBox.Min.y;
            double zLength = this.totalBBox.Max.z;
            double zLengthMin = this.totalBBox.Min.z;
            xLengthModelSizeLabel.Text = TruncateToSignificantDigits((xLength - xLengthMin), 6).ToString();
            yLengthModelSizeLabel.Text = TruncateToSignificantDigits((yLength - yLengthMin), 6).ToString();
            zLengthModelSizeLabel.Text = TruncateToSignificantDigits((zLength - zLengthMin), 6).ToString();

            this.ChangeScreenSizeLabels();
        }

        private void swUnitsLabel_Click(object sender, EventArgs e)
        {

        }

    }
}
