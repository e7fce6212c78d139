// Stand-in for the vendor framework's platform settings: colours, gizmo size and thickness, z-buffer factor and
// zebra stripes, kept as set, with the defaults the option pages clamp to.
namespace TeltaZo.Platform
{
    /// <summary>
    /// The settings of the drawing platform. One instance lives in <see cref="Global.PlatformSettings"/>.
    /// </summary>
    public class PlatformSettings
    {
        private static readonly SettingTemplate<float> s_gizmoSizeTemplate = new SettingTemplate<float>(50.0f);
        private static readonly SettingTemplate<float> s_gizmoThicknessTemplate = new SettingTemplate<float>(1.0f);
        private static readonly SettingTemplate<int> s_zBufferFactorTemplate = new SettingTemplate<int>(1);

        private float m_gizmoSize = s_gizmoSizeTemplate.Default;
        private float m_gizmoThickness = s_gizmoThicknessTemplate.Default;
        private int m_zBufferFactor = s_zBufferFactorTemplate.Default;
        private int m_zebraStripeCount = 10;
        private bool m_displayCommandModeText = true;
        private bool m_displayCommandModePrompts = true;

        /// <summary>
        /// The default (and smallest) gizmo size.
        /// </summary>
        public static SettingTemplate<float> GizmoSizeTemplate
        {
            get { return s_gizmoSizeTemplate; }
        }

        /// <summary>
        /// The default (and smallest) gizmo thickness.
        /// </summary>
        public static SettingTemplate<float> GizmoThicknessTemplate
        {
            get { return s_gizmoThicknessTemplate; }
        }

        /// <summary>
        /// The default (and smallest) z-buffer factor.
        /// </summary>
        public static SettingTemplate<int> ZBufferFactorTemplate
        {
            get { return s_zBufferFactorTemplate; }
        }

        /// <summary>
        /// The gizmo size in pixels.
        /// </summary>
        public float GizmoSize
        {
            get { return m_gizmoSize; }
            set { m_gizmoSize = value; }
        }

        /// <summary>
        /// The gizmo line thickness.
        /// </summary>
        public float GizmoThickness
        {
            get { return m_gizmoThickness; }
            set { m_gizmoThickness = value; }
        }

        /// <summary>
        /// The factor applied to the z-buffer offset of edges and vertices.
        /// </summary>
        public int ZBufferFactor
        {
            get { return m_zBufferFactor; }
            set { m_zBufferFactor = value; }
        }

        /// <summary>
        /// The number of zebra stripes.
        /// </summary>
        public int ZebraStripeCount
        {
            get { return m_zebraStripeCount; }
            set { m_zebraStripeCount = value; }
        }

        /// <summary>
        /// Zebra stripes run vertically when true, horizontally when false.
        /// </summary>
        public bool ZebraVerticalStripes { get; set; }

        /// <summary>
        /// Show the name of the current command mode in the view.
        /// </summary>
        public bool DisplayCommandModeText
        {
            get { return m_displayCommandModeText; }
            set { m_displayCommandModeText = value; }
        }

        /// <summary>
        /// Show the prompts of the current command mode in the view.
        /// </summary>
        public bool DisplayCommandModePrompts
        {
            get { return m_displayCommandModePrompts; }
            set { m_displayCommandModePrompts = value; }
        }

        /// <summary>
        /// The colour of objects.
        /// </summary>
        public IwColor ObjectStandardColor { get; set; }

        /// <summary>
        /// The colour of edges.
        /// </summary>
        public IwColor EdgeStandardColor { get; set; }

        /// <summary>
        /// The colour of what is under the cursor.
        /// </summary>
        public IwColor HoverColor { get; set; }

        /// <summary>
        /// The colour of selected sub-objects.
        /// </summary>
        public IwColor SubObjHighlightColor { get; set; }
    }

    /// <summary>
    /// The template of a setting: its default value.
    /// </summary>
    public class SettingTemplate<T>
    {
        private readonly T m_default;

        public SettingTemplate(T defaultValue)
        {
            m_default = defaultValue;
        }

        /// <summary>
        /// The default value.
        /// </summary>
        public T Default
        {
            get { return m_default; }
        }
    }
}
