/*
 * Holds the add-in's user preferences as one serializable object: panel and visibility choices,
 * length units for OBJ, FBX and STL, display switches and the UI culture. The constructor supplies
 * defaults for a fresh object, taking gizmo thickness and z-buffer factor from the current
 * platform settings. Fields added later carry OptionalField so that older saved data still loads.
 * The OnDeserialized hook then lifts those two numeric values up to their template defaults.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using TeltaZo.Platform;
using SolidWorks.Interop.swconst;

namespace SolidWorksImporter
{
    /// <summary>
    /// Formatter deserialization does not call the constructor. Members missing from saved data
    /// therefore keep their type defaults (0, false, null) rather than the values set in the
    /// constructor.
    /// </summary>
    [Serializable]
    public class GlobalOptions
    {
        public string LastShownPanel { get; set; }
        public bool SwBodyVisibleByDefault { get; set; }
        public swLengthUnit_e ObjUnits { get; set; }
        public swLengthUnit_e FbxUnits { get; set; }
        public swLengthUnit_e StlUnits { get; set; }
        public bool ShowBackEdgesInTransparency { get; set; }
        public bool DisableBlocking { get; set; }
        public bool VerticalZebraStripes { get; set; }
        public int ZebraLineDensity { get; set; }
        public bool DisableShaders { get; set; }
        public CultureInfo CurrentUICulture { get; set; }

        /// <summary>
        /// Absent from version-1 data; it then deserializes as 0 and is raised in OnDeserialized.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private float m_gizmoThickness;
        public bool ShowRetopoConversionWarning;

        public float GizmoThickness
        {
            get
            {
                return m_gizmoThickness;
            }
            set
            {
                m_gizmoThickness = value;
            }
        }

        /// <summary>
        /// When loaded from data older than version 2 this stays false, because only the two
        /// numeric options are repaired after deserialization.
        /// </summary>
        [OptionalField(VersionAdded = 2)]
        private bool m_showFloatingNumWindow;

        public bool ShowFloatingNumberWindow
        {
            get
            {
                return m_showFloatingNumWindow;
            }
            set
            {
                m_showFloatingNumWindow = value;
            }
        }

        /// <summary>
        /// Version-3 addition; a missing value comes back as 0 and is corrected in OnDeserialized.
        /// </summary>
        [OptionalField(VersionAdded = 3)]
        private int m_zBufferFactor;

        public int ZBufferFactor
        {
            get
            {
                return m_zBufferFactor;
            }
            set
            {
                m_zBufferFactor = value;
            }
        }

        /// <summary>
        /// Missing from pre-version-4 data, so such data yields false even though a new object
        /// defaults to true.
        /// </summary>
        [OptionalField(VersionAdded = 4)]
        private bool m_showRETab;

        public bool ShowRETab
        {
            get
            {
                return m_showRETab;
            }
            set
            {
                m_showRETab = value;
            }
        }

        public GlobalOptions()
        {
            LastShownPanel = "General";
            SwBodyVisibleByDefault = true;
            ObjUnits = swLengthUnit_e.swMETER;
            FbxUnits = swLengthUnit_e.swMETER;
            StlUnits = swLengthUnit_e.swMETER;
            ShowBackEdgesInTransparency = true;
            DisableBlocking = false;
            DisableShaders = false;
            ShowFloatingNumberWindow = true;
            VerticalZebraStripes = true;
            ZebraLineDensity = 10;
            // Seeded from the live platform settings, whereas OnDeserialized compares against the
            // template defaults.
            GizmoThickness = Global.PlatformSettings.GizmoThickness;
            ZBufferFactor = Global.PlatformSettings.ZBufferFactor;
            ShowRETab = true;
            ShowRetopoConversionWarning = true;
            CurrentUICulture = CultureInfo.CreateSpecificCulture("en-US");
        }

        /// <summary>
        /// Runs after all fields are restored. Any value below the template default is replaced,
        /// not only a missing one. A stored thickness of 0 from older data becomes the default,
        /// while a value at or above it is kept.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            // Versioning: Set default values for Gizmo thickness & z-buffer factor
            if (GizmoThickness < PlatformSettings.GizmoThicknessTemplate.Default)
            {
                GizmoThickness = PlatformSettings.GizmoThicknessTemplate.Default;
            }
            if (ZBufferFactor < PlatformSettings.ZBufferFactorTemplate.Default)
            {
                ZBufferFactor = PlatformSettings.ZBufferFactorTemplate.Default;
            }
        }
    }
}
