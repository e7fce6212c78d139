// Stand-in for the vendor framework's reference mesh object: an IwMesh in a context with its executive, face
// visibility and display switches, kept as given.
namespace TeltaZo.Platform
{
    using System;
    using System.Collections.Generic;
    using TeltaZo.IwGeometry;
    using TeltaZo.Power;

    /// <summary>
    /// A reference mesh object.
    /// </summary>
    [Serializable]
    public class VPGAMeshObject : AbstractGeomObject
    {
        private readonly IwMesh m_mesh;
        private readonly MeshExecutive m_meshExecutive;
        private readonly HashSet<int> m_hiddenFaces = new HashSet<int>();
        private readonly HashSet<int> m_hiddenFaceIds = new HashSet<int>();
        private bool m_normalsFlipped;

        /// <summary>
        /// Makes a mesh object under the given parent (the parent does not yet hold it).
        /// </summary>
        public VPGAMeshObject(Node parent, IwMesh mesh)
        {
            m_mesh = mesh;
            m_meshExecutive = new MeshExecutive(this);
            Parent = parent;
        }

        /// <summary>
        /// The mesh.
        /// </summary>
        public IwMesh Mesh
        {
            get { return m_mesh; }
        }

        /// <summary>
        /// The executive: selection and selection sets.
        /// </summary>
        public MeshExecutive meshExecutive
        {
            get { return m_meshExecutive; }
        }

        public override AbstractExecutive AbsExecutive
        {
            get { return m_meshExecutive; }
        }

        /// <summary>
        /// Draw the mesh's open edges.
        /// </summary>
        public bool DisplayOpenEdge { get; set; }

        /// <summary>
        /// The bounding box of the mesh.
        /// </summary>
        public IwExtent3d LocalBoundingBox
        {
            get { return m_mesh != null ? m_mesh.GetOrCalculateBoundingBox(false) : new IwExtent3d(true); }
        }

        /// <summary>
        /// Turns the mesh's normals around (recorded; the stand-in draws nothing).
        /// </summary>
        public void FlipMeshNormals()
        {
            m_normalsFlipped = !m_normalsFlipped;
            Invalidate(ValidationTypes.Graphics);
        }

        /// <summary>
        /// Rebuilds everything derived from the mesh.
        /// </summary>
        public void ForceFullUpdate()
        {
            Invalidate(ValidationTypes.Full);
        }

        /// <summary>
        /// Hides the faces with the given indices.
        /// </summary>
        public void HideGivenFaces(IwTArray<int> faces)
        {
            foreach (int face in faces)
            {
                m_hiddenFaces.Add(face);
            }
            Invalidate(ValidationTypes.Graphics);
        }

        /// <summary>
        /// Shows the faces with the given indices again.
        /// </summary>
        public void ShowFaces(IwTArray<int> faces)
        {
            foreach (int face in faces)
            {
                m_hiddenFaces.Remove(face);
            }
            Invalidate(ValidationTypes.Graphics);
        }

        /// <summary>
        /// Hides the faces with the given ids.
        /// </summary>
        public void HideGivenFacesUsingIds(IwTArray<int> faceIds)
        {
            foreach (int id in faceIds)
            {
                m_hiddenFaceIds.Add(id);
            }
            Invalidate(ValidationTypes.Graphics);
        }

        /// <summary>
        /// Shows the faces with the given ids again.
        /// </summary>
        public void ShowFacesUsingIds(IwTArray<int> faceIds)
        {
            foreach (int id in faceIds)
            {
                m_hiddenFaceIds.Remove(id);
            }
            Invalidate(ValidationTypes.Graphics);
        }
    }

    /// <summary>
    /// The object that draws a SubD object's constraint brep. Rendering draws nothing.
    /// </summary>
    [Serializable]
    public class VPGABrepObject : GraphicObject
    {
    }

    /// <summary>
    /// The display meshes of an object. The stand-in draws nothing and makes none.
    /// </summary>
    public class GraphicsCache
    {
        private readonly List<AbsGraphicsCacheMesh> m_meshCaches = new List<AbsGraphicsCacheMesh>();

        /// <summary>
        /// The display meshes.
        /// </summary>
        public List<AbsGraphicsCacheMesh> MeshCaches
        {
            get { return m_meshCaches; }
        }
    }
}
