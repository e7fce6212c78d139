// Stand-in for the vendor framework's editable geometry object: the common part of SubD and mesh objects
// (unique id, executive, command modes, reference geometry, materials, invalidation).
namespace TeltaZo.Platform
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using TeltaZo.IwGeometry;

    /// <summary>
    /// An object of a context that can be edited: has a unique id, an executive that holds its selection and
    /// commands, and a manager of its command modes.
    /// </summary>
    [Serializable]
    public abstract class AbstractGeomObject : GraphicObject
    {
        private static int s_nextUniqueId = 1;

        private int m_uniqueId;
        private List<object> m_materials = new List<object>();

        [NonSerialized]
        private GraphicObjectContainer m_container;

        [NonSerialized]
        private CommandModeManager m_commandModeManager;

        protected AbstractGeomObject()
        {
            m_uniqueId = s_nextUniqueId++;
        }

        /// <summary>
        /// The object's id, unique in the session; kept when the object is saved and read back.
        /// </summary>
        public int UniqueId
        {
            get { return m_uniqueId; }
        }

        /// <summary>
        /// The container that holds the object. Cleared before the object is serialized.
        /// </summary>
        public GraphicObjectContainer Container
        {
            get { return m_container; }
            set { m_container = value; }
        }

        /// <summary>
        /// The executive that holds the object's selection, selection sets and commands.
        /// </summary>
        public abstract AbstractExecutive AbsExecutive { get; }

        /// <summary>
        /// The manager of the object's command modes.
        /// </summary>
        public CommandModeManager CommandModeManager
        {
            get
            {
                if (m_commandModeManager == null)
                {
                    m_commandModeManager = new CommandModeManager(this);
                }
                return m_commandModeManager;
            }
        }

        /// <summary>
        /// The materials of the object's display.
        /// </summary>
        public List<object> Materials
        {
            get
            {
                if (m_materials == null)
                {
                    m_materials = new List<object>();
                }
                return m_materials;
            }
        }

        /// <summary>
        /// Makes this object the edit object of its container.
        /// </summary>
        public override void Edit()
        {
            GraphicObjectContainer container = m_container ?? Parent as GraphicObjectContainer;
            if (container != null)
            {
                container.EditObject = this;
            }
        }

        /// <summary>
        /// Rebuilds the display attributes of the object's meshes. Rendering is a stand-in: nothing to rebuild.
        /// </summary>
        public void SetAllMeshesAttributes(bool forceUpdate)
        {
        }

        /// <summary>
        /// Marks the object's display meshes as out of date.
        /// </summary>
        public void UpdateMeshes()
        {
            Invalidate(TeltaZo.Power.ValidationTypes.Graphics);
        }

        /// <summary>
        /// Takes the object out of its container and ends its command modes.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_commandModeManager != null)
            {
                while (m_commandModeManager.CurrentCommandMode != null)
                {
                    m_commandModeManager.PopCommandMode();
                }
            }
            if (m_container != null)
            {
                m_container.RemoveChild(this);
                m_container = null;
            }
        }

        /// <summary>
        /// Gives the object a new unique id (when an object read from a file meets one with the same id).
        /// </summary>
        internal void RenewUniqueId()
        {
            m_uniqueId = s_nextUniqueId++;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (m_uniqueId >= s_nextUniqueId)
            {
                s_nextUniqueId = m_uniqueId + 1;
            }
        }
    }
}
