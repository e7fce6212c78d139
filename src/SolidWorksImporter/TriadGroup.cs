/*
 * User control that edits the gizmo settings of the current sub-object selection mode:
 * orientation, lock mode and rotation snap. Each handler writes into the object returned by
 * Global.GetSelectionCmdMode and then repaints the main window. The constructor fills the snap
 * combo and copies the mode's current settings into the controls; the handlers are attached by
 * then, so those assignments can fire them and write the same values back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using TeltaZo.Platform;

namespace SolidWorksImporter
{
    public partial class TriadGroup : UserControl
    {
        /// <summary>
        /// Fetched anew on each access, so handlers act on whatever mode object Global holds at
        /// that moment rather than a cached one.
        /// </summary>
        private VPGASubObjectSelectionCmdMode SelectionMode
        {
            get
            {
                return Global.GetSelectionCmdMode();
            }
        }

        public TriadGroup()
        {
            InitializeComponent();
            BackColor = SubdivisionEditor.Addin.backColor;

            LoadRotationCombo();
        }

        /// <summary>
        /// Entries are the AngleLock names in Enum.GetNames order, sorted by underlying value, and
        /// an item is picked by using the enum's integer value as an index; this lines up only
        /// while AngleLock values run 0, 1, 2 and so on, matching the reverse cast in
        /// rotationSnapCombo_SelectedValueChanged.
        /// </summary>
        void LoadRotationCombo()
        {
            rotationSnapCombo.Items.Clear();
            String[] vals = Enum.GetNames(typeof(AngleLock));
            rotationSnapCombo.Items.AddRange(vals);

            // With no mode the controls keep their designer defaults: Geom orientation and Dynamic
            // lock.
            if (SelectionMode != null)
            {
                rotationSnapCombo.SelectedItem = vals[(int)SelectionMode.RotationLock];
                // tempRadio is seeded from LockToggle, like the other two lock radios.
                tempRadio.Checked = SelectionMode.LockToggle == GizmoLockToggle.LOCKED_UNLOCKED;
                geomRadio.Checked = SelectionMode.Orientation == GizmoOrientation.GIZMO_GEOMETRY;
                screenRadio.Checked = SelectionMode.Orientation == GizmoOrientation.GIZMO_SCREEN;
                worldRadio.Checked = SelectionMode.Orientation == GizmoOrientation.GIZMO_WORLD;
                // The lock radios share this control as parent, so checking one unchecks the
                // others; with LockToggle LOCKED, dynamicRadio turns off, staticRadio turns on,
                // and staticRadio's handler writes LOCKED back and snaps the placement.
                dynamicRadio.Checked = SelectionMode.LockToggle == GizmoLockToggle.UNLOCKED;
                staticRadio.Checked = SelectionMode.LockToggle == GizmoLockToggle.LOCKED;
            }
        }

        private void rotationSnapCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                // Reads SelectedIndex from the field, not the sender, and casts it straight to
                // AngleLock, so combo position equals enum value.
                SelectionMode.RotationLock = (AngleLock)rotationSnapCombo.SelectedIndex ;
                TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }

        }

        private void unlockCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = sender as CheckBox;
            if (box != null)
            {
                SelectionMode.UnlockGizmo = box.Checked;
                TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void geomRadio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton reset = sender as RadioButton;
            // Like the lock radios, this checks reset.Checked, so the mode is written only when
            // the button is checked.
            if (reset != null && reset.Checked)
            {
                SelectionMode.Orientation = GizmoOrientation.GIZMO_GEOMETRY;
                TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }

        }

        private void screenRadio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton reset = sender as RadioButton;
            if (reset != null && reset.Checked)
            {
                SelectionMode.Orientation = GizmoOrientation.GIZMO_SCREEN;
                TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }

        }


        private void worldRadio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton reset = sender as RadioButton;
            if (reset != null && reset.Checked)
            {
                SelectionMode.Orientation = GizmoOrientation.GIZMO_WORLD;
                TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void updateButton_Click(object sender, EventArgs e)
        {
            // ButtonFlag is raised only around the two snap calls and cleared before the repaint.
            SelectionMode.ButtonFlag = true;
            SelectionMode.SnapStaticGizmoToSelection();
            SelectionMode.SnapGizmoPlacementToSelection(false,false);
            SelectionMode.ButtonFlag = false;
            TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
        }


        /// <summary>
        /// Unlike the orientation radios, each lock radio also calls SnapGizmoPlacementToSelection
        /// after changing LockToggle.
        /// </summary>
        private void dynamicRadio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton reset = sender as RadioButton;
            if (reset != null && reset.Checked)
            {
                SelectionMode.LockToggle = GizmoLockToggle.UNLOCKED;
                SelectionMode.SnapGizmoPlacementToSelection(false, false);
                TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void staticRadio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton reset = sender as RadioButton;
            if (reset != null && reset.Checked)
            {
                SelectionMode.LockToggle = GizmoLockToggle.LOCKED;
                SelectionMode.SnapGizmoPlacementToSelection(false, false);
                TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void tempRadio_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton reset = sender as RadioButton;
            if (reset != null &&reset.Checked)
            {
                SelectionMode.LockToggle = GizmoLockToggle.LOCKED_UNLOCKED;
                // Before snapping, the gizmo's local placement is reset to the stored lock
                // position, which the other lock radios leave untouched.
                SelectionMode.XFormGizmo.LocalPlacement = SelectionMode.GizmoLockPosition;
                SelectionMode.SnapGizmoPlacementToSelection(false, false);
                TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Left empty; rotationSnapCombo_SelectedValueChanged handles a new selection.
        /// </summary>
        private void rotationSnapCombo_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void rotSnapLabel_Click(object sender, EventArgs e)
        {

        }
    }
}
