// Stand-in for the vendor framework's edit context: the scene of one document (its objects, gizmos, viewport,
// hidden bodies and the command-mode controller). Saved into the document and .pmodel files with BinaryFormatter.
namespace TeltaZo.Platform
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using TeltaZo.IwGeometry;
    using TeltaZo.Power;

    /// <summary>
    /// One edit context: the graphic objects of a document and the state of their editing.
    /// </summary>
    [Serializable]
    public class PlatformContext : Node
    {
        private string m_name;
        private GraphicObjectContainer m_graphicObjContainer;
        private IwTArray<byte[]> m_hiddenBodies = new IwTArray<byte[]>();
        private List<byte[]> m_existingPIDs = new List<byte[]>();
        private int m_currentEditObjectID = -1;

        [NonSerialized]
        private PlatformContextContainer m_container;

        [NonSerialized]
        private object m_userPage;

        private bool m_isEditingMode;

        [NonSerialized]
        private bool m_isPaused;

        [NonSerialized]
        private bool m_isTempContext;

        [NonSerialized]
        private ObjectExecutive m_objectExec;

        [NonSerialized]
        private GizmoContainer m_gizmoObjContainer;

        [NonSerialized]
        private ViewportContainer m_viewportContainer;

        [NonSerialized]
        private CommandModeController m_cmController;

        /// <summary>
        /// Creates a named context, adds it to the given container (when there is one) and makes it the open
        /// context (<see cref="Global.OpenContext"/>).
        /// </summary>
        public PlatformContext(string name, PlatformContextContainer container)
        {
            m_name = name;
            m_graphicObjContainer = new GraphicObjectContainer(this);
            if (container != null)
            {
                container.AddChild(this);
            }
            Global.OpenContext = this;
        }

        /// <summary>
        /// The container this context belongs to. Cleared before the context is serialized.
        /// </summary>
        public PlatformContextContainer Container
        {
            get { return m_container; }
            set { m_container = value; }
        }

        /// <summary>
        /// The host's page that edits this context (not saved).
        /// </summary>
        public object UserPage
        {
            get { return m_userPage; }
            set { m_userPage = value; }
        }

        /// <summary>
        /// The graphic objects (SubD objects, reference meshes) of the context.
        /// </summary>
        public GraphicObjectContainer GraphicObjContainer
        {
            get { return m_graphicObjContainer; }
        }

        /// <summary>
        /// True while an object of this context is being edited; saved with the context, so editing resumes
        /// when the document is read again.
        /// </summary>
        public bool IsEditingMode
        {
            get { return m_isEditingMode; }
            set { m_isEditingMode = value; }
        }

        /// <summary>
        /// True while editing is paused.
        /// </summary>
        public bool IsPaused
        {
            get { return m_isPaused; }
            set { m_isPaused = value; }
        }

        /// <summary>
        /// True for a context made before an edit object could be started.
        /// </summary>
        public bool IsTempContext
        {
            get { return m_isTempContext; }
            set { m_isTempContext = value; }
        }

        /// <summary>
        /// The unique id of the object being edited.
        /// </summary>
        public int CurrentEditObjectID
        {
            get { return m_currentEditObjectID; }
            set { m_currentEditObjectID = value; }
        }

        /// <summary>
        /// The persistent ids of the host bodies hidden while editing.
        /// </summary>
        public IwTArray<byte[]> HiddenBodies
        {
            get
            {
                if (m_hiddenBodies == null)
                {
                    m_hiddenBodies = new IwTArray<byte[]>();
                }
                return m_hiddenBodies;
            }
        }

        /// <summary>
        /// The persistent ids of the host bodies made from this context's objects.
        /// </summary>
        public List<byte[]> ExistingPIDs
        {
            get
            {
                if (m_existingPIDs == null)
                {
                    m_existingPIDs = new List<byte[]>();
                }
                return m_existingPIDs;
            }
        }

        /// <summary>
        /// The executive of the context's objects (object-level selection).
        /// </summary>
        public ObjectExecutive ObjectExec
        {
            get
            {
                if (m_objectExec == null)
                {
                    m_objectExec = new ObjectExecutive(this);
                }
                return m_objectExec;
            }
        }

        /// <summary>
        /// The gizmos shown over the context's objects.
        /// </summary>
        public GizmoContainer GizmoObjContainer
        {
            get
            {
                if (m_gizmoObjContainer == null)
                {
                    m_gizmoObjContainer = new GizmoContainer();
                }
                return m_gizmoObjContainer;
            }
        }

        /// <summary>
        /// The context's viewports.
        /// </summary>
        public ViewportContainer ViewportContainer
        {
            get
            {
                if (m_viewportContainer == null)
                {
                    m_viewportContainer = new ViewportContainer();
                }
                return m_viewportContainer;
            }
        }

        /// <summary>
        /// The controller of the context's top-level command modes.
        /// </summary>
        public CommandModeController CMController
        {
            get
            {
                if (m_cmController == null)
                {
                    m_cmController = new CommandModeController();
                }
                return m_cmController;
            }
        }

        /// <summary>
        /// Makes a reference mesh object from the given mesh in the context. The SubD it is given to holds it
        /// (ReferenceGeometry): the container's children are the SubD objects only.
        /// </summary>
        public VPGAMeshObject AddMeshObject(IwMesh mesh)
        {
            VPGAMeshObject meshObject = new VPGAMeshObject(m_graphicObjContainer, mesh);
            return meshObject;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            m_graphicObjContainer.Parent = this;
        }

        /// <summary>
        /// Reads an attribute stored directly in brep data. The stand-in knows no vendor attribute types and
        /// reads none.
        /// </summary>
        public static object DirectAttributeReader(string attributeName, byte[] data)
        {
            return null;
        }
    }

    /// <summary>
    /// The graphic objects of a context, the object being edited and the map from unique ids to objects.
    /// </summary>
    [Serializable]
    public class GraphicObjectContainer : GraphicNode
    {
        private ArrayList m_children = new ArrayList();
        private ContainerIDMapper m_containerIDMapper = new ContainerIDMapper();

        [NonSerialized]
        private AbstractGeomObject m_editObject;

        public GraphicObjectContainer(PlatformContext context)
        {
            Parent = context;
        }

        /// <summary>
        /// The objects held, in the order they were added.
        /// </summary>
        public ArrayList Children
        {
            get { return m_children; }
        }

        /// <summary>
        /// The object being edited; null when none. The object that becomes the edited one gets the view's
        /// top-level mode (a command-mode distributor on the context's controller) and, when it has no mode
        /// yet, the sub-object selection mode; the one that stops being edited loses its distributor.
        /// </summary>
        public AbstractGeomObject EditObject
        {
            get { return m_editObject; }
            set
            {
                if (ReferenceEquals(m_editObject, value))
                {
                    return;
                }
                PlatformContext context = Parent as PlatformContext;
                CommandModeController controller = context != null ? context.CMController : null;
                if (m_editObject != null && controller != null)
                {
                    VPGACommandModeDistributor distributor = controller.CurrentCommandMode as VPGACommandModeDistributor;
                    if (distributor != null && ReferenceEquals(distributor.GeomObject, m_editObject))
                    {
                        controller.PopCommandMode();
                    }
                }
                m_editObject = value;
                if (value != null && controller != null)
                {
                    controller.PushCommandMode(new VPGACommandModeDistributor(value));
                    if (value.CommandModeManager.CommandModeStack.Count == 0)
                    {
                        value.CommandModeManager.PushCommandMode<VPGASubObjectSelectionCmdMode>();
                    }
                }
            }
        }

        /// <summary>
        /// The map from the objects' unique ids to the objects.
        /// </summary>
        public ContainerIDMapper ContainerIDMapper
        {
            get { return m_containerIDMapper; }
        }

        /// <summary>
        /// Adds a node; a graphic object is also entered in the id map.
        /// </summary>
        public void AddChild(Node child)
        {
            if (child == null || m_children.Contains(child))
            {
                return;
            }
            AbstractGeomObject geom = child as AbstractGeomObject;
            if (geom != null && GetChildById(geom.UniqueId) != null)
            {
                geom.RenewUniqueId();
            }
            m_children.Add(child);
            child.Parent = this;
            if (geom != null)
            {
                geom.Container = this;
                m_containerIDMapper.ObjectArray[geom.UniqueId] = geom;
            }
        }

        /// <summary>
        /// Removes a node; when it is the edit object, nothing is edited any more.
        /// </summary>
        public void RemoveChild(Node child)
        {
            if (child == null)
            {
                return;
            }
            m_children.Remove(child);
            AbstractGeomObject geom = child as AbstractGeomObject;
            if (geom != null)
            {
                m_containerIDMapper.ObjectArray.Remove(geom.UniqueId);
            }
            if (ReferenceEquals(child, m_editObject))
            {
                EditObject = null;
            }
        }

        /// <summary>
        /// The object with the given unique id; null when there is none.
        /// </summary>
        public Node GetChildById(int id)
        {
            foreach (object child in m_children)
            {
                AbstractGeomObject geom = child as AbstractGeomObject;
                if (geom != null && geom.UniqueId == id)
                {
                    return geom;
                }
            }
            return null;
        }

        /// <summary>
        /// The object with the given unique id; null when there is none.
        /// </summary>
        public Node GetNodeFromId(int id)
        {
            return GetChildById(id);
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            foreach (object child in m_children)
            {
                Node node = child as Node;
                if (node != null)
                {
                    node.Parent = this;
                }
                AbstractGeomObject geom = child as AbstractGeomObject;
                if (geom != null)
                {
                    geom.Container = this;
                }
            }
        }

        /// <summary>
        /// Appends all nodes held to the given array.
        /// </summary>
        public void GetArrayOfChildren(IwTArray<Node> children)
        {
            foreach (object child in m_children)
            {
                Node node = child as Node;
                if (node != null)
                {
                    children.Add(node);
                }
            }
        }
    }

    /// <summary>
    /// Maps unique ids to the graphic objects of a container.
    /// </summary>
    [Serializable]
    public class ContainerIDMapper
    {
        private Dictionary<int, object> m_objectArray = new Dictionary<int, object>();

        /// <summary>
        /// The objects by unique id.
        /// </summary>
        public Dictionary<int, object> ObjectArray
        {
            get { return m_objectArray; }
        }
    }

    /// <summary>
    /// The object-level executive of a context: clears the sub-object selection of its objects.
    /// </summary>
    public class ObjectExecutive
    {
        private readonly PlatformContext m_context;

        public ObjectExecutive(PlatformContext context)
        {
            m_context = context;
        }

        /// <summary>
        /// Clears the selection of every object of the context.
        /// </summary>
        public void ClearSelection()
        {
            foreach (object child in m_context.GraphicObjContainer.Children)
            {
                AbstractGeomObject geom = child as AbstractGeomObject;
                if (geom != null && geom.AbsExecutive != null)
                {
                    geom.AbsExecutive.ClearSelection();
                }
            }
        }
    }

    /// <summary>
    /// The gizmos of a context. The stand-in draws no gizmos, so the container stays empty.
    /// </summary>
    public class GizmoContainer : GraphicNode
    {
        /// <summary>
        /// Removes all gizmos.
        /// </summary>
        public void Clear()
        {
        }
    }

    /// <summary>
    /// The viewports of a context: one, the active one.
    /// </summary>
    public class ViewportContainer
    {
        private readonly Viewport m_activeViewport = new Viewport();

        /// <summary>
        /// The viewport drawn into.
        /// </summary>
        public Viewport ActiveViewport
        {
            get { return m_activeViewport; }
        }
    }
}
