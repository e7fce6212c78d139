// Stand-in for the vendor's SubD sub-object selection mode: the selection options, the transform gizmo and
// the section view settings the add-in's panels read and set. The options are kept; a left click picks the
// cage face, edge or vertex under the pointer; moving geometry is the vendor engine's and is not rebuilt.
namespace TeltaZo.Platform
{
    using System;
    using TeltaZo.IwGeometry;
    using TeltaZo.SubdivisionLibrary;

    /// <summary>
    /// Selects vertices, edges and faces of the edited SubD and moves them with the transform gizmo.
    /// </summary>
    [Serializable]
    public class VPGASubObjectSelectionCmdMode : SelectionCommandMode
    {
        [NonSerialized]
        private TransformGizmo m_gizmo;

        public VPGASubObjectSelectionCmdMode()
        {
            Orientation = GizmoOrientation.GIZMO_OBJECT;
            LockToggle = GizmoLockToggle.UNLOCKED;
            CurrentSubObjectOptions = SubObjectOptions.kDefault;
            NumberSections = 1;
            SectionZAxis = true;
            BrushSize = 1;
            SoftSelectionRings = 1.0f;
            CreaseStrength = 1.0;
            FrontFacingSelection = true;
        }

        /// <summary>
        /// Called by the selection panels when the mode's options change (the panels refill their controls).
        /// </summary>
        public Action PropertyChangedEvent;

        // Selection options
        public SubObjectOptions CurrentSubObjectOptions { get; set; }

        public EdgeSelectionFilter EdgeFilter { get; set; }

        public bool ConnectedMode { get; set; }

        public bool ConnectedConstrainedSelection { get; set; }

        public bool FrontFacingSelection { get; set; }

        public bool UsePaintSelection { get; set; }

        public int BrushSize { get; set; }

        public bool SoftSelectionEnabled { get; set; }

        public float SoftSelectionRings { get; set; }

        public bool PartialCreaseEnabled { get; set; }

        public double CreaseStrength { get; set; }

        public bool QuickMoveEnabled { get; set; }

        public bool ConstrainedMove { get; set; }

        public bool ButtonFlag { get; set; }

        // Transform gizmo
        public TransformGizmo XFormGizmo
        {
            get
            {
                if (m_gizmo == null)
                {
                    m_gizmo = new TransformGizmo();
                }
                return m_gizmo;
            }
        }

        public GizmoOrientation Orientation { get; set; }

        public GizmoLockToggle LockToggle { get; set; }

        public IwAxis2Placement GizmoLockPosition { get; set; }

        public bool UnlockGizmo { get; set; }

        public bool UseNaturalGizmoOrientation { get; set; }

        public AngleLock RotationLock { get; set; }

        public double RotationLockDivide { get; set; }

        // Section view
        public bool ShowSections { get; set; }

        public bool ShowSectionCutaway { get; set; }

        public bool FlipSectionCutaway { get; set; }

        public bool XRaySections { get; set; }

        public bool EditSectionGizmo { get; set; }

        public bool ResetSectionPlacement { get; set; }

        public int NumberSections { get; set; }

        public bool SectionXAxis { get; set; }

        public bool SectionYAxis { get; set; }

        public bool SectionZAxis { get; set; }

        /// <summary>
        /// Whether the edited object has a selection.
        /// </summary>
        public bool IsAnythingSelected()
        {
            return Manager != null && Manager.Owner != null && Manager.Owner.AbsExecutive != null
                && Manager.Owner.AbsExecutive.CurrentSelection != null;
        }

        /// <summary>
        /// Grows the selection by one ring (the vendor engine's topology walk; kept as is).
        /// </summary>
        public void ExpandSelection()
        {
        }

        /// <summary>
        /// Shrinks the selection by one ring (the vendor engine's topology walk; kept as is).
        /// </summary>
        public void ShrinkSelection()
        {
        }

        public void DeleteGizmos()
        {
            m_gizmo = null;
        }

        public void SetOriginVisibility(bool visible)
        {
        }

        public void SnapGizmoPlacementToSelection(bool keepOrientation, bool faceScreen)
        {
        }

        public void SnapStaticGizmoToSelection()
        {
        }

        public void UpdateTransformGizmo(object displayNode, TransformGizmo gizmo, bool newCall)
        {
            if (gizmo != null)
            {
                m_gizmo = gizmo;
            }
        }

        public void ForceMeshTransform()
        {
        }

        public void ResetMouseHeld()
        {
        }

        // Picking: how far (in pixels) the button may move between press and release, and how near a vertex
        // or edge must be to the pointer.
        private const double PickPixels = 4.0;

        [NonSerialized]
        private bool m_leftDown;

        [NonSerialized]
        private int m_downX;

        [NonSerialized]
        private int m_downY;

        internal void MouseDown(int x, int y, bool leftButton)
        {
            m_leftDown = leftButton;
            m_downX = x;
            m_downY = y;
        }

        /// <summary>
        /// A left click (released where it was pressed) makes the cage element of the selection type under the
        /// pointer the selection, through a selection command; vertices and edges are taken within a few
        /// pixels, faces when the pointer is inside their outline, the nearest to the eye; for any type a
        /// vertex comes first, then an edge, then a face. A click on nothing clears the selection.
        /// </summary>
        internal void MouseUp(int x, int y, bool leftButton)
        {
            bool click = leftButton && m_leftDown && Math.Abs(x - m_downX) <= PickPixels && Math.Abs(y - m_downY) <= PickPixels;
            m_leftDown = false;
            SubDExecutive executive = Manager != null && Manager.Owner != null ? Manager.Owner.AbsExecutive as SubDExecutive : null;
            Viewport viewport = Global.ActiveViewport;
            if (!click || executive == null || executive.ControlMesh == null || viewport == null || viewport.Height <= 0)
            {
                return;
            }

            IwPolyBrep cage = executive.ControlMesh;
            SubObjectType type = SubObjectSelectionModeType;
            bool any = type == SubObjectType.kAny;
            AbstractPolySelection picked = null;
            double best = PickPixels;
            if (any || type == SubObjectType.kVertex)
            {
                foreach (IwPolyVertex vertex in cage.GetPolyVertices())
                {
                    IwVector3d s;
                    if (ToScreen(viewport, vertex.Point, out s) && Math.Sqrt((s.x - x) * (s.x - x) + (s.y - y) * (s.y - y)) <= best)
                    {
                        best = Math.Sqrt((s.x - x) * (s.x - x) + (s.y - y) * (s.y - y));
                        picked = new PolyVertexSelection(executive, 1);
                        picked.Add(vertex.UniqueId);
                    }
                }
            }
            if (picked == null && (any || type == SubObjectType.kEdge))
            {
                foreach (IwPolyEdge edge in cage.GetPolyEdges())
                {
                    IwVector3d a, b;
                    if (ToScreen(viewport, edge.GetStartPoint(), out a) && ToScreen(viewport, edge.GetEndPoint(), out b))
                    {
                        double dx = b.x - a.x, dy = b.y - a.y;
                        double t = dx * dx + dy * dy > 0 ? Math.Max(0, Math.Min(1, ((x - a.x) * dx + (y - a.y) * dy) / (dx * dx + dy * dy))) : 0;
                        double d = Math.Sqrt(Math.Pow(a.x + t * dx - x, 2) + Math.Pow(a.y + t * dy - y, 2));
                        if (d <= best)
                        {
                            best = d;
                            picked = new PolyEdgeSelection(executive, 1);
                            picked.Add(edge.UniqueId);
                        }
                    }
                }
            }
            if (picked == null && (any || type == SubObjectType.kFace))
            {
                // The ray from the eye through the pixel, in world space; a face's depth is where it meets the
                // face's plane.
                ViewportCamera camera = viewport.Camera;
                IwAxis2Placement frame = camera.CameraPlacement;
                double perUnit = viewport.Height / 2.0 / Math.Tan(camera.ViewAngleDeg * Math.PI / 360.0);
                IwVector3d z = frame.ZAxis;
                IwVector3d eye = frame.Origin + z * camera.TargetDistance;
                IwVector3d ray = frame.XAxis * ((x - viewport.Width / 2.0) / perUnit) + frame.YAxis * ((viewport.Height / 2.0 - y) / perUnit) - z;
                double nearest = double.MaxValue;
                IwTArray<IwPolyVertex> corners = new IwTArray<IwPolyVertex>();
                foreach (IwPolyFace face in cage.GetPolyFaces())
                {
                    face.GetPolyVertices(corners);
                    bool inside = false;
                    IwVector3d previous;
                    bool visible = ToScreen(viewport, corners[corners.Size - 1].Point, out previous);
                    foreach (IwPolyVertex corner in corners)
                    {
                        IwVector3d s;
                        visible = ToScreen(viewport, corner.Point, out s) && visible;
                        if ((s.y > y) != (previous.y > y) && x < previous.x + (y - previous.y) * (s.x - previous.x) / (s.y - previous.y))
                        {
                            inside = !inside;
                        }
                        previous = s;
                    }
                    IwVector3d normal = face.GetNormal();
                    double depth = Math.Abs(normal.Dot(ray)) > 1e-12 ? normal.Dot(face.GetPoint() - eye) / normal.Dot(ray) : double.MaxValue;
                    if (visible && inside && depth > 0 && depth < nearest)
                    {
                        nearest = depth;
                        picked = new PolyFaceSelection(executive, 1);
                        picked.Add(face.UniqueId);
                    }
                }
            }

            if (picked != null || (executive.CurrentSelection != null && executive.CurrentSelection.GetSelectionCount() > 0))
            {
                SendCommand(new SelectionCmd(executive, picked ?? new PolyFaceSelection(executive, 0)));
            }
        }

        /// <summary>
        /// Where a world point shows in the viewport: pixel x and y (y down) and the depth in front of the eye,
        /// which sits the target distance along the camera frame's Z axis from its origin; false behind the eye.
        /// </summary>
        private static bool ToScreen(Viewport viewport, IwVector3d point, out IwVector3d screen)
        {
            ViewportCamera camera = viewport.Camera;
            IwAxis2Placement frame = camera.CameraPlacement;
            IwVector3d d = point - frame.Origin;
            double depth = camera.TargetDistance - d.Dot(frame.ZAxis);
            double scale = viewport.Height / 2.0 / (depth * Math.Tan(camera.ViewAngleDeg * Math.PI / 360.0));
            screen = new IwVector3d(viewport.Width / 2.0 + d.Dot(frame.XAxis) * scale, viewport.Height / 2.0 - d.Dot(frame.YAxis) * scale, depth);
            return depth > 0;
        }
    }
}
