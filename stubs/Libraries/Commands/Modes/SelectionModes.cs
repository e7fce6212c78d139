// Stand-in for the vendor framework's gizmo, selection, picking and viewing modes.
namespace TeltaZo.Platform
{
    using System;
    using TeltaZo.Power;

    /// <summary>
    /// A mode that shows transform gizmos.
    /// </summary>
    [Serializable]
    public class GizmoCommandMode : AbstractCommandMode
    {
        private static bool s_displayTransformGizmos = true;

        /// <summary>
        /// Whether transform gizmos are shown at all (hidden while the command stack plays).
        /// </summary>
        public static bool DisplayTransformGizmos
        {
            get { return s_displayTransformGizmos; }
            set { s_displayTransformGizmos = value; }
        }
    }

    /// <summary>
    /// The mode that selects sub-objects of the edited object.
    /// </summary>
    [Serializable]
    public class SelectionCommandMode : GizmoCommandMode
    {
        private SubObjectType m_subObjectType = SubObjectType.kAny;
        private bool m_gizmoVisible;

        /// <summary>
        /// Which kind of sub-object a pick selects.
        /// </summary>
        public SubObjectType SubObjectSelectionModeType
        {
            get { return m_subObjectType; }
            set { m_subObjectType = value; }
        }

        /// <summary>
        /// Empties the edited object's selection.
        /// </summary>
        public virtual void ClearSelection()
        {
            if (Manager != null && Manager.Owner != null && Manager.Owner.AbsExecutive != null)
            {
                Manager.Owner.AbsExecutive.ClearSelection();
            }
        }

        public void SetGizmoVisibility(bool visible)
        {
            m_gizmoVisible = visible;
        }
    }

    /// <summary>
    /// The top-level mode that waits for a pick of a graphic object and hands it to the given handler.
    /// </summary>
    public class PickingCommandMode : AbstractTopLevelCommandMode
    {
        private readonly bool m_editOnPick;
        private readonly Action<GraphicObject> m_picked;

        public PickingCommandMode(bool editOnPick, Action<GraphicObject> picked)
        {
            m_editOnPick = editOnPick;
            m_picked = picked;
        }
    }

    /// <summary>
    /// The top-level mode that rotates, pans and zooms the view.
    /// </summary>
    public class ViewingCommandMode : AbstractTopLevelCommandMode
    {
    }
}
