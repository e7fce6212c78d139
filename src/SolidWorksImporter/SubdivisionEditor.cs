/*
 * Runs a subdivision-surface editing session inside SolidWorks: it picks or matches the SubD to
 * edit, draws it over the SolidWorks view each frame, manages the floating tool windows, and
 * converts edited SubDs back into SolidWorks bodies. EnableEditing checks the license and calls
 * EnableEditingInternal, which matches a SubD by the selected body's persistent reference (PID),
 * by feature name or by having no PIDs, then hands it to EditSubDObject to become the edit object.
 * While editing, OnRender drives InternalRender, which copies the SolidWorks camera into the
 * active viewport before drawing. ConvertCommand converts every SubD recorded in
 * m_editedSubDFeatureNames through ConvertSubd and, when all succeed, calls DisableEditing to
 * restore the SolidWorks document. m_currentSubD, m_editedSubDFeatureNames and the static
 * Global.OpenContext are the state these steps share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

using TeltaZo.IwGeometry;
using TeltaZo.Poly;
using TeltaZo.Power;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;

using Strings = TeltaZo.Power.Platform.Resources.Strings;
using CommandLabels = TeltaZo.Power.Platform.Resources.Strings.CommandLabels;

#pragma warning disable 1591
namespace SolidWorksImporter
{
    /// <summary>
    /// The add-in list is static and shared by every instance, while most of the editing state
    /// itself lives in the static Global.OpenContext rather than in this object.
    /// </summary>
    public class SubdivisionEditor
    {
        /// <summary>
        /// Outcome of EnableEditing. Failed covers a failed license check, any exception inside
        /// EnableEditingInternal, and the no-document path when the context is not left in editing
        /// mode.
        /// </summary>
        public enum EnableEditingResult
        {
            Success = 0,
            /// <summary>
            /// Returned when SwUtilities.RollBack yields no body for the feature or selected body.
            /// </summary>
            NullBody = 1,
            Failed = 2,
            /// <summary>
            /// Returned when a document is open but no existing SubD matched by PID or name, and no
            /// PID-less SubD was picked up.
            /// </summary>
            UnableToMatchSubd = 3,
        }

        /// <summary>
        /// Copied into each model view's EnableGraphicsUpdate by Redraw; when false, Redraw also
        /// skips the GraphicsRedraw call, so the views get no refresh.
        /// </summary>
        public bool EnableGraphicsUpdate = true;
        /// <summary>
        /// Static stack of registered add-ins shared by all editors; the Addin property reads its
        /// last entry and appends through its setter, and nothing here removes entries.
        /// </summary>
        public static IwTArray<SwAddin> m_addins = new IwTArray<SwAddin>();
        public static bool IsInPreEditing = false;
        /// <summary>
        /// Remembers each floating tool window's screen position at the end of an edit session;
        /// DisableEditing fills it with every window on first use, holding (-1, -1) until a shown
        /// window's real location is stored.
        /// </summary>
        public Dictionary<FloatingWindow, System.Drawing.Point> FloatingWindowToLocationMap;
        /// <summary>
        /// Keyed by the localized command labels, each starting at 0. Dictionary.Add throws on a
        /// repeated key, so two labels that translate to the same text would make the constructor
        /// fail.
        /// </summary>
        public Dictionary<string, int> CmdDictionary = new Dictionary<string, int>();
        /// <summary>
        /// SubDs edited in this session mapped to their SolidWorks feature names. ConvertCommand
        /// converts exactly these keys, so a SubD must be added here (EditSubDObject does so) to be
        /// written back; InvalidateAllGraphicObjects and DisableEditing both empty it.
        /// </summary>
        private Dictionary<VPGASubDObject, string> m_editedSubDFeatureNames = new Dictionary<VPGASubDObject, string>();

        private UIVertexEditor m_vertEditor;
        private CurvatureAnalysis m_curvatureAnalysis;
        private DistanceAnalysis m_distanceAnalysis;
        private UIBoundarySelection m_boundarySelection;
        private UIAdvancedTriad m_advTriad;
        private UISectionGroup m_sectionGroup;
        private SelectionOptionsWindow m_advSelWin;
        private UIAlignment m_alignWindow;
        private ScriptPlayer m_commandStackPlayer;
        private UISelectionSetManager m_selectionSetManager;

        public SWPropGridWindow AdvancedOptionsWindow;
        public bool BlockRightClick;
        /// <summary>
        /// Persistent reference bytes from GetPersistReference3 for the body last picked in
        /// EnableEditingInternal, compared against each SubD's PIDs to find the matching one.
        /// </summary>
        private byte[] m_currentPID;
        /// <summary>
        /// Becomes true once IwgfxInterface.Initialize succeeds in OnRender; until then frames only
        /// retry initialization and never draw.
        /// </summary>
        private bool m_graphicsInitialized;
        /// <summary>
        /// When set, InternalRender also draws every other SubD in the scene at 0.4 transparency,
        /// and EditSubDObject hides their SolidWorks bodies as well.
        /// </summary>
        public bool DrawEverySubD;
        public bool BruteForceUI;
        /// <summary>
        /// SubD currently under edit. InternalRender draws nothing while it is null; EditSubDObject
        /// and SetCurrentSubD set it and DisableEditing clears it.
        /// </summary>
        private VPGASubDObject m_currentSubD;

        /// <summary>
        /// Starts empty in the constructor; only this class can replace the set itself.
        /// </summary>
        public HashSet<string> ModelDocumentsUsingPlugin{ get; private set; }
        /// <summary>
        /// Last registered add-in, or null when none is registered. Assigning null is ignored, and
        /// assigning a new add-in pushes it rather than replacing the previous one.
        /// </summary>
        public static SwAddin Addin
        {
            get
            {
                if (m_addins.Size > 0)
                    return m_addins.GetLast();
                else
                    return null;
            }
            set
            {
                if (value != null)
                    m_addins.Add(value);
            }
        }

        /// <summary>
        /// Created on first use. A disposed window is replaced by a new one opened at the old
        /// window's Left and Top, so a closed editor reopens where the user left it; the triad,
        /// section, selection, alignment and selection-set windows below follow the same pattern.
        /// </summary>
        public UIVertexEditor VertexEditorWindow
        {
            get
            {
                if (m_vertEditor == null)
                    m_vertEditor = new UIVertexEditor(null);
                else if (m_vertEditor.IsDisposed)
                {
                    int x = m_vertEditor.Left;
                    int y = m_vertEditor.Top;
                    m_vertEditor = new UIVertexEditor(null, x, y);
                }
                return m_vertEditor;
            }
        }

        /// <summary>
        /// Unlike most other windows, a disposed analysis window is replaced at the default
        /// position, and each new instance is switched to Enabled.
        /// </summary>
        public CurvatureAnalysis CurvatureAnalysisGroup
        {
            get
            {
                if (m_curvatureAnalysis == null || m_curvatureAnalysis.IsDisposed)
                {
                    m_curvatureAnalysis = new CurvatureAnalysis(null);
                    m_curvatureAnalysis.Enabled = true;
                }
                return m_curvatureAnalysis;
            }
        }

        /// <summary>
        /// Same rule as CurvatureAnalysisGroup: recreated at the default position when missing or
        /// disposed, and enabled.
        /// </summary>
        public DistanceAnalysis DistanceAnalysisGroup
        {
            get
            {
                if (m_distanceAnalysis == null || m_distanceAnalysis.IsDisposed)
                {
                    m_distanceAnalysis = new DistanceAnalysis(null);
                    m_distanceAnalysis.Enabled = true;
                }
                return m_distanceAnalysis;
            }
        }

        /// <summary>
        /// Created once when null; a disposed instance is returned as it is rather than recreated.
        /// </summary>
        public UIBoundarySelection BoundaryUIGroup
        {
            get
            {
                if (m_boundarySelection == null)
                    m_boundarySelection = new UIBoundarySelection(null);
                return m_boundarySelection;
            }
        }

        public UIAdvancedTriad AdvancedTriadWindow
        {
            get
            {
                if (m_advTriad == null)
                    m_advTriad = new UIAdvancedTriad(null);
                else if (m_advTriad.IsDisposed)
                {
                    int x = m_advTriad.Left;
                    int y = m_advTriad.Top;
                    m_advTriad = new UIAdvancedTriad(null, x, y);
                }
                return m_advTriad;
            }
        }

        public UISectionGroup SectionWindow
        {
            get
            {
                if (m_sectionGroup == null)
                    m_sectionGroup = new UISectionGroup(null);
                else if (m_sectionGroup.IsDisposed)
                {
                    int x = m_sectionGroup.Left;
                    int y = m_sectionGroup.Top;
                    m_sectionGroup = new UISectionGroup(null, x, y);
                }
                return m_sectionGroup;
            }
        }

        public SelectionOptionsWindow AdvancedSelectionWindow
        {
            get
            {
                if (m_advSelWin == null)
                    m_advSelWin = new SelectionOptionsWindow(null);
                else if (m_advSelWin.IsDisposed)
                {
                    int x = m_advSelWin.Left;
                    int y = m_advSelWin.Top;
                    m_advSelWin = new SelectionOptionsWindow(null, x, y);
                }
                return m_advSelWin;
            }
        }

        public UIAlignment AlignmentWindow
        {
            get
            {
                if (m_alignWindow == null)
                    m_alignWindow = new UIAlignment(null);
                else if (m_alignWindow.IsDisposed)
                {
                    int x = m_alignWindow.Left;
                    int y = m_alignWindow.Top;
                    m_alignWindow = new UIAlignment(null, x, y);
                }
                return m_alignWindow;
            }
        }

        /// <summary>
        /// ForceNewWindow is checked first and replaces the player at the default position even if
        /// it is also disposed; only a plain disposed player is reopened at its last Left and Top.
        /// </summary>
        public ScriptPlayer CommandStackPlayer
        {
            get
            {
                if (m_commandStackPlayer == null || m_commandStackPlayer.ForceNewWindow)
                    m_commandStackPlayer = new ScriptPlayer();
                else if (m_commandStackPlayer.IsDisposed)
                {
                    int x = m_commandStackPlayer.Left;
                    int y = m_commandStackPlayer.Top;
                    m_commandStackPlayer = new ScriptPlayer(x, y);
                }

                return m_commandStackPlayer;
            }
        }

        public UISelectionSetManager SelectionSetManager
        {
            get
            {
                if (m_selectionSetManager == null)
                    m_selectionSetManager = new UISelectionSetManager(null);
                else if (m_selectionSetManager.IsDisposed)
                {
                    int x = m_selectionSetManager.Left;
                    int y = m_selectionSetManager.Top;
                    m_selectionSetManager = new UISelectionSetManager(null, x, y);
                }
                return m_selectionSetManager;
            }
        }

        /// <summary>
        /// False when no context is open, so callers can ask before a document has one.
        /// </summary>
        public bool IsEditingMode
        {
            get
            {
                if (Global.OpenContext == null)
                    return false;
                return Global.OpenContext.IsEditingMode;
            }
        }

        /// <summary>
        /// <para>Initializes new instance of the <see cref="SubdivisionEditor"/> class.</para>
        /// </summary>
        public SubdivisionEditor(SolidWorks.Interop.sldworks.ISldWorks swApp, SwAddin addin)
        {
            ModelDocumentsUsingPlugin = new HashSet<string>();
            // The add-in is only pushed onto the static stack when a SolidWorks application is
            // passed; otherwise Addin keeps returning whatever was registered last, and
            // ApplyGlobalOptions at the end reads that one.
            if (swApp != null)
                Addin = addin;

            //here so can be localized
            this.CmdDictionary.Add(CommandLabels.DisplayControlMesh, 0);
            this.CmdDictionary.Add(CommandLabels.DisplaySubDMesh, 0);
            this.CmdDictionary.Add(CommandLabels.DisplaySubDCage, 0);
            this.CmdDictionary.Add(CommandLabels.SelectAny, 0);
            this.CmdDictionary.Add(CommandLabels.EdgeLoopSelection, 0);
            this.CmdDictionary.Add(CommandLabels.VertexSelection, 0);
            this.CmdDictionary.Add(CommandLabels.SelectAll, 0);
            this.CmdDictionary.Add(CommandLabels.EdgeRingSelection, 0);
            this.CmdDictionary.Add(CommandLabels.EdgeSelection, 0);
            this.CmdDictionary.Add(CommandLabels.InvertSelection, 0);
            this.CmdDictionary.Add(CommandLabels.FaceRingSelection, 0);
            this.CmdDictionary.Add(CommandLabels.FaceSelection, 0);
            this.CmdDictionary.Add(CommandLabels.ExpandSelection, 0);
            this.CmdDictionary.Add(CommandLabels.ContrastSelection, 0);
            this.CmdDictionary.Add(CommandLabels.BackFaceCullSelection, 0);
            this.CmdDictionary.Add(CommandLabels.Undo, 0);
            this.CmdDictionary.Add(CommandLabels.Redo, 0);
            this.CmdDictionary.Add(CommandLabels.Erase, 0);
            this.CmdDictionary.Add(CommandLabels.Delete, 0);
            this.CmdDictionary.Add(CommandLabels.Extrude, 0);
            this.CmdDictionary.Add(CommandLabels.Thicken, 0);
            this.CmdDictionary.Add(CommandLabels.Bevel, 0);
            this.CmdDictionary.Add(CommandLabels.Inset, 0);
            this.CmdDictionary.Add(CommandLabels.FaceHinge, 0);
            this.CmdDictionary.Add(CommandLabels.FlipFaces, 0);
            this.CmdDictionary.Add(CommandLabels.InsertLoops, 0);
            this.CmdDictionary.Add(CommandLabels.QuickSlice, 0);
            this.CmdDictionary.Add(CommandLabels.FaceCut, 0);
            this.CmdDictionary.Add(CommandLabels.InsertEdges, 0);
            this.CmdDictionary.Add(CommandLabels.MergeVertices, 0);
            this.CmdDictionary.Add(CommandLabels.Flatten, 0);
            this.CmdDictionary.Add(CommandLabels.FlattenX, 0);
            this.CmdDictionary.Add(CommandLabels.FlattenY, 0);
            this.CmdDictionary.Add(CommandLabels.FlattenZ, 0);
            this.CmdDictionary.Add(CommandLabels.AlignX, 0);
            this.CmdDictionary.Add(CommandLabels.AlignY, 0);
            this.CmdDictionary.Add(CommandLabels.AlignZ, 0);
            this.CmdDictionary.Add(CommandLabels.AlignLinear, 0);
            this.CmdDictionary.Add(CommandLabels.AlignParallel, 0);
            this.CmdDictionary.Add(CommandLabels.AlignEqualLength, 0);
            this.CmdDictionary.Add(CommandLabels.AlignPerpendicular, 0);
            this.CmdDictionary.Add(CommandLabels.SetLength, 0);
            this.CmdDictionary.Add(CommandLabels.SetAngle, 0);
            this.CmdDictionary.Add(CommandLabels.AlignCoplanar, 0);
            this.CmdDictionary.Add(CommandLabels.SubDSelected, 0);
            this.CmdDictionary.Add(CommandLabels.SubDAll, 0);
            this.CmdDictionary.Add(CommandLabels.QuickConnect, 0);
            this.CmdDictionary.Add(CommandLabels.Bridge, 0);
            this.CmdDictionary.Add(CommandLabels.FillFace, 0);
            this.CmdDictionary.Add(CommandLabels.Extend, 0);
            this.CmdDictionary.Add(CommandLabels.FilletCommand, 0);
            this.CmdDictionary.Add(CommandLabels.MakeQuad, 0);
            this.CmdDictionary.Add(CommandLabels.MakeTriangular, 0);
            this.CmdDictionary.Add(CommandLabels.SmoothEdge, 0);
            this.CmdDictionary.Add(CommandLabels.HardEdge, 0);
            this.CmdDictionary.Add(CommandLabels.ClearSurfaceBoundary, 0);
            this.CmdDictionary.Add(CommandLabels.ClearAllSurfaceBoundaries, 0);
            this.CmdDictionary.Add(CommandLabels.SurfaceBoundary, 0);
            this.CmdDictionary.Add(CommandLabels.Mirror, 0);
            this.CmdDictionary.Add(CommandLabels.ToggleMirror, 0);
            this.CmdDictionary.Add(CommandLabels.UnifyMirror, 0);
            this.CmdDictionary.Add(CommandLabels.AddToMirror, 0);
            this.CmdDictionary.Add(CommandLabels.RemoveMirror, 0);
            this.CmdDictionary.Add(CommandLabels.Bend, 0);
            this.CmdDictionary.Add(CommandLabels.Twist, 0);
            this.CmdDictionary.Add(CommandLabels.Taper, 0);
            this.CmdDictionary.Add(CommandLabels.Hide, 0);
            this.CmdDictionary.Add(CommandLabels.Unhide, 0);
            this.CmdDictionary.Add(CommandLabels.SnapGeomToPlane, 0);
            this.CmdDictionary.Add(CommandLabels.CollapseCommandStack, 0);
            this.CmdDictionary.Add(CommandLabels.CreateEdges, 0);
            this.CmdDictionary.Add(CommandLabels.DrawEdges, 0);
            this.CmdDictionary.Add(CommandLabels.FaceGrid, 0);
            this.CmdDictionary.Add(CommandLabels.WrapAround, 0);
            this.CmdDictionary.Add(CommandLabels.GlueEdgeGroups, 0);
            this.CmdDictionary.Add(CommandLabels.AddToMesh, 0);
            this.CmdDictionary.Add(CommandLabels.SubDSmooth, 0);
            this.CmdDictionary.Add(CommandLabels.SnapToReferenceGeometry, 0);
            this.CmdDictionary.Add(CommandLabels.AddReferenceConstraint, 0);
            this.CmdDictionary.Add(CommandLabels.RemoveReferenceConstraint, 0);
            this.CmdDictionary.Add(CommandLabels.SubDQuadFill, 0);
            this.CmdDictionary.Add(CommandLabels.SubDTopoCleanup, 0);
            this.CmdDictionary.Add(CommandLabels.NewPolyFromReference, 0);
            this.CmdDictionary.Add(CommandLabels.NewPolyWithReference, 0);
            this.CmdDictionary.Add(CommandLabels.FaceGroupWithAngle, 0);
            this.CmdDictionary.Add(CommandLabels.CreateBoundingBox, 0);
            this.CmdDictionary.Add(CommandLabels.CurveSelected, 0);
            this.CmdDictionary.Add(CommandLabels.AddInterpolation, 0);
            this.CmdDictionary.Add(CommandLabels.PreviewSelectedInterpolation, 0);
            this.CmdDictionary.Add(CommandLabels.ConstrainSelectedGeometry, 0);
            this.CmdDictionary.Add(CommandLabels.AddSurfaceConstraint, 0);
            this.CmdDictionary.Add(CommandLabels.AddPlaneConstraint, 0);
            this.CmdDictionary.Add(CommandLabels.UpdateSurfaceConstraint, 0);
            this.CmdDictionary.Add(CommandLabels.LevelOfDetailOne, 0);
            this.CmdDictionary.Add(CommandLabels.LevelOfDetailTwo, 0);
            this.CmdDictionary.Add(CommandLabels.LevelOfDetailThree, 0);
            this.CmdDictionary.Add(CommandLabels.LevelOfDetailFour, 0);
            this.CmdDictionary.Add(CommandLabels.LevelOfDetailRemoveAll, 0);
            this.CmdDictionary.Add(CommandLabels.LevelOfDetailRemoveFromSelected, 0);
            this.CmdDictionary.Add(CommandLabels.LevelOfDetailClearCurrentLevel, 0);
            this.CmdDictionary.Add(CommandLabels.LevelOfDetailOff, 0);
            this.CmdDictionary.Add(CommandLabels.ClearBrepConstraintData, 0);
            this.CmdDictionary.Add(CommandLabels.ConstrainToFace, 0);
            this.CmdDictionary.Add(CommandLabels.ConstrainToVertex, 0);
            this.CmdDictionary.Add(CommandLabels.ConstrainToEdge, 0);
            this.CmdDictionary.Add(CommandLabels.RemoveBrepConstraints, 0);
            this.CmdDictionary.Add(CommandLabels.ToggleBrepConstraintVisibility, 0);
            this.CmdDictionary.Add(CommandLabels.Unsew, 0);
            this.CmdDictionary.Add(CommandLabels.OverrideTangency, 0);
            this.CmdDictionary.Add(CommandLabels.AlignToXAxis, 0);
            this.CmdDictionary.Add(CommandLabels.AlignToYAxis, 0);
            this.CmdDictionary.Add(CommandLabels.ClusterFaces, 0);
            this.CmdDictionary.Add(CommandLabels.OrientToPlane, 0);
            this.CmdDictionary.Add(CommandLabels.CenterSelectionOnPlane, 0);
            this.CmdDictionary.Add(CommandLabels.FaceClusterSelection, 0);
            this.CmdDictionary.Add(CommandLabels.HideMeshFaces, 0);
            this.CmdDictionary.Add(CommandLabels.SnapMeshGeomToPlane, 0);
            this.CmdDictionary.Add(CommandLabels.FlipMeshNormals, 0);
            this.CmdDictionary.Add(CommandLabels.FlipSelectedMeshNormals, 0);
            this.CmdDictionary.Add(CommandLabels.RebuildMeshNormals, 0);
            this.CmdDictionary.Add(CommandLabels.RetainRatio, 0);
            this.CmdDictionary.Add(CommandLabels.RetainOffset, 0);
            this.CmdDictionary.Add(CommandLabels.SpacialConstraint, 0);
            this.CmdDictionary.Add(CommandLabels.BrepTweakRemoveAll, 0);

            // Starts empty; DisableEditing fills it on the first exit from editing.
            FloatingWindowToLocationMap = new Dictionary<FloatingWindow, System.Drawing.Point>();

            // Only the first editor that finds no context container sets up the shared platform:
            // the container, the attribute reader hook, the UI and library callbacks, and hiding
            // command-mode text and prompts.
            if (Global.OpenContextContainer == null)
            {
                Global.OpenContextContainer = new PlatformContextContainer("SolidWorks Platform");
                IwBrepData.DirectAttributeReaderEvent = new IwBrepData.DirectAttributeReaderCallback(PlatformContext.DirectAttributeReader);
                // The UI callback keeps a reference to this editor; editors created later, while
                // the container exists, do not replace it.
                GlobalFramework.UICallback = new SwUICallback(this);
                GlobalLibrary.GlobalCallback = new GlobalCallbackClassImplementation();

                Global.PlatformSettings.DisplayCommandModeText = false;
                Global.PlatformSettings.DisplayCommandModePrompts = false;

                // The container's current context is removed and Global.OpenContext is left null,
                // so IsEditingMode reports false until a context is assigned.
                Global.OpenContextContainer.RemoveChild(Global.OpenContext);
                Global.OpenContext = null;
            }
            // Runs for every editor, not only the one that built the container.
            ApplyGlobalOptions();
        }

        /// <summary>
        /// Pushes the static GlobalOptionsWindow settings into the graphics layer and the platform
        /// settings, then saves the add-in's options config.
        /// </summary>
        private void ApplyGlobalOptions()
        {
            var options = Addin.OptionsWindow;

            // Apply the backedge rendering state in transparency mode
            if (GlobalOptionsWindow.ShowBackEdgesInTransparency)
                IwgfxInterface.EnableBackEdges();
            else
                IwgfxInterface.DisableBackEdges();

            // Only turns fixed-function mode on here; when shaders are allowed, the current state
            // is left as it is.
            if (GlobalOptionsWindow.DisableShaders)
                IwgfxInterface.ForceFixedFunction(true);

            // wire in the triad thickness
            Global.PlatformSettings.GizmoThickness = GlobalOptionsWindow.TriadThickness;
            options.SaveConfig();
        }

        /// <summary>
        /// Returns 0 on every path. The check on m_graphicsInitialized comes before initialization,
        /// so the frame that first initializes graphics does not draw; it calls Redraw to request
        /// another frame, and drawing starts from that one.
        /// </summary>
        public int OnRender(bool drawGizmo)
        {
            // Nothing is drawn until the add-in has an editor and a command-mode controller
            // exists.
            if (Addin.SubDEditor == null || Global.CommandModeController == null)
                return 0;

            if (m_graphicsInitialized == true)
            {
                InternalRender(drawGizmo);
            }

            if (m_graphicsInitialized == false)
            {
                // The result of Initialize is stored, so a failed initialization is retried on the
                // next frame.
                m_graphicsInitialized = IwgfxInterface.Initialize();
                this.Redraw();
            }

            return 0;
        }

        /// <summary>
        /// Draws only when IwgfxInterface.OnRender reports a frame. It syncs the camera, renders
        /// the current command mode, draws the edited SubD (and the others when DrawEverySubD is
        /// set), builds an extent around the selection or meshes, hands that extent to SolidWorks
        /// as the visible bounds, draws the gizmo and ends the frame.
        /// </summary>
        private void InternalRender(bool drawGizmo)
        {
            if (m_currentSubD == null)
                return;

            if (IwgfxInterface.OnRender() == true)
            {
                IwExtent3d drawBB = new IwExtent3d(true);

                // drawBB receives the SolidWorks model's own bounding box; swWindowBB records
                // whether one was found, and later decides which box the SubD extent is recentered
                // through.
                bool swWindowBB = SwUtilities.GetModelDocBoundingBox(out drawBB);

                // The camera is pulled from SolidWorks before the view matrix is built, so the
                // overlay follows the current SolidWorks view.
                UpdateCamera();

                IwAxis2Placement camPlace = Global.ActiveViewport.Camera.CameraPlacement;
                IwMatrix placeMat = camPlace.GetIwMatrix();
                // CameraPlacement maps camera space to world space; its inverse is the
                // world-to-view matrix handed to the graphics layer.
                placeMat.Invert();
                IwgfxInterface.SetViewMatrix(placeMat.ToArray());
                IwgfxInterface.SetEyePosition((float)camPlace.Origin.x, (float)camPlace.Origin.y, (float)camPlace.Origin.z);

                (Global.CommandModeController.CurrentCommandMode as GraphicNode).Render(Global.OpenContext.ViewportContainer.ActiveViewport, DrawingMode.Render);
                // Now find the bounding box of the control mesh

                IwExtent3d selectedFaceBB = new IwExtent3d(true);
                // controlMeshEx collects the union of all extents; selectedFaceBB holds either the
                // selection points or a control-mesh box before being merged in.
                IwExtent3d controlMeshEx = new IwExtent3d(true);
                controlMeshEx.Init();

                bool renderedSubD = false;
                bool hasSelectionBB = false;
                VPGASubDObject subD = m_currentSubD;
                VPGAMeshObject meshObj = Global.GetEditObject() as VPGAMeshObject;
                PolyFaceSelection polyFaceSel = subD.SubDExec.CurrentSelection as PolyFaceSelection;
                PolyEdgeSelection polyEdgeSel = subD.SubDExec.CurrentSelection as PolyEdgeSelection;
                PolyVertexSelection polyVertSel = subD.SubDExec.CurrentSelection as PolyVertexSelection;
                MeshFaceSelection meshFaceSel = null;
                if (meshObj != null)
                    meshFaceSel = meshObj.meshExecutive.CurrentSelection as MeshFaceSelection;

                // Only the first non-empty selection kind counts, in the order faces, edges,
                // vertices, then reference-mesh faces. Faces add one point each from GetPoint,
                // edges their midpoint at parameter 0.5, vertices their position, and mesh faces
                // all of their vertices.
                if (polyFaceSel != null && polyFaceSel.GetSelectionCount() > 0)
                {
                    IwTArray<IwPolyFace> selectedFaces = polyFaceSel.GetSelectedFaces();
                    foreach (IwPolyFace face in selectedFaces)
                    {
                        selectedFaceBB.AddPoint3d(face.GetPoint());
                        hasSelectionBB = true;
                    }
                }
                else if (polyEdgeSel != null && polyEdgeSel.GetSelectionCount() > 0)
                {
                    IwTArray<IwPolyEdge> selectedEdges = polyEdgeSel.GetSelectedEdges(false);
                    foreach (IwPolyEdge edge in selectedEdges)
                    {
                        IwVector3d middle = edge.Evaluate(0.5);
                        selectedFaceBB.AddPoint3d(middle);
                        hasSelectionBB = true;
                    }
                }
                else if (polyVertSel != null && polyVertSel.GetSelectionCount() > 0)
                {
                    IwTArray<IwPolyVertex> selectedVerts = polyVertSel.GetSelectedVertices();
                    foreach (IwPolyVertex vert in selectedVerts)
                    {
                        selectedFaceBB.AddPoint3d(vert.Point);
                        hasSelectionBB = true;
                    }
                }
                else if (meshFaceSel != null && meshFaceSel.GetSelectionCount() > 0)
                {
                    IwTArray<IwMeshFace> selectedFaces = meshFaceSel.GetSelectedFaces();
                    foreach (IwMeshFace face in selectedFaces)
                    {
                        IwTArray<IwMeshVertex> verts = new IwTArray<IwMeshVertex>();
                        face.GetVertices(verts);
                        foreach (IwMeshVertex vert in verts)
                        {
                            selectedFaceBB.AddPoint3d(vert.Point);
                            hasSelectionBB = true;
                        }
                    }
                }

                // RenderSubD returns false for a hidden SubD or one without an executive or
                // control mesh, and the current SubD then adds nothing to the extent.
                if (RenderSubD(subD))
                {
                    renderedSubD = true;
                    // The reference mesh only widens the extent when nothing is selected, so a
                    // selection keeps the bounds around the selection itself.
                    if (((subD).ReferenceGeometry != null) && (subD.ReferenceGeometry is VPGAMeshObject) && (!(subD).HideReferenceGeometry))
                    {
                        VPGAMeshObject referenceMesh = (subD).ReferenceGeometry as VPGAMeshObject;
                        if (!hasSelectionBB)
                        {
                            IwExtent3d referenceBB = referenceMesh.Mesh.GetOrCalculateBoundingBox(false);
                            referenceBB.ExpandRelative(0.1);
                            controlMeshEx.Union(referenceBB, ref controlMeshEx);
                        }
                    }
                    // calculate an extent that is large enough for the view transformation
                    if (!hasSelectionBB)
                        subD.SubDExec.ControlMesh.CalculateBoundingBox(ref selectedFaceBB);

                    // Without a selection, selectedFaceBB has just been filled with the control
                    // mesh box, so either the selection or the whole cage is merged into
                    // controlMeshEx here.
                    controlMeshEx.Union(selectedFaceBB, ref controlMeshEx);
                }


                // The subD variable is reused for each scene child here, which is why the
                // empty-drawing branch below sets it back from m_currentSubD.
                ArrayList SceneChildren = Global.OpenContext.GraphicObjContainer.Children;
                for (int i = 0; i < SceneChildren.Count; i++)
                {
                    if (DrawEverySubD)
                    {
                        subD = SceneChildren[i] as VPGASubDObject;
                        if (subD != null && subD != m_currentSubD)
                        {
                            // Other SubDs get transparency 0.4 before drawing; renderedSubD is
                            // ORed so that any drawn SubD keeps it true.
                            subD.SetTransparency(0.4);
                            renderedSubD = RenderSubD(subD) || renderedSubD;
                            if (renderedSubD)
                            {
                                if ((subD).ReferenceGeometry != null)
                                {
                                    VPGAMeshObject referenceMesh = (subD).ReferenceGeometry as VPGAMeshObject;
                                    if (referenceMesh != null)
                                    {
                                        IwExtent3d referenceBB = referenceMesh.Mesh.GetOrCalculateBoundingBox(false);
                                        referenceBB.ExpandRelative(1.1);
                                        controlMeshEx.Union(referenceBB, ref controlMeshEx);
                                    }
                                }
                                subD.SubDExec.ControlMesh.CalculateBoundingBox(ref selectedFaceBB);
                                controlMeshEx.Union(selectedFaceBB, ref controlMeshEx);
                            }
                        }
                    }
                }
               

                //render the gizmo

                if (renderedSubD)
                {
                    // Runs only when at least one SubD was drawn; otherwise neither the visible
                    // bounds nor the gizmo are touched this frame.
                    controlMeshEx.ExpandRelative(0.1);
                    if (swWindowBB)
                    {
                        // When SolidWorks supplied a model box, the SubD extent is recentered
                        // through it with ReCenterBoundingBox.
                        controlMeshEx = drawBB.ReCenterBoundingBox(controlMeshEx);
                    }
                    else
                    {
                        //Take care of an empty drawing
                        IwExtent3d concreteEx = new IwExtent3d(true);
                        // The loop above may have left subD pointing at another scene child, so it
                        // is reset to the edited SubD.
                        subD = m_currentSubD;

                        // For an empty drawing, the current SubD's reference mesh supplies the
                        // box, or its control mesh when there is no reference; a reference that is
                        // not a mesh leaves concreteEx as constructed.
                        if ((subD).ReferenceGeometry != null)
                        {
                            VPGAMeshObject referenceMesh = (subD).ReferenceGeometry as VPGAMeshObject;
                            if (referenceMesh != null)
                            {
                                concreteEx = referenceMesh.Mesh.GetOrCalculateBoundingBox(false);
                                concreteEx.ExpandRelative(1.1);
                            }
                        }
                        else
                        {
                            subD.SubDExec.ControlMesh.CalculateBoundingBox(ref concreteEx);
                            concreteEx.ExpandRelative(1.1);
                        }
                        controlMeshEx = concreteEx.ReCenterBoundingBox(controlMeshEx);
                    }

                    // Bounds go to SolidWorks only on frames where something rendered.
                    SwUtilities.SetVisibleBounds(controlMeshEx);
                    if (drawGizmo)
                    {
                        // The depth buffer is cleared first so the gizmo is drawn over the meshes
                        // instead of being hidden behind them.
                        IwgfxInterface.ClearZBuffer();
                        Global.OpenContext.GizmoObjContainer.Render(Global.ActiveViewport, DrawingMode.Render);
                    }
                }
                // These close the frame and run only when OnRender opened one.
                IwgfxInterface.EndRender();
                IwgfxInterface.ClearAllStatic();
            }
        }

        /// <summary>
        /// True only when the SubD was actually drawn; a null SubD, a missing executive or control
        /// mesh, or a hidden SubD all give false.
        /// </summary>
        bool RenderSubD(VPGASubDObject subd)
        {
            if (subd != null && subd.SubDExec != null && subd.SubDExec.ControlMesh != null && subd.IsVisible)
            {
                subd.Render(Global.ActiveViewport, DrawingMode.Render);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing without an active document. Every model view, walked with
        /// IGetFirstModelView and GetNext, gets the EnableGraphicsUpdate flag, and a redraw is
        /// requested only when that flag is true.
        /// </summary>
        public void Redraw()
        {
            SolidWorks.Interop.sldworks.ModelDoc2 modDoc = Addin.ActiveModDoc;
            if (modDoc != null)
            {
                for (SolidWorks.Interop.sldworks.ModelView o_ModelView = modDoc.IGetFirstModelView(); o_ModelView != null; o_ModelView = o_ModelView.GetNext())
                {
                    o_ModelView.EnableGraphicsUpdate = EnableGraphicsUpdate;
                    if (EnableGraphicsUpdate)
                    {
                        try
                        {
                            o_ModelView.GraphicsRedraw(null);
                        }
                        catch (Exception)
                        {
                            //not all model documents respond to this, so we just ignore any exceptions
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No-op when there is no selection command mode. Otherwise it clears the sub-object
        /// selection, hides the gizmo, resets attributes on all meshes of the edited SubD, and
        /// redraws.
        /// </summary>
        void ClearSelection()
        {
            SelectionCommandMode selCM = Global.GetSelectionCmdMode();
            if (selCM != null)
            {
                selCM.ClearSelection();
                selCM.SetGizmoVisibility(false);
                VPGASubDObject subD = Global.GetEditObject() as VPGASubDObject;
                if (subD != null)
                    subD.SetAllMeshesAttributes(true);
                Redraw();
            }
        }

        /// <summary>
        /// Rebuilds the active viewport camera from the SolidWorks camera on each rendered frame.
        /// Does nothing without an active document, and the viewport is only changed when one
        /// exists.
        /// </summary>
        void UpdateCamera()
        {
            SolidWorks.Interop.sldworks.IModelDoc2 modDoc = Addin.ActiveModDoc;
            if (modDoc == null) return;
            SolidWorks.Interop.sldworks.ICamera swCamera = modDoc.Extension.GetCameraDefinition();

            SolidWorks.Interop.sldworks.MathVector swUpVector = swCamera.GetUpVector();
            SolidWorks.Interop.sldworks.MathVector swViewVector = swCamera.GetViewVector();
            SolidWorks.Interop.sldworks.MathPoint swTarget = swCamera.TargetPointPosition;
            // The placement origin is taken from the camera's target point, not from an eye
            // position.
            IwVector3d viewVec = new IwVector3d(swTarget.ArrayData[0], swTarget.ArrayData[1], swTarget.ArrayData[2]);

            IwVector3d upVec = new IwVector3d(swUpVector.ArrayData[0], swUpVector.ArrayData[1], swUpVector.ArrayData[2]);
            IwVector3d viewVector = new IwVector3d(swViewVector.ArrayData[0], swViewVector.ArrayData[1], swViewVector.ArrayData[2]);

            IwVector3d cross;
            // The x axis is up crossed with the reversed view vector. Example: up (0,1,0) and view
            // (0,0,-1) give -view (0,0,1) and a cross product of (1,0,0).
            upVec.CrossProduct(-viewVector, out cross);
            IwAxis2Placement camera = new IwAxis2Placement(viewVec, cross, upVec);

            IwCamera cam = new IwCamera();
            // Target distance is the point-of-interest distance scaled by the aspect ratio, e.g.
            // 0.2 × 1.5 = 0.3; SolidWorks gives the field of view in radians, so 0.5236 becomes 30
            // degrees.
            cam.TargetDistance = swCamera.GetPointOfInterestDistance() * swCamera.AspectRatio;
            cam.ViewAngleDeg = IwMath.RadiansToDegrees(swCamera.FieldOfViewAngle);

            // The viewport size comes from the graphics layer, not from SolidWorks, so the camera
            // window matches the surface being drawn into.
            int width = IwgfxInterface.GetViewportWidth();
            int height = IwgfxInterface.GetViewportHeight();

            if (Global.ActiveViewport != null)
            {
                Global.ActiveViewport.Width = width;
                Global.ActiveViewport.Height = height;
                Global.ActiveViewport.Camera.SetCameraDefinition(cam);
                Global.ActiveViewport.Camera.SetWindow(width, height);
                Global.ActiveViewport.Camera.CameraPlacement = camera;
            }
        }

        /// <summary>
        /// Call Invalidate on all graphic objects at the context level
        /// </summary>
        public void InvalidateAllGraphicObjects()
        {
            // Every child of the context container is cast to PlatformContext and used without a
            // null check, so each child must be one. Clearing the name map afterwards means a
            // following ConvertCommand converts nothing until SubDs are edited again.
            for (int i = 0; i < Global.OpenContextContainer.Children.Count; i++)
            {
                PlatformContext ctx = Global.OpenContextContainer.Children[i] as PlatformContext;
                for (int j = 0; j < ctx.GraphicObjContainer.Children.Count; j++)
                {
                    VPGASubDObject subD = ctx.GraphicObjContainer.Children[j] as VPGASubDObject;
                    if (subD != null)
                        subD.Invalidate(ValidationTypes.LoadActiveSelection);
                }
            }
            m_editedSubDFeatureNames.Clear();
        }


        /// <summary>
        /// Anything other than a SubD is ignored.
        /// </summary>
        public void EditGraphicObject(GraphicObject graphObj)
        {
            if (graphObj is VPGASubDObject)
                EditSubDObject(graphObj as VPGASubDObject);
        }

        public void EditSubDObject(VPGASubDObject subD, bool setSWUndo = true)
        {
            // Both selection levels are cleared before the edit object changes, so no selection
            // from the previous object remains. The SubD then becomes the edit object and the
            // current SubD, its SolidWorks body is hidden, transparency is settled, the context is
            // marked as editing, and the SubD is registered in m_editedSubDFeatureNames so
            // ConvertCommand will include it.
            ClearSelection();
            Global.OpenContext.ObjectExec.ClearSelection();

            Global.OpenContext.GraphicObjContainer.EditObject = subD;
            m_currentSubD = subD;

            GraphicObject graphObj = Global.GetEditObject();
            // graphObj is the object just assigned above, read back through Global.GetEditObject.
            graphObj.Edit();

            if (graphObj.ReferenceGeometry != null)
            {
                int nPointCnt = subD.SubDExec.ControlMesh.GetPolyVertices().Size;
            }
            // The SolidWorks body behind this SubD is hidden, since the SubD is drawn in its
            // place; other SolidWorks features are hidden too unless the option keeps bodies
            // visible.
            SwUtilities.HideBodyOfSubD(subD);

            if (!GlobalOptionsWindow.SwBodyVisibleByDefault)
                SwUtilities.HideSWFeatures();

            // With DrawEverySubD, the SolidWorks bodies of the other scene children are hidden as
            // well, since those SubDs are drawn in their place.
            if (DrawEverySubD)
            {
                ArrayList SceneChildren = Global.OpenContext.GraphicObjContainer.Children;
                for (int i = 0; i < SceneChildren.Count; i++)
                {
                    VPGASubDObject otherSubD = SceneChildren[i] as VPGASubDObject;
                    if (otherSubD != m_currentSubD)
                        SwUtilities.HideBodyOfSubD(otherSubD);
                }
            }

            // Transparency only changes when the page's transparency checkbox is enabled. With
            // DrawEverySubD and more than one scene child, transparency is switched off: back
            // edges are disabled, the checkbox is unchecked and the current SubD gets
            // SetTransparency(1); otherwise the page reapplies its own setting.
            EditSubdPMPage page = Global.OpenContext.UserPage as EditSubdPMPage;
            if (page != null && page.viewing != null && page.viewing.transCheck.Enabled == true)
            {
                if (DrawEverySubD == true && Global.OpenContext.GraphicObjContainer.Children.Count > 1)
                {
                    IwgfxInterface.DisableBackEdges();

                    page.viewing.transCheck.Checked = false;
                    m_currentSubD.SetTransparency(1);
                }
                else
                {
                    page.viewing.SetTransparency();
                }
            }
            Global.OpenContext.IsEditingMode = true;
            // DisableEditing resets this to -1, so -1 means nothing is being edited.
            Global.OpenContext.CurrentEditObjectID = subD.UniqueId;

            // Only the existing-SubD path of EnableEditingInternal forwards its flag here; the
            // matching paths use the default true.
            if (setSWUndo)
                SwUtilities.SetSWUndoObject();

            // An existing entry keeps its recorded feature name; a new SubD starts with an empty
            // one.
            if (!m_editedSubDFeatureNames.ContainsKey(subD))
                m_editedSubDFeatureNames.Add(subD, "");
        }

        /// <summary>
        /// Assumes the context's UserPage is an EditSubdPMPage; the retopo panel is re-initialized
        /// before its group is shown or hidden.
        /// </summary>
        public void SetRetopoPanelVisibility(bool show)
        {
            if ((Global.OpenContext.UserPage as EditSubdPMPage).retopo != null)
            {
                (Global.OpenContext.UserPage as EditSubdPMPage).retopo.Init();
            }
            (Global.OpenContext.UserPage as EditSubdPMPage).retopoGroup.Visible = show;
        }

        /// <summary>
        /// Re-initializes the retopo panel when the page has one, without changing its visibility.
        /// </summary>
        public void UpdateRetopoPanel()
        {
            if ((Global.OpenContext.UserPage as EditSubdPMPage).retopo != null)
            {
                (Global.OpenContext.UserPage as EditSubdPMPage).retopo.Init();
            }
        }

        /// <summary>
        /// Moves the recorded feature name from the previous current SubD to the new one. Example:
        /// with A mapped to "Body1", SetCurrentSubD(B) removes A and adds B with "Body1".
        /// Dictionary rejects a null key, so a current SubD must already be set, and Add throws if
        /// B is already a key while A is not B.
        /// </summary>
        public void SetCurrentSubD(VPGASubDObject subD)
        {
            string name = "";
            if (m_editedSubDFeatureNames != null && m_editedSubDFeatureNames.ContainsKey(m_currentSubD))
            {
                name = m_editedSubDFeatureNames[m_currentSubD];
                m_editedSubDFeatureNames.Remove(m_currentSubD);
            }
            m_currentSubD = subD;
            m_editedSubDFeatureNames.Add(subD, name);

            // The boundary window is told the new SubD so its selection callback follows it; the
            // getter creates the window if needed.
            if (Addin.SubDEditor.BoundaryUIGroup != null)
                Addin.SubDEditor.BoundaryUIGroup.ManageSelectionChangedCallback(subD);
        }

        /// <summary>
        /// Check to create new SubD, checks to see if the Subd is already there based on PID
        /// if not, creates a new SubD, converts and registers it.
        /// </summary>
        public EnableEditingResult EnableEditing(bool loadWithoutPID = true, VPGASubDObject subD = null,
            bool fullEditingMode = true, bool shouldSaveStream = true, object baseFeat = null, bool licenseCheck = true,
            bool blockAttachment = false)
        {
            // Flow: an optional license check, the matching work in EnableEditingInternal, then
            // either full session setup or a return of SolidWorks to its normal state.
            bool didLicenseCheckSucceed;
            // With licenseCheck false the check is skipped; a failed check returns Failed before
            // anything else changes.
            if (licenseCheck)
            {
                didLicenseCheckSucceed = Addin.CheckLicense();
                if (!didLicenseCheckSucceed)
                {
                    return EnableEditingResult.Failed;
                }
            }

            bool successfullyEnabledEditing = false;
            // fullEditingMode is passed as EnableEditingInternal's setSWUndo argument.
            EnableEditingResult res = EnableEditingInternal(loadWithoutPID, subD, fullEditingMode, baseFeat);

            successfullyEnabledEditing = (res == EnableEditingResult.Success);

            // Setup also runs when matching failed but the context was already editing, so a
            // repeated call during a session still refreshes events, colors and the page.
            if (fullEditingMode && (successfullyEnabledEditing || Global.OpenContext.IsEditingMode))
            {
                // blockAttachment attaches with all three flags false and, further down, skips
                // creating and showing the property page and the redraw.
                if (blockAttachment)
                {
                    Addin.AttachEventsToCurrentDocument(false, false, false);
                }
                else
                {
                    Addin.AttachEventsToCurrentDocument(true, true, true);
                }

                SwUtilities.DisableSwShadows();
                SwUtilities.SetIwColorsFromSwSettings();
                SwUtilities.ClearSelection();
                GlobalFramework.UICallback.ClearContextMenu(true);

                // Skipped when shouldSaveStream is false; otherwise the active part context saves
                // the edit object's state.
                if (shouldSaveStream)
                    Addin.ContextDocMgr.ActivePartContext.SaveEditObjectState();

                if (!blockAttachment)
                {
                    if (Global.OpenContext.UserPage != null)
                    {
                        (Global.OpenContext.UserPage as EditSubdPMPage).CreatePropertyManagerPage();
                        (Global.OpenContext.UserPage as EditSubdPMPage).SetSelectionTabVisibility();
                        (Global.OpenContext.UserPage as EditSubdPMPage).Show();
                    }
                    Redraw();
                }
            }
            else if (!successfullyEnabledEditing)
            {
                // Reached when matching failed and no session is continuing; it undoes the
                // rollback and blocking that EnableEditingInternal may already have applied before
                // it gave up. A successful partial enable (fullEditingMode false) takes neither
                // branch.
                SwUtilities.RollForward();
                SwUtilities.SafeSetBlockingState(false);
            }
            return res;
        }

        EnableEditingResult EnableEditingInternal(bool loadWithoutPID, VPGASubDObject existingSubD, bool setSWUndo = true, object baseFeat = null)
        {
            // Matching order: a SubD passed in is edited directly; otherwise the body from
            // baseFeat or from the current selection is rolled back and matched by PID, then by
            // feature name; failing that, with loadWithoutPID the first SubD without PIDs is used.
            // With no active document the closing path runs instead.
            try
            {
                SolidWorks.Interop.sldworks.ModelDoc2 modDoc = Addin.ActiveModDoc;
                if (modDoc != null)
                {
                    if (existingSubD != null)
                    {
                        // Blocking is set before EditSubDObject on each successful document path;
                        // EnableEditing clears it again if matching fails.
                        SwUtilities.SafeSetBlockingState(true);
                        EditSubDObject(existingSubD, setSWUndo);
                        return EnableEditingResult.Success;
                    }

                    SolidWorks.Interop.sldworks.Feature activeFeat = baseFeat as SolidWorks.Interop.sldworks.Feature;
                    SolidWorks.Interop.sldworks.Body2 swBody = null;
                    // A feature's body is preferred; the selected body is only used when there is
                    // no feature or the feature has no body.
                    if (activeFeat != null) swBody = activeFeat.GetBody();
                    if (swBody == null)
                        swBody = SwUtilities.GetSelectedBody(false);

                    //totally new Subd
                    if (swBody != null)
                    {
                        // The rolled-back body replaces swBody for the PID and name lookups below;
                        // a null result ends with NullBody.
                        swBody = SwUtilities.RollBack(swBody, activeFeat);
                        if (swBody == null)
                            return EnableEditingResult.NullBody;

                        SwUtilities.SafeSetBlockingState(true);

                        //We check to see if we have a match with one of our current subds
                        string name = activeFeat != null ? activeFeat.Name : null;
                        TeltaZo.IwGeometry.IwVector3d scale;
                        TeltaZo.IwGeometry.IwVector3d Up;
                        TeltaZo.IwGeometry.IwVector3d Position;
                        // Placement is calculated from the PID held before this call; the next
                        // line then replaces m_currentPID with the reference of the body just
                        // rolled back.
                        SwUtilities.CalculateBodyNodePlacement(m_currentPID, out scale, out Up, out Position);
                        m_currentPID = modDoc.Extension.GetPersistReference3(swBody);

                        VPGASubDObject differentNameSubD = null;
                        VPGASubDObject sameNameSubD = null;
                        // A PID match is taken at once when either name is null or the names
                        // agree: its feature name is recorded, its placement set, and it is
                        // edited. A PID match whose name differs is only remembered, and the scan
                        // goes on.
                        for (int i = 0; i < Global.OpenContext.GraphicObjContainer.Children.Count; i++)
                        {
                            VPGASubDObject subD = Global.OpenContext.GraphicObjContainer.Children[i] as VPGASubDObject;
                            if (subD != null && SwUtilities.HasPID(m_currentPID, subD))
                            {
                                if (subD.Name != null && name != null && subD.Name != name)
                                {
                                    differentNameSubD = subD;
                                }
                                else
                                {
                                    if (sameNameSubD != null)
                                        sameNameSubD = subD;
                                    if (!m_editedSubDFeatureNames.ContainsKey(subD))
                                        m_editedSubDFeatureNames.Add(subD, "");
                                    m_editedSubDFeatureNames[subD] = name;
                                    subD.NodePlacement = new IwAxis2Placement(Position, scale, Up);
                                    EditSubDObject(subD);
                                    return EnableEditingResult.Success;
                                }
                            }
                        }

                        // Without a PID match, fall back to a SubD whose name equals the feature
                        // name; if several do, the last one in the container wins.
                        if (sameNameSubD == null && differentNameSubD == null)
                        {
                            for (int i = 0; i < Global.OpenContext.GraphicObjContainer.Children.Count; i++)
                            {
                                VPGASubDObject subD = Global.OpenContext.GraphicObjContainer.Children[i] as VPGASubDObject;
                                if (subD != null && subD.Name != null && subD.Name == name)
                                    sameNameSubD = subD;
                            }
                        }

                        // With no name match, the remembered PID match with a different name is
                        // used and renamed to the feature name; e.g. a SubD named "Body1" matched
                        // by PID for feature "Body2" becomes "Body2".
                        bool renameExisting = false;
                        if (sameNameSubD == null)
                        {
                            sameNameSubD = differentNameSubD;
                            renameExisting = true;
                        }

                        if (sameNameSubD != null)
                        {
                            if (!m_editedSubDFeatureNames.ContainsKey(sameNameSubD))
                                m_editedSubDFeatureNames.Add(sameNameSubD, "");

                            // Here the recorded name comes from GetFeatureName on the body, not
                            // from the feature passed in.
                            m_editedSubDFeatureNames[sameNameSubD] = SwUtilities.GetFeatureName(swBody);

                            if (renameExisting)
                                differentNameSubD.Name = name;

                            sameNameSubD.NodePlacement = new IwAxis2Placement(Position, scale, Up);
                            EditSubDObject(sameNameSubD);
                            return EnableEditingResult.Success;
                        }
                    }

                    // Also reached when no body was found or nothing matched. The first SubD with
                    // an empty PID list is edited; blocking is set here only when no body was
                    // found, because a found body already set it above.
                    if (loadWithoutPID)
                    {
                        for (int i = 0; i < Global.OpenContext.GraphicObjContainer.Children.Count; i++)
                        {
                            VPGASubDObject subD = Global.OpenContext.GraphicObjContainer.Children[i] as VPGASubDObject;
                            if (subD != null && subD.PIDs.Size == 0)
                            {
                                if (swBody == null)
                                {
                                    SwUtilities.SafeSetBlockingState(true);
                                }
                                EditSubDObject(subD);
                                return EnableEditingResult.Success;
                            }
                        }

                    }
                    // Any rollback and blocking done above stay in place; EnableEditing undoes
                    // them for this result unless a session is already active.
                    return EnableEditingResult.UnableToMatchSubd;
                }
                else
                {
                    //Only on Close - show ribbon
                    if (Global.OpenContext.UserPage == null)
                    {
                        // With no active document, a page is created if needed only so that it can
                        // be closed and its UI reset.
                        Global.OpenContext.UserPage = new EditSubdPMPage();
                    }
                    (Global.OpenContext.UserPage as EditSubdPMPage).OnClose();
                    (Global.OpenContext.UserPage as EditSubdPMPage).UpdateUI(false);
                }
            }
            catch (Exception)
            {
                //fails. just return
                return EnableEditingResult.Failed;
            }
            // Reached only from the no-document branch; the result then depends on whether the
            // context is still marked as editing.
            Addin.SubDEditor.Redraw();
            if (Global.OpenContext.IsEditingMode)
                return EnableEditingResult.Success;

            return EnableEditingResult.Failed;
        }

        /// <summary>
        /// Detaches document events first on every call; everything else runs only while the
        /// context is editing.
        /// </summary>
        public void DisableEditing()
        {
            Addin.AttachEventsToCurrentDocument(false, false, false);

            if (Global.OpenContext.IsEditingMode)
            {
                // The name map and current SubD are dropped, so a later ConvertCommand or render
                // has nothing to act on until editing starts again.
                m_editedSubDFeatureNames.Clear();
                m_currentSubD = null;
                // On the first exit every tool window is added with (-1, -1); reading each getter
                // here creates windows that were never opened.
                if (FloatingWindowToLocationMap.Count == 0)
                {
                    FloatingWindowToLocationMap.Add(VertexEditorWindow, new System.Drawing.Point(-1, -1));
                    FloatingWindowToLocationMap.Add(BoundaryUIGroup, new System.Drawing.Point(-1, -1));
                    FloatingWindowToLocationMap.Add(SectionWindow, new System.Drawing.Point(-1, -1));
                    FloatingWindowToLocationMap.Add(AdvancedTriadWindow, new System.Drawing.Point(-1, -1));
                    FloatingWindowToLocationMap.Add(AdvancedSelectionWindow, new System.Drawing.Point(-1, -1));
                    FloatingWindowToLocationMap.Add(AlignmentWindow, new System.Drawing.Point(-1, -1));
                    FloatingWindowToLocationMap.Add(CommandStackPlayer, new System.Drawing.Point(-1, -1));
                    FloatingWindowToLocationMap.Add(CurvatureAnalysisGroup, new System.Drawing.Point(-1, -1));
                    FloatingWindowToLocationMap.Add(DistanceAnalysisGroup, new System.Drawing.Point(-1, -1));
                    FloatingWindowToLocationMap.Add(SelectionSetManager, new System.Drawing.Point(-1, -1));
                }

                // Each shown window has its current location stored before it is hidden, so the
                // map ends up holding the last position of every window that was open.
                if (Addin.SubDEditor.VertexEditorWindow.IsShown)
                {
                    Addin.SubDEditor.FloatingWindowToLocationMap[Addin.SubDEditor.VertexEditorWindow] = Addin.SubDEditor.VertexEditorWindow.Location;
                    Addin.SubDEditor.VertexEditorWindow.HideForm(false);
                }
                if (Addin.SubDEditor.AdvancedSelectionWindow.IsShown)
                {
                    Addin.SubDEditor.FloatingWindowToLocationMap[Addin.SubDEditor.AdvancedSelectionWindow] = Addin.SubDEditor.AdvancedSelectionWindow.Location;
                    Addin.SubDEditor.AdvancedSelectionWindow.HideForm(false);
                }
                if (Addin.SubDEditor.AdvancedTriadWindow.IsShown)
                {
                    Addin.SubDEditor.FloatingWindowToLocationMap[Addin.SubDEditor.AdvancedTriadWindow] = Addin.SubDEditor.AdvancedTriadWindow.Location;
                    Addin.SubDEditor.AdvancedTriadWindow.HideForm(false);
                }
                if (Addin.SubDEditor.SectionWindow.IsShown)
                {
                    Addin.SubDEditor.FloatingWindowToLocationMap[Addin.SubDEditor.SectionWindow] = Addin.SubDEditor.SectionWindow.Location;
                    Addin.SubDEditor.SectionWindow.HideForm(false);
                }
                if (Addin.SubDEditor.AlignmentWindow.IsShown)
                {
                    Addin.SubDEditor.FloatingWindowToLocationMap[Addin.SubDEditor.AlignmentWindow] = Addin.SubDEditor.AlignmentWindow.Location;
                    Addin.SubDEditor.AlignmentWindow.HideForm(false);
                }
                if (Addin.SubDEditor.BoundaryUIGroup.IsShown)
                {
                    Addin.SubDEditor.FloatingWindowToLocationMap[Addin.SubDEditor.BoundaryUIGroup] = Addin.SubDEditor.BoundaryUIGroup.Location;
                    // The boundary window's lists are cleared before it is hidden, so they are
                    // empty when it is next shown.
                    Addin.SubDEditor.BoundaryUIGroup.ClearLists();
                    Addin.SubDEditor.BoundaryUIGroup.HideForm(false);
                }
                if (Addin.SubDEditor.CurvatureAnalysisGroup.IsShown)
                {
                    Addin.SubDEditor.FloatingWindowToLocationMap[Addin.SubDEditor.CurvatureAnalysisGroup] = Addin.SubDEditor.CurvatureAnalysisGroup.Location;
                    Addin.SubDEditor.CurvatureAnalysisGroup.HideForm(false);
                }
                if (Addin.SubDEditor.DistanceAnalysisGroup.IsShown)
                {
                    Addin.SubDEditor.FloatingWindowToLocationMap[Addin.SubDEditor.DistanceAnalysisGroup] = Addin.SubDEditor.DistanceAnalysisGroup.Location;
                    Addin.SubDEditor.DistanceAnalysisGroup.HideForm(false);
                }
                if (Addin.SubDEditor.SelectionSetManager.IsShown)
                {
                    Addin.SubDEditor.FloatingWindowToLocationMap[Addin.SubDEditor.SelectionSetManager] = Addin.SubDEditor.SelectionSetManager.Location;
                    Addin.SubDEditor.SelectionSetManager.HideForm(false);
                }

                // command stack player has some more behind the scenes code, we should invoke it natively
                // we play it off the dispose of the window
                if (Addin.SubDEditor.CommandStackPlayer.IsShown)
                {
                    Addin.SubDEditor.FloatingWindowToLocationMap[Addin.SubDEditor.CommandStackPlayer] = Addin.SubDEditor.CommandStackPlayer.Location;
                    Addin.SubDEditor.CommandStackPlayer.HideForm(true);
                }

                // SolidWorks is returned to its normal state: command updates are unblocked,
                // RollForward is called, the context menu is cleared, the property grid is closed
                // and the hidden bodies are shown again.
                DocViewHandler.BlockCommandUpdates = false;

                SwUtilities.RollForward();
                GlobalFramework.UICallback.ClearContextMenu(false);
                SolidWorks.Interop.sldworks.ModelDoc2 modDoc = Addin.iSwApp.ActiveDoc;
                GlobalFramework.UICallback.ClosePropertyGrid();
                SwUtilities.ShowBodies();

                if (modDoc != null)
                {
                    // With a document, it is marked as modified, its visible box is removed,
                    // blocking is released and its undo list is cleared.
                    modDoc.SetSaveFlag();
                    modDoc.Extension.RemoveVisibleBox();
                    SwUtilities.SafeSetBlockingState(false);
                    modDoc.ClearUndoList();
                }
                SwUtilities.RefreshSwShadows();
                // The editing flag and edit object ID are reset after SolidWorks has been
                // restored; with m_currentSubD already null, the redraw that follows draws no
                // SubD.
                Global.OpenContext.IsEditingMode = false;
                Global.OpenContext.CurrentEditObjectID = -1;
                Redraw();
                IwgfxInterface.ClearAllStatic();
            }
        }

        /// <summary>
        /// Runs through the add-in's command path using the localized Delete label.
        /// </summary>
        public void DeleteCommand()
        {
            Addin.ExecuteCommand(Strings.CommandLabels.Delete);
        }

        public void UndoCommand(bool blockOnSelectionMode = false)
        {
            // With blockOnSelectionMode, nothing happens while the command-mode stack holds just
            // the sub-object selection mode; any other stack state, or a different controller,
            // lets the undo through.
            if (blockOnSelectionMode)
            {
                AbstractTopLevelCommandMode command = Global.CommandModeController.CurrentCommandMode;
                VPGACommandModeDistributor controller = command as VPGACommandModeDistributor;
                if (controller != null && controller.CommandModeMgr != null
                    && controller.CommandModeMgr.CommandModeStack.Count == 1
                    && controller.CommandModeMgr.CommandModeStack.ElementAt(0).GetType() == typeof(VPGASubObjectSelectionCmdMode))
                {
                    return;
                }
            }
            Addin.ExecuteCommand("Undo");
        }

        public void RedoCommand()
        {
            Addin.ExecuteCommand("Redo");
        }

        public bool EndCurrentCommand(bool isRightClick = false)
        {
            // Returns true when a command mode was active (more than one mode on the stack) and
            // was either ended or deliberately kept; false otherwise.
            AbstractTopLevelCommandMode command = Global.CommandModeController.CurrentCommandMode;
            VPGACommandModeDistributor controller = command as VPGACommandModeDistributor;
            if (controller != null && controller.CommandModeMgr != null && controller.CommandModeMgr.CommandModeStack.Count > 1)
            {
                AbstractCommandMode cm = controller.CommandModeMgr.CommandModeStack.ElementAt(0);
                // A right click while the element at index 0 is the create-edges or draw-edges
                // mode does not exit it; it only sets BlockRightClick when editing with no
                // SolidWorks mouse mode active, and still returns true.
                if (isRightClick && (cm.GetType() == typeof(VPGACreatePolyEdgesCmdMode) ||
                    cm.GetType() == typeof(VPGADrawPolyEdgesCmdMode)))
                {
                    //bypass our exit on right mouse button
                    if (Global.OpenContext.IsEditingMode && !SwUtilities.IsSWMouseModeSet())
                    {
                        BlockRightClick = true;
                    }
                }
                else
                {
                    command.ExitCurrentMode();
                }
                Redraw();
                return true;
            }
            //this is for a selection mode, but we don't have an active selection mode...
            else if (PartEventHandler.SelectionFilter == CmdSelectionFilter.PlanesForCenterSelection ||
                PartEventHandler.SelectionFilter == CmdSelectionFilter.PlanesForOrient ||
                PartEventHandler.SelectionFilter == CmdSelectionFilter.PlanesForSnappingRefMeshGeometry)
            {
                (Global.OpenContext.UserPage as EditSubdPMPage).ClearPageMessage(false);
                // No command mode is active, but a plane-picking selection filter is: the page
                // message is cleared, the filter reset to None, and right-click and command-update
                // blocking released.
                PartEventHandler.SelectionFilter = CmdSelectionFilter.None;
                AbstractExecutive.IconsNeedUpdate = true;
                Addin.SubDEditor.BlockRightClick = false;
                DocViewHandler.BlockCommandUpdates = false;
            }
            // Icons are flagged for update on every false return.
            AbstractExecutive.IconsNeedUpdate = true;
            return false;
        }

        public bool ConvertCommand(SolidWorks.Interop.sldworks.MacroFeatureData featData)
        {
            // Locks the open context so the conversion does not interleave with other code that
            // locks the same object.
            lock (Global.OpenContext)
            {
                ClearSelection();
                bool success = true;
                // Every edited SubD is converted even after a failure; one failure makes the whole
                // call return false and keeps editing active. With an empty map, success stays
                // true and editing ends without converting anything.
                foreach (var kvp in m_editedSubDFeatureNames)
                {
                    if (!ConvertSubd(kvp.Key, featData))
                        success = false;
                }
                if (success)
                {
                    GlobalFramework.UICallback.ClosePropertyGrid();
                    // Selection callbacks are suppressed while selections are cleared and modes
                    // are exited, and turned back on before DisableEditing.
                    SwUICallback.SuppressSelection = true;
                    Global.OpenContext.ObjectExec.ClearSelection();

                    AbstractTopLevelCommandMode command = Global.CommandModeController.CurrentCommandMode;
                    VPGACommandModeDistributor controller = command as VPGACommandModeDistributor;
                    if (controller != null && controller.CommandModeMgr != null)
                    {
                        (Global.OpenContext.UserPage as EditSubdPMPage).SuppressShow = true;
                        // Modes are exited until one remains, with SuppressShow set on the page
                        // while they exit.
                        while (controller.CommandModeMgr.CommandModeStack.Count > 1)
                        {
                            controller.ExitCurrentMode();
                        }
                        (Global.OpenContext.UserPage as EditSubdPMPage).SuppressShow = false;
                    }

                    // The edit object and gizmos are cleared before DisableEditing restores the
                    // SolidWorks document.
                    Global.OpenContext.GraphicObjContainer.EditObject = null;
                    Global.OpenContext.GizmoObjContainer.Clear();
                    SwUICallback.SuppressSelection = false;
                    DisableEditing();
                    return true;
                }
            }
            return false;
        }

        public bool ConvertSubd(VPGASubDObject subD, SolidWorks.Interop.sldworks.MacroFeatureData featData)
        {
            // Two modal dialogs run in turn: the first turns the SubD into breps with surface
            // fitting, the second reads those breps into SolidWorks under the macro feature.
            // Returns true only when the second reports a successful load.
            bool convertToSuccess = false;
            try
            {

                // First, convert the subds with surface fitting to get the NURBS curve data (i.e. EdgeData)
                IwTArray<IwBrep> convertedBreps;
                IwTArray<int> brepIDMap;
                ConvertToCADProgress convertToProgress = new ConvertToCADProgress(Addin);
                convertToProgress.fileName = subD.FileName;
                convertToProgress.SubD = subD;
                convertToProgress.ShowDialogAsSWChild();
                convertedBreps = convertToProgress.ConvertedBreps;
                // BrepIDMap comes from the first dialog and is handed to the second together with
                // the breps.
                brepIDMap = convertToProgress.BrepIDMap;

                // No breps means no import and a false result, without any message to the user.
                if (convertedBreps.Size > 0)
                {
                    // Once we have the curves, read the subd with those curves into solidworks
                    ConvertBrepToSWProgress convertBrepToSWProgress = new ConvertBrepToSWProgress(Addin,
                        convertedBreps, brepIDMap);
                    // Centering after load is turned off for this import.
                    convertBrepToSWProgress.CenterAfterLoad = false;
                    convertBrepToSWProgress.fileName = subD.FileName;
                    convertBrepToSWProgress.SubD = subD;
                    convertBrepToSWProgress.MacroFeatData = featData;
                    convertBrepToSWProgress.ShowDialogAsSWChild();

                    convertToSuccess = convertBrepToSWProgress.SuccessfulLoad;
                }
            }
            catch (Exception e)
            {
                // Any exception from either step is shown to the user as a warning, and the result
                // stays false.
                Addin.iSwApp.SendMsgToUser2("Failed to convert \"Scene Subd\" \n" + e.Message,
                    (int)SolidWorks.Interop.swconst.swMessageBoxIcon_e.swMbWarning,
                    (int)SolidWorks.Interop.swconst.swMessageBoxBtn_e.swMbOk);
            }
            return convertToSuccess;
        }
    }
}
#pragma warning restore 1591
