/*
 * Shows the average position of the selected cage vertices of the edited SubD in three boxes, and
 * moves them along one axis when a box is edited. LoadSelection averages the selection and
 * converts it to document units. It runs when the window is shown and when Get Selection is
 * pressed, not on selection changes. coordinateBox_ValueChanged converts the typed value to
 * internal units, sets that coordinate on every selected vertex, invalidates the geometry and
 * repaints. m_updateUI keeps LoadSelection's own writes from moving vertices.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.IwGeometry;
using TeltaZo.Power;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
    /// <summary>
    /// Floating window showing the position of the selected cage vertices (their average) in
    /// document units. Typing a coordinate moves every selected vertex to it along that axis.
    /// </summary>
    public class UIVertexEditor : FloatingWindow
    {
        private ParsedNumberBox xNumberBox;
        private ParsedNumberBox yNumberBox;
        private ParsedNumberBox zNumberBox;
        private Label xLabel;
        private Label yLabel;
        private Label zLabel;
        private Button refreshButton;

        /// <summary>
        /// Set while the boxes are filled from the selection, so the handlers do not move anything.
        /// </summary>
        private bool m_updateUI;

        /// <summary>
        /// Null when the edited object is not a VPGASubDObject.
        /// </summary>
        private VPGASubDObject Subd
        {
            get { return Global.GetEditObject() as VPGASubDObject; }
        }

        /// <summary>
        /// Public constructor giving the linked UI toggle button
        /// </summary>
        public UIVertexEditor(CheckBox linkedUIToggle) :
            base(linkedUIToggle)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Public constructor giving the window placement and the linked UI toggle button
        /// </summary>
        public UIVertexEditor(CheckBox linkedUIToggle, int left, int top) :
            base(linkedUIToggle, left, top)
        {
            InitializeComponent();
        }

        public override void InitializeOnShow()
        {
            LoadSelection();
        }

        /// <summary>
        /// The selected vertices of the edited SubD, or null when vertices are not selected.
        /// </summary>
        private IwTArray<IwPolyVertex> SelectedVertices()
        {
            VPGASubDObject subd = Subd;
            if (subd == null)
                return null;

            // Only a vertex selection counts; an edge or face selection gives null, as does an
            // empty one.
            PolyVertexSelection vertSel = subd.SubDExec.CurrentSelection as PolyVertexSelection;
            if (vertSel == null)
                return null;

            IwTArray<IwPolyVertex> verts = vertSel.GetSelectedVertices();
            return (verts != null && verts.Size > 0) ? verts : null;
        }

        /// <summary>
        /// Shows the average position of the selected vertices; the boxes are disabled when no
        /// vertex is selected.
        /// </summary>
        private void LoadSelection()
        {
            IwTArray<IwPolyVertex> verts = SelectedVertices();
            bool hasSelection = verts != null;
            // The boxes are disabled rather than cleared, so they keep the last values shown.
            xNumberBox.Enabled = hasSelection;
            yNumberBox.Enabled = hasSelection;
            zNumberBox.Enabled = hasSelection;
            if (!hasSelection)
                return;

            // Sums in internal units, then divides by the count: vertices at x=0 and x=4 give x=2
            // before conversion.
            double x = 0.0, y = 0.0, z = 0.0;
            foreach (IwPolyVertex vert in verts)
            {
                x += vert.Point.x;
                y += vert.Point.y;
                z += vert.Point.z;
            }

            m_updateUI = true;
            // verts.Size is at least 1 here, because SelectedVertices returns null for an empty
            // selection.
            xNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(x / verts.Size);
            yNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(y / verts.Size);
            zNumberBox.Value = (decimal)SwUtilities.IwToSwUnitValConvert(z / verts.Size);
            m_updateUI = false;
        }

        private void coordinateBox_ValueChanged(object sender, EventArgs e)
        {
            if (m_updateUI)
                return;

            IwTArray<IwPolyVertex> verts = SelectedVertices();
            ParsedNumberBox box = sender as ParsedNumberBox;
            if (verts == null || box == null)
                return;

            // Every selected vertex gets the same coordinate: setting X to 2 for vertices at x=0
            // and x=4 puts both at x=2, flattening them onto one plane.
            double value = SwUtilities.SwToIwUnitValConvert((double)box.Value);
            foreach (IwPolyVertex vert in verts)
            {
                IwVector3d p = vert.Point;
                // Only the edited axis changes; the other two keep each vertex's own values.
                if (box == xNumberBox)
                    vert.Point = new IwVector3d(value, p.y, p.z);
                else if (box == yNumberBox)
                    vert.Point = new IwVector3d(p.x, value, p.z);
                else
                    vert.Point = new IwVector3d(p.x, p.y, value);
            }

            // Marks the geometry as changed before the repaint, so the view shows the moved
            // vertices.
            Subd.Invalidate(ValidationTypes.Geometry);
            GlobalFramework.UICallback.RepaintMainWindow();
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            LoadSelection();
        }

        /// <summary>
        /// Builds the three rows in a loop, 27 px apart. Each box is limited to ±1000000 with 4
        /// decimal places, and all three share one ValueChanged handler that tells the axes apart
        /// by sender.
        /// </summary>
        private void InitializeComponent()
        {
            this.xNumberBox = new ParsedNumberBox();
            this.yNumberBox = new ParsedNumberBox();
            this.zNumberBox = new ParsedNumberBox();
            this.xLabel = new Label();
            this.yLabel = new Label();
            this.zLabel = new Label();
            this.refreshButton = new Button();
            ((ISupportInitialize)(this.xNumberBox)).BeginInit();
            ((ISupportInitialize)(this.yNumberBox)).BeginInit();
            ((ISupportInitialize)(this.zNumberBox)).BeginInit();
            this.SuspendLayout();

            ParsedNumberBox[] boxes = { this.xNumberBox, this.yNumberBox, this.zNumberBox };
            Label[] labels = { this.xLabel, this.yLabel, this.zLabel };
            string[] names = { "X", "Y", "Z" };
            for (int i = 0; i < 3; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new Point(6, 9 + i * 27);
                labels[i].Name = names[i].ToLower() + "Label";
                labels[i].Text = names[i];

                boxes[i].DecimalPlaces = 4;
                boxes[i].Minimum = -1000000;
                boxes[i].Maximum = 1000000;
                boxes[i].Location = new Point(26, 6 + i * 27);
                boxes[i].Name = names[i].ToLower() + "NumberBox";
                boxes[i].Size = new Size(120, 20);
                boxes[i].TabIndex = i;
                boxes[i].ValueChanged += new EventHandler(this.coordinateBox_ValueChanged);

                this.Controls.Add(labels[i]);
                this.Controls.Add(boxes[i]);
            }
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new Point(26, 89);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new Size(120, 23);
            this.refreshButton.TabIndex = 3;
            this.refreshButton.Text = "Get Selection";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new EventHandler(this.refreshButton_Click);
            this.Controls.Add(this.refreshButton);
            // 
            // UIVertexEditor
            // 
            this.ClientSize = new Size(160, 120);
            this.Name = "UIVertexEditor";
            this.Text = "Vertex Editor";
            ((ISupportInitialize)(this.xNumberBox)).EndInit();
            ((ISupportInitialize)(this.yNumberBox)).EndInit();
            ((ISupportInitialize)(this.zNumberBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
