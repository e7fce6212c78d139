// Stand-in for the vendor's primitive commands (box, plane, cone, torus): each builds the SubD cage from the
// sizes and segment counts given, puts it in the placement given, and makes it the executive's control mesh.
namespace TeltaZo.SubdivisionLibrary
{
    using System;
    using System.Collections.Generic;
    using TeltaZo.IwGeometry;
    using TeltaZo.Platform;
    using TeltaZo.Power;

    /// <summary>
    /// A command that makes a primitive cage. Send builds it and puts it on the command stack; Update builds it
    /// again from the current sizes; undo puts the control mesh from before back.
    /// </summary>
    [Serializable]
    public abstract class AbstractPrimitiveCmd : AbstractCommand
    {
        private readonly SubDExecutive m_subDExec;
        private IwPolyBrep m_before;
        private IwPolyBrep m_cage;
        private bool m_applied;

        protected AbstractPrimitiveCmd(SubDExecutive subDExec, string name)
            : base(subDExec, name)
        {
            m_subDExec = subDExec;
            Placement = new IwAxis2Placement();
        }

        /// <summary>
        /// The executive whose control mesh the cage becomes.
        /// </summary>
        public SubDExecutive SubDExec
        {
            get { return m_subDExec; }
        }

        /// <summary>
        /// Where the cage is put: its local X, Y and Z run along the placement's axes from its origin.
        /// </summary>
        public IwAxis2Placement Placement { get; set; }

        protected internal override void Execute()
        {
            if (m_subDExec == null)
            {
                return;
            }
            if (!m_applied)
            {
                m_before = m_subDExec.ControlMesh;
                m_applied = true;
            }
            m_cage = BuildCage();
            m_subDExec.ControlMesh = m_cage;
        }

        protected internal override void Unexecute()
        {
            if (m_subDExec == null || !m_applied)
            {
                return;
            }
            m_subDExec.ControlMesh = m_before;
            m_applied = false;
        }

        /// <summary>
        /// Builds the cage again from the current sizes and placement.
        /// </summary>
        public override void Update()
        {
            if (IsSent && m_applied)
            {
                Execute();
            }
        }

        /// <summary>
        /// Lists the cage's points (local coordinates) and faces (point indices, counter-clockwise seen from
        /// outside).
        /// </summary>
        protected abstract void MakeCage(CageBuilder cage);

        private IwPolyBrep BuildCage()
        {
            CageBuilder builder = new CageBuilder();
            MakeCage(builder);
            return builder.ToPolyBrep(Placement);
        }

        protected static int AtLeast(int value, int minimum)
        {
            return value < minimum ? minimum : value;
        }

        protected static double Size(Distance distance)
        {
            return distance.DistanceInUnits;
        }

        /// <summary>
        /// Points and faces of a cage, turned into an <see cref="IwPolyBrep"/> whose faces share their
        /// vertices (and so their edges).
        /// </summary>
        protected sealed class CageBuilder
        {
            private readonly List<double[]> m_points = new List<double[]>();
            private readonly List<int[]> m_faces = new List<int[]>();

            public int AddPoint(double x, double y, double z)
            {
                m_points.Add(new double[] { x, y, z });
                return m_points.Count - 1;
            }

            public void AddFace(params int[] points)
            {
                m_faces.Add(points);
            }

            public IwPolyBrep ToPolyBrep(IwAxis2Placement placement)
            {
                double tolerance = IwMath.EffectiveZero;
                IwPolyBrep brep = new IwPolyBrep(tolerance);
                IwPolyVertex[] vertices = new IwPolyVertex[m_points.Count];
                for (int i = 0; i < m_points.Count; i++)
                {
                    IwVector3d local = new IwVector3d(m_points[i][0], m_points[i][1], m_points[i][2]);
                    IwVector3d world;
                    placement.TransformPoint(local, out world);
                    IwPolyVertex vertex;
                    brep.MakeStandalonePolyVertex(world, tolerance, out vertex);
                    vertices[i] = vertex;
                }
                foreach (int[] face in m_faces)
                {
                    IwTArray<IwPolyVertex> faceVertices = new IwTArray<IwPolyVertex>();
                    foreach (int index in face)
                    {
                        faceVertices.Add(vertices[index]);
                    }
                    IwPolyFace polyFace;
                    brep.CreateNGonFromVertices(null, faceVertices, out polyFace);
                }
                return brep;
            }
        }
    }

    /// <summary>
    /// Makes a box cage, XLength by YWidth by ZHeight from the placement's origin, with the given segments
    /// along each side.
    /// </summary>
    [Serializable]
    public class CreateBoxCmd : AbstractPrimitiveCmd
    {
        public CreateBoxCmd(SubDExecutive subDExec)
            : base(subDExec, "CreateBoxCmd")
        {
            XLength = new Distance(1.0);
            YWidth = new Distance(1.0);
            ZHeight = new Distance(1.0);
            XSegments = 1;
            YSegments = 1;
            ZSegments = 1;
        }

        public Distance XLength { get; set; }

        public Distance YWidth { get; set; }

        public Distance ZHeight { get; set; }

        public int XSegments { get; set; }

        public int YSegments { get; set; }

        public int ZSegments { get; set; }

        protected override void MakeCage(CageBuilder cage)
        {
            int nx = AtLeast(XSegments, 1);
            int ny = AtLeast(YSegments, 1);
            int nz = AtLeast(ZSegments, 1);
            double sx = Size(XLength);
            double sy = Size(YWidth);
            double sz = Size(ZHeight);

            // Only the lattice points on the surface are made; each is made once and shared by its faces.
            Dictionary<long, int> points = new Dictionary<long, int>();
            Func<int, int, int, int> point = (i, j, k) =>
            {
                long key = ((long)i * (ny + 1) + j) * (nz + 1) + k;
                int index;
                if (!points.TryGetValue(key, out index))
                {
                    index = cage.AddPoint(sx * i / nx, sy * j / ny, sz * k / nz);
                    points.Add(key, index);
                }
                return index;
            };

            for (int i = 0; i < nx; i++)
            {
                for (int j = 0; j < ny; j++)
                {
                    // bottom (normal -Z) and top (normal +Z)
                    cage.AddFace(point(i, j, 0), point(i, j + 1, 0), point(i + 1, j + 1, 0), point(i + 1, j, 0));
                    cage.AddFace(point(i, j, nz), point(i + 1, j, nz), point(i + 1, j + 1, nz), point(i, j + 1, nz));
                }
            }
            for (int i = 0; i < nx; i++)
            {
                for (int k = 0; k < nz; k++)
                {
                    // front (normal -Y) and back (normal +Y)
                    cage.AddFace(point(i, 0, k), point(i + 1, 0, k), point(i + 1, 0, k + 1), point(i, 0, k + 1));
                    cage.AddFace(point(i, ny, k), point(i, ny, k + 1), point(i + 1, ny, k + 1), point(i + 1, ny, k));
                }
            }
            for (int j = 0; j < ny; j++)
            {
                for (int k = 0; k < nz; k++)
                {
                    // left (normal -X) and right (normal +X)
                    cage.AddFace(point(0, j, k), point(0, j, k + 1), point(0, j + 1, k + 1), point(0, j + 1, k));
                    cage.AddFace(point(nx, j, k), point(nx, j + 1, k), point(nx, j + 1, k + 1), point(nx, j, k + 1));
                }
            }
        }
    }

    /// <summary>
    /// Makes a flat rectangle cage, XLength by YWidth from the placement's origin, facing the placement's Z.
    /// </summary>
    [Serializable]
    public class CreateRectangleCmd : AbstractPrimitiveCmd
    {
        public CreateRectangleCmd(SubDExecutive subDExec)
            : base(subDExec, "CreateRectangleCmd")
        {
            XLength = new Distance(1.0);
            YWidth = new Distance(1.0);
            XSegments = 1;
            YSegments = 1;
        }

        public Distance XLength { get; set; }

        public Distance YWidth { get; set; }

        public int XSegments { get; set; }

        public int YSegments { get; set; }

        protected override void MakeCage(CageBuilder cage)
        {
            int nx = AtLeast(XSegments, 1);
            int ny = AtLeast(YSegments, 1);
            double sx = Size(XLength);
            double sy = Size(YWidth);
            int[,] points = new int[nx + 1, ny + 1];
            for (int i = 0; i <= nx; i++)
            {
                for (int j = 0; j <= ny; j++)
                {
                    points[i, j] = cage.AddPoint(sx * i / nx, sy * j / ny, 0.0);
                }
            }
            for (int i = 0; i < nx; i++)
            {
                for (int j = 0; j < ny; j++)
                {
                    cage.AddFace(points[i, j], points[i + 1, j], points[i + 1, j + 1], points[i, j + 1]);
                }
            }
        }
    }

    /// <summary>
    /// Makes a cone (or cylinder) cage standing on the placement's origin along its Z: BottomRadius at the
    /// base, TopRadius at ZHeight, NumSides around, ZSegments up the side and ConcentricSegments rings on
    /// each cap. A zero top radius ends in a point.
    /// </summary>
    [Serializable]
    public class CreateConeCmd : AbstractPrimitiveCmd
    {
        public CreateConeCmd(SubDExecutive subDExec)
            : base(subDExec, "CreateConeCmd")
        {
            BottomRadius = new Distance(1.0);
            TopRadius = new Distance(1.0);
            ZHeight = new Distance(1.0);
            NumSides = 8;
            ConcentricSegments = 1;
            ZSegments = 1;
        }

        public Distance BottomRadius { get; set; }

        public Distance TopRadius { get; set; }

        public Distance ZHeight { get; set; }

        public int NumSides { get; set; }

        public int ConcentricSegments { get; set; }

        public int ZSegments { get; set; }

        protected override void MakeCage(CageBuilder cage)
        {
            int sides = AtLeast(NumSides, 3);
            int rings = AtLeast(ConcentricSegments, 1);
            int levels = AtLeast(ZSegments, 1);
            double bottom = Size(BottomRadius);
            double top = Size(TopRadius);
            double height = Size(ZHeight);
            bool apex = Math.Abs(top) <= IwMath.EffectiveZero;

            // Side rings from the base (level 0) to the top (level "levels").
            int[][] side = new int[levels + 1][];
            for (int level = 0; level <= levels; level++)
            {
                double t = (double)level / levels;
                double radius = bottom + (top - bottom) * t;
                double z = height * t;
                if (level == levels && apex)
                {
                    int tip = cage.AddPoint(0.0, 0.0, height);
                    side[level] = new int[sides];
                    for (int s = 0; s < sides; s++)
                    {
                        side[level][s] = tip;
                    }
                    continue;
                }
                side[level] = Ring(cage, sides, radius, z);
            }
            for (int level = 0; level < levels; level++)
            {
                for (int s = 0; s < sides; s++)
                {
                    int n = (s + 1) % sides;
                    if (level + 1 == levels && apex)
                    {
                        cage.AddFace(side[level][s], side[level][n], side[level + 1][s]);
                    }
                    else
                    {
                        cage.AddFace(side[level][s], side[level][n], side[level + 1][n], side[level + 1][s]);
                    }
                }
            }

            Cap(cage, side[0], sides, rings, bottom, 0.0, false);
            if (!apex)
            {
                Cap(cage, side[levels], sides, rings, top, height, true);
            }
        }

        private static int[] Ring(CageBuilder cage, int sides, double radius, double z)
        {
            int[] ring = new int[sides];
            for (int s = 0; s < sides; s++)
            {
                double angle = 2.0 * Math.PI * s / sides;
                ring[s] = cage.AddPoint(radius * Math.Cos(angle), radius * Math.Sin(angle), z);
            }
            return ring;
        }

        /// <summary>
        /// Closes a rim with concentric rings of quads and an n-sided face in the middle.
        /// </summary>
        private static void Cap(CageBuilder cage, int[] rim, int sides, int rings, double radius, double z, bool up)
        {
            int[] outer = rim;
            for (int r = rings - 1; r >= 1; r--)
            {
                int[] inner = Ring(cage, sides, radius * r / rings, z);
                for (int s = 0; s < sides; s++)
                {
                    int n = (s + 1) % sides;
                    if (up)
                    {
                        cage.AddFace(outer[s], outer[n], inner[n], inner[s]);
                    }
                    else
                    {
                        cage.AddFace(outer[s], inner[s], inner[n], outer[n]);
                    }
                }
                outer = inner;
            }
            int[] middle = new int[sides];
            for (int s = 0; s < sides; s++)
            {
                middle[s] = up ? outer[s] : outer[sides - 1 - s];
            }
            cage.AddFace(middle);
        }
    }

    /// <summary>
    /// Makes a torus cage around the placement's Z through its origin: Radius1 from the axis to the middle of
    /// the tube, Radius2 the tube's radius, LargeRadiusSegments around the axis, SmallRadiusSegments around
    /// the tube.
    /// </summary>
    [Serializable]
    public class CreateTorusCmd : AbstractPrimitiveCmd
    {
        public CreateTorusCmd(SubDExecutive subDExec)
            : base(subDExec, "CreateTorusCmd")
        {
            Radius1 = new Distance(2.0);
            Radius2 = new Distance(0.5);
            LargeRadiusSegments = 8;
            SmallRadiusSegments = 4;
        }

        public Distance Radius1 { get; set; }

        public Distance Radius2 { get; set; }

        public int LargeRadiusSegments { get; set; }

        public int SmallRadiusSegments { get; set; }

        protected override void MakeCage(CageBuilder cage)
        {
            int large = AtLeast(LargeRadiusSegments, 3);
            int small = AtLeast(SmallRadiusSegments, 3);
            double major = Size(Radius1);
            double minor = Size(Radius2);
            int[,] points = new int[large, small];
            for (int i = 0; i < large; i++)
            {
                double theta = 2.0 * Math.PI * i / large;
                for (int j = 0; j < small; j++)
                {
                    double phi = 2.0 * Math.PI * j / small;
                    double radius = major + minor * Math.Cos(phi);
                    points[i, j] = cage.AddPoint(radius * Math.Cos(theta), radius * Math.Sin(theta), minor * Math.Sin(phi));
                }
            }
            for (int i = 0; i < large; i++)
            {
                int ni = (i + 1) % large;
                for (int j = 0; j < small; j++)
                {
                    int nj = (j + 1) % small;
                    cage.AddFace(points[i, j], points[ni, j], points[ni, nj], points[i, nj]);
                }
            }
        }
    }
}
