using System.Drawing;
using System.Windows.Forms;

namespace SolidWorksImporter
{
    /// <summary>
    /// Floating window with a property grid, for the advanced options of an object (the current
    /// command mode, see ContextDocumentManager): the UI callback's SetPropertyGridObject and
    /// ClosePropertyGrid land here.
    /// </summary>
    public class SWPropGridWindow : FloatingWindow
    {
        private PropertyGrid propertyGrid;

        public SWPropGridWindow() :
            base(null)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows <paramref name="obj"/> in the grid under <paramref name="title"/>; with
        /// <paramref name="show"/> the window is also shown.
        /// </summary>
        public void SetPropertyGridObject(object obj, string title, bool show)
        {
            propertyGrid.SelectedObject = obj;
            Text = title;
            if (show && !IsShown)
                ShowForm();
        }

        /// <summary>
        /// Empties the grid and hides the window.
        /// </summary>
        public void ClosePropertyGrid()
        {
            propertyGrid.SelectedObject = null;
            if (IsShown)
                HideForm(false);
        }

        private void InitializeComponent()
        {
            this.propertyGrid = new PropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = DockStyle.Fill;
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.ToolbarVisible = false;
            // 
            // SWPropGridWindow
            // 
            this.ClientSize = new Size(260, 320);
            this.Controls.Add(this.propertyGrid);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "SWPropGridWindow";
            this.Text = "Advanced Options";
            this.ResumeLayout(false);
        }
    }
}
