/*
 * Keeps a panel of selection controls in step with the current selection command mode, and passes
 * user edits back to it. The controls cover the selection filter, the triad orientation, back-face
 * culling, soft selection, crease strength, quick and constrained move, and the
 * select/invert/hide/expand/shrink buttons. State flows in through UpdateUI, UpdateControls and
 * the two Update*Display methods, which copy mode values into the controls. State flows out
 * through the CheckedChanged/ValueChanged/Click handlers, which set mode properties or run addin
 * commands by label and then repaint the main window. m_suppressCommand is the shared flag that
 * stops the inbound copy from echoing back out as commands.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.Poly;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.Power;

namespace SolidWorksImporter { 
    public partial class UISelectionGroup : UserControl {
        #region Class Properties
        /// <summary>
        /// Looks up the current edit object on every access. The `as` cast yields null when there
        /// is no edit object or it is not a VPGASubDObject.
        /// </summary>
        private VPGASubDObject Subd {
            get {
                return Global.GetEditObject() as VPGASubDObject;
            }
        }

        /// <summary>
        /// Fetches the mode on every access, so each use in a handler is a fresh lookup.
        /// InitControls is attached only while PropertyChangedEvent has no handlers at all.
        /// Repeated reads therefore do not stack subscriptions, but nothing is attached if another
        /// handler is already present.
        /// </summary>
        private VPGASubObjectSelectionCmdMode SelectionMode {
            get {
                VPGASubObjectSelectionCmdMode mode = Global.GetSelectionCmdMode();
                if (mode != null) {
                    if (mode.PropertyChangedEvent == null) {
                        mode.PropertyChangedEvent += InitControls;
                    }
                }
                return mode;
            }
        }

        private void Redraw() {
        }

        #endregion

        #region Private Members
        /// <summary>
        /// True only while UpdateUI or UpdateControls assign control values. Every handler that
        /// acts on CheckedChanged or ValueChanged checks it first, so a programmatic update does
        /// not re-run selection commands or write the same value back to the mode.
        /// </summary>
        private bool m_suppressCommand;
        /// <summary>
        /// Width of the control as recorded by the most recent InitControls call. The resize
        /// handler compares against it before narrowing group boxes.
        /// </summary>
        private int minSize;
        /// <summary>
        /// Created on the first InitControls call and reused afterwards, because InitControls runs
        /// again each time the mode raises PropertyChangedEvent.
        /// </summary>
        private IwToolTip m_toolTips;
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters here. InitParsedNumberBoxes must run before InitControls, because UpdateUI
        /// assigns creaseBox and softSelBox values and the tooltip setup references both boxes;
        /// they do not exist until that call creates them.
        /// </summary>
        public UISelectionGroup() {
            InitializeComponent();
            this.BackColor = SubdivisionEditor.Addin.backColor;
            InitParsedNumberBoxes();
            InitControls();
        }
        #endregion

        /// <summary>
        /// Builds the two number boxes in code rather than in the designer file, adds them to this
        /// control, then sets their ranges and initial enabled state inside a suspended layout.
        /// </summary>
        private void InitParsedNumberBoxes() {
            float dpiX;
            // A Graphics for window handle zero gives the desktop's DPI, which is read and
            // released immediately.
            using (Graphics graphics = Graphics.FromHwnd(System.IntPtr.Zero)) {
                dpiX = graphics.DpiX;
                float dpiY = graphics.DpiY;
            }
            // The vertical positions below are scaled by horizontal DPI over 96. At 96 DPI the
            // scale is 1.0, giving y=366 for softSelBox and y=280 for creaseBox. At 144 DPI it is
            // 1.5, giving y=549 and y=420. X positions and sizes are not scaled.
            double scale = (dpiX / (double)(96));

            this.softSelBox = new ParsedNumberBox();
            this.creaseBox = new ParsedNumberBox();
            ((System.ComponentModel.ISupportInitialize)(this.softSelBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creaseBox)).BeginInit();
            // 
            // softSelBox
            // 
            this.softSelBox.HasSlider = true;
            // Both boxes get a slider, and neither accepts function expressions.
            this.creaseBox.HasSlider = true;
            this.creaseBox.AllowFunctions = false;
            this.softSelBox.AllowFunctions = false;
            this.softSelBox.Location = new System.Drawing.Point(37, (int)(scale*366));
            this.softSelBox.Margin = new System.Windows.Forms.Padding(4);
            this.softSelBox.Name = "softSelBox";
            this.softSelBox.Size = new System.Drawing.Size(130, 20);
            this.softSelBox.TabIndex = 1;
            this.softSelBox.ValueChanged += new System.EventHandler(this.softSelBox_ValueChanged);
            // 
            // creaseBox
            // 
            this.creaseBox.Location = new System.Drawing.Point(37, (int)(scale * 280));
            this.creaseBox.Margin = new System.Windows.Forms.Padding(4);
            this.creaseBox.Name = "creaseBox";
            this.creaseBox.Size = new System.Drawing.Size(130, 20);
            this.creaseBox.TabIndex = 3;
            this.creaseBox.ValueChanged += new System.EventHandler(this.creaseBox_ValueChanged);
            // Added after the designer's children, so they come last in this control's Controls
            // collection.
            this.Controls.Add(this.softSelBox);
            this.Controls.Add(this.creaseBox);
            ((System.ComponentModel.ISupportInitialize)(this.softSelBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creaseBox)).EndInit();
            // Layout stays suspended while the ranges and units are set, and is resumed just
            // before returning.
            this.SuspendLayout();

            // The soft selection box starts collapsed and, just below, disabled.
            // softSelCheck_CheckedChanged expands and enables it once the check box is turned on.
            SwUICallback.ExpandOrCollapseNumberBox(this.softSelCheck, this.softSelBox, false);

            // Soft selection rings range from 0 to 100 in steps of 1, shown with one decimal
            // place.
            this.softSelBox.Minimum = 0M;
            this.softSelBox.Maximum = 100M;
            this.softSelBox.Increment = 1M;
            this.softSelBox.DecimalPlaces = 1;
            this.softSelBox.Enabled = false;
            this.softSelBox.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
            this.creaseBox.TypeOfUnits = UnitsTextBox.UnitType.Unitless;
            // Crease strength also ranges from 0 to 100, but is shown as whole numbers.
            this.creaseBox.Minimum = 0M;
            this.creaseBox.Maximum = 100M;
            this.creaseBox.DecimalPlaces = 0;
            this.creaseBox.Increment = 1M;
            this.creaseBox.Enabled = true;
            this.creaseBox.ForceUpdateOnLostFocus = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #region Public Members
        /// <summary>
        /// Runs from the constructor and again whenever the selection mode raises
        /// PropertyChangedEvent. It records the current width, widens the feature manager panel if
        /// needed, resyncs all controls, and reapplies label texts and tooltips.
        /// </summary>
        private void InitControls() {
            minSize = this.Width;

            if (SubdivisionEditor.Addin != null && SubdivisionEditor.Addin.ActiveModDoc != null) {
                int width = vertRadio.Width;
                // Minimum panel width is the first-row right column's X position plus 2.1 button
                // widths. With the designer values, 127 + (int)(2.1 × 35) = 127 + 73 = 200. The
                // panel is only ever widened here, never narrowed.
                int propWidth = vertRadio.Location.X + (int)(2.1 * width);
                int currentFMWidth = SubdivisionEditor.Addin.ActiveModDoc.GetFeatureManagerWidth();
                if (currentFMWidth < propWidth) {
                    SubdivisionEditor.Addin.ActiveModDoc.SetFeatureManagerWidth(propWidth);
                }
            }

            // Copies mode state into the controls before tooltips are attached. When no selection
            // mode exists, this does nothing.
            UpdateUI();

            if (m_toolTips == null) {
                m_toolTips = new IwToolTip();
            }
            IwToolTip toolTips = m_toolTips;

            // The three section labels get their text only here, from the string resources.
            label1.Text = CommandStrings.UISelectGrp_SelectionFilters;
            label2.Text = CommandStrings.UISelectGrp_SelectionTools;
            label3.Text = CommandStrings.UISelectGrp_TriadOrientation;

            toolTips.SetToolTip(expandSelectionButton,CommandStrings.UISubDMod_Tip_ExpandSelection);
            toolTips.SetToolTip(shrinkSelectionButton,CommandStrings.UISubDMod_Tip_ShrinkSelection);
            toolTips.SetToolTip(backCullRadio,CommandStrings.UISubDMod_Tip_BackCull);
            toolTips.SetToolTip(anyRadio,CommandStrings.UISubDApp_Tip_SelAny);
            toolTips.SetToolTip(faceRadio,CommandStrings.UISubDApp_Tip_Faces);
            toolTips.SetToolTip(edgeRadio,CommandStrings.UISubDApp_Tip_Edges);
            toolTips.SetToolTip(vertRadio,CommandStrings.UISubDApp_Tip_Verts);
            toolTips.SetToolTip(edgeLoopRadio,CommandStrings.UISubDApp_Tip_ELoop);
            toolTips.SetToolTip(edgeRingRadio,CommandStrings.UISubDApp_Tip_ERing);
            toolTips.SetToolTip(faceRingRadio,CommandStrings.UISubDApp_Tip_FRing);
            toolTips.SetToolTip(elementRadio,CommandStrings.UISubDApp_Tip_SelectElement);
            toolTips.SetToolTip(selectAllButton,CommandStrings.UISubDApp_Tip_SelAll);
            toolTips.SetToolTip(invertButton,CommandStrings.UISubDApp_Tip_InvertSel);
            toolTips.SetToolTip(hideButton,CommandStrings.UISubDMod_Tip_Hide);
            toolTips.SetToolTip(unhideButton,CommandStrings.UISubDMod_Tip_UnHide);
            toolTips.SetToolTip(geomRadio,CommandStrings.UISelection_TriadGeom);
            toolTips.SetToolTip(screenRadio,CommandStrings.UISelection_TriadScreen);
            toolTips.SetToolTip(worldRadio,CommandStrings.UISelection_TriadWorld);
            toolTips.SetToolTip(quickMoveCheck,CommandStrings.UIAdvGrp_QuickMoveCheck);
            toolTips.SetToolTip(constrainedCheck,CommandStrings.UIAdvGrp_ConstrainedCheck);
            toolTips.SetToolTip(softSelCheck,CommandStrings.UIAdvGrp_SoftSelCheck);
            toolTips.SetToolTip(softSelBox,CommandStrings.UIAdvGrp_SoftSelBox);
            toolTips.SetToolTip(creaseBox,CommandStrings.UIAdvGrp_CreaseBox);
            // The weight label shares the crease box's tooltip text.
            toolTips.SetToolTip(weight,CommandStrings.UIAdvGrp_CreaseBox);
        }

        /// <summary>
        /// Mirrors every mode setting into the controls while m_suppressCommand is set, so no
        /// handler runs commands during the copy. Each filter radio is checked only for its exact
        /// combination of type, options and connected mode. For example, kFace with kDefault and
        /// ConnectedMode false checks faceRadio, while kFace with ConnectedMode true checks
        /// elementRadio. The filter radios all sit in panel1, so checking one also unchecks the
        /// others there.
        /// </summary>
        public void UpdateUI() {
            if (SelectionMode != null) {
                m_suppressCommand = true;

                // Each orientation value checks at most one of the three triad radios.
                geomRadio.Checked = (SelectionMode.Orientation == GizmoOrientation.kModeling);
                screenRadio.Checked = (SelectionMode.Orientation == GizmoOrientation.kUser);
                worldRadio.Checked = (SelectionMode.Orientation == GizmoOrientation.kWorld);

                creaseBox.Value = (decimal) SelectionMode.CreaseStrength;
                softSelBox.Value = (decimal) SelectionMode.SoftSelectionRings;

                anyRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kAny && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kDefault);
                faceRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kFace && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kDefault && SelectionMode.ConnectedMode == false);
                vertRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kVertex && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kDefault);
                edgeRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kEdge && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kDefault);
                edgeLoopRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kEdge && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kSelectPathLoop);
                edgeRingRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kEdge && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kSelectPathRing);
                faceRingRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kFace && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kSelectPathRing);
                elementRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kFace && SelectionMode.ConnectedMode == true);

                softSelBox.Value = (decimal) SelectionMode.SoftSelectionRings;
                // Assigning Checked here happens while the flag is set, so
                // softSelCheck_CheckedChanged does not run. As a result, softSelBox's enabled and
                // expanded state is not updated by this method.
                softSelCheck.Checked = SelectionMode.SoftSelectionEnabled;
                constrainedCheck.Checked = SelectionMode.ConstrainedMove;
                quickMoveCheck.Checked = SelectionMode.QuickMoveEnabled;

                creaseBox.Value = (decimal) SelectionMode.CreaseStrength;
                m_suppressCommand = false;
            }
        }

        /// <summary>
        /// Refreshes only the soft selection pair. This method does not set m_suppressCommand. If
        /// either assignment raises a change event, softSelCheck_CheckedChanged or
        /// softSelBox_ValueChanged runs, writes the value back to the mode, and invalidates
        /// graphics attributes.
        /// </summary>
        public void UpdateSoftSelection() {
            if (SelectionMode != null) {
                softSelBox.Value = (decimal) SelectionMode.SoftSelectionRings;
                softSelCheck.Checked = SelectionMode.SoftSelectionEnabled;
            }
        }

        /// <summary>
        /// Returns false at the first edge whose crease strength, read through IsSubDCrease's out
        /// parameter, differs from the mode's current strength. The comparison is exact double
        /// equality. For example, with mode strength 50 and edges at 50, 50 and 25, it returns
        /// false on the third edge. An empty array returns true.
        /// </summary>
        private bool DoesEdgeSelectionHaveSameCreaseValue(IwTArray<IwPolyEdge> edges) {
            double creaseStrength = SelectionMode.CreaseStrength;
            foreach (var edge in edges) {
                double edgeCreaseStrength;
                edge.IsSubDCrease(out edgeCreaseStrength);
                if (edgeCreaseStrength != creaseStrength) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same test as the edge version, using exact equality, for vertices. The strength variable
        /// is passed by ref and reused across iterations. An empty array returns true.
        /// </summary>
        private bool DoesVertexSelectionHaveSameCreaseValue(IwTArray<IwPolyVertex> verts) {
            double vertexCreaseStrength = 0;
            double creaseStrength = SelectionMode.CreaseStrength;
            foreach (var v in verts) {
                v.IsSubDCrease(ref vertexCreaseStrength);
                if (vertexCreaseStrength != creaseStrength) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decides whether the crease box can show one shared value. It returns false only when
        /// there is no SubD edit object. It returns true when the current selection is not an
        /// AbstractPolySelection, or is none of the three types checked. The types are tried in
        /// order: edges, then vertices, then faces. For a face selection, the edges surrounding the
        /// selected faces are compared.
        /// </summary>
        private bool IsValidSelectionForCreaseValueChanged() {
            var subd = this.Subd;
            if (subd != null) {
                var sel = subd.AbsExecutive.CurrentSelection as AbstractPolySelection;
                if (sel != null) {
                    var edgesEnum = sel as PolyEdgeSelection;
                    var vertsEnum = sel as PolyVertexSelection;

                    IwTArray<IwPolyEdge> edges;

                    if (edgesEnum != null) {
                        edges = edgesEnum.GetSelectedEdges(false);
                        return DoesEdgeSelectionHaveSameCreaseValue(edges);
                    }


                    IwTArray<IwPolyVertex> verts;
                    if (vertsEnum != null) {
                        verts = vertsEnum.GetSelectedVertices();
                        return DoesVertexSelectionHaveSameCreaseValue(verts);
                    }

                    edges = new IwTArray<IwPolyEdge>();
                    var faceSel = sel as PolyFaceSelection;
                    if (faceSel != null) {
                        edges = faceSel.GetEdgesSurroundingSelection();
                        return DoesEdgeSelectionHaveSameCreaseValue(edges);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the mode's crease strength into the box, then overwrites the displayed text with
        /// "varies" when the selected elements disagree. Update forces that text to paint
        /// immediately. m_suppressCommand is not set here. So if the Value assignment raises
        /// ValueChanged, creaseBox_ValueChanged writes the strength back to the mode and
        /// invalidates the surface.
        /// </summary>
        public void UpdateCreaseStrengthDisplay() {
            if (SelectionMode != null) {
                if (Subd != null) {
                    creaseBox.Value = (decimal) SelectionMode.CreaseStrength;

                    if (!IsValidSelectionForCreaseValueChanged()) {
                        creaseBox.Text = "varies";
                        creaseBox.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Syncs the single radio that matches a ribbon command label, under the suppression flag.
        /// A label that matches none of the seven cases changes no control. Unlike UpdateUI, the
        /// face test here does not look at ConnectedMode, and there is no case for elementRadio.
        /// </summary>
        public void UpdateControls(string commandName) {
            if (SelectionMode != null) {
                m_suppressCommand = true;
                if (commandName == UISubdApplicationCommands.AllSelectionRibbonCmd.Label) {
                    anyRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kAny && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kDefault);
                } else if (commandName == UISubdApplicationCommands.EdgeSelectionRibbonCmd.Label) {
                    edgeRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kEdge && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kDefault);
                } else if (commandName == UISubdApplicationCommands.FaceSelectionRibbonCmd.Label) {
                    faceRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kFace && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kDefault);
                } else if (commandName == UISubdApplicationCommands.VertexSelectionRibbonCmd.Label) {
                    vertRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kVertex && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kDefault);
                } else if (commandName == UISubdApplicationCommands.EdgeLoopSelectionRibbonCmd.Label) {
                    edgeLoopRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kEdge && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kSelectPathLoop);
                } else if (commandName == UISubdApplicationCommands.EdgeRingSelectionRibbonCmd.Label) {
                    edgeRingRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kEdge && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kSelectPathRing);
                } else if (commandName == UISubdApplicationCommands.FaceRingSelectionRibbonCmd.Label) {
                    faceRingRadio.Checked = (SelectionMode.SubObjectSelectionModeType == SubObjectType.kFace && SelectionMode.CurrentSubObjectOptions == SubObjectOptions.kSelectPathRing);
                }
                m_suppressCommand = false;
            }
        }
        #endregion

        #region Radiobuttons
        /// <summary>
        /// Each orientation radio raises CheckedChanged both when it loses and when it gains the
        /// check. Only the radio becoming checked writes Orientation, so one click sets it once.
        /// </summary>
        private void geomRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb != null) {
                    if (rb.Checked) {
                        SelectionMode.Orientation = GizmoOrientation.kModeling;
                        GlobalFramework.UICallback.RepaintMainWindow();
                    }
                }
            }
        }

        private void screenRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb != null) {
                    if (rb.Checked == true) {
                        SelectionMode.Orientation = GizmoOrientation.kUser;
                        GlobalFramework.UICallback.RepaintMainWindow();
                    }
                }
            }
        }

        private void worldRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb != null) {
                    if (rb.Checked == true) {
                        SelectionMode.Orientation = GizmoOrientation.kWorld;
                        GlobalFramework.UICallback.RepaintMainWindow();
                    }
                }
            }
        }

        /// <summary>
        /// The filter radios switch modes by running an addin command by label rather than by
        /// setting mode properties. The sender must be this exact radio and must be newly checked,
        /// so the radio being unchecked in the same panel does nothing.
        /// </summary>
        private void anyRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb == anyRadio && rb.Checked) {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.SelectAny);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void faceRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb == faceRadio && rb.Checked) {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.FaceSelection);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void edgeRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb == edgeRadio && rb.Checked) {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.EdgeSelection);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void vertRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb == vertRadio && rb.Checked) {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.VertexSelection);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void edgeLoopRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb == edgeLoopRadio && rb.Checked) {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.EdgeLoopSelection);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void edgeRingRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb == edgeRingRadio && rb.Checked) {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.EdgeRingSelection);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void faceRingRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb == faceRingRadio && rb.Checked) {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.FaceRingSelection);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Element selection is the filter that UpdateUI identifies by face type plus
        /// ConnectedMode.
        /// </summary>
        private void elementRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                RadioButton rb = sender as RadioButton;
                if (rb == elementRadio && rb.Checked) {
                    SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.SelectElement);
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        #endregion //End Radiobuttons

        #region Buttons

        /// <summary>
        /// After the command runs, SetSelectionCount writes the new count to the selection viewer
        /// status.
        /// </summary>
        private void selectAllButton_Click(object sender, EventArgs e) {
            Button button = sender as Button;
            if (button == selectAllButton) {
                SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.SelectAll);
                SetSelectionCount();
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        private void invertButton_Click(object sender, EventArgs e) {
            Button button = sender as Button;
            if (button == invertButton) {
                SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.InvertSelection);
                SetSelectionCount();
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Builds a status line such as "6 Edges Selected" from the current selection's id count.
        /// In kAny mode, the kind is taken from the selection type; no selection at all counts as
        /// faces. For example, 12 ids in edge mode become 12/2 = 6, giving "6 Edges Selected". One
        /// vertex gives "1 Vertex Selected"; three give "3 Vertices Selected".
        /// </summary>
        private void SetSelectionCount() {
            int selectionCount = 0;
            SubObjectType subObjectType = (SelectionMode as SelectionCommandMode).SubObjectSelectionModeType;
            // Handle the Select All case for Topology Selection.
            if (subObjectType == SubObjectType.kAny) {
                // A null selection is treated as faces, so an empty kAny selection reports "0
                // Faces Selected".
                if (Subd.SubDExec.CurrentSelection == null
                    || (Subd.SubDExec.CurrentSelection as PolyFaceSelection) != null) {
                    subObjectType = SubObjectType.kFace;
                } else if ((Subd.SubDExec.CurrentSelection as PolyEdgeSelection) != null) {
                    subObjectType = SubObjectType.kEdge;
                } else if ((Subd.SubDExec.CurrentSelection as PolyVertexSelection) != null) {
                    subObjectType = SubObjectType.kVertex;
                }
            }

            if (Subd.SubDExec.CurrentSelection != null) {
                IwTArray<int> selectedItems = ((AbstractTopologySelection)Subd.SubDExec.CurrentSelection).GetSelectedIds();
                selectionCount = selectedItems.Size;
            }
            // Don't forget that edge selection stores twice(src node and dest node)
            if (subObjectType == SubObjectType.kEdge) {
                // Integer division by 2, so an odd id count rounds down.
                selectionCount /= 2;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(selectionCount);

            if (subObjectType == SubObjectType.kEdge) {
                sb.Append(" Edge");
            } else if (subObjectType == SubObjectType.kFace) {
                sb.Append(" Face");
            } else if (subObjectType == SubObjectType.kVertex) {
                sb.Append(" Vert");
                if (selectionCount != 1)
                    sb.Append("ice");
                else
                    sb.Append("ex");
            } else {
                sb.Append(" All");
            }
            // The plural "s" is added for every count except 1, including 0.
            if (selectionCount != 1)
                sb.Append("s");
            sb.Append(" Selected");
            GlobalFramework.UICallback.SetSelectionViewerStatus(sb.ToString());
        }
        private void hideButton_Click(object sender, EventArgs e) {
            Button button = sender as Button;
            if (button == hideButton) {
                SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.Hide);
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        /// <summary>
        /// Calls the mode directly rather than running an addin command, and has no sender check.
        /// The selection on the edit object is invalidated before the repaint, so the repaint draws
        /// the expanded set.
        /// </summary>
        private void expandSelectionButton_Click(object sender, EventArgs e) {
            SelectionMode.ExpandSelection();
            Subd.Invalidate(ValidationTypes.kInvalidateSelection);
            GlobalFramework.UICallback.RepaintMainWindow();
        }

        /// <summary>
        /// Mirrors the expand handler: shrink on the mode, invalidate the selection, then repaint.
        /// </summary>
        private void shrinkSelectionButton_Click(object sender, EventArgs e) {
            SelectionMode.ShrinkSelection();
            Subd.Invalidate(ValidationTypes.kInvalidateSelection);
            GlobalFramework.UICallback.RepaintMainWindow();
        }

        private void unhideButton_Click(object sender, EventArgs e) {
            Button button = sender as Button;
            if (button == unhideButton) {
                SubdivisionEditor.Addin.ExecuteCommand(TeltaZo.Power.Platform.Resources.Strings.CommandLabels.Unhide);
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Resizes direct children whose exact runtime type is GroupBox to the feature manager
        /// width minus 20. This happens only when that width is positive and the width plus 20
        /// exceeds minSize. For example, a width of 300 gives 320 &gt; 173, so the group box
        /// becomes 280 wide.
        /// </summary>
        private void UISelectionGroup_Resize(object sender, EventArgs e) {
            var box = sender as UISelectionGroup;
            var list = box.Controls;
            for (int i = 0; i != list.Count; ++i) {
                Control control = list[i];
                if (control.GetType() == typeof(GroupBox)) {
                    GroupBox gb = control as GroupBox;
                    int FMWidth = SwUtilities.GetFeatureManagerWidth();
                    int PMWidth = 20;

                    int sum = FMWidth + PMWidth;
                    if (FMWidth > 0) {
                        if (sum > minSize) {
                            gb.Width = FMWidth - PMWidth;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The check box maps directly onto FrontFacingSelection: checked sets it true, unchecked
        /// sets it false. It is skipped when there is no selection mode.
        /// </summary>
        private void backCullRadio_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                if (SelectionMode != null) {
                    CheckBox box = sender as CheckBox;
                    if (box != null) {
                        if (box.Checked) {
                            SelectionMode.FrontFacingSelection = true;
                        } else {
                            SelectionMode.FrontFacingSelection = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the box value in the mode as a float, flags the edit object's subdivision surface
        /// as invalid, then repaints. The invalidation happens only when an edit object exists. The
        /// repaint happens either way.
        /// </summary>
        private void creaseBox_ValueChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                ParsedNumberBox box = sender as ParsedNumberBox;
                if (box == creaseBox) {
                    SelectionMode.CreaseStrength = (float) box.Value;
                    AbstractGeomObject subd = Global.GetEditObject();
                    if (subd != null) {
                        subd.Invalidate(ValidationTypes.kInvalidateSubdivisionSurface);
                    }
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Stores the new ring count as a float and re-snaps the gizmo to the selection. It then
        /// sets attributes on all meshes and invalidates graphics attributes on the edit object,
        /// before repainting.
        /// </summary>
        private void softSelBox_ValueChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                ParsedNumberBox box = sender as ParsedNumberBox;
                if (box == softSelBox) {
                    SelectionMode.SoftSelectionRings = (float) box.Value;
                    SelectionMode.SnapGizmoPlacementToSelection(false, false);
                    AbstractGeomObject subd = Global.GetEditObject();
                    if (subd != null) {
                        subd.SetAllMeshesAttributes(true);
                        subd.Invalidate(ValidationTypes.kInvalidateGraphicsAttributes);
                    }
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Turns soft selection on or off in the mode. The number box is enabled and expanded to
        /// match, and the same mesh-attribute refresh as a ring change is applied so the display
        /// reflects the new state.
        /// </summary>
        private void softSelCheck_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                CheckBox box = sender as CheckBox;
                if (box == softSelCheck) {
                    SelectionMode.SoftSelectionEnabled = box.Checked;
                    softSelBox.Enabled = box.Checked;

                    SwUICallback.ExpandOrCollapseNumberBox(this.softSelCheck, this.softSelBox, box.Checked);


                    AbstractGeomObject subd = Global.GetEditObject();
                    if (subd != null) {
                        subd.SetAllMeshesAttributes(true);
                        subd.Invalidate(ValidationTypes.kInvalidateGraphicsAttributes);
                    }
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        /// <summary>
        /// Quick move and constrained move are plain mode flags. Changing either one only writes
        /// the flag and repaints.
        /// </summary>
        private void quickMoveCheck_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                CheckBox box = sender as CheckBox;
                if (box == quickMoveCheck) {
                    SelectionMode.QuickMoveEnabled = box.Checked;
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }

        private void constrainedCheck_CheckedChanged(object sender, EventArgs e) {
            if (!m_suppressCommand) {
                CheckBox box = sender as CheckBox;
                if (box == constrainedCheck) {
                    SelectionMode.ConstrainedMove = box.Checked;
                    GlobalFramework.UICallback.RepaintMainWindow();
                }
            }
        }
        #endregion //End Events

        private void UISelectionGroup_Load(object sender, EventArgs e) {
        }
    }
}
