// Stand-in for the vendor's SubD engine parts the add-in calls: subdivision (Catmull-Clark), conversion of a cage to surfaces (one bilinear B-spline patch per cage face), cage checks and poly modelling.
using System;
using System.Collections.Generic;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.Power;

namespace TeltaZo.IwGeometry
{
    /// <summary>The kind of subdivision surface a cage makes.</summary>
    public enum IwSubdivisionSurfaceType
    {
        CatmullClark
    }

    /// <summary>Adjusts a subdivided surface (level of detail, constraints); kept as given.</summary>
    [Serializable]
    public class IwSubdivisionTweaker : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>How cage vertices snap while they are edited.</summary>
    [Serializable]
    public class IwSnappingParameters
    {
        public IwSnappingParameters(IwSnappingConstraintType constraintType)
        {
            ConstraintType = constraintType;
        }

        public IwSnappingConstraintType ConstraintType { get; private set; }
    }

    /// <summary>A split-move-bridge step of a poly modelling operation (kept for the caller).</summary>
    [Serializable]
    public class IwSplitMoveBridgePMO
    {
    }

    /// <summary>A subdivided cage: the subdivided mesh and the level it was subdivided to.</summary>
    [Serializable]
    public class IwSSBrep : IDisposable
    {
        internal IwSSBrep(IwPolyBrep mesh, int level)
        {
            Mesh = mesh;
            Level = level;
        }

        internal IwPolyBrep Mesh { get; private set; }

        public int Level { get; private set; }

        /// <summary>The polygon mesh of the subdivided surface: a copy of the subdivided faces.</summary>
        public static IwPolyBrep CreatePolyBrepFrom(IwSSBrep brep, IwSubdivisionSurfaceType surfaceType, double tolerance, bool unused)
        {
            IwPolyBrep result = new IwPolyBrep(tolerance);
            result.CopyFacesFrom(brep.Mesh, null);
            return result;
        }

        /// <summary>
        /// One Catmull-Clark step: a quad per face corner, through the corner's vertex point, the edge
        /// points of its two edges and the face point. On an open edge the edge point is the midpoint,
        /// and a vertex on an open edge moves only towards its open-edge neighbours. Creases are not read.
        /// </summary>
        internal static IwPolyBrep CatmullClark(IwPolyBrep mesh)
        {
            IwPolyBrep result = new IwPolyBrep(mesh.GetTolerance());
            Dictionary<IwPolyFace, IwPolyVertex> facePoints = new Dictionary<IwPolyFace, IwPolyVertex>();
            foreach (IwPolyFace f in mesh.m_faces)
                facePoints[f] = result.AddVertex(f.GetPoint());
            Dictionary<IwPolyEdge, IwPolyVertex> edgePoints = new Dictionary<IwPolyEdge, IwPolyVertex>();
            foreach (IwPolyEdge e in mesh.m_edges)
            {
                IwVector3d p = e.Evaluate(0.5);
                if (e.m_faces.Count == 2)
                    p = (p * 2 + facePoints[e.m_faces[0]].Point + facePoints[e.m_faces[1]].Point) / 4;
                edgePoints[e] = result.AddVertex(p);
            }
            Dictionary<IwPolyVertex, IwPolyVertex> vertexPoints = new Dictionary<IwPolyVertex, IwPolyVertex>();
            foreach (IwPolyVertex v in mesh.m_vertices)
            {
                HashSet<IwPolyFace> faces = new HashSet<IwPolyFace>();
                IwVector3d q = new IwVector3d(), r = new IwVector3d(), b = new IwVector3d();
                int n = v.m_edges.Count, open = 0;
                foreach (IwPolyEdge e in v.m_edges)
                {
                    r = r + e.Evaluate(0.5);
                    faces.UnionWith(e.m_faces);
                    if (e.m_faces.Count < 2)
                    {
                        b = b + e.Other(v).Point;
                        open++;
                    }
                }
                foreach (IwPolyFace f in faces)
                    q = q + facePoints[f].Point;
                IwVector3d p = v.Point;
                if (open > 0)
                    p = p * 0.75 + b / (4.0 * open);
                else if (faces.Count > 0)
                    p = (q / faces.Count + r * (2.0 / n) + p * (n - 3)) / n;
                vertexPoints[v] = result.AddVertex(p);
            }
            foreach (IwPolyFace f in mesh.m_faces)
            {
                List<IwPolyVertex> loop = f.m_vertices;
                for (int i = 0; i < loop.Count; i++)
                {
                    IwPolyVertex prev = loop[(i + loop.Count - 1) % loop.Count], v = loop[i], next = loop[(i + 1) % loop.Count];
                    result.MakeFace(null, new[] { vertexPoints[v], edgePoints[f.m_edges.Find(e => e.Joins(v, next))],
                        facePoints[f], edgePoints[f.m_edges.Find(e => e.Joins(prev, v))] });
                }
            }
            result.RemoveUnusedEdgesAndVertices();
            return result;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Checks of cages before they become surfaces.</summary>
    public static class IwQuadMeshToNurbs
    {
        /// <summary>
        /// True when the cage can become surfaces: it has faces, no edge shorter than its tolerance
        /// (SmallOrNoEdges) and no concave face (ConcaveFaces). Otherwise the problems and, for each,
        /// the edges or faces at fault. An empty cage gives NotQuadPolygons.
        /// </summary>
        public static bool IsValidSubDForConversion(IwPolyBrep cage, out IwTArray<SubDCageProblem> problems, out IwTArray<IwTArray<IIdentifiable>> items)
        {
            problems = new IwTArray<SubDCageProblem>();
            items = new IwTArray<IwTArray<IIdentifiable>>();
            if (cage == null || cage.m_faces.Count == 0)
            {
                problems.Add(SubDCageProblem.NotQuadPolygons);
                items.Add(new IwTArray<IIdentifiable>());
                return false;
            }
            IwTArray<IIdentifiable> shortEdges = new IwTArray<IIdentifiable>();
            double tol = Math.Max(cage.GetTolerance(), IwMath.EffectiveZero);
            foreach (IwPolyEdge e in cage.m_edges)
                if (e.Length() <= tol)
                    shortEdges.Add(e);
            if (shortEdges.Size > 0)
            {
                problems.Add(SubDCageProblem.SmallOrNoEdges);
                items.Add(shortEdges);
            }
            IwTArray<IIdentifiable> concave = new IwTArray<IIdentifiable>();
            foreach (IwPolyFace f in cage.m_faces)
                if (IsConcave(f))
                    concave.Add(f);
            if (concave.Size > 0)
            {
                problems.Add(SubDCageProblem.ConcaveFaces);
                items.Add(concave);
            }
            return problems.Size == 0;
        }

        private static bool IsConcave(IwPolyFace face)
        {
            IwVector3d n = face.GetNormal();
            List<IwPolyVertex> loop = face.m_vertices;
            for (int i = 0; i < loop.Count; i++)
            {
                IwVector3d a = loop[(i + loop.Count - 1) % loop.Count].Point, b = loop[i].Point, c = loop[(i + 1) % loop.Count].Point;
                IwVector3d cross;
                (b - a).CrossProduct(c - b, out cross);
                if (cross.Dot(n) < -IwMath.EffectiveZero)
                    return true;
            }
            return false;
        }
    }

    /// <summary>Mesh-to-surface helpers.</summary>
    public static class IwMeshToNurbs
    {
        /// <summary>
        /// Pairs triangles into quads: marks invisible the shared edge of two neighbouring triangles
        /// when their normals differ by less than the angle given (degrees) and the edge is the longest
        /// side of both. Each triangle joins at most one pair.
        /// </summary>
        public static void MarkInvisibleQuadEdges(IwPolyBrep mesh, double maxAngleDegrees)
        {
            HashSet<IwPolyFace> paired = new HashSet<IwPolyFace>();
            double cosLimit = Math.Cos(maxAngleDegrees * Math.PI / 180.0);
            foreach (IwPolyEdge e in mesh.m_edges)
            {
                if (e.m_faces.Count != 2)
                    continue;
                IwPolyFace a = e.m_faces[0], b = e.m_faces[1];
                if (a == b || a.m_edges.Count != 3 || b.m_edges.Count != 3 || paired.Contains(a) || paired.Contains(b))
                    continue;
                if (!IsLongest(e, a) || !IsLongest(e, b))
                    continue;
                if (a.GetNormal().Dot(b.GetNormal()) < cosLimit)
                    continue;
                e.IsVisible = false;
                paired.Add(a);
                paired.Add(b);
            }
        }

        private static bool IsLongest(IwPolyEdge edge, IwPolyFace face)
        {
            double len = edge.Length();
            foreach (IwPolyEdge other in face.m_edges)
                if (other != edge && other.Length() > len + IwMath.EffectiveZero)
                    return false;
            return true;
        }
    }

    /// <summary>Conversion of SubD cages and meshes to B-reps, and the OBJ reading used by the import.</summary>
    public static class IwSubDConversionInterface
    {
        /// <summary>
        /// Reads a Wavefront OBJ file: one polygon mesh per object in it ("o"; the whole file when it
        /// names none), each to be subdivided.
        /// </summary>
        public static void LoadPolyBrepsFromFileForSubdivision(string fileName, IwTArray<IwPolyBrep> polyBreps, IwTArray<bool> shouldSubdivide)
        {
            IwPolyBrep.ObjData data = IwPolyBrep.ReadObj(fileName);
            foreach (IwPolyBrep.ObjData.Part part in data.Parts)
            {
                IwPolyBrep brep = data.ToPolyBrep(part, IwMath.EffectiveZero);
                brep.RemoveUnusedEdgesAndVertices();
                if (brep.m_faces.Count == 0)
                    continue;
                polyBreps.Add(brep);
                shouldSubdivide.Add(true);
            }
        }

        /// <summary>Marks the mesh's faces as planar (converted flat, not subdivided).</summary>
        public static void SetPlanarAttribute(IwPolyBrep polyBrep)
        {
            foreach (IwPolyFace f in polyBrep.m_faces)
                f.m_planar = true;
        }

        public static bool HasPlanarAttribute(IwPolyBrep polyBrep)
        {
            foreach (IwPolyFace f in polyBrep.m_faces)
                if (f.m_planar)
                    return true;
            return false;
        }

        /// <summary>Adds one new mesh per connected set of faces (shell) of the mesh given, largest first.</summary>
        public static void CreatePolyBrepPerShell(IwPolyBrep polyBrep, IwTArray<IwPolyBrep> shells)
        {
            HashSet<IwPolyFace> seen = new HashSet<IwPolyFace>();
            List<IwTArray<IwPolyFace>> groups = new List<IwTArray<IwPolyFace>>();
            foreach (IwPolyFace start in polyBrep.m_faces)
            {
                if (seen.Contains(start))
                    continue;
                IwTArray<IwPolyFace> group = new IwTArray<IwPolyFace>();
                Stack<IwPolyFace> todo = new Stack<IwPolyFace>();
                todo.Push(start);
                seen.Add(start);
                while (todo.Count > 0)
                {
                    IwPolyFace f = todo.Pop();
                    group.Add(f);
                    foreach (IwPolyVertex v in f.m_vertices)
                        foreach (IwPolyEdge e in v.m_edges)
                            foreach (IwPolyFace g in e.m_faces)
                                if (seen.Add(g))
                                    todo.Push(g);
                }
                groups.Add(group);
            }
            groups.Sort((a, b) => b.Size.CompareTo(a.Size));
            foreach (IwTArray<IwPolyFace> group in groups)
                shells.Add(new IwPolyBrep(polyBrep, group, true, true));
        }

        /// <summary>The mesh converted flat: one bilinear patch per face (see ConvertSubDMeshToBrep).</summary>
        public static void PlanarConversion(IwPolyBrep polyBrep, IwProgressTracker progress, out IwBrep brep, out IwBrepTags tags)
        {
            BuildPatchBrep(polyBrep, progress, out brep, out tags);
        }

        /// <summary>
        /// Converts the cage to a B-rep: one bilinear B-spline patch per cage face (a quad spans its four
        /// corners; a triangle repeats its last corner; a larger polygon spans its first four corners
        /// and is bounded by its own edges). Neighbouring patches share their edges. The tags record
        /// for each face and edge the cage faces it came from. The engine's smooth limit surface,
        /// crease handling and quality settings are not here.
        /// </summary>
        public static void ConvertSubDMeshToBrep(IwPolyBrep cage, SubDExecutive executive, IwSubdivisionTweaker tweaker, double creaseStepOff,
            bool smoothCreases, TeltaZo.SubdivisionLibrary.IwSSExec.SubDQuality quality, ref int trimError, bool usingSymmetry,
            IwAxis2Placement symmetryPlane, bool triangulateInvalidQuads, bool enableCreaseEdges, bool unused, double edgeDetectionAngle,
            IwProgressTracker progress, out IwBrep brep, out IwBrepTags tags)
        {
            IwPolyBrep source = cage;
            if (usingSymmetry)
            {
                source = new IwPolyBrep(cage, true, true);
                source.ExplodeSymmetry(symmetryPlane);
            }
            BuildPatchBrep(source, progress, out brep, out tags);
            trimError = 0;
        }

        private static void BuildPatchBrep(IwPolyBrep mesh, IwProgressTracker progress, out IwBrep brep, out IwBrepTags tags)
        {
            brep = new IwBrep();
            brep.SetTolerance(Math.Max(mesh.GetTolerance(), IwMath.EffectiveZeroSquareRoot * 1e-3));
            tags = new IwBrepTags();
            IwShell shell = brep.AddShell();
            Dictionary<IwPolyVertex, IwVertex> vertices = new Dictionary<IwPolyVertex, IwVertex>();
            Dictionary<IwPolyEdge, IwEdge> edges = new Dictionary<IwPolyEdge, IwEdge>();
            int total = mesh.m_faces.Count, done = 0;
            foreach (IwPolyFace pf in mesh.m_faces)
            {
                List<IwPolyVertex> loop = pf.m_vertices;
                IwVector3d p00 = loop[0].Point, p10 = loop[1].Point, p11 = loop[2].Point;
                IwVector3d p01 = loop.Count > 3 ? loop[3].Point : loop[2].Point;
                IwBSplineSurface surface = IwBSplineSurface.CreateBilinear(p00, p10, p01, p11);
                IwFace face = brep.AddFace(shell, surface);

                IwLoop bl = new IwLoop(true);
                for (int i = 0; i < loop.Count; i++)
                {
                    IwPolyVertex a = loop[i], b = loop[(i + 1) % loop.Count];
                    IwVertex va, vb;
                    if (!vertices.TryGetValue(a, out va))
                    {
                        va = brep.AddVertex(a.Point);
                        vertices[a] = va;
                    }
                    if (!vertices.TryGetValue(b, out vb))
                    {
                        vb = brep.AddVertex(b.Point);
                        vertices[b] = vb;
                    }
                    // Each cage edge becomes one B-rep edge, shared by the patches on either side.
                    IwPolyEdge pe = i < pf.m_edges.Count && pf.m_edges[i].Joins(a, b) ? pf.m_edges[i] : pf.m_edges.Find(x => x.Joins(a, b));
                    IwEdge e;
                    if (pe == null || !edges.TryGetValue(pe, out e))
                    {
                        e = brep.AddLineEdge(va, vb);
                        if (pe != null)
                            edges[pe] = e;
                    }
                    e.m_faces.Add(face);
                    bl.m_edges.Add(e);
                }
                // uv images of the corners: the patch's four corners; the fifth and later corners of
                // a larger polygon go along the closing side.
                // A triangle's patch has its top side (v = 1) collapsed into the third corner, so its
                // uv loop is the whole square.
                List<IwVector2d> uv = new List<IwVector2d>();
                int uvCorners = loop.Count == 3 ? 4 : loop.Count;
                for (int i = 0; i < uvCorners; i++)
                    uv.Add(CornerUV(i, uvCorners));
                for (int i = 0; i < uv.Count; i++)
                {
                    IwVector2d a = uv[i], b = uv[(i + 1) % uv.Count];
                    bl.m_uvCurves.Add(new IwLine(new IwVector3d(a.x, a.y, 0), new IwVector3d(b.x, b.y, 0)));
                }
                face.m_loops.Add(bl);

                BackwardsFaceTagging faceTag = new BackwardsFaceTagging();
                faceTag.ControlIDs.Add(pf.UniqueId);
                tags.Faces.Add(face);
                tags.BackFaceTags.Add(faceTag);

                done++;
                if (progress != null && (done == total || (done * 10) / total != ((done - 1) * 10) / total))
                    progress.ProgressNotify("Conversion", "Faces", 100.0 * done / total, 100.0 * done / total);
            }
        }

        private static IwVector2d CornerUV(int index, int count)
        {
            switch (index)
            {
                case 0: return new IwVector2d(0, 0);
                case 1: return new IwVector2d(1, 0);
                case 2: return new IwVector2d(1, 1);
            }
            if (count <= 4)
                return new IwVector2d(0, 1);
            // The fourth and later corners of a larger polygon go along the closing side (u = 0),
            // v from 1 towards 0.
            return new IwVector2d(0, 1.0 - (double)(index - 3) / (count - 3));
        }
    }

    /// <summary>
    /// Poly modelling operations. Only the extrusion is done: the faces move together along their
    /// normals by the distance given, joined to their old boundary by quad walls; inset, bevel,
    /// segments and scaling of the vendor's engine are not here.
    /// </summary>
    public static class IwPolyModelingOperation
    {
        public static void ExecuteInsetExtrudeBevel(IwPolyBrep brep, object unused, IwTArray<IwPolyFace> faces,
            TeltaZo.SubdivisionLibrary.IwPolyFaceGroupingType grouping, IwMovementType movement, int segments,
            double distance, double inset, double bevel, double scale,
            TeltaZo.SubdivisionLibrary.IwNormalComputationType normalType, TeltaZo.SubdivisionLibrary.IwMagnitudeType magnitudeType,
            IwTArray<IwSplitMoveBridgePMO> steps, IwTGroups<IwPolyFace> faceGroups, ref double translation)
        {
            brep.ExtrudeFaces(faces, distance);
            translation = distance;
        }
    }
}

namespace TeltaZo.SubdivisionLibrary
{
    /// <summary>How faces are grouped by an extrude or bevel (combo boxes list the names in this order).</summary>
    public enum IwPolyFaceGroupingType
    {
        Together,
        GroupFacesTogether
    }

    /// <summary>How the move direction of an extrude or bevel is computed (combo boxes list the names in this order).</summary>
    public enum IwNormalComputationType
    {
        NCT_None,
        FR,
        eComputedPerEdge
    }

    /// <summary>How a distance is measured.</summary>
    public enum IwMagnitudeType
    {
        AbsoluteType,
        Number,
        ePercent,
        MT_HermiteScale_NcomponentMove
    }

    /// <summary>The SubD executive's subdivision entry points and conversion settings.</summary>
    public static class IwSSExec
    {
        /// <summary>The kind of conversion to surfaces.</summary>
        public enum SubDConversionType
        {
            // The values are the indices of UIConversionOptions' type combo (Normal, 1:1 planar,
            // 1:1 NURBS, proxy box), which the add-in casts to this enum; 0 (Normal) has no name here.
            SwSheetMetal = 1,
            SwDevelopableAttractor = 2,
            Planar = 3
        }

        /// <summary>The quality of the conversion to surfaces (the combo box index).</summary>
        public enum SubDQuality
        {
        }

        /// <summary>The cage subdivided to the level given: one Catmull-Clark step per level.</summary>
        public static IwSSBrep SubdivideControlMesh(int level, IwSubdivisionSurfaceType surfaceType, IwPolyBrep cage, IwAxis2Placement symmetryPlane,
            bool unused, object unused2, object unused3, object unused4)
        {
            IwPolyBrep mesh = new IwPolyBrep(cage, true, true);
            for (int i = 0; i < level; i++)
                mesh = IwSSBrep.CatmullClark(mesh);
            return new IwSSBrep(mesh, level);
        }

        /// <summary>
        /// A subdivision level for the mesh from its edge angles: 1 for a flat mesh, one more for each
        /// 30 degrees of the largest angle between the normals of neighbouring faces (at most 5).
        /// </summary>
        public static int DetermineSubdivisionLevelByEdgeAngles(IwPolyBrep mesh)
        {
            double maxAngle = 0.0;
            foreach (IwPolyEdge e in mesh.m_edges)
            {
                if (e.m_faces.Count != 2)
                    continue;
                double c = Math.Max(-1.0, Math.Min(1.0, e.m_faces[0].GetNormal().Dot(e.m_faces[1].GetNormal())));
                maxAngle = Math.Max(maxAngle, Math.Acos(c) * 180.0 / Math.PI);
            }
            return Math.Min(5, 1 + (int)(maxAngle / 30.0));
        }
    }
}
