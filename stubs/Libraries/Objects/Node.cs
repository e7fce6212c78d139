// Stand-in for the vendor's scene-graph node: the base of everything a context's containers hold.
namespace TeltaZo.Power
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// A node of the scene graph. Keeps its parent and its number.
    /// </summary>
    [Serializable]
    public class Node
    {
        private static int s_nextNodeNumber = 1;

        [NonSerialized]
        private Node m_parent;

        private int m_nodeNumber;

        public Node()
        {
            m_nodeNumber = s_nextNodeNumber++;
        }

        /// <summary>
        /// The node that holds this one; null when the node stands alone.
        /// </summary>
        public Node Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <summary>
        /// The node's number, unique in this session.
        /// </summary>
        public int NodeNumber
        {
            get { return m_nodeNumber; }
        }

        [OnDeserialized]
        private void OnNodeDeserialized(StreamingContext context)
        {
            if (m_nodeNumber >= s_nextNodeNumber)
            {
                s_nextNodeNumber = m_nodeNumber + 1;
            }
        }
    }
}
