/*
 * Keeps a panel of checkboxes and snap radio buttons in step with the reference-geometry settings
 * of the subdivision object being edited and with the current selection command mode. Both the
 * object and the mode are looked up from Global on every access rather than cached. Init and
 * UpdateSelectionUI copy state into the controls with m_InInit raised, so the change handlers skip
 * writing it straight back. Once the flag is cleared, each handler pushes the user's change into
 * the object or mode, and most of them then repaint the main window.
 */
using System;
using System.Windows.Forms;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;

namespace SolidWorksImporter
{
    public partial class UIRetopoGroup : UserControl
    {
        VPGASubDObject Subd => Global.GetEditObject() as VPGASubDObject;
        VPGASubObjectSelectionCmdMode SelectionMode
        {
            get
            {
                VPGASubObjectSelectionCmdMode cmd = Global.GetSelectionCmdMode() as VPGASubObjectSelectionCmdMode;
                return cmd;
            }
        }

        /// <summary>
        /// True while the controls are being filled from the model; every change handler does
        /// nothing while it is set.
        /// </summary>
        bool m_InInit = false;
        public UIRetopoGroup()
        {
            InitializeComponent();
            m_InInit = false;
            BackColor = SubdivisionEditor.Addin.backColor;
            AddToolTips();
            Init();
        }

        public void Init()
        {
            VPGASubDObject subd = Subd;
            // With no subdivision object in edit, the controls keep their designer defaults.
            if (subd != null)
            {
                m_InInit = true;
                hideMeshCheckBox.Checked = Subd.HideReferenceGeometry;
                constrainToMeshCheckBox.Checked = Subd.SubDExec.IsConstrainedToReferenceGeometry;
                // The checkbox shows the inverse of DrawOverReferenceMesh: checked means the mesh
                // is not drawn over the reference geometry.
                enableZBuffCheckBox.Checked = !Subd.DrawOverReferenceMesh;
                if( SelectionMode != null )
                    selectConstrainedCheck.Checked = SelectionMode.ConnectedConstrainedSelection;

                // If the snap type is neither Normal nor Closest, neither radio button is changed.
                if (Subd.SubDExec.ReferenceGeometrySnapType == SnappingTypes.Normal)
                {
                    normalSnapRadio.Checked = true;
                }
                else if (Subd.SubDExec.ReferenceGeometrySnapType == SnappingTypes.Closest)
                {
                    closestSnapRadio.Checked = true;
                }
                m_InInit = false;
            }
        }

        /// <summary>
        /// Refreshes only the constrained-selection checkbox from the current selection mode, under
        /// the same guard as Init.
        /// </summary>
        public void UpdateSelectionUI()
        {
            if (SelectionMode != null)
            {
                m_InInit = true;
                selectConstrainedCheck.Checked = SelectionMode.ConnectedConstrainedSelection;
                m_InInit = false;
            }
        }

        void AddToolTips()
        {
            IwToolTip toolTips = new IwToolTip();

            toolTips.SetToolTip(hideMeshCheckBox, CommandStrings.UIRetopoGrp_HideRefMesh);
            toolTips.SetToolTip(constrainToMeshCheckBox, CommandStrings.UIRetopoGrp_Constrain);
            toolTips.SetToolTip(enableZBuffCheckBox, CommandStrings.UIRetopoGrp_ZBuffer);
            toolTips.SetToolTip(selectConstrainedCheck, CommandStrings.UIRetopoGrp_Tip_SelectConstrained);
            toolTips.SetToolTip(normalSnapRadio, CommandStrings.UIRetopoGrp_NormalSnap);
            toolTips.SetToolTip(closestSnapRadio, CommandStrings.UIRetopoGrp_ClosestPointSnap);
        }

        /// <summary>
        /// A radio button also raises CheckedChanged when it is cleared; the sender check alone
        /// does not tell the two apart, so Checked is also tested before the snap type is assigned
        /// and the matching snap command is run.
        /// </summary>
        private void normalSnapRadio_CheckedChanged_1(object sender, EventArgs e)
        {
            if (!m_InInit)
            {
                if (sender as RadioButton == normalSnapRadio && normalSnapRadio.Checked)
                {
                    // Stores the snap type on the executor before running the named snap command
                    // and repainting.
                    Subd.SubDExec.ReferenceGeometrySnapType = SnappingTypes.Normal;
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.NormalSnap);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Mirrors the normal snap handler, using the Closest snap type and its matching command.
        /// </summary>
        private void closestSnapRadio_CheckedChanged_1(object sender, EventArgs e)
        {
            if (!m_InInit)
            {
                if (sender as RadioButton == closestSnapRadio && closestSnapRadio.Checked)
                {
                    Subd.SubDExec.ReferenceGeometrySnapType = SnappingTypes.Closest;
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.ClosestSnap);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Copies the checkbox state into IsConstrainedToReferenceGeometry; unlike the other
        /// handlers, it does not repaint.
        /// </summary>
        private void constrainToMeshCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_InInit)
            {
                CheckBox cb = sender as CheckBox;
                if (cb == constrainToMeshCheckBox)
                {
                    VPGASubDObject subd = TeltaZo.Platform.Global.GetEditObject() as VPGASubDObject;
                    if (cb.Checked)
                    {
                        subd.SubDExec.IsConstrainedToReferenceGeometry = true;
                    }
                    else
                    {
                        subd.SubDExec.IsConstrainedToReferenceGeometry = false;
                    }
                }
            }
        }

        private void enableZBuffCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_InInit)
            {
                CheckBox cb = sender as CheckBox;
                // Each cached mesh gets the same inverted flag as the object itself, so both agree
                // with the checkbox.
                foreach (AbsGraphicsCacheMesh mesh in Subd.GraphicCache.MeshCaches)
                {
                    mesh.DrawOverReferenceGeom = !cb.Checked;
                }
                Subd.DrawOverReferenceMesh = !cb.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void hideMeshCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_InInit)
            {
                // Hides or shows the reference geometry directly from the checkbox state.
                Subd.HideReferenceGeometry = hideMeshCheckBox.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void selectConstrainedCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_InInit)
            {
                var checkBox = sender as CheckBox;
                if (checkBox == selectConstrainedCheck)
                {
                    // The repaint below runs even when there is no selection mode to update.
                    if (SelectionMode != null) 
                        SelectionMode.ConnectedConstrainedSelection = checkBox.Checked;

                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }
    }
}
