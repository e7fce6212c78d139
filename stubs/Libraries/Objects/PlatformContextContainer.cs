// Stand-in for the vendor framework's container of edit contexts: keeps the open contexts in order.
namespace TeltaZo.Platform
{
    using System;
    using System.Collections;
    using TeltaZo.Power;

    /// <summary>
    /// Holds the open edit contexts.
    /// </summary>
    [Serializable]
    public class PlatformContextContainer : Node
    {
        private readonly string m_name;
        private readonly ArrayList m_children = new ArrayList();

        public PlatformContextContainer(string name)
        {
            m_name = name;
        }

        /// <summary>
        /// The contexts held, in the order they were added.
        /// </summary>
        public ArrayList Children
        {
            get { return m_children; }
        }

        /// <summary>
        /// Adds a context and makes this container its parent.
        /// </summary>
        public void AddChild(PlatformContext context)
        {
            if (context == null || m_children.Contains(context))
            {
                return;
            }
            m_children.Add(context);
            context.Parent = this;
            context.Container = this;
        }

        /// <summary>
        /// Removes a context.
        /// </summary>
        public void RemoveChild(PlatformContext context)
        {
            if (context == null)
            {
                return;
            }
            m_children.Remove(context);
            if (ReferenceEquals(context.Parent, this))
            {
                context.Parent = null;
                context.Container = null;
            }
        }
    }
}
