// Stand-in for the vendor's SubD sub-object selection mode: the selection options, the transform gizmo and
// the section view settings the add-in's panels read and set. The options are kept; picking and moving
// geometry are the vendor engine's and are not rebuilt.
namespace TeltaZo.Platform
{
    using System;
    using TeltaZo.IwGeometry;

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
    }
}
