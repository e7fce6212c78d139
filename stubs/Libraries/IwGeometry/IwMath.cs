// Stand-in for the vendor's geometry math: vectors, extents, matrices, placements and tolerances, with real arithmetic.
using System;

namespace TeltaZo.IwGeometry
{
    /// <summary>Tolerances and small numeric helpers.</summary>
    public static class IwMath
    {
        public const double EffectiveZero = 1.0e-10;
        public const double EffectiveZeroSquared = EffectiveZero * EffectiveZero;
        public static readonly double EffectiveZeroSquareRoot = Math.Sqrt(EffectiveZero);
        /// <summary>A number larger than any model value (and small enough to be a decimal).</summary>
        public const double BigDouble = 1.0e+20;
        public const int BigULong = int.MaxValue;

        public static bool AreSame(this double a, double b)
        {
            return Math.Abs(a - b) <= EffectiveZero;
        }

        /// <summary>Rounds values that are within EffectiveZero of a whole number (or of zero) to it.</summary>
        public static double CleanUpNoise(double value)
        {
            double rounded = Math.Round(value);
            if (Math.Abs(value - rounded) <= EffectiveZero)
                return rounded;
            return value;
        }

        public static double RadiansToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }
    }

    /// <summary>A 2D vector or point.</summary>
    [Serializable]
    public struct IwVector2d
    {
        public double x;
        public double y;

        public IwVector2d(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public static IwVector2d operator +(IwVector2d a, IwVector2d b) { return new IwVector2d(a.x + b.x, a.y + b.y); }
        public static IwVector2d operator -(IwVector2d a, IwVector2d b) { return new IwVector2d(a.x - b.x, a.y - b.y); }
        public static IwVector2d operator *(IwVector2d a, double s) { return new IwVector2d(a.x * s, a.y * s); }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    /// <summary>A 3D vector or point.</summary>
    [Serializable]
    public struct IwVector3d : IEquatable<IwVector3d>
    {
        public double x;
        public double y;
        public double z;

        public IwVector3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static IwVector3d Zero
        {
            get { return new IwVector3d(0, 0, 0); }
        }

        public void Set(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public double Length()
        {
            return Math.Sqrt(x * x + y * y + z * z);
        }

        public double Dot(IwVector3d v)
        {
            return x * v.x + y * v.y + z * v.z;
        }

        public void CrossProduct(IwVector3d v, out IwVector3d result)
        {
            result = new IwVector3d(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        }

        public double DistanceBetween(IwVector3d p)
        {
            return Math.Sqrt(DistanceBetweenSquared(p));
        }

        public double DistanceBetweenSquared(IwVector3d p)
        {
            double dx = x - p.x, dy = y - p.y, dz = z - p.z;
            return dx * dx + dy * dy + dz * dz;
        }

        public double GetMaxDimension()
        {
            return Math.Max(x, Math.Max(y, z));
        }

        internal IwVector3d Normalized()
        {
            double len = Length();
            return len > IwMath.EffectiveZero ? this * (1.0 / len) : this;
        }

        public bool Equals(IwVector3d other)
        {
            return x == other.x && y == other.y && z == other.z;
        }

        public override bool Equals(object obj)
        {
            return obj is IwVector3d && Equals((IwVector3d)obj);
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() * 397) ^ (z.GetHashCode() * 7919);
        }

        public static bool operator ==(IwVector3d a, IwVector3d b) { return a.Equals(b); }
        public static bool operator !=(IwVector3d a, IwVector3d b) { return !a.Equals(b); }
        public static IwVector3d operator +(IwVector3d a, IwVector3d b) { return new IwVector3d(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static IwVector3d operator -(IwVector3d a, IwVector3d b) { return new IwVector3d(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static IwVector3d operator -(IwVector3d a) { return new IwVector3d(-a.x, -a.y, -a.z); }
        public static IwVector3d operator *(IwVector3d a, double s) { return new IwVector3d(a.x * s, a.y * s, a.z * s); }
        public static IwVector3d operator *(double s, IwVector3d a) { return new IwVector3d(a.x * s, a.y * s, a.z * s); }
        public static IwVector3d operator /(IwVector3d a, double s) { return new IwVector3d(a.x / s, a.y / s, a.z / s); }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    /// <summary>A 3D vector of unit length.</summary>
    [Serializable]
    public struct IwUnitVector
    {
        private IwVector3d m_v;

        public IwUnitVector(IwVector3d v)
        {
            m_v = v.Normalized();
        }

        public static implicit operator IwVector3d(IwUnitVector u) { return u.m_v; }
        public static IwVector3d operator *(IwUnitVector a, double s) { return a.m_v * s; }
    }

    /// <summary>An interval of values; the default value is empty.</summary>
    [Serializable]
    public struct IwExtent1d
    {
        private double m_min;
        private double m_max;
        private bool m_set;

        public IwExtent1d(double min, double max)
        {
            m_min = Math.Min(min, max);
            m_max = Math.Max(min, max);
            m_set = true;
        }

        public IwExtent1d(double value)
            : this(value, value)
        {
        }

        public double Min { get { return m_min; } }
        public double Max { get { return m_max; } }
        public bool IsEmpty { get { return !m_set; } }

        public void AddValue(double value)
        {
            if (!m_set)
            {
                m_min = m_max = value;
                m_set = true;
                return;
            }
            m_min = Math.Min(m_min, value);
            m_max = Math.Max(m_max, value);
        }

        public bool IsValueOnBoundary(double value)
        {
            return m_set && (IwMath.AreSame(value, m_min) || IwMath.AreSame(value, m_max));
        }

        public double Evaluate(double t)
        {
            return m_min + t * (m_max - m_min);
        }
    }

    /// <summary>A 2D box; the default value is empty.</summary>
    [Serializable]
    public struct IwExtent2d
    {
        private IwVector2d m_min;
        private IwVector2d m_max;
        private bool m_set;

        public IwExtent2d(IwVector2d a, IwVector2d b)
        {
            m_min = new IwVector2d(Math.Min(a.x, b.x), Math.Min(a.y, b.y));
            m_max = new IwVector2d(Math.Max(a.x, b.x), Math.Max(a.y, b.y));
            m_set = true;
        }

        public IwVector2d Min { get { return m_min; } }
        public IwVector2d Max { get { return m_max; } }
        public bool IsEmpty { get { return !m_set; } }

        public void Init()
        {
            m_min = new IwVector2d();
            m_max = new IwVector2d();
            m_set = false;
        }

        public void AddPoint2d(IwVector2d p)
        {
            if (!m_set)
            {
                m_min = m_max = p;
                m_set = true;
                return;
            }
            m_min = new IwVector2d(Math.Min(m_min.x, p.x), Math.Min(m_min.y, p.y));
            m_max = new IwVector2d(Math.Max(m_max.x, p.x), Math.Max(m_max.y, p.y));
        }

        /// <summary>Grows the box on each side by the fraction given of its size.</summary>
        public void ExpandRelative(double fraction)
        {
            if (!m_set)
                return;
            IwVector2d d = (m_max - m_min) * fraction;
            m_min = m_min - d;
            m_max = m_max + d;
        }
    }

    /// <summary>
    /// A 3D box. The default value is the (non-empty) box at the origin; Init() and IwExtent3d(bool) make an
    /// empty box, which the first point added sets (UIImportOptions tests IsEmpty on a field never set).
    /// </summary>
    [Serializable]
    public struct IwExtent3d
    {
        private IwVector3d m_min;
        private IwVector3d m_max;
        private bool m_empty;

        public IwExtent3d(bool unused)
        {
            m_min = new IwVector3d();
            m_max = new IwVector3d();
            m_empty = true;
        }

        public IwExtent3d(IwVector3d a, IwVector3d b)
        {
            m_min = new IwVector3d(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
            m_max = new IwVector3d(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
            m_empty = false;
        }

        public IwVector3d Min { get { return m_min; } }
        public IwVector3d Max { get { return m_max; } }
        public bool IsEmpty { get { return m_empty; } }

        public void Init()
        {
            m_min = new IwVector3d();
            m_max = new IwVector3d();
            m_empty = true;
        }

        public void AddPoint3d(IwVector3d p)
        {
            if (m_empty)
            {
                m_min = m_max = p;
                m_empty = false;
                return;
            }
            m_min = new IwVector3d(Math.Min(m_min.x, p.x), Math.Min(m_min.y, p.y), Math.Min(m_min.z, p.z));
            m_max = new IwVector3d(Math.Max(m_max.x, p.x), Math.Max(m_max.y, p.y), Math.Max(m_max.z, p.z));
        }

        public void AddExtent3d(IwExtent3d other)
        {
            if (other.m_empty)
                return;
            AddPoint3d(other.m_min);
            AddPoint3d(other.m_max);
        }

        /// <summary>The union of this box and another, into result.</summary>
        public void Union(IwExtent3d other, ref IwExtent3d result)
        {
            IwExtent3d u = this;
            u.AddExtent3d(other);
            result = u;
        }

        public IwVector3d GetSize()
        {
            return m_max - m_min;
        }

        public IwVector3d GetMid()
        {
            return (m_min + m_max) * 0.5;
        }

        /// <summary>Grows the box on each side by the fraction given of its size.</summary>
        public void ExpandRelative(double fraction)
        {
            if (m_empty)
                return;
            IwVector3d d = GetSize() * fraction;
            m_min = m_min - d;
            m_max = m_max + d;
        }

        /// <summary>The point at the parameters given (0 = Min, 1 = Max) along each axis.</summary>
        public IwVector3d Evaluate(double u, double v, double w)
        {
            return new IwVector3d(m_min.x + u * (m_max.x - m_min.x), m_min.y + v * (m_max.y - m_min.y), m_min.z + w * (m_max.z - m_min.z));
        }

        public void ComputeEightCorners(IwVector3d[] corners)
        {
            int n = 0;
            for (int k = 0; k < 2; k++)
                for (int j = 0; j < 2; j++)
                    for (int i = 0; i < 2; i++)
                        corners[n++] = Evaluate(i, j, k);
        }

        /// <summary>This box moved so that its centre lies at the centre of the other box.</summary>
        public IwExtent3d ReCenterBoundingBox(IwExtent3d other)
        {
            IwVector3d shift = other.GetMid() - GetMid();
            return new IwExtent3d(m_min + shift, m_max + shift);
        }
    }

    /// <summary>A surface parameter domain (u, v).</summary>
    [Serializable]
    public class IwUVDomain
    {
        private IwExtent2d m_extent;

        public IwUVDomain(IwExtent2d extent)
        {
            m_extent = extent;
        }

        public IwVector2d Min { get { return m_extent.Min; } }
        public IwVector2d Max { get { return m_extent.Max; } }

        public IwExtent2d Extent { get { return m_extent; } }

        /// <summary>The uv point at the fractions given of the domain.</summary>
        public IwVector2d Evaluate(double u, double v)
        {
            return new IwVector2d(Min.x + u * (Max.x - Min.x), Min.y + v * (Max.y - Min.y));
        }

        public static implicit operator IwExtent2d(IwUVDomain d) { return d.m_extent; }
    }

    /// <summary>A rows x columns matrix of doubles (zero when created).</summary>
    [Serializable]
    public class IwMatrix
    {
        private readonly double[,] m_data;

        public IwMatrix(int rows, int columns)
        {
            m_data = new double[rows, columns];
        }

        public double this[int row, int column]
        {
            get { return m_data[row, column]; }
            set { m_data[row, column] = value; }
        }

        public int Rows { get { return m_data.GetLength(0); } }
        public int Columns { get { return m_data.GetLength(1); } }

        /// <summary>The point (x, y, z, 1) multiplied by this 4x4 matrix, divided by w.</summary>
        public IwVector3d MultiplyVector3By4x4(IwVector3d p)
        {
            double[] v = { p.x, p.y, p.z, 1.0 };
            double[] r = new double[4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[i] += m_data[i, j] * v[j];
            if (r[3] != 0.0 && r[3] != 1.0)
                return new IwVector3d(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
            return new IwVector3d(r[0], r[1], r[2]);
        }

        /// <summary>Inverts the square matrix in place (Gauss-Jordan); a singular matrix stays as it is.</summary>
        public void Invert()
        {
            int n = Rows;
            double[,] a = (double[,])m_data.Clone();
            double[,] inv = new double[n, n];
            for (int i = 0; i < n; i++)
                inv[i, i] = 1.0;
            for (int c = 0; c < n; c++)
            {
                int pivot = c;
                for (int r = c + 1; r < n; r++)
                    if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c]))
                        pivot = r;
                if (Math.Abs(a[pivot, c]) < IwMath.EffectiveZero)
                    return;
                for (int k = 0; k < n; k++)
                {
                    double t = a[c, k]; a[c, k] = a[pivot, k]; a[pivot, k] = t;
                    t = inv[c, k]; inv[c, k] = inv[pivot, k]; inv[pivot, k] = t;
                }
                double d = a[c, c];
                for (int k = 0; k < n; k++)
                {
                    a[c, k] /= d;
                    inv[c, k] /= d;
                }
                for (int r = 0; r < n; r++)
                {
                    if (r == c)
                        continue;
                    double f = a[r, c];
                    for (int k = 0; k < n; k++)
                    {
                        a[r, k] -= f * a[c, k];
                        inv[r, k] -= f * inv[c, k];
                    }
                }
            }
            Array.Copy(inv, m_data, inv.Length);
        }

        /// <summary>The values in column-major order (as OpenGL takes them).</summary>
        public double[] ToArray()
        {
            double[] result = new double[m_data.Length];
            int n = 0;
            for (int j = 0; j < Columns; j++)
                for (int i = 0; i < Rows; i++)
                    result[n++] = m_data[i, j];
            return result;
        }
    }

    /// <summary>
    /// A placement: origin, orthonormal axes and a scale. A value type; the default value and
    /// new IwAxis2Placement(false) are the identity.
    /// </summary>
    [Serializable]
    public struct IwAxis2Placement
    {
        private IwVector3d m_origin;
        private IwVector3d m_x;
        private IwVector3d m_y;
        private IwVector3d m_z;
        private IwVector3d m_scale;
        private bool m_set;
        private bool m_forceScaling;

        /// <summary>The identity placement (the flag is not read).</summary>
        public IwAxis2Placement(bool unused)
            : this(new IwVector3d(0, 0, 0))
        {
        }

        /// <summary>A placement at the origin given with the standard axes.</summary>
        public IwAxis2Placement(IwVector3d origin)
        {
            m_origin = origin;
            m_x = new IwVector3d(1, 0, 0);
            m_y = new IwVector3d(0, 1, 0);
            m_z = new IwVector3d(0, 0, 1);
            m_scale = new IwVector3d(1, 1, 1);
            m_set = true;
            m_forceScaling = false;
        }

        /// <summary>A placement at origin with the X axis and a vector in the XY plane given.</summary>
        public IwAxis2Placement(IwVector3d origin, IwVector3d xAxis, IwVector3d yAxis)
            : this(origin)
        {
            SetCanonical(origin, xAxis, yAxis);
        }

        public static IwAxis2Placement Identity
        {
            get { return new IwAxis2Placement(false); }
        }

        private void Ensure()
        {
            if (!m_set)
                this = new IwAxis2Placement(m_origin);
        }

        public IwVector3d Origin
        {
            get { return m_origin; }
        }

        public IwVector3d XAxis
        {
            get { return m_set ? m_x : new IwVector3d(1, 0, 0); }
        }

        public IwVector3d YAxis
        {
            get { return m_set ? m_y : new IwVector3d(0, 1, 0); }
        }

        public IwUnitVector ZAxis
        {
            get { return new IwUnitVector(m_set ? m_z : new IwVector3d(0, 0, 1)); }
        }

        public IwVector3d Scale
        {
            get { return m_set ? m_scale : new IwVector3d(1, 1, 1); }
            set
            {
                Ensure();
                m_scale = value;
            }
        }

        public IwVector3d GetXAxis()
        {
            return XAxis;
        }

        public IwVector3d GetYAxis()
        {
            return YAxis;
        }

        public IwVector3d GetZAxis()
        {
            return ZAxis;
        }

        /// <summary>Sets origin and axes: X along xAxis, Y the part of yAxis normal to X, Z = X x Y.</summary>
        public void SetCanonical(IwVector3d origin, IwVector3d xAxis, IwVector3d yAxis)
        {
            Ensure();
            m_origin = origin;
            IwVector3d x = xAxis.Normalized();
            IwVector3d y = (yAxis - x * yAxis.Dot(x)).Normalized();
            IwVector3d z;
            x.CrossProduct(y, out z);
            m_x = x;
            m_y = y;
            m_z = z.Normalized();
        }

        /// <summary>Marks the scale as one to apply even where it is (1, 1, 1).</summary>
        public void ForceScaling()
        {
            Ensure();
            m_forceScaling = true;
        }

        public void Translate(IwVector3d delta)
        {
            Ensure();
            m_origin = m_origin + delta;
        }

        /// <summary>Rotates the axes (not the origin) about the axis direction given.</summary>
        public void RotateAboutAxisDegrees(double degrees, IwVector3d axis)
        {
            Ensure();
            double a = degrees * Math.PI / 180.0;
            m_x = Rotate(m_x, axis, a);
            m_y = Rotate(m_y, axis, a);
            m_z = Rotate(m_z, axis, a);
        }

        public void RotateAboutAxisDegrees(double degrees, IwUnitVector axis)
        {
            RotateAboutAxisDegrees(degrees, (IwVector3d)axis);
        }

        private static IwVector3d Rotate(IwVector3d v, IwVector3d axis, double angle)
        {
            IwVector3d k = axis.Normalized();
            IwVector3d kxv;
            k.CrossProduct(v, out kxv);
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return v * c + kxv * s + k * (k.Dot(v) * (1 - c));
        }

        /// <summary>The point given in this placement's coordinates, in world coordinates.</summary>
        public void TransformPoint(IwVector3d local, out IwVector3d world)
        {
            IwVector3d s = Scale;
            world = Origin + XAxis * (local.x * s.x) + YAxis * (local.y * s.y) + (IwVector3d)ZAxis * (local.z * s.z);
        }

        /// <summary>The inverse placement: it maps world points into this placement's coordinates (unscaled).</summary>
        public IwAxis2Placement Invert()
        {
            IwVector3d x = XAxis, y = YAxis, z = ZAxis;
            IwAxis2Placement inv = new IwAxis2Placement(false);
            inv.m_x = new IwVector3d(x.x, y.x, z.x);
            inv.m_y = new IwVector3d(x.y, y.y, z.y);
            inv.m_z = new IwVector3d(x.z, y.z, z.z);
            IwVector3d o = Origin;
            inv.m_origin = new IwVector3d(-o.Dot(x), -o.Dot(y), -o.Dot(z));
            return inv;
        }

        /// <summary>The 4x4 matrix of this placement (axes as columns, origin as the last column).</summary>
        public IwMatrix GetIwMatrix()
        {
            IwMatrix m = new IwMatrix(4, 4);
            IwVector3d x = XAxis, y = YAxis, z = ZAxis, o = Origin;
            m[0, 0] = x.x; m[1, 0] = x.y; m[2, 0] = x.z;
            m[0, 1] = y.x; m[1, 1] = y.y; m[2, 1] = y.z;
            m[0, 2] = z.x; m[1, 2] = z.y; m[2, 2] = z.z;
            m[0, 3] = o.x; m[1, 3] = o.y; m[2, 3] = o.z;
            m[3, 3] = 1.0;
            return m;
        }
    }
}
