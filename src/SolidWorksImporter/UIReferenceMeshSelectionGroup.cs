/*
 * Provides a WinForms panel that edits face selection on the reference mesh of a subdivision
 * object, and keeps a snapshot of that mesh so it can be put back on cancel. On construction it
 * binary-serializes the current edit mesh into a memory stream, builds the designer controls and
 * two number boxes, then copies the selection command mode's settings into them. Control events
 * write back to that mode or run named add-in commands, then repaint the main window.
 * m_suppressCommand is set while the panel fills its own controls, so those events do nothing
 * then. RestoreMeshStateOnCancel swaps the snapshot back in as reference geometry and edit object;
 * ClearSavedMeshState drops it.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.Power;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;

namespace SolidWorksImporter
{
    public class UIReferenceMeshSelectionGroup : UserControl
    {
        /// <summary>
        /// Serialized copy of the edit mesh, rewound to position 0. It is null when there was no
        /// mesh, when serialization threw, or after a successful restore or a clear.
        /// </summary>
        private System.IO.MemoryStream m_savedStream;
        /// <summary>
        /// While true, every change and click handler except expand and shrink returns at once, so
        /// filling controls from the selection mode does not write back or run commands.
        /// </summary>
        bool m_suppressCommand;
        /// <summary>
        /// Panel width recorded by InitControls; the resize handler widens group boxes only when
        /// the feature manager width plus margin exceeds it.
        /// </summary>
        int m_minSize;

        /// <summary>
        /// Disposed in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in code by InitParsedNumberBoxes rather than by InitializeComponent; it holds
        /// the soft selection ring count.
        /// </summary>
        private ParsedNumberBox softSelBox;
        private ParsedNumberBox paintSelBox;
        public System.Windows.Forms.RadioButton worldRadio;
        public System.Windows.Forms.RadioButton screenRadio;
        public System.Windows.Forms.RadioButton geomRadio;
        public System.Windows.Forms.Button unhideButton;
        public System.Windows.Forms.Button hideButton;
        public System.Windows.Forms.Button invertButton;
        public System.Windows.Forms.Button selectAllButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.RadioButton clusterRadio;
        public System.Windows.Forms.RadioButton faceRadio;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox softSelCheck;
        private System.Windows.Forms.CheckBox paintSelectionCheck;
        public System.Windows.Forms.Button expandSelectionButton;
        public System.Windows.Forms.Button shrinkSelectionButton;
        public System.Windows.Forms.RadioButton elementRadio;
        private System.Windows.Forms.CheckBox hideSubdCheck;
        public System.Windows.Forms.CheckBox backCullRadio;
        private System.Windows.Forms.CheckBox displayEdgesCheck;

        /// <summary>
        /// Looked up again on every access; null when the current edit object is not a
        /// VPGAMeshObject.
        /// </summary>
        private VPGAMeshObject MeshObj
        {
            get { return Global.GetEditObject() as VPGAMeshObject; }
        }

        /// <summary>
        /// Fetched again on every access. As a side effect, it subscribes InitControls to the
        /// mode's PropertyChangedEvent the first time it finds that event with no handlers, so
        /// later property changes rebuild the controls.
        /// </summary>
        private VPGASubObjectSelectionCmdMode SelectionMode
        {
            get
            {
                VPGASubObjectSelectionCmdMode vpgaSelCmd = Global.GetSelectionCmdMode();
                if(vpgaSelCmd != null)
                {
                    if(vpgaSelCmd.PropertyChangedEvent == null)
                        vpgaSelCmd.PropertyChangedEvent += InitControls;
                }
                return vpgaSelCmd;
            }
        }

        /// <summary>
        /// The order matters: the snapshot is taken from the edit object before any control exists,
        /// and the controls must exist before the number boxes and the state sync that read them.
        /// </summary>
        public UIReferenceMeshSelectionGroup()
        {
            // Save current state so we can restore on Cancel.
            SaveMeshState();
            InitializeComponent();
            // IDE 'saves' enough data to restore myriad attributes when this editor closes, which overrides
            // color picker custom colors... so set the default backcolor in code
            this.BackColor = SubdivisionEditor.Addin.backColor;

            // Must follow InitializeComponent, because it passes paintSelectionCheck and
            // softSelCheck, which are created there, to ExpandOrCollapseNumberBox.
            InitParsedNumberBoxes();

            // Runs last so the feature manager width check, the labels and the tool tips see fully
            // built controls.
            InitControls();
        }

        /// <summary>
        /// Leaves m_savedStream unchanged when there is no mesh being edited.
        /// </summary>
        private void SaveMeshState()
        {
            VPGAMeshObject vpgaMeshObject = MeshObj;
            if (vpgaMeshObject != null)
            {
                try
                {
                    // Any exception from here on, including one thrown by the detaching steps,
                    // falls to the catch below, which closes and nulls the stream.
                    m_savedStream = new System.IO.MemoryStream();
                    BinaryFormatter formatter = new BinaryFormatter();
                    // These links and the material list are held aside so that only the mesh's own
                    // geometry graph is written. They are put back in the finally block even if
                    // Serialize throws.
                    var oldParent = vpgaMeshObject.Parent;
                    var oldContainer = vpgaMeshObject.Container;
                    var oldExecContainer = vpgaMeshObject.meshExecutive.Container;
                    var oldMaterials = vpgaMeshObject.Materials.ToList();
                    //defang the args to serialize
                    vpgaMeshObject.Parent = null;
                    vpgaMeshObject.Container = null;
                    vpgaMeshObject.meshExecutive.Container = null;

                    // Clear materials so graph contains only geometry variables
                    vpgaMeshObject.Materials.Clear(); 
                    try
                    {
                        formatter.Serialize(m_savedStream, vpgaMeshObject);
                    }
                    finally
                    {
                        vpgaMeshObject.Parent = oldParent;
                        vpgaMeshObject.Container = oldContainer;
                        vpgaMeshObject.meshExecutive.Container = oldExecContainer;
                        // AddRange refills the list that was just cleared, keeping the original
                        // material order.
                        vpgaMeshObject.Materials.AddRange(oldMaterials);
                    }
                    m_savedStream.Flush();
                    // Deserialize in RestoreMeshStateOnCancel reads from the current position, so
                    // the stream must start at 0.
                    m_savedStream.Position = 0; // Rewind for deserialization
                }
                catch (Exception)
                {
                    // A null stream makes RestoreMeshStateOnCancel report an error instead of
                    // restoring a partial copy.
                    m_savedStream.Close();
                    m_savedStream = null;
                }
            }
        }

        /// <summary>
        /// Replaces the live reference mesh with the deserialized copy, but only when a subdivision
        /// object currently references the edit mesh and the copy has the same UniqueId. The copy
        /// was written with Parent, Container and materials cleared, and it becomes both the
        /// parent's ReferenceGeometry and the container's EditObject. On success the stream field
        /// is nulled, so a second call reports the stream error.
        /// </summary>
        public void RestoreMeshStateOnCancel()
        {
            if (m_savedStream != null)
            {
                BinaryFormatter formatter = new BinaryFormatter();
                Object obj = formatter.Deserialize(m_savedStream);
                VPGAMeshObject meshSave = obj as VPGAMeshObject;
                VPGAMeshObject currentMeshObj = MeshObj;
                VPGASubDObject parentSubd = null;
                // Same first-match search as GetRefMeshParent: the first subdivision child whose
                // ReferenceGeometry compares equal to the current mesh.
                foreach (VPGASubDObject subd in Global.OpenContext.GraphicObjContainer.Children.OfType<VPGASubDObject>())
                {
                    if (subd.ReferenceGeometry == currentMeshObj)
                    {
                        parentSubd = subd;
                        break;
                    }
                }
                if (parentSubd != null && meshSave != null && meshSave.UniqueId == currentMeshObj.UniqueId)
                {
                    parentSubd.ReferenceGeometry = meshSave;
                    Global.OpenContext.GraphicObjContainer.EditObject = meshSave;
                    m_savedStream = null;
                }
                else
                    IwAssert.Message("Error restoring Reference Mesh.");
            }
            else
                IwAssert.Message("Error accessing reference mesh stream.");
        }

        /// <summary>
        /// The finally block nulls the field even if Close throws, so the snapshot is always gone
        /// afterwards.
        /// </summary>
        public void ClearSavedMeshState()
        {
            if (m_savedStream != null)
            {
                try
                {
                    m_savedStream.Close();
                }
                finally
                {
                    m_savedStream = null;
                }
            }
        }

        /// <summary>
        /// BeginInit and EndInit bracket the property setup of both boxes. Each box starts
        /// collapsed and disabled, and is enabled and expanded only by its check box handler. Both
        /// accept 0 to 100 in steps of 1, with one decimal place.
        /// </summary>
        private void InitParsedNumberBoxes()
        {
            paintSelBox = new ParsedNumberBox();
            softSelBox = new ParsedNumberBox();

            ((System.ComponentModel.ISupportInitialize)(paintSelBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(softSelBox)).BeginInit();

            softSelBox.HasSlider = true;
            softSelBox.AllowFunctions = false;
            paintSelBox.HasSlider = true;
            paintSelBox.AllowFunctions = false;

            //
            // paintSelBox
            //
            this.paintSelBox.Location = new System.Drawing.Point(37, 286);
            this.paintSelBox.Margin = new System.Windows.Forms.Padding(4);
            this.paintSelBox.Name = "paintSelBox";
            this.paintSelBox.Size = new System.Drawing.Size(130, 20);
            this.paintSelBox.TabIndex = 1;
            this.paintSelBox.ValueChanged += new System.EventHandler(this.paintSelBox_ValueChanged);
            this.Controls.Add(paintSelBox);
            // Collapses the brush size box under its check box until paint selection is turned on.
            SwUICallback.ExpandOrCollapseNumberBox(paintSelectionCheck, paintSelBox, false);
            //
            // softSelBox
            //
            this.softSelBox.Location = new System.Drawing.Point(37, 305);
            this.softSelBox.Margin = new System.Windows.Forms.Padding(4);
            this.softSelBox.Name = "softSelBox";
            this.softSelBox.Size = new System.Drawing.Size(130, 20);
            this.softSelBox.TabIndex = 1;
            this.softSelBox.ValueChanged += new System.EventHandler(this.softSelBox_ValueChanged);
            this.Controls.Add(softSelBox);
            ((System.ComponentModel.ISupportInitialize)(paintSelBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(softSelBox)).EndInit();
            this.SuspendLayout();

            // Collapses the ring count box under its check box until soft selection is turned on.
            SwUICallback.ExpandOrCollapseNumberBox(softSelCheck, softSelBox, false);

            this.softSelBox.Minimum = 0;
            this.softSelBox.Maximum = 100;
            this.softSelBox.Increment = 1;
            this.softSelBox.DecimalPlaces = 1;
            this.softSelBox.Enabled = false;
            this.softSelBox.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
            this.paintSelBox.Minimum = 0;
            this.paintSelBox.Maximum = 100;
            this.paintSelBox.Increment = 1;
            this.paintSelBox.DecimalPlaces = 1;
            this.paintSelBox.Enabled = false;
            this.paintSelBox.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Also serves as the handler for the selection mode's PropertyChangedEvent, so everything
        /// here runs again on each change, including a new ToolTip instance.
        /// </summary>
        void InitControls()
        {
            m_minSize = this.Width;
            // Make sure the FeatureManager is wide enough to show the selection buttons.
            if (SubdivisionEditor.Addin != null && SubdivisionEditor.Addin.ActiveModDoc != null)
            {
                // With the designer values, 87 + (int)(2.1 * 35) = 87 + 73 = 160 pixels, enough to
                // show the selection radio row.
                int minFMWidth = clusterRadio.Location.X + (int)(2.1 * clusterRadio.Width);
                int currFMWidth = SubdivisionEditor.Addin.ActiveModDoc.GetFeatureManagerWidth();
                if (currFMWidth < minFMWidth) SubdivisionEditor.Addin.ActiveModDoc.SetFeatureManagerWidth(minFMWidth);
            }

            UpdateUI();

            // Create the ToolTip.
            IwToolTip toolTip1 = new IwToolTip();
            // Set up the ToolTip text for the Button and Checkbox.
            label1.Text = CommandStrings.UISelectGrp_SelectionFilters;
            label2.Text = CommandStrings.UISelectGrp_SelectionTools;
            label3.Text = CommandStrings.UISelectGrp_TriadOrientation;
            toolTip1.SetToolTip(this.expandSelectionButton, CommandStrings.UISubDMod_Tip_ExpandSelection);
            toolTip1.SetToolTip(this.shrinkSelectionButton, CommandStrings.UISubDMod_Tip_ShrinkSelection);
            toolTip1.SetToolTip(backCullRadio, CommandStrings.UISubDMod_Tip_BackCull);
            toolTip1.SetToolTip(elementRadio, CommandStrings.UISubDApp_Tip_SelectElement);
            toolTip1.SetToolTip(this.faceRadio, CommandStrings.UISubDApp_Tip_Faces);
            toolTip1.SetToolTip(this.clusterRadio, CommandStrings.UISubDApp_Tip_FaceCluster);
            toolTip1.SetToolTip(selectAllButton, CommandStrings.UISubDApp_Tip_SelAll);
            toolTip1.SetToolTip(invertButton, CommandStrings.UISubDApp_Tip_InvertSel);
            toolTip1.SetToolTip(hideButton, CommandStrings.UISubDMod_Tip_Hide);
            toolTip1.SetToolTip(unhideButton, CommandStrings.UISubDMod_Tip_UnHide);
            toolTip1.SetToolTip(geomRadio, CommandStrings.UISelection_TriadGeom);
            toolTip1.SetToolTip(screenRadio, CommandStrings.UISelection_TriadScreen);
            toolTip1.SetToolTip(worldRadio, CommandStrings.UISelection_TriadWorld);
            toolTip1.SetToolTip(paintSelectionCheck, CommandStrings.UIAdvGrp_PaintSelectionCheck);
            toolTip1.SetToolTip(softSelCheck, CommandStrings.UIAdvGrp_SoftSelCheck);
            toolTip1.SetToolTip(softSelBox, CommandStrings.UIAdvGrp_SoftSelBox);
        }

        /// <summary>
        /// Copies every selection mode setting into the controls with m_suppressCommand raised, so
        /// the change events that fire do not feed the values back. Face and element are told apart
        /// by ConnectedMode (false for face, true for element); cluster ignores it.
        /// </summary>
        public void UpdateUI()
        {
            if (SelectionMode != null)
            {
                m_suppressCommand = true;

                geomRadio.Checked = (SelectionMode.Orientation == GizmoOrientation.GIZMO_OBJECT);
                screenRadio.Checked = (SelectionMode.Orientation == GizmoOrientation.GIZMO_SCREEN);
                worldRadio.Checked = (SelectionMode.Orientation == GizmoOrientation.GIZMO_WORLD);

                softSelBox.Value = (decimal)SelectionMode.SoftSelectionRings;
                paintSelBox.Value = SelectionMode.BrushSize;
                faceRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.FACE &&
                                    SelectionMode.CurrentSubObjectOptions == SubObjectOptions.FSO_ELEMENT &&
                                    SelectionMode.ConnectedMode == false);
                clusterRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.FACE &&
                                    SelectionMode.CurrentSubObjectOptions == SubObjectOptions.FSO_CLUSTER);
                elementRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.FACE &&
                                    SelectionMode.CurrentSubObjectOptions == SubObjectOptions.FSO_ELEMENT &&
                                    SelectionMode.ConnectedMode == true);

                softSelBox.Value = (decimal)SelectionMode.SoftSelectionRings;
                softSelCheck.Checked = SelectionMode.SoftSelectionEnabled;
                paintSelectionCheck.Checked = SelectionMode.UsePaintSelection;
                
                backCullRadio.Checked = SelectionMode.FrontFacingSelection;
                m_suppressCommand = false;
            }
        }
        /// <summary>
        /// Unlike UpdateUI it leaves m_suppressCommand unchanged, so when the check box state
        /// changes, softSelCheck_CheckedChanged runs and writes the value back into the selection
        /// mode.
        /// </summary>
        public void UpdateSoftSelection()
        {
            if (SelectionMode != null)
            {
                softSelBox.Value = (decimal)SelectionMode.SoftSelectionRings;
                softSelCheck.Checked = SelectionMode.SoftSelectionEnabled;
            }
        }
        /// <summary>
        /// Updates only the radio that matches the given ribbon command label; any other label
        /// changes nothing. Unlike UpdateUI, face here does not test ConnectedMode.
        /// </summary>
        public void UpdateControls(string commandName)
        {
            if (SelectionMode != null)
            {
                m_suppressCommand = true;
                if (commandName == UISubdApplicationCommands.FaceSelectionRibbonCmd.Label)
                {
                    faceRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.FACE &&
                                        SelectionMode.CurrentSubObjectOptions == SubObjectOptions.FSO_ELEMENT);
                }
                else if (commandName == UISubdApplicationCommands.FaceClusterSelectionRibbonCmd.Label)
                {
                    clusterRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.FACE &&
                                        SelectionMode.CurrentSubObjectOptions == SubObjectOptions.FSO_CLUSTER);
                }
                m_suppressCommand = false;
            }
        }

        #region Component events

        /// <summary>
        /// Each triad handler acts only for the radio that became checked, so the uncheck event of
        /// the radio it replaced is ignored.
        /// </summary>
        private void geomRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                RadioButton rb = sender as RadioButton;
                if (rb != null && rb.Checked)
                {
                    SelectionMode.Orientation = GizmoOrientation.GIZMO_OBJECT;
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void screenRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                RadioButton rb = sender as RadioButton;
                if (rb != null && rb.Checked)
                {
                    SelectionMode.Orientation = GizmoOrientation.GIZMO_SCREEN;
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void worldRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                RadioButton rb = sender as RadioButton;
                if (rb != null && rb.Checked)
                {
                    SelectionMode.Orientation = GizmoOrientation.GIZMO_WORLD;
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Runs the face selection command rather than setting the mode directly, so the command
        /// updates the selection mode type and options that UpdateUI later reads.
        /// </summary>
        private void faceRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                RadioButton rb = sender as RadioButton;
                if (rb == faceRadio && rb.Checked)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.FaceSelection);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void clusterRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                RadioButton rb = sender as RadioButton;
                if (rb == clusterRadio && rb.Checked)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.FaceClusterSelection);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void elementRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                RadioButton rb = sender as RadioButton;
                if (rb == elementRadio && rb.Checked)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.SelectElement);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// After the command, the status bar count is refreshed from the new selection.
        /// </summary>
        private void selectAllButton_Click(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                Button but = sender as Button;
                if (but == selectAllButton)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.SelectAll);
                    SetSelectionCount();
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void invertButton_Click(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                Button but = sender as Button;
                if (but == invertButton)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.InvertSelection);
                    SetSelectionCount();
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Writes a count such as "1 Vertex", "3 Vertices", "1 Face" or "2 Faces" to the status
        /// bar. In ALL mode the type is taken from the current selection. A null selection counts
        /// as faces and gives a count of zero.
        /// </summary>
        private void SetSelectionCount()
        {
            int count = 0;
            // ALL mode is narrowed to the type of the current selection. A selection that is
            // neither a face nor a vertex selection stays ALL.
            SubObjectType selType = SelectionMode.SubObjectSelectionModeType;
            if (selType == SubObjectType.ALL)
            {
                if (MeshObj.AbsExecutive.CurrentSelection == null || MeshObj.AbsExecutive.CurrentSelection is MeshFaceSelection)
                    selType = SubObjectType.FACE;
                else if (MeshObj.AbsExecutive.CurrentSelection is MeshVertexSelection)
                    selType = SubObjectType.VERTEX;
            }
            if (MeshObj.AbsExecutive.CurrentSelection != null)
            {
                IwTArray<int> selCollection = MeshObj.AbsExecutive.CurrentSelection.GetSelectedIds();
                count = selCollection.Size;
            }
            // For edges the id count is halved, so 6 selected ids report as 3; integer division
            // drops any odd remainder.
            if (selType == SubObjectType.EDGE)
                count /= 2;
            StringBuilder selMessage = new StringBuilder();
            selMessage.Append(count);
            // Types other than FACE and VERTEX, which includes EDGE and unresolved ALL, get the
            // word All. For example, 2 edges give "2 Alls Selected".
            if (selType == SubObjectType.FACE)
                selMessage.Append(" Face");
            else if (selType == SubObjectType.VERTEX)
            {
                selMessage.Append(" Vert");
                if (count != 1)
                    selMessage.Append("ice");
                else
                    selMessage.Append("ex");
            }
            else
                selMessage.Append(" All");

            // The s is appended for every count except 1, so 0 also reads as plural, for example
            // "0 Faces Selected".
            if (count != 1) selMessage.Append("s");
            selMessage.Append(" Selected");
            GlobalFramework.UICallback.SetSelectionViewerStatus(selMessage.ToString());
        }

        private void hideButton_Click(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                Button but = sender as Button;
                if (but == hideButton)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.HideMeshFaces);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void unhideButton_Click(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                Button but = sender as Button;
                if (but == unhideButton)
                {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.Unhide);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Only children whose exact type is GroupBox are resized; subclasses fail the GetType
        /// test. With a feature manager width of 300, the margin of 20 gives a panel size of 320;
        /// if that exceeds m_minSize, the box width becomes 280. A width of 0 or less leaves boxes
        /// untouched.
        /// </summary>
        private void UISelectionGroup_Resize(object sender, EventArgs e)
        {
            //Keep the controls properly sized within the FeatureManager width
            UIReferenceMeshSelectionGroup g = (UIReferenceMeshSelectionGroup)sender;
            System.Windows.Forms.Control.ControlCollection controls = (System.Windows.Forms.Control.ControlCollection)g.Controls;
            for (int i = 0; i < controls.Count; i++)
            {
                Control c = controls[i];
                if (c.GetType() == typeof(GroupBox))
                {
                    GroupBox box = c as GroupBox;
                    int fmWidth = SwUtilities.GetFeatureManagerWidth();
                    int groupBoxMargin = 20;
                    int panelSize = fmWidth + groupBoxMargin;
                    if (fmWidth > 0 && panelSize > m_minSize)
                        box.Width = fmWidth - groupBoxMargin;
                }
            }
        }

        /// <summary>
        /// Writes the ring count, re-snaps the gizmo to the selection, then marks the edit object's
        /// meshes for regeneration so the soft selection falloff is redrawn.
        /// </summary>
        private void softSelBox_ValueChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                ParsedNumberBox box = sender as ParsedNumberBox;
                if (box == softSelBox)
                {
                    SelectionMode.SoftSelectionRings = (float)(decimal)box.Value;
                    SelectionMode.SnapGizmoPlacementToSelection(false, false);

                    AbstractGeomObject obj = Global.GetEditObject();
                    if (obj != null)
                    {
                        obj.SetAllMeshesAttributes(true);
                        obj.Invalidate(ValidationTypes.REGENERATED);
                    }
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }


        /// <summary>
        /// Enabling and expanding the ring box tracks the check state, so the count can only be
        /// edited while soft selection is on.
        /// </summary>
        private void softSelCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                CheckBox chk = sender as CheckBox;
                if (chk == softSelCheck)
                {
                    SelectionMode.SoftSelectionEnabled = chk.Checked;
                    this.softSelBox.Enabled = chk.Checked;
                    SwUICallback.ExpandOrCollapseNumberBox(softSelCheck, softSelBox, chk.Checked);

                    AbstractGeomObject obj = Global.GetEditObject();
                    if (obj != null)
                    {
                        obj.SetAllMeshesAttributes(true);
                        obj.Invalidate(ValidationTypes.REGENERATED);
                    }
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void paintSelBox_ValueChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                ParsedNumberBox box = sender as ParsedNumberBox;
                if (box == paintSelBox)
                {
                    // The cast drops the fraction, so a brush size of 12.7 becomes 12.
                    SelectionMode.BrushSize = (int)box.Value;

                    AbstractGeomObject obj = Global.GetEditObject();
                    if (obj != null)
                    {
                        obj.SetAllMeshesAttributes(true);
                        obj.Invalidate(ValidationTypes.REGENERATED);
                    }
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void paintSelectionCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                CheckBox chk = sender as CheckBox;
                if (chk == paintSelectionCheck)
                {
                    SelectionMode.UsePaintSelection = chk.Checked;
                    // The transform gizmo is hidden while paint selection is on and shown again
                    // when it is turned off.
                    SelectionMode.XFormGizmo.IsVisible = !chk.Checked;
                    paintSelBox.Enabled = chk.Checked;
                    SwUICallback.ExpandOrCollapseNumberBox(paintSelectionCheck, paintSelBox, chk.Checked);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Runs whatever the m_suppressCommand state. Invalidating with SELECTION_CHANGED makes the
        /// mesh redraw the grown selection.
        /// </summary>
        private void expandSelectionButton_Click(object sender, EventArgs e)
        {
            SelectionMode.ExpandSelection();
            MeshObj.Invalidate(ValidationTypes.SELECTION_CHANGED);
            GlobalFramework.UICallback.RepaintMainWindow();
        }

        private void shrinkSelectionButton_Click(object sender, EventArgs e)
        {
            SelectionMode.ShrinkSelection();
            MeshObj.Invalidate(ValidationTypes.SELECTION_CHANGED);
            GlobalFramework.UICallback.RepaintMainWindow();
        }

        /// <summary>
        /// Shows or hides the edges, faces and vertices of the subdivision object built on this
        /// mesh all together. Nothing happens if no such object is found.
        /// </summary>
        private void hideSubdCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand)
            {
                CheckBox chk = sender as CheckBox;
                if (chk == hideSubdCheck)
                {
                    VPGASubDObject parentSubd = GetRefMeshParent();
                    if (parentSubd != null)
                    {
                        parentSubd.HideEdges = chk.Checked;
                        parentSubd.HideFaces = chk.Checked;
                        parentSubd.HideVertices = chk.Checked;
                        parentSubd.Invalidate(ValidationTypes.EDGES | ValidationTypes.FACES | ValidationTypes.VERTICES | ValidationTypes.REGENERATED);
                        GlobalFramework.UICallback.RepaintMainWindow();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first subdivision child of the open container whose ReferenceGeometry equals
        /// the current edit mesh, or null if there is none.
        /// </summary>
        private VPGASubDObject GetRefMeshParent()
        {
            VPGASubDObject parentSubd = null;
            VPGAMeshObject currentMeshObj = MeshObj;
            foreach (VPGASubDObject subd in Global.OpenContext.GraphicObjContainer.Children.OfType<VPGASubDObject>())
            {
                if (subd.ReferenceGeometry == currentMeshObj)
                {
                    parentSubd = subd;
                    break;
                }
            }
            return parentSubd;
        }

        private void backCullRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike most handlers, this one also requires a selection mode, because it writes
            // straight into it.
            if (!m_suppressCommand && SelectionMode != null)
            {
                CheckBox chk = sender as CheckBox;
                if (chk == backCullRadio)
                {
                    SelectionMode.FrontFacingSelection = chk.Checked;
                }
            }
        }

        /// <summary>
        /// The setting goes to the edit mesh itself, not to the selection mode, although a
        /// selection mode must still exist.
        /// </summary>
        private void displayEdgesCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_suppressCommand && SelectionMode != null)
            {
                CheckBox chk = sender as CheckBox;
                if (chk == displayEdgesCheck)
                {
                    MeshObj.DisplayOpenEdge = chk.Checked;
                }
            }
        }
        #endregion

        /// <summary>
        /// Disposes the control.
        /// </summary>
        /// <param name="disposing"><c>true</c> if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required by IDE.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIReferenceMeshSelectionGroup));
            this.worldRadio = new System.Windows.Forms.RadioButton();
            this.screenRadio = new System.Windows.Forms.RadioButton();
            this.geomRadio = new System.Windows.Forms.RadioButton();
            this.unhideButton = new System.Windows.Forms.Button();
            this.hideButton = new System.Windows.Forms.Button();
            this.invertButton = new System.Windows.Forms.Button();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.clusterRadio = new System.Windows.Forms.RadioButton();
            this.faceRadio = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.elementRadio = new System.Windows.Forms.RadioButton();
            this.softSelCheck = new System.Windows.Forms.CheckBox();
            this.paintSelectionCheck = new System.Windows.Forms.CheckBox();
            this.expandSelectionButton = new System.Windows.Forms.Button();
            this.shrinkSelectionButton = new System.Windows.Forms.Button();
            this.hideSubdCheck = new System.Windows.Forms.CheckBox();
            this.backCullRadio = new System.Windows.Forms.CheckBox();
            this.displayEdgesCheck = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // worldRadio
            // 
            this.worldRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.worldRadio.BackColor = System.Drawing.Color.Transparent;
            this.worldRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("worldRadio.BackgroundImage")));
            this.worldRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.worldRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.worldRadio.Location = new System.Drawing.Point(87, 180);
            this.worldRadio.Name = "worldRadio";
            this.worldRadio.Size = new System.Drawing.Size(35, 35);
            this.worldRadio.TabIndex = 2;
            this.worldRadio.UseVisualStyleBackColor = false;
            this.worldRadio.CheckedChanged += new System.EventHandler(this.worldRadio_CheckedChanged);
            // 
            // screenRadio
            // 
            this.screenRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.screenRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("screenRadio.BackgroundImage")));
            this.screenRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.screenRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.screenRadio.Location = new System.Drawing.Point(47, 180);
            this.screenRadio.Name = "screenRadio";
            this.screenRadio.Size = new System.Drawing.Size(35, 35);
            this.screenRadio.TabIndex = 1;
            this.screenRadio.TabStop = true;
            this.screenRadio.UseVisualStyleBackColor = true;
            this.screenRadio.CheckedChanged += new System.EventHandler(this.screenRadio_CheckedChanged);
            // 
            // geomRadio
            // 
            this.geomRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.geomRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("geomRadio.BackgroundImage")));
            this.geomRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.geomRadio.Checked = true;
            this.geomRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.geomRadio.Location = new System.Drawing.Point(7, 180);
            this.geomRadio.Name = "geomRadio";
            this.geomRadio.Size = new System.Drawing.Size(35, 35);
            this.geomRadio.TabIndex = 0;
            this.geomRadio.TabStop = true;
            this.geomRadio.UseVisualStyleBackColor = true;
            this.geomRadio.CheckedChanged += new System.EventHandler(this.geomRadio_CheckedChanged);
            // 
            // unhideButton
            // 
            this.unhideButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("unhideButton.BackgroundImage")));
            this.unhideButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.unhideButton.Location = new System.Drawing.Point(127, 79);
            this.unhideButton.Name = "unhideButton";
            this.unhideButton.Size = new System.Drawing.Size(35, 35);
            this.unhideButton.TabIndex = 33;
            this.unhideButton.UseVisualStyleBackColor = true;
            this.unhideButton.Click += new System.EventHandler(this.unhideButton_Click);
            // 
            // hideButton
            // 
            this.hideButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("hideButton.BackgroundImage")));
            this.hideButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.hideButton.Location = new System.Drawing.Point(87, 79);
            this.hideButton.Name = "hideButton";
            this.hideButton.Size = new System.Drawing.Size(35, 35);
            this.hideButton.TabIndex = 32;
            this.hideButton.UseVisualStyleBackColor = true;
            this.hideButton.Click += new System.EventHandler(this.hideButton_Click);
            // 
            // invertButton
            // 
            this.invertButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("invertButton.BackgroundImage")));
            this.invertButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.invertButton.Location = new System.Drawing.Point(47, 78);
            this.invertButton.Name = "invertButton";
            this.invertButton.Size = new System.Drawing.Size(35, 35);
            this.invertButton.TabIndex = 31;
            this.invertButton.UseVisualStyleBackColor = false;
            this.invertButton.Click += new System.EventHandler(this.invertButton_Click);
            // 
            // selectAllButton
            // 
            this.selectAllButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("selectAllButton.BackgroundImage")));
            this.selectAllButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.selectAllButton.Location = new System.Drawing.Point(7, 79);
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.Size = new System.Drawing.Size(35, 35);
            this.selectAllButton.TabIndex = 30;
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 31;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 32;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 163);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 33;
            // 
            // clusterRadio
            // 
            this.clusterRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.clusterRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("clusterRadio.BackgroundImage")));
            this.clusterRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.clusterRadio.Enabled = false;
            this.clusterRadio.Location = new System.Drawing.Point(87, 3);
            this.clusterRadio.Name = "clusterRadio";
            this.clusterRadio.Size = new System.Drawing.Size(35, 35);
            this.clusterRadio.TabIndex = 3;
            this.clusterRadio.TabStop = true;
            this.clusterRadio.UseVisualStyleBackColor = true;
            this.clusterRadio.Visible = false;
            this.clusterRadio.CheckedChanged += new System.EventHandler(this.clusterRadio_CheckedChanged);
            // 
            // faceRadio
            // 
            this.faceRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.faceRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("faceRadio.BackgroundImage")));
            this.faceRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.faceRadio.Location = new System.Drawing.Point(7, 3);
            this.faceRadio.Name = "faceRadio";
            this.faceRadio.Size = new System.Drawing.Size(35, 35);
            this.faceRadio.TabIndex = 1;
            this.faceRadio.TabStop = true;
            this.faceRadio.UseVisualStyleBackColor = true;
            this.faceRadio.CheckedChanged += new System.EventHandler(this.faceRadio_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.elementRadio);
            this.panel1.Controls.Add(this.faceRadio);
            this.panel1.Controls.Add(this.clusterRadio);
            this.panel1.Location = new System.Drawing.Point(0, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(173, 42);
            this.panel1.TabIndex = 34;
            // 
            // elementRadio
            // 
            this.elementRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.elementRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("elementRadio.BackgroundImage")));
            this.elementRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.elementRadio.Location = new System.Drawing.Point(47, 3);
            this.elementRadio.Name = "elementRadio";
            this.elementRadio.Size = new System.Drawing.Size(35, 35);
            this.elementRadio.TabIndex = 8;
            this.elementRadio.TabStop = true;
            this.elementRadio.UseVisualStyleBackColor = true;
            this.elementRadio.CheckedChanged += new System.EventHandler(this.elementRadio_CheckedChanged);
            // 
            // softSelCheck
            // 
            this.softSelCheck.Location = new System.Drawing.Point(7, 309);
            this.softSelCheck.Margin = new System.Windows.Forms.Padding(4);
            this.softSelCheck.Name = "softSelCheck";
            this.softSelCheck.Size = new System.Drawing.Size(160, 17);
            this.softSelCheck.TabIndex = 83;
            this.softSelCheck.Text = "Soft Selection";
            this.softSelCheck.UseVisualStyleBackColor = true;
            this.softSelCheck.CheckedChanged += new System.EventHandler(this.softSelCheck_CheckedChanged);
            // 
            // paintSelectionCheck
            // 
            this.paintSelectionCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.paintSelectionCheck.Location = new System.Drawing.Point(7, 265);
            this.paintSelectionCheck.Name = "paintSelectionCheck";
            this.paintSelectionCheck.Size = new System.Drawing.Size(160, 17);
            this.paintSelectionCheck.TabIndex = 85;
            this.paintSelectionCheck.TabStop = false;
            this.paintSelectionCheck.Text = "Paint Selection";
            this.paintSelectionCheck.UseVisualStyleBackColor = true;
            this.paintSelectionCheck.CheckedChanged += new System.EventHandler(this.paintSelectionCheck_CheckedChanged);
            // 
            // expandSelectionButton
            // 
            this.expandSelectionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("expandSelectionButton.BackgroundImage")));
            this.expandSelectionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.expandSelectionButton.Location = new System.Drawing.Point(7, 120);
            this.expandSelectionButton.Name = "expandSelectionButton";
            this.expandSelectionButton.Size = new System.Drawing.Size(35, 35);
            this.expandSelectionButton.TabIndex = 86;
            this.expandSelectionButton.UseVisualStyleBackColor = true;
            this.expandSelectionButton.Click += new System.EventHandler(this.expandSelectionButton_Click);
            // 
            // shrinkSelectionButton
            // 
            this.shrinkSelectionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("shrinkSelectionButton.BackgroundImage")));
            this.shrinkSelectionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.shrinkSelectionButton.Location = new System.Drawing.Point(47, 120);
            this.shrinkSelectionButton.Name = "shrinkSelectionButton";
            this.shrinkSelectionButton.Size = new System.Drawing.Size(35, 35);
            this.shrinkSelectionButton.TabIndex = 87;
            this.shrinkSelectionButton.UseVisualStyleBackColor = true;
            this.shrinkSelectionButton.Click += new System.EventHandler(this.shrinkSelectionButton_Click);
            // 
            // hideSubdCheck
            // 
            this.hideSubdCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.hideSubdCheck.Location = new System.Drawing.Point(7, 227);
            this.hideSubdCheck.Margin = new System.Windows.Forms.Padding(4);
            this.hideSubdCheck.Name = "hideSubdCheck";
            this.hideSubdCheck.Size = new System.Drawing.Size(160, 17);
            this.hideSubdCheck.TabIndex = 88;
            this.hideSubdCheck.TabStop = false;
            this.hideSubdCheck.Text = "Hide SubD";
            this.hideSubdCheck.UseVisualStyleBackColor = true;
            this.hideSubdCheck.CheckedChanged += new System.EventHandler(this.hideSubdCheck_CheckedChanged);
            // 
            // backCullRadio
            // 
            this.backCullRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.backCullRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("backCullRadio.BackgroundImage")));
            this.backCullRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.backCullRadio.Location = new System.Drawing.Point(88, 120);
            this.backCullRadio.Name = "backCullRadio";
            this.backCullRadio.Size = new System.Drawing.Size(35, 35);
            this.backCullRadio.TabIndex = 89;
            this.backCullRadio.UseVisualStyleBackColor = true;
            this.backCullRadio.CheckedChanged += new System.EventHandler(this.backCullRadio_CheckedChanged);
            // 
            // displayEdgesCheck
            // 
            this.displayEdgesCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.displayEdgesCheck.Location = new System.Drawing.Point(7, 246);
            this.displayEdgesCheck.Margin = new System.Windows.Forms.Padding(4);
            this.displayEdgesCheck.Name = "displayEdgesCheck";
            this.displayEdgesCheck.Size = new System.Drawing.Size(160, 17);
            this.displayEdgesCheck.TabIndex = 90;
            this.displayEdgesCheck.TabStop = false;
            this.displayEdgesCheck.Text = "Display Open Edges";
            this.displayEdgesCheck.UseVisualStyleBackColor = true;
            this.displayEdgesCheck.CheckedChanged += new System.EventHandler(this.displayEdgesCheck_CheckedChanged);
            // 
            // UIReferenceMeshSelectionGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.displayEdgesCheck);
            this.Controls.Add(this.backCullRadio);
            this.Controls.Add(this.hideSubdCheck);
            this.Controls.Add(this.expandSelectionButton);
            this.Controls.Add(this.shrinkSelectionButton);
            this.Controls.Add(this.paintSelectionCheck);
            this.Controls.Add(this.softSelCheck);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.worldRadio);
            this.Controls.Add(this.unhideButton);
            this.Controls.Add(this.screenRadio);
            this.Controls.Add(this.geomRadio);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.hideButton);
            this.Controls.Add(this.invertButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.selectAllButton);
            this.Controls.Add(this.label1);
            this.Name = "UIReferenceMeshSelectionGroup";
            this.Size = new System.Drawing.Size(207, 423);
            this.Resize += new System.EventHandler(this.UISelectionGroup_Resize);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
