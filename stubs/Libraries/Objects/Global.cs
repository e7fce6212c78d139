// Stand-in for the vendor framework's global edit state: the open context, its container, the settings and the view.
namespace TeltaZo.Platform
{
    /// <summary>
    /// The framework's globals: the context being edited, the container of all contexts, the platform settings,
    /// the active viewport and the matrices the host hands over for drawing.
    /// </summary>
    public static class Global
    {
        private static PlatformContext s_openContext;
        private static PlatformContextContainer s_openContextContainer;
        private static PlatformSettings s_platformSettings = new PlatformSettings();

        /// <summary>
        /// The context being edited; null when none is open.
        /// </summary>
        public static PlatformContext OpenContext
        {
            get { return s_openContext; }
            set { s_openContext = value; }
        }

        /// <summary>
        /// The container of all open contexts.
        /// </summary>
        public static PlatformContextContainer OpenContextContainer
        {
            get { return s_openContextContainer; }
            set { s_openContextContainer = value; }
        }

        /// <summary>
        /// The platform settings (colours, gizmo, zebra, z-buffer).
        /// </summary>
        public static PlatformSettings PlatformSettings
        {
            get { return s_platformSettings; }
        }

        /// <summary>
        /// The viewport of the open context; null when no context is open.
        /// </summary>
        public static Viewport ActiveViewport
        {
            get { return s_openContext != null ? s_openContext.ViewportContainer.ActiveViewport : null; }
        }

        /// <summary>
        /// The command-mode controller of the open context; null when no context is open.
        /// </summary>
        public static CommandModeController CommandModeController
        {
            get { return s_openContext != null ? s_openContext.CMController : null; }
        }

        /// <summary>
        /// The host's projection matrix, as last handed over.
        /// </summary>
        public static double[] ProjectionMatrix { get; set; }

        /// <summary>
        /// The host's model-view matrix, as last handed over.
        /// </summary>
        public static double[] ModelViewMatrix { get; set; }

        /// <summary>
        /// The host's viewport rectangle (x, y, width, height), as last handed over.
        /// </summary>
        public static int[] ViewPortCoordinates { get; set; }

        /// <summary>
        /// The object being edited in the open context; null when there is none.
        /// </summary>
        public static AbstractGeomObject GetEditObject()
        {
            if (s_openContext == null)
            {
                return null;
            }
            return s_openContext.GraphicObjContainer.EditObject;
        }

        /// <summary>
        /// The sub-object selection mode of the object being edited (the newest one on its mode stack); null
        /// when it has none.
        /// </summary>
        public static VPGASubObjectSelectionCmdMode GetSelectionCmdMode()
        {
            AbstractGeomObject editObject = GetEditObject();
            if (editObject == null)
            {
                return null;
            }
            foreach (AbstractCommandMode candidate in editObject.CommandModeManager.CommandModeStack)
            {
                VPGASubObjectSelectionCmdMode mode = candidate as VPGASubObjectSelectionCmdMode;
                if (mode != null)
                {
                    return mode;
                }
            }
            return null;
        }

        /// <summary>
        /// Redraws every view through the host's UI callback.
        /// </summary>
        public static void RepaintAllViews()
        {
            GlobalFramework.UICallback.RepaintMainWindow();
        }
    }
}
