// Stand-in for the vendor framework's transform gizmo (the triad): keeps its placement, the running totals of
// the moves, rotations and scales applied through it, and which of its handles are picked. Draws nothing.
namespace TeltaZo.Platform
{
    using TeltaZo.IwGeometry;

    /// <summary>
    /// The gizmo that moves, rotates and scales the selection.
    /// </summary>
    public class TransformGizmo
    {
        private IwAxis2Placement m_localPlacement = IwAxis2Placement.Identity;
        private IwVector3d m_lastScale = new IwVector3d(1.0, 1.0, 1.0);
        private IwVector3d m_totalDualAxisMove = new IwVector3d(0.0, 0.0, 0.0);

        /// <summary>
        /// The node that draws the gizmo; null in the stand-in, which draws nothing.
        /// </summary>
        public GraphicNode DisplayNode { get; set; }

        /// <summary>
        /// True when the gizmo is shown.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// The gizmo's frame in world space.
        /// </summary>
        public IwAxis2Placement LocalPlacement
        {
            get { return m_localPlacement; }
            set { m_localPlacement = value; }
        }

        /// <summary>
        /// The total rotation, in degrees, since the last reset.
        /// </summary>
        public double lockedTotalAngle { get; set; }

        /// <summary>
        /// The total move along the picked axis.
        /// </summary>
        public double totalAxisMove { get; set; }

        /// <summary>
        /// The total move in the picked plane.
        /// </summary>
        public IwVector3d totalDualAxisMove
        {
            get { return m_totalDualAxisMove; }
            set { m_totalDualAxisMove = value; }
        }

        public bool xTransformSelected { get; internal set; }

        public bool yTransformSelected { get; internal set; }

        public bool zTransformSelected { get; internal set; }

        public bool xyTransformSelected { get; internal set; }

        public bool yzTransformSelected { get; internal set; }

        public bool zxTransformSelected { get; internal set; }

        public bool xScaleSelected { get; internal set; }

        public bool yScaleSelected { get; internal set; }

        public bool zScaleSelected { get; internal set; }

        public bool xyScaleSelected { get; internal set; }

        public bool yzScaleSelected { get; internal set; }

        public bool zxScaleSelected { get; internal set; }

        public bool xyzScaleSelected { get; internal set; }

        public bool xRotateSelected { get; internal set; }

        public bool yRotateSelected { get; internal set; }

        public bool zRotateSelected { get; internal set; }

        /// <summary>
        /// The scale of the last delta placement applied.
        /// </summary>
        public IwVector3d GetLastScale()
        {
            return m_lastScale;
        }

        /// <summary>
        /// Forgets the last scale (back to 1, 1, 1).
        /// </summary>
        public void ResetLastScale()
        {
            m_lastScale = new IwVector3d(1.0, 1.0, 1.0);
        }

        /// <summary>
        /// Rotates the gizmo's frame by the given angle (degrees) about the given axis through the given origin.
        /// </summary>
        public void RotateAboutAxis(double angle, IwVector3d origin, IwVector3d axis)
        {
            IwAxis2Placement placement = m_localPlacement;
            IwVector3d toOrigin = new IwVector3d(origin.x - placement.Origin.x, origin.y - placement.Origin.y, origin.z - placement.Origin.z);
            placement.Translate(toOrigin);
            placement.RotateAboutAxisDegrees(angle, axis);
            placement.Translate(new IwVector3d(-toOrigin.x, -toOrigin.y, -toOrigin.z));
            m_localPlacement = placement;
            lockedTotalAngle += angle;
        }

        /// <summary>
        /// Applies a delta placement to the gizmo: its scale becomes the last scale, its origin moves the gizmo.
        /// </summary>
        public void SetDeltaPlacement(IwAxis2Placement delta)
        {
            m_lastScale = delta.Scale;
            IwAxis2Placement placement = m_localPlacement;
            placement.Translate(delta.Origin);
            m_localPlacement = placement;
        }
    }
}
