// Stand-in for the vendor's display/reference mesh (IwMesh): vertex points and indexed faces with material IDs and flags, read from OBJ or made from a polygon mesh.
using System;
using System.Collections.Generic;
using TeltaZo.Platform;

namespace TeltaZo.IwGeometry
{
    /// <summary>A vertex of an IwMesh (a view of one of its points).</summary>
    [Serializable]
    public class IwMeshVertex
    {
        private readonly IwMesh m_mesh;

        internal IwMeshVertex(IwMesh mesh, int index)
        {
            m_mesh = mesh;
            Index = index;
        }

        public int Index { get; private set; }

        public IwVector3d Point
        {
            get { return m_mesh.VertexPoints[Index]; }
        }
    }

    /// <summary>A face of an IwMesh: the indices of its corners.</summary>
    [Serializable]
    public class IwMeshFace
    {
        private readonly IwMesh m_mesh;
        internal readonly int[] m_corners;

        internal IwMeshFace(IwMesh mesh, int index, int[] corners)
        {
            m_mesh = mesh;
            Index = index;
            m_corners = corners;
        }

        public int Index { get; private set; }

        public void GetVertices(IwTArray<IwMeshVertex> vertices)
        {
            vertices.ReSet();
            foreach (int c in m_corners)
                vertices.Add(new IwMeshVertex(m_mesh, c));
        }
    }

    /// <summary>The base of the vendor's mesh types.</summary>
    [Serializable]
    public abstract class Mesh
    {
    }

    /// <summary>
    /// An indexed mesh (used for reference meshes): points, faces as corner indices, a material ID,
    /// a back material ID and display flags per face.
    /// </summary>
    [Serializable]
    public class IwMesh : Mesh
    {
        private readonly IwTArray<IwVector3d> m_points = new IwTArray<IwVector3d>();
        private readonly List<IwMeshFace> m_faces = new List<IwMeshFace>();
        private readonly IwTArray<int> m_materials = new IwTArray<int>();
        private readonly IwTArray<int> m_backMaterials = new IwTArray<int>();
        private readonly IwTArray<ListNodeBitFlags> m_flags = new IwTArray<ListNodeBitFlags>();
        private IwExtent3d m_box;
        private bool m_boxValid;

        public IwMesh(double tolerance)
        {
            Tolerance = tolerance;
        }

        public double Tolerance { get; private set; }

        /// <summary>The points; changing them changes the mesh.</summary>
        public IwTArray<IwVector3d> VertexPoints
        {
            get
            {
                m_boxValid = false;
                return m_points;
            }
        }

        public IwTArray<int> FaceMaterialIDs
        {
            get { return m_materials; }
        }

        public IwTArray<ListNodeBitFlags> FaceBitFlags
        {
            get { return m_flags; }
        }

        public int FaceCount
        {
            get { return m_faces.Count; }
        }

        public IwMeshFace GetFace(int index)
        {
            return m_faces[index];
        }

        internal void AddFace(int[] corners, int material)
        {
            m_faces.Add(new IwMeshFace(this, m_faces.Count, corners));
            m_materials.Add(material);
            m_backMaterials.Add(material);
            m_flags.Add(default(ListNodeBitFlags));
            m_boxValid = false;
        }

        /// <summary>The box around the points; recalculated when asked to or when the points may have changed.</summary>
        public IwExtent3d GetOrCalculateBoundingBox(bool recalculate)
        {
            if (recalculate || !m_boxValid)
            {
                IwExtent3d box = new IwExtent3d(true);
                foreach (IwVector3d p in m_points)
                    box.AddPoint3d(p);
                m_box = box;
                m_boxValid = true;
            }
            return m_box;
        }

        /// <summary>Adds the faces given (of a polygon mesh) to this mesh, with new points.</summary>
        public void AddToMesh(IwTArray<IwPolyFace> faces)
        {
            Dictionary<IwPolyVertex, int> index = new Dictionary<IwPolyVertex, int>();
            foreach (IwPolyFace f in faces)
            {
                int[] corners = new int[f.m_vertices.Count];
                for (int i = 0; i < corners.Length; i++)
                {
                    IwPolyVertex v = f.m_vertices[i];
                    int at;
                    if (!index.TryGetValue(v, out at))
                    {
                        at = m_points.Size;
                        m_points.Add(v.Point);
                        index[v] = at;
                    }
                    corners[i] = at;
                }
                AddFace(corners, f.UserLong1);
            }
        }

        /// <summary>A polygon mesh with the same points and faces.</summary>
        public IwPolyBrep CreatePolyBrepFromMesh()
        {
            IwPolyBrep brep = new IwPolyBrep(Tolerance);
            IwPolyVertex[] vertices = new IwPolyVertex[m_points.Size];
            for (int i = 0; i < vertices.Length; i++)
                vertices[i] = brep.AddVertex(m_points[i]);
            for (int f = 0; f < m_faces.Count; f++)
            {
                List<IwPolyVertex> loop = new List<IwPolyVertex>();
                foreach (int c in m_faces[f].m_corners)
                    loop.Add(vertices[c]);
                IwPolyFace face = brep.MakeFace(null, loop);
                if (face != null)
                    face.UserLong1 = m_materials[f];
            }
            brep.RemoveUnusedEdgesAndVertices();
            return brep;
        }

        /// <summary>Reads a Wavefront OBJ file (all its objects) into one mesh; each "usemtl" name gets a material ID (0, 1, ...).</summary>
        public static void ReadFromWavefrontObjFile(string fileName, double tolerance, out IwMesh mesh)
        {
            IwPolyBrep.ObjData data = IwPolyBrep.ReadObj(fileName);
            mesh = new IwMesh(tolerance);
            foreach (IwVector3d p in data.Points)
                mesh.m_points.Add(p);
            foreach (IwPolyBrep.ObjData.Part part in data.Parts)
                for (int f = 0; f < part.Faces.Count; f++)
                    mesh.AddFace(part.Faces[f].ToArray(), part.Materials[f]);
        }

        public override string ToString()
        {
            return "IwMesh (" + m_points.Size + " points, " + m_faces.Count + " faces)";
        }
    }

    public partial class IwPolyBrep
    {
        /// <summary>An indexed mesh with this mesh's vertices and faces (UserLong1 becomes the material ID).</summary>
        public IwMesh CreateMeshStructureFromPolyBrep()
        {
            IwMesh mesh = new IwMesh(m_tolerance);
            mesh.AddToMesh(GetPolyFaces());
            return mesh;
        }
    }
}
