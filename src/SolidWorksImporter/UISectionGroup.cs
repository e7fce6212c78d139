using System;
using System.Windows.Forms;

using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
    /// <summary>
    /// Window that holds options for section display.
    /// </summary>
    public partial class UISectionGroup : FloatingWindow
    {
        /// <summary>
        /// Only showSectionsCheck_CheckedChanged reads this flag, so it suppresses just that
        /// handler's writes to SelectionMode.ShowSections; the other handlers still run while it is
        /// set.
        /// </summary>
        private bool m_inEnable;
        private bool m_shouldShowSections;
        private int minSize;

        /// <summary>
        /// Get the Subd to check SelectionMode info
        /// </summary>
        private VPGASubDObject Subd
        {
            get { return Global.GetEditObject() as VPGASubDObject; }
        }

        /// <summary>
        /// Get the SelectionMode info
        /// </summary>
        private VPGASubObjectSelectionCmdMode SelectionMode
        {
            get
            {
                VPGASubObjectSelectionCmdMode mode = Global.GetSelectionCmdMode();
                return mode;
            }
        }

        /// <summary>
        /// Public constructor giving the linked UI toggle button
        /// </summary>
        /// <param name="linkedUIToggle"></param>
        public UISectionGroup(CheckBox linkedUIToggle) :
            base(linkedUIToggle)
        {
            // InitializeComponent must run before InitControls, because the controls are created
            // there.
            InitializeComponent();
            InitControls();
            // Width right after the designer layout, used by the resize handler as the lower bound
            // before the host panel width is applied.
            minSize = this.Width;
        }


        /// <summary>
        /// Public constructor giving out parameters for window placement and linked UI toggle button
        /// </summary>
        /// <param name="linkedUIToggle"></param>
        /// <param name="left">Left pixel count from top left corner of Parent Form</param>
        /// <param name="top">Top pixel count from top left corner of Parent Form</param>
        public UISectionGroup(CheckBox linkedUIToggle, int left, int top) :
            base(linkedUIToggle, left, top)
        {
            InitializeComponent();
            InitControls();
            minSize = this.Width;
        }

        /// <summary>
        /// Initializes the checkboxes and updates the UI based on SelectionMode
        /// </summary>
        public void InitControls()
        {
            // If the SelectionMode exists, init the checkboxes
            if (SelectionMode != null)
            {
                // Setting Checked or Value fires the matching handler whenever the value differs,
                // which writes the same value back to SelectionMode and repaints. Setting
                // sectionNumberBox also invalidates the edit object's meshes. The show box's
                // handler is held off, so its SetUI does not run before the axes are loaded.
                m_inEnable = true;
                showSectionsCheck.Checked = SelectionMode.ShowSections;
                m_inEnable = false;
                showXrayCheck.Checked = SelectionMode.XRaySections;
                cutAwayCheck.Checked = SelectionMode.ShowSectionCutaway;
                editSectionGizmoCheck.Checked = SelectionMode.EditSectionGizmo;
                flipCutawayCheck.Checked = SelectionMode.FlipSectionCutaway;
                xCheck.Checked = SelectionMode.SectionXAxis;
                yCheck.Checked = SelectionMode.SectionYAxis;
                zCheck.Checked = SelectionMode.SectionZAxis;
                sectionNumberBox.Value = SelectionMode.NumberSections;

                // Runs after the axis boxes are loaded, so SetUI's "no axis" check sees the mode's
                // stored axes.
                SetUI(SelectionMode.ShowSections);
            }
            else
            {
                // SelectionMode is null here, so nothing below may reach a handler that
                // dereferences it. The box starts unchecked, so this normally fires no event.
                showSectionsCheck.Checked = false;
                SetUI(false);
            }
        }

        /// <summary>
        /// Update the UI when ShowSections changed
        /// </summary>
        /// <param name="active">Display UI</param>
        private void SetUI(bool active = true)
        {
            showXrayCheck.Enabled = active;
            cutAwayCheck.Enabled = active;
            editSectionGizmoCheck.Enabled = active;
            flipCutawayCheck.Enabled = active;
            xCheck.Enabled = active;
            yCheck.Enabled = active;
            zCheck.Enabled = active;
            sectionNumberBox.Enabled = active;
            createLabel.Enabled = active;
            sectionLabel.Enabled = active;
            optionsGroup.Enabled = active;

            // Keeps at least one section axis on. An empty X/Y/Z set is replaced by Z alone.
            bool none = !xCheck.Checked && !yCheck.Checked && !zCheck.Checked;

            // If none of the create check boxes is selected, choose the Z axis
            if (none && SelectionMode != null)
            {
                // zCheck_CheckedChanged does not read m_inEnable, so SectionZAxis is still stored
                // as true.
                m_inEnable = true;
                zCheck.Checked = true;
                m_inEnable = false;
            }
        }

        /// <summary>
        /// Enables all of the above windows controls based on the enable argument
        /// </summary>
        /// <param name="enable">True to enable, False to disable</param>
        public override void EnableControls(bool enable)
        {
            // Set around base.EnableControls so any Checked changes it causes do not reach
            // SelectionMode.ShowSections.
            m_inEnable = true;
            base.EnableControls(enable);
            showSectionsCheck.Enabled = enable;
            resetButton.Enabled = enable;
            m_inEnable = false;
        }

        #region MainData Control Events

        /// <summary>
        /// Show Sections Checkbox Changed; SelectionMode member
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void showSectionsCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while EnableControls, SetUI or InitControls is changing boxes, so only user
            // toggles update ShowSections.
            if (m_inEnable)
                return;

            CheckBox senderCheck = sender as CheckBox;
            if (senderCheck == showSectionsCheck)
            {
                SelectionMode.ShowSections = senderCheck.Checked;
                m_shouldShowSections = senderCheck.Checked;
                SetUI(senderCheck.Checked);
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Show Xray Checkbox Changed; SelectionMode member
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void showXrayCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox senderCheck = sender as CheckBox;
            if (senderCheck == showXrayCheck)
            {
                SelectionMode.XRaySections = senderCheck.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Show Cutaway Checkbox Changed; SelectionMode member
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void cutAwayCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox senderCheck = sender as CheckBox;
            if (senderCheck == cutAwayCheck)
            {
                SelectionMode.ShowSectionCutaway = senderCheck.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Edit Section Gizmo Checkbox Changed; SelectionMode member
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void editSectionGizmoCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox senderCheck = sender as CheckBox;
            if (senderCheck == editSectionGizmoCheck)
            {
                SelectionMode.EditSectionGizmo = senderCheck.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Flip Cutaway Checkbox Changed; SelectionMode member
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void flipCutawayCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox senderCheck = sender as CheckBox;
            if (senderCheck == flipCutawayCheck)
            {
                SelectionMode.FlipSectionCutaway = senderCheck.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// X Section Axis Checkbox Changed; SelectionMode member
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void xCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox senderCheck = sender as CheckBox;
            if (senderCheck == xCheck)
            {
                SelectionMode.SectionXAxis = senderCheck.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Y Section Axis Checkbox Changed; SelectionMode member
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void yCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox senderCheck = sender as CheckBox;
            if (senderCheck == yCheck)
            {
                SelectionMode.SectionYAxis = senderCheck.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Z Section Axis Checkbox Changed; SelectionMode member
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void zCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox senderCheck = sender as CheckBox;
            if (senderCheck == zCheck)
            {
                SelectionMode.SectionZAxis = senderCheck.Checked;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Number Sections Textbox Changed; SelectionMode member
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void sectionNumberBox_ValueChanged(object sender, EventArgs e)
        {
            ParsedNumberBox senderBox = sender as ParsedNumberBox;
            if (senderBox == sectionNumberBox)
            {
                // The box's Minimum is 1 and its unit type is Integer, so the cast keeps a count
                // of at least 1.
                SelectionMode.NumberSections = (int)senderBox.Value;
                // Unlike the checkboxes, a new section count needs the meshes' attributes rebuilt
                // and a full invalidation, not only a repaint.
                AbstractGeomObject Geom = Global.GetEditObject();
                if (Geom != null)
                {
                    Geom.SetAllMeshesAttributes(true);
                    Geom.Invalidate(TeltaZo.Power.ValidationTypes.Full);
                }
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Reset Sections
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void resetButton_Click(object sender, EventArgs e)
        {
            Button senderBtn = sender as Button;
            if (senderBtn == resetButton)
            {
                // Set all the SelectionMode members
                SelectionMode.ResetSectionPlacement = true;
                SelectionMode.ShowSectionCutaway = false;
                cutAwayCheck.Checked = SelectionMode.ShowSectionCutaway;
                SelectionMode.FlipSectionCutaway = false;
                flipCutawayCheck.Checked = SelectionMode.FlipSectionCutaway;
                // Assigning 1 back to the box fires ValueChanged only if it held another count,
                // which also invalidates the geometry.
                SelectionMode.NumberSections = 1;
                sectionNumberBox.Value = SelectionMode.NumberSections;
                SelectionMode.EditSectionGizmo = false;
                editSectionGizmoCheck.Checked = SelectionMode.EditSectionGizmo;
                SelectionMode.XRaySections = false;
                showXrayCheck.Checked = SelectionMode.XRaySections;

                SelectionMode.SectionXAxis = false;
                SelectionMode.SectionYAxis = false;
                // Z ends up checked, so the SetUI call below never needs to force an axis.
                SelectionMode.SectionZAxis = true;
                xCheck.Checked = SelectionMode.SectionXAxis;
                yCheck.Checked = SelectionMode.SectionYAxis;
                zCheck.Checked = SelectionMode.SectionZAxis;

                // ShowSections is not reset, so the enabled state stays as the user left it.
                SetUI(SelectionMode.ShowSections);

                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }
        #endregion

        /// <summary>
        /// Update the width of the form for control resizing
        /// </summary>
        /// <param name="sender">Object that event was raised from</param>
        /// <param name="e">Event Arguments</param>
        private void UISectionGroup_Resize(object sender, EventArgs e)
        {
            UISectionGroup control = sender as UISectionGroup;

            Control.ControlCollection controls = control.Controls as Control.ControlCollection;
            for (int i = 0; i < controls.Count; i++)
            {
                Control childControl = controls[i];
                // Exact type match, so only direct GroupBox children (groupBox1 and optionsGroup)
                // are resized, not derived types or nested controls.
                if (childControl.GetType() == typeof(System.Windows.Forms.GroupBox))
                {
                    int menuWidth = SwUtilities.GetFeatureManagerWidth();
                    int margin = 20;
                    int thresh = menuWidth + margin;
                    // A group's width follows the host panel only when the panel reports a
                    // positive width and that width plus 20 exceeds minSize. With minSize 180 and
                    // a panel of 250, the threshold is 270 and each group becomes 230 wide. A
                    // panel of 170 gives a threshold of 190, so the groups become 150. A panel of
                    // 150 gives 170, which does not exceed 180, so the widths are left unchanged.
                    if (menuWidth > 0 && thresh > minSize)
                    {
                        (childControl as System.Windows.Forms.GroupBox).Width = menuWidth - margin;
                    }
                }
            }
        }
    }
}
