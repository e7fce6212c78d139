// Stand-in for the vendor's drawable scene-graph nodes: rendering draws nothing, validation is only recorded.
namespace TeltaZo.Platform
{
    using System;
    using TeltaZo.Power;

    /// <summary>
    /// A node that can be drawn into a viewport. The stand-in draws nothing.
    /// </summary>
    [Serializable]
    public class GraphicNode : Node
    {
        /// <summary>
        /// Draws the node. Rendering is a stand-in: nothing is drawn.
        /// </summary>
        public virtual void Render(Viewport viewport, DrawingMode mode)
        {
        }
    }

    /// <summary>
    /// A drawable object of a context: keeps what parts of it were invalidated since the last redraw.
    /// </summary>
    [Serializable]
    public class GraphicObject : GraphicNode
    {
        private ValidationTypes m_invalid;

        private GraphicObject m_referenceGeometry;

        /// <summary>
        /// The reference mesh the object is constrained to; null when none.
        /// </summary>
        public GraphicObject ReferenceGeometry
        {
            get { return m_referenceGeometry; }
            set { m_referenceGeometry = value; }
        }

        /// <summary>
        /// Starts editing the object. A plain graphic object has nothing to edit.
        /// </summary>
        public virtual void Edit()
        {
        }

        /// <summary>
        /// Marks the given parts of the object as needing an update.
        /// </summary>
        public virtual void Invalidate(ValidationTypes types)
        {
            m_invalid |= types;
        }
    }
}
