// Stand-in for the vendor's mesh file readers and writers: Wavefront OBJ (read and write) and STL (ASCII and binary read), for real.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace TeltaZo.IwGeometry
{
    public partial class IwPolyBrep
    {
        /// <summary>
        /// Writes the mesh as a text Wavefront OBJ file: one "v" line per vertex and one "f" line
        /// per face (1-based indices, loop order). The file type is not read (OBJ is text); with
        /// writeHeader a comment line with the counts comes first. success is false when the file
        /// could not be written.
        /// </summary>
        public void WriteToOBJFile(string fileName, IwFileType fileType, bool writeHeader, out bool success)
        {
            success = false;
            Dictionary<IwPolyVertex, int> index = new Dictionary<IwPolyVertex, int>();
            StringBuilder text = new StringBuilder();
            if (writeHeader)
                text.Append("# ").Append(m_vertices.Count).Append(" vertices, ").Append(m_faces.Count).Append(" faces\n");
            foreach (IwPolyVertex v in m_vertices)
            {
                index[v] = index.Count + 1;
                text.Append("v ").Append(Num(v.Point.x)).Append(' ').Append(Num(v.Point.y)).Append(' ').Append(Num(v.Point.z)).Append('\n');
            }
            foreach (IwPolyFace f in m_faces)
            {
                text.Append('f');
                foreach (IwPolyVertex v in f.m_vertices)
                    text.Append(' ').Append(index[v]);
                text.Append('\n');
            }
            File.WriteAllText(fileName, text.ToString());
            success = true;
        }

        private static string Num(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads an STL file (ASCII or binary, as given) into a new mesh: one triangle face per facet; facets
        /// share the vertices that have the same coordinates.
        /// </summary>
        public static void ReadFromSTLFile(string fileName, out IwPolyBrep polyBrep, IwFileType fileType)
        {
            List<IwVector3d> corners = fileType == IwFileType.ioSTL_ASCII ? ReadAsciiStl(fileName) : ReadBinaryStl(fileName);
            polyBrep = new IwPolyBrep(IwMath.EffectiveZero);
            Dictionary<IwVector3d, IwPolyVertex> vertices = new Dictionary<IwVector3d, IwPolyVertex>();
            for (int i = 0; i + 2 < corners.Count; i += 3)
            {
                IwPolyVertex[] tri = new IwPolyVertex[3];
                for (int k = 0; k < 3; k++)
                {
                    IwVector3d p = corners[i + k];
                    IwPolyVertex v;
                    if (!vertices.TryGetValue(p, out v))
                    {
                        v = polyBrep.AddVertex(p);
                        vertices[p] = v;
                    }
                    tri[k] = v;
                }
                polyBrep.MakeFace(null, tri);
            }
            polyBrep.RemoveUnusedEdgesAndVertices();
        }

        private static List<IwVector3d> ReadAsciiStl(string fileName)
        {
            List<IwVector3d> corners = new List<IwVector3d>();
            foreach (string raw in File.ReadAllLines(fileName))
            {
                string[] parts = raw.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 4 && parts[0].Equals("vertex", StringComparison.OrdinalIgnoreCase))
                {
                    corners.Add(new IwVector3d(
                        double.Parse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture),
                        double.Parse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture),
                        double.Parse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture)));
                }
            }
            return corners;
        }

        private static List<IwVector3d> ReadBinaryStl(string fileName)
        {
            List<IwVector3d> corners = new List<IwVector3d>();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
            {
                if (reader.BaseStream.Length < 84)
                    return corners;
                reader.ReadBytes(80);
                uint count = reader.ReadUInt32();
                for (uint i = 0; i < count; i++)
                {
                    if (reader.BaseStream.Length - reader.BaseStream.Position < 50)
                        break;
                    reader.ReadSingle();
                    reader.ReadSingle();
                    reader.ReadSingle();
                    for (int k = 0; k < 3; k++)
                        corners.Add(new IwVector3d(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
                    reader.ReadUInt16();
                }
            }
            return corners;
        }

        /// <summary>
        /// Reads a Wavefront OBJ file: the vertices, and the faces of each object ("o"; or the whole
        /// file when it has none) with the material ("usemtl") and group of each face.
        /// </summary>
        internal static ObjData ReadObj(string fileName)
        {
            ObjData data = new ObjData();
            ObjData.Part part = null;
            int material = 0;
            Dictionary<string, int> materials = new Dictionary<string, int>();
            foreach (string raw in File.ReadAllLines(fileName))
            {
                string line = raw;
                int hash = line.IndexOf('#');
                if (hash >= 0)
                    line = line.Substring(0, hash);
                string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    continue;
                switch (parts[0])
                {
                    case "v":
                        data.Points.Add(new IwVector3d(
                            double.Parse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture),
                            double.Parse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture),
                            parts.Length > 3 ? double.Parse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture) : 0.0));
                        break;
                    case "o":
                        part = new ObjData.Part();
                        part.Name = parts.Length > 1 ? parts[1] : "";
                        data.Parts.Add(part);
                        break;
                    case "usemtl":
                        string name = parts.Length > 1 ? parts[1] : "";
                        if (!materials.TryGetValue(name, out material))
                        {
                            material = materials.Count;
                            materials[name] = material;
                        }
                        break;
                    case "f":
                        if (part == null)
                        {
                            part = new ObjData.Part();
                            data.Parts.Add(part);
                        }
                        List<int> face = new List<int>();
                        for (int i = 1; i < parts.Length; i++)
                        {
                            string token = parts[i];
                            int slash = token.IndexOf('/');
                            if (slash >= 0)
                                token = token.Substring(0, slash);
                            int idx = int.Parse(token, CultureInfo.InvariantCulture);
                            face.Add(idx < 0 ? data.Points.Count + idx : idx - 1);
                        }
                        part.Faces.Add(face);
                        part.Materials.Add(material);
                        break;
                }
            }
            return data;
        }

        /// <summary>The contents of an OBJ file.</summary>
        internal class ObjData
        {
            public readonly List<IwVector3d> Points = new List<IwVector3d>();
            public readonly List<Part> Parts = new List<Part>();

            public class Part
            {
                public string Name = "";
                public readonly List<List<int>> Faces = new List<List<int>>();
                public readonly List<int> Materials = new List<int>();
            }

            /// <summary>The mesh of one object: its faces and the vertices they use.</summary>
            public IwPolyBrep ToPolyBrep(Part part, double tolerance)
            {
                IwPolyBrep brep = new IwPolyBrep(tolerance);
                Dictionary<int, IwPolyVertex> vertices = new Dictionary<int, IwPolyVertex>();
                for (int f = 0; f < part.Faces.Count; f++)
                {
                    List<IwPolyVertex> loop = new List<IwPolyVertex>();
                    foreach (int i in part.Faces[f])
                    {
                        IwPolyVertex v;
                        if (!vertices.TryGetValue(i, out v))
                        {
                            v = brep.AddVertex(Points[i]);
                            vertices[i] = v;
                        }
                        loop.Add(v);
                    }
                    brep.MakeFace(null, loop);
                }
                return brep;
            }
        }
    }
}
