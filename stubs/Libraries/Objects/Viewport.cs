// Stand-in for the vendor framework's viewport and its camera: keeps the size, camera and display switches the
// host hands over; rendering draws nothing.
namespace TeltaZo.Platform
{
    using System;
    using TeltaZo.IwGeometry;

    /// <summary>
    /// A viewport of a context: its size in pixels, its camera and its display switches.
    /// </summary>
    public class Viewport
    {
        private readonly ViewportCamera m_camera = new ViewportCamera();

        /// <summary>
        /// Width in pixels.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Height in pixels.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Draw the objects as wireframes.
        /// </summary>
        public bool DisplayWireframe { get; set; }

        /// <summary>
        /// Draw zebra stripes on the objects.
        /// </summary>
        public bool DisplayZebra { get; set; }

        /// <summary>
        /// The viewport's camera.
        /// </summary>
        public ViewportCamera Camera
        {
            get { return m_camera; }
        }

        /// <summary>
        /// The world-space size of one pixel at the given point: the height of the view cone at the point's
        /// distance from the eye, divided by the height in pixels.
        /// </summary>
        public double GetOnePixelSizeInWorldSpace(IwVector3d point)
        {
            int height = Height > 0 ? Height : 1;
            double distance = m_camera.TargetDistance;
            if (m_camera.HasPlacement)
            {
                IwVector3d eye = m_camera.CameraPlacement.Origin;
                double dx = point.x - eye.x;
                double dy = point.y - eye.y;
                double dz = point.z - eye.z;
                distance = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            }
            double halfAngle = m_camera.ViewAngleDeg * Math.PI / 360.0;
            return 2.0 * distance * Math.Tan(halfAngle) / height;
        }
    }

    /// <summary>
    /// The camera of a viewport: its placement (eye frame), view angle, target distance and window.
    /// </summary>
    public class ViewportCamera
    {
        private double m_viewAngleDeg = 30.0;
        private double m_targetDistance = 1.0;

        private IwAxis2Placement m_cameraPlacement = IwAxis2Placement.Identity;
        private bool m_hasPlacement;

        /// <summary>
        /// The camera frame in world space.
        /// </summary>
        public IwAxis2Placement CameraPlacement
        {
            get { return m_cameraPlacement; }
            set
            {
                m_cameraPlacement = value;
                m_hasPlacement = true;
            }
        }

        internal bool HasPlacement
        {
            get { return m_hasPlacement; }
        }

        /// <summary>
        /// The full view angle in degrees.
        /// </summary>
        internal double ViewAngleDeg
        {
            get { return m_viewAngleDeg; }
        }

        /// <summary>
        /// The distance from the eye to the target.
        /// </summary>
        internal double TargetDistance
        {
            get { return m_targetDistance; }
        }

        private int m_windowWidth;
        private int m_windowHeight;

        /// <summary>
        /// Takes the view angle and target distance of the given camera.
        /// </summary>
        public void SetCameraDefinition(IwCamera camera)
        {
            m_viewAngleDeg = camera.ViewAngleDeg;
            m_targetDistance = camera.TargetDistance;
        }

        /// <summary>
        /// Sets the window size in pixels.
        /// </summary>
        public void SetWindow(int width, int height)
        {
            m_windowWidth = width;
            m_windowHeight = height;
        }
    }
}
