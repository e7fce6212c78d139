// Stand-in for the vendor's curves and surfaces (lines, B-spline curves and surfaces, planes): they keep their control data and evaluate it.
using System;
using System.Collections.Generic;

namespace TeltaZo.IwGeometry
{
    /// <summary>B-spline basis evaluation (Cox-de Boor) shared by curves and surfaces.</summary>
    internal static class IwBasis
    {
        /// <summary>The values of the degree+1 non-zero basis functions at t, and the first of them.</summary>
        public static double[] Evaluate(double[] knots, int degree, int count, double t, out int span)
        {
            int n = count - 1;
            if (t >= knots[n + 1])
                span = n;
            else if (t <= knots[degree])
                span = degree;
            else
            {
                span = degree;
                while (span < n && t >= knots[span + 1])
                    span++;
            }
            double[] values = new double[degree + 1];
            double[] left = new double[degree + 1];
            double[] right = new double[degree + 1];
            values[0] = 1.0;
            for (int j = 1; j <= degree; j++)
            {
                left[j] = t - knots[span + 1 - j];
                right[j] = knots[span + j] - t;
                double saved = 0.0;
                for (int r = 0; r < j; r++)
                {
                    double denom = right[r + 1] + left[j - r];
                    double temp = denom == 0.0 ? 0.0 : values[r] / denom;
                    values[r] = saved + right[r + 1] * temp;
                    saved = left[j - r] * temp;
                }
                values[j] = saved;
            }
            span -= degree;
            return values;
        }

        /// <summary>The full knot vector from distinct values and their multiplicities.</summary>
        public static double[] Expand(IwTArray<double> knots, IwTArray<int> multiplicities)
        {
            List<double> result = new List<double>();
            for (int i = 0; i < knots.Size; i++)
            {
                int m = multiplicities != null && i < multiplicities.Size ? multiplicities[i] : 1;
                for (int k = 0; k < m; k++)
                    result.Add(knots[i]);
            }
            return result.ToArray();
        }

        /// <summary>A clamped uniform knot vector on [0, 1].</summary>
        public static double[] Clamped(int degree, int count)
        {
            double[] k = new double[count + degree + 1];
            int interior = count - degree - 1;
            for (int i = 0; i < k.Length; i++)
            {
                if (i <= degree)
                    k[i] = 0.0;
                else if (i >= count)
                    k[i] = 1.0;
                else
                    k[i] = (double)(i - degree) / (interior + 1);
            }
            return k;
        }
    }

    /// <summary>A curve.</summary>
    [Serializable]
    public abstract class IwCurve : IDisposable
    {
        /// <summary>The parameter range of the curve.</summary>
        public abstract IwExtent1d NaturalInterval { get; }

        /// <summary>The point at parameter t.</summary>
        public abstract IwVector3d Evaluate(double t);

        public IwVector3d GetStartPoint()
        {
            return Evaluate(NaturalInterval.Min);
        }

        public IwVector3d GetEndPoint()
        {
            return Evaluate(NaturalInterval.Max);
        }

        /// <summary>Sets the box to one around the curve (sampled).</summary>
        public virtual void CalculateBoundingBox(ref IwExtent3d box)
        {
            IwExtent3d result = new IwExtent3d(true);
            IwExtent1d range = NaturalInterval;
            for (int i = 0; i <= 32; i++)
                result.AddPoint3d(Evaluate(range.Evaluate(i / 32.0)));
            box = result;
        }

        /// <summary>The parameter of the curve point nearest the point given (sampled, then refined).</summary>
        public double ClosestPoint(IwVector3d point)
        {
            IwExtent1d range = NaturalInterval;
            double best = range.Min, bestDist = double.MaxValue;
            const int samples = 64;
            for (int i = 0; i <= samples; i++)
            {
                double t = range.Evaluate((double)i / samples);
                double d = Evaluate(t).DistanceBetweenSquared(point);
                if (d < bestDist)
                {
                    bestDist = d;
                    best = t;
                }
            }
            double step = (range.Max - range.Min) / samples;
            for (int iter = 0; iter < 30 && step > 0; iter++)
            {
                step *= 0.5;
                foreach (double t in new[] { best - step, best + step })
                {
                    if (t < range.Min || t > range.Max)
                        continue;
                    double d = Evaluate(t).DistanceBetweenSquared(point);
                    if (d < bestDist)
                    {
                        bestDist = d;
                        best = t;
                    }
                }
            }
            return best;
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>A straight line segment, parameter 0 to 1.</summary>
    [Serializable]
    public class IwLine : IwCurve
    {
        private readonly IwVector3d m_start;
        private readonly IwVector3d m_end;

        public IwLine(IwVector3d start, IwVector3d end)
        {
            m_start = start;
            m_end = end;
        }

        public override IwExtent1d NaturalInterval
        {
            get { return new IwExtent1d(0.0, 1.0); }
        }

        public override IwVector3d Evaluate(double t)
        {
            return m_start + (m_end - m_start) * t;
        }

        public void GetEnds(out IwVector3d start, out IwVector3d end)
        {
            start = m_start;
            end = m_end;
        }

        /// <summary>Four knots, as the line's degree-one B-spline form has (0, 0, 1, 1).</summary>
        public int GetNumberNaturalKnots()
        {
            return 4;
        }
    }

    /// <summary>The control data of a B-spline curve.</summary>
    [Serializable]
    public class IwNurbsCurveData
    {
        public IwVector3d[] ControlPoints { get; internal set; }
        public double[] Weights { get; internal set; }
        public double[] Knots { get; internal set; }
        public int Degree { get; internal set; }
    }

    /// <summary>A (possibly rational) B-spline curve.</summary>
    [Serializable]
    public class IwBSplineCurve : IwCurve
    {
        private readonly IwNurbsCurveData m_data = new IwNurbsCurveData();
        private IwExtent1d m_interval;

        internal IwBSplineCurve(int degree, IwVector3d[] points, double[] knots, double[] weights)
        {
            m_data.Degree = degree;
            m_data.ControlPoints = points;
            m_data.Knots = knots;
            m_data.Weights = weights;
            m_interval = new IwExtent1d(knots[degree], knots[points.Length]);
        }

        public IwNurbsCurveData NurbsCurve
        {
            get { return m_data; }
        }

        public override IwExtent1d NaturalInterval
        {
            get { return m_interval; }
        }

        /// <summary>
        /// A curve from its degree, control points, distinct knots with multiplicities and weights (none:
        /// polynomial). A non-empty interval trims the curve to it.
        /// </summary>
        public static void CreateCanonical(int dimension, int degree, IwTArray<IwVector3d> points, IwBSplineCurveForm form,
            IwTArray<int> multiplicities, IwTArray<double> knots, IwKnotType knotType, IwTArray<double> weights,
            IwExtent1d interval, out IwBSplineCurve curve)
        {
            double[] full = IwBasis.Expand(knots, multiplicities);
            if (full.Length != points.Size + degree + 1)
                full = IwBasis.Clamped(degree, points.Size);
            double[] w = weights != null && weights.Size == points.Size ? weights.GetDataArray() : null;
            curve = new IwBSplineCurve(degree, points.GetDataArray(), full, w);
            if (!interval.IsEmpty)
                curve.Trim(ref interval);
        }

        /// <summary>A degree-one curve from start to end (parameter 0 to 1).</summary>
        public static void CreateLineSegment(int dimension, IwVector3d start, IwVector3d end, out IwBSplineCurve curve)
        {
            curve = new IwBSplineCurve(1, new[] { start, end }, new[] { 0.0, 0.0, 1.0, 1.0 }, null);
        }

        public int GetNumberControlPoints()
        {
            return m_data.ControlPoints.Length;
        }

        public int GetNumberNaturalKnots()
        {
            return m_data.Knots.Length;
        }

        /// <summary>Copies the knots from index first to index last into the array given.</summary>
        public void GetKnotsExpert(int first, int last, double[] knots)
        {
            for (int i = first; i <= last; i++)
                knots[i - first] = m_data.Knots[i];
        }

        public bool IsRational()
        {
            return m_data.Weights != null;
        }

        public bool IsPeriodic()
        {
            return false;
        }

        /// <summary>Restricts the curve's parameter range (the range is clipped to the curve's own).</summary>
        public void Trim(ref IwExtent1d interval)
        {
            double lo = Math.Max(interval.Min, m_data.Knots[m_data.Degree]);
            double hi = Math.Min(interval.Max, m_data.Knots[m_data.ControlPoints.Length]);
            if (hi > lo)
                m_interval = new IwExtent1d(lo, hi);
            interval = m_interval;
        }

        public override IwVector3d Evaluate(double t)
        {
            int span;
            double[] basis = IwBasis.Evaluate(m_data.Knots, m_data.Degree, m_data.ControlPoints.Length, t, out span);
            IwVector3d p = new IwVector3d();
            double wsum = 0.0;
            for (int i = 0; i < basis.Length; i++)
            {
                double w = m_data.Weights != null ? m_data.Weights[span + i] : 1.0;
                p = p + m_data.ControlPoints[span + i] * (basis[i] * w);
                wsum += basis[i] * w;
            }
            return wsum != 0.0 ? p / wsum : p;
        }
    }

    /// <summary>A surface.</summary>
    [Serializable]
    public abstract class IwSurface : IDisposable
    {
        internal object m_owner;

        /// <summary>The whole parameter domain of the surface.</summary>
        public abstract IwUVDomain GetNaturalUVDomain();

        /// <summary>The domain in use (the natural one unless it was changed).</summary>
        public virtual IwUVDomain GetUVDomain()
        {
            return GetNaturalUVDomain();
        }

        public abstract IwVector3d Evaluate(double u, double v);

        public void EvaluatePoint(IwVector2d uv, out IwVector3d point)
        {
            point = Evaluate(uv.x, uv.y);
        }

        /// <summary>What the surface belongs to (a composite face), or null.</summary>
        public object GetOwner()
        {
            return m_owner;
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>The control data of a B-spline surface; the first index of the arrays runs along U.</summary>
    [Serializable]
    public class IwNurbsSurfaceData
    {
        public IwVector3d[,] ControlPoints { get; internal set; }
        public double[,] Weights { get; internal set; }
        public IwBasisData m_uBasis { get; internal set; }
        public IwBasisData m_vBasis { get; internal set; }
    }

    /// <summary>The knots and degree of one direction of a B-spline surface.</summary>
    [Serializable]
    public class IwBasisData
    {
        public int Degree { get; internal set; }
        public double[] Knots { get; internal set; }
        public bool IsPeriodic { get; internal set; }

        internal IwBasisData Clone()
        {
            return new IwBasisData { Degree = Degree, Knots = (double[])Knots.Clone(), IsPeriodic = IsPeriodic };
        }
    }

    /// <summary>A (possibly rational) tensor-product B-spline surface.</summary>
    [Serializable]
    public class IwBSplineSurface : IwSurface
    {
        internal IwNurbsSurfaceData m_data = new IwNurbsSurfaceData();
        internal IwExtent2d m_domain;
        internal IwBSplineSurfaceForm m_form;
        internal IwKnotType m_knotType;

        internal IwBSplineSurface(int uDegree, int vDegree, IwVector3d[,] points, double[] uKnots, double[] vKnots, double[,] weights)
        {
            m_data.ControlPoints = points;
            m_data.Weights = weights;
            m_data.m_uBasis = new IwBasisData { Degree = uDegree, Knots = uKnots };
            m_data.m_vBasis = new IwBasisData { Degree = vDegree, Knots = vKnots };
            m_form = weights != null ? IwBSplineSurfaceForm.Rational : IwBSplineSurfaceForm.Nonuniform;
            m_domain = Natural();
        }

        /// <summary>A copy of the surface given.</summary>
        public IwBSplineSurface(IwBSplineSurface other)
        {
            m_data.ControlPoints = (IwVector3d[,])other.m_data.ControlPoints.Clone();
            m_data.Weights = other.m_data.Weights != null ? (double[,])other.m_data.Weights.Clone() : null;
            m_data.m_uBasis = other.m_data.m_uBasis.Clone();
            m_data.m_vBasis = other.m_data.m_vBasis.Clone();
            m_domain = other.m_domain;
            m_form = other.m_form;
            m_knotType = other.m_knotType;
        }

        private IwExtent2d Natural()
        {
            IwBasisData u = m_data.m_uBasis, v = m_data.m_vBasis;
            int nu = m_data.ControlPoints.GetLength(0), nv = m_data.ControlPoints.GetLength(1);
            return new IwExtent2d(new IwVector2d(u.Knots[u.Degree], v.Knots[v.Degree]), new IwVector2d(u.Knots[nu], v.Knots[nv]));
        }

        /// <summary>
        /// A surface from its degrees, control points [u, v], distinct knots with multiplicities,
        /// weights (null: polynomial) and an optional domain.
        /// </summary>
        public static void CreateCanonical(int uDegree, int vDegree, IwVector3d[,] points, IwBSplineSurfaceForm form,
            IwTArray<int> uMultiplicities, IwTArray<int> vMultiplicities, IwTArray<double> uKnots, IwTArray<double> vKnots,
            IwKnotType knotType, double[,] weights, IwExtent2d? domain, out IwBSplineSurface surface)
        {
            int nu = points.GetLength(0), nv = points.GetLength(1);
            double[] uk = IwBasis.Expand(uKnots, uMultiplicities);
            double[] vk = IwBasis.Expand(vKnots, vMultiplicities);
            if (uk.Length != nu + uDegree + 1)
                uk = IwBasis.Clamped(uDegree, nu);
            if (vk.Length != nv + vDegree + 1)
                vk = IwBasis.Clamped(vDegree, nv);
            surface = new IwBSplineSurface(uDegree, vDegree, points, uk, vk, weights);
            surface.m_form = form;
            surface.m_knotType = knotType;
            if (domain.HasValue && !domain.Value.IsEmpty)
                surface.m_domain = domain.Value;
        }

        /// <summary>A bilinear (degree 1 x 1) patch through four corners: p00, p10 (along U), p01, p11.</summary>
        public static IwBSplineSurface CreateBilinear(IwVector3d p00, IwVector3d p10, IwVector3d p01, IwVector3d p11)
        {
            IwVector3d[,] points = new IwVector3d[2, 2];
            points[0, 0] = p00;
            points[1, 0] = p10;
            points[0, 1] = p01;
            points[1, 1] = p11;
            double[] knots = { 0.0, 0.0, 1.0, 1.0 };
            return new IwBSplineSurface(1, 1, points, knots, (double[])knots.Clone(), null);
        }

        public IwNurbsSurfaceData GetNurbPointer()
        {
            return m_data;
        }

        private IwBasisData Basis(IwSrfParamType direction)
        {
            return direction == IwSrfParamType.iwSrfParamTypeU ? m_data.m_uBasis : m_data.m_vBasis;
        }

        private int Count(IwSrfParamType direction)
        {
            return m_data.ControlPoints.GetLength(direction == IwSrfParamType.iwSrfParamTypeU ? 0 : 1);
        }

        public override IwUVDomain GetNaturalUVDomain()
        {
            return new IwUVDomain(Natural());
        }

        public override IwUVDomain GetUVDomain()
        {
            return new IwUVDomain(m_domain);
        }

        public bool IsRational()
        {
            return m_data.Weights != null;
        }

        public bool IsPeriodic(IwExtent2d domain, IwSrfParamType direction)
        {
            return Basis(direction).IsPeriodic;
        }

        public int GetNumberControlPoints(IwSrfParamType direction)
        {
            return Count(direction);
        }

        public int GetNumberNaturalKnots(IwSrfParamType direction)
        {
            return Basis(direction).Knots.Length;
        }

        /// <summary>Copies the knots from index first to index last into the array given.</summary>
        public void GetKnotsExpert(IwSrfParamType direction, int first, int last, double[] knots)
        {
            double[] k = Basis(direction).Knots;
            for (int i = first; i <= last; i++)
                knots[i - first] = k[i];
        }

        /// <summary>The distinct knots of a direction and their multiplicities.</summary>
        public void GetKnots(IwSrfParamType direction, IwTArray<double> knots, IwTArray<int> multiplicities)
        {
            knots.ReSet();
            multiplicities.ReSet();
            foreach (double k in Basis(direction).Knots)
            {
                if (knots.Size > 0 && knots.GetLast() == k)
                    multiplicities[multiplicities.Size - 1] = multiplicities.GetLast() + 1;
                else
                {
                    knots.Add(k);
                    multiplicities.Add(1);
                }
            }
        }

        /// <summary>The highest multiplicity of an interior knot of a direction (0 when there is none).</summary>
        public int GetMaxInternalKnotMulitplicity(IwSrfParamType direction)
        {
            IwTArray<double> knots = new IwTArray<double>();
            IwTArray<int> mult = new IwTArray<int>();
            GetKnots(direction, knots, mult);
            int max = 0;
            for (int i = 1; i < mult.Size - 1; i++)
                max = Math.Max(max, mult[i]);
            return max;
        }

        /// <summary>The canonical data: degrees, control points (U fastest), form, distinct knots, multiplicities, knot type and weights.</summary>
        public void GetCanonical(out int uDegree, out int vDegree, IwTArray<IwVector3d> points, out IwBSplineSurfaceForm form,
            IwTArray<int> uMultiplicities, IwTArray<int> vMultiplicities, IwTArray<double> uKnots, IwTArray<double> vKnots,
            out IwKnotType knotType, IwTArray<double> weights)
        {
            points.ReSet();
            uMultiplicities.ReSet();
            vMultiplicities.ReSet();
            uKnots.ReSet();
            vKnots.ReSet();
            weights.ReSet();
            uDegree = m_data.m_uBasis.Degree;
            vDegree = m_data.m_vBasis.Degree;
            int nu = Count(IwSrfParamType.iwSrfParamTypeU), nv = Count(IwSrfParamType.iwSrfParamTypeV);
            for (int j = 0; j < nv; j++)
                for (int i = 0; i < nu; i++)
                {
                    points.Add(m_data.ControlPoints[i, j]);
                    if (m_data.Weights != null)
                        weights.Add(m_data.Weights[i, j]);
                }
            form = m_form;
            GetKnots(IwSrfParamType.iwSrfParamTypeU, uKnots, uMultiplicities);
            GetKnots(IwSrfParamType.iwSrfParamTypeV, vKnots, vMultiplicities);
            knotType = m_knotType;
        }

        public void GetControlPoint(IwControlPointFormType form, int uIndex, int vIndex, out IwVector3d point, out double weight)
        {
            point = m_data.ControlPoints[uIndex, vIndex];
            weight = m_data.Weights != null ? m_data.Weights[uIndex, vIndex] : 1.0;
        }

        public override IwVector3d Evaluate(double u, double v)
        {
            IwBasisData ub = m_data.m_uBasis, vb = m_data.m_vBasis;
            int su, sv;
            double[] bu = IwBasis.Evaluate(ub.Knots, ub.Degree, Count(IwSrfParamType.iwSrfParamTypeU), u, out su);
            double[] bv = IwBasis.Evaluate(vb.Knots, vb.Degree, Count(IwSrfParamType.iwSrfParamTypeV), v, out sv);
            IwVector3d p = new IwVector3d();
            double wsum = 0.0;
            for (int i = 0; i < bu.Length; i++)
                for (int j = 0; j < bv.Length; j++)
                {
                    double w = m_data.Weights != null ? m_data.Weights[su + i, sv + j] : 1.0;
                    double f = bu[i] * bv[j] * w;
                    p = p + m_data.ControlPoints[su + i, sv + j] * f;
                    wsum += f;
                }
            return wsum != 0.0 ? p / wsum : p;
        }

        /// <summary>The natural boundary as four curves (model space and uv space) with their orientations.</summary>
        public void CreateNaturalTrimCurves(IwUVDomain domain, IwSrfParamType startDirection, bool unused,
            IwTArray<IwCurve> curves, IwTArray<IwCurve> uvCurves, IwTArray<IwOrientationType> orientations)
        {
            curves.ReSet();
            uvCurves.ReSet();
            orientations.ReSet();
            IwVector2d min = domain.Min, max = domain.Max;
            IwVector2d[] corners =
            {
                new IwVector2d(min.x, min.y), new IwVector2d(max.x, min.y), new IwVector2d(max.x, max.y), new IwVector2d(min.x, max.y)
            };
            IwExtent2d natural = Natural();
            bool isNatural = IwMath.AreSame(min.x, natural.Min.x) && IwMath.AreSame(min.y, natural.Min.y)
                && IwMath.AreSame(max.x, natural.Max.x) && IwMath.AreSame(max.y, natural.Max.y);
            int nu = m_data.ControlPoints.GetLength(0), nv = m_data.ControlPoints.GetLength(1);
            for (int i = 0; i < 4; i++)
            {
                IwVector2d a = corners[i], b = corners[(i + 1) % 4];
                if (isNatural)
                {
                    // The sides of the natural domain are the surface's boundary B-splines (the
                    // outer rows and columns of control points), each running along the loop.
                    switch (i)
                    {
                        case 0: curves.Add(BoundaryCurve(true, 0, false)); break;
                        case 1: curves.Add(BoundaryCurve(false, nu - 1, false)); break;
                        case 2: curves.Add(BoundaryCurve(true, nv - 1, true)); break;
                        default: curves.Add(BoundaryCurve(false, 0, true)); break;
                    }
                }
                else
                    curves.Add(new IwSurfaceIsoCurve(this, a, b));
                uvCurves.Add(new IwLine(new IwVector3d(a.x, a.y, 0), new IwVector3d(b.x, b.y, 0)));
                orientations.Add(IwOrientationType.kSameOrientation);
            }
        }

        /// <summary>The row (alongU) or column of control points at the index given as a B-spline curve.</summary>
        private IwBSplineCurve BoundaryCurve(bool alongU, int fixedIndex, bool reverse)
        {
            IwBasisData basis = alongU ? m_data.m_uBasis : m_data.m_vBasis;
            int n = m_data.ControlPoints.GetLength(alongU ? 0 : 1);
            IwVector3d[] points = new IwVector3d[n];
            double[] weights = m_data.Weights != null ? new double[n] : null;
            for (int i = 0; i < n; i++)
            {
                int src = reverse ? n - 1 - i : i;
                points[i] = alongU ? m_data.ControlPoints[src, fixedIndex] : m_data.ControlPoints[fixedIndex, src];
                if (weights != null)
                    weights[i] = alongU ? m_data.Weights[src, fixedIndex] : m_data.Weights[fixedIndex, src];
            }
            double[] k = basis.Knots;
            double[] knots = new double[k.Length];
            for (int i = 0; i < k.Length; i++)
                knots[i] = reverse ? k[0] + k[k.Length - 1] - k[k.Length - 1 - i] : k[i];
            return new IwBSplineCurve(basis.Degree, points, knots, weights);
        }

        /// <summary>Sets the domain in use (a linear change of the knot values to the domain given).</summary>
        public void Reparameterize(IwExtent2d domain)
        {
            if (domain.IsEmpty)
                return;
            IwExtent2d natural = Natural();
            Rescale(m_data.m_uBasis, natural.Min.x, natural.Max.x, domain.Min.x, domain.Max.x);
            Rescale(m_data.m_vBasis, natural.Min.y, natural.Max.y, domain.Min.y, domain.Max.y);
            m_domain = domain;
        }

        private static void Rescale(IwBasisData basis, double from0, double from1, double to0, double to1)
        {
            double span = from1 - from0;
            if (span == 0.0)
                return;
            for (int i = 0; i < basis.Knots.Length; i++)
                basis.Knots[i] = to0 + (basis.Knots[i] - from0) / span * (to1 - to0);
        }

        /// <summary>Keeps the domain given as the one in use.</summary>
        public void SetUVDomain(IwExtent2d domain)
        {
            if (!domain.IsEmpty)
                m_domain = domain;
        }

        /// <summary>Swaps the U and V directions.</summary>
        public void SwapUV()
        {
            IwVector3d[,] p = m_data.ControlPoints;
            int nu = p.GetLength(0), nv = p.GetLength(1);
            IwVector3d[,] q = new IwVector3d[nv, nu];
            double[,] w = m_data.Weights != null ? new double[nv, nu] : null;
            for (int i = 0; i < nu; i++)
                for (int j = 0; j < nv; j++)
                {
                    q[j, i] = p[i, j];
                    if (w != null)
                        w[j, i] = m_data.Weights[i, j];
                }
            m_data.ControlPoints = q;
            m_data.Weights = w;
            IwBasisData t = m_data.m_uBasis;
            m_data.m_uBasis = m_data.m_vBasis;
            m_data.m_vBasis = t;
            m_domain = new IwExtent2d(new IwVector2d(m_domain.Min.y, m_domain.Min.x), new IwVector2d(m_domain.Max.y, m_domain.Max.x));
        }

        /// <summary>Reverses a direction (0: U, otherwise V).</summary>
        public void Reverse(int direction)
        {
            IwVector3d[,] p = m_data.ControlPoints;
            int nu = p.GetLength(0), nv = p.GetLength(1);
            IwVector3d[,] q = new IwVector3d[nu, nv];
            double[,] w = m_data.Weights != null ? new double[nu, nv] : null;
            for (int i = 0; i < nu; i++)
                for (int j = 0; j < nv; j++)
                {
                    int si = direction == 0 ? nu - 1 - i : i;
                    int sj = direction == 0 ? j : nv - 1 - j;
                    q[i, j] = p[si, sj];
                    if (w != null)
                        w[i, j] = m_data.Weights[si, sj];
                }
            m_data.ControlPoints = q;
            m_data.Weights = w;
            IwBasisData b = direction == 0 ? m_data.m_uBasis : m_data.m_vBasis;
            double[] k = b.Knots;
            double lo = k[0], hi = k[k.Length - 1];
            double[] r = new double[k.Length];
            for (int i = 0; i < k.Length; i++)
                r[i] = lo + hi - k[k.Length - 1 - i];
            b.Knots = r;
        }

        /// <summary>Inserts the knot values given in a direction (Boehm's algorithm, one at a time).</summary>
        public void InsertKnots(IwSrfParamType direction, IwTArray<double> values)
        {
            foreach (double value in values)
                InsertKnot(direction, value);
        }

        private void InsertKnot(IwSrfParamType direction, double t)
        {
            bool alongU = direction == IwSrfParamType.iwSrfParamTypeU;
            IwBasisData b = Basis(direction);
            int p = b.Degree;
            double[] k = b.Knots;
            IwVector3d[,] pts = m_data.ControlPoints;
            int nu = pts.GetLength(0), nv = pts.GetLength(1);
            int n = alongU ? nu : nv;
            int span = p;
            while (span < n - 1 && t >= k[span + 1])
                span++;
            double[] nk = new double[k.Length + 1];
            for (int i = 0; i <= span; i++)
                nk[i] = k[i];
            nk[span + 1] = t;
            for (int i = span + 1; i < k.Length; i++)
                nk[i + 1] = k[i];
            int mu = alongU ? nu + 1 : nu, mv = alongU ? nv : nv + 1;
            IwVector3d[,] np = new IwVector3d[mu, mv];
            double[,] nw = m_data.Weights != null ? new double[mu, mv] : null;
            int other = alongU ? nv : nu;
            for (int o = 0; o < other; o++)
            {
                for (int i = 0; i <= n; i++)
                {
                    IwVector3d pi, pm;
                    double wi, wm;
                    Get(pts, o, Math.Min(i, n - 1), alongU, out pi, out wi);
                    Get(pts, o, Math.Max(i - 1, 0), alongU, out pm, out wm);
                    double a;
                    if (i <= span - p)
                        a = 1.0;
                    else if (i > span)
                        a = 0.0;
                    else
                    {
                        double d = k[i + p] - k[i];
                        a = d == 0.0 ? 0.0 : (t - k[i]) / d;
                    }
                    double w = a * wi + (1 - a) * wm;
                    IwVector3d hp = (pi * wi) * a + (pm * wm) * (1 - a);
                    IwVector3d q = w != 0.0 ? hp / w : hp;
                    if (alongU)
                    {
                        np[i, o] = q;
                        if (nw != null)
                            nw[i, o] = w;
                    }
                    else
                    {
                        np[o, i] = q;
                        if (nw != null)
                            nw[o, i] = w;
                    }
                }
            }
            m_data.ControlPoints = np;
            m_data.Weights = nw;
            b.Knots = nk;
        }

        private void Get(IwVector3d[,] pts, int o, int i, bool alongU, out IwVector3d p, out double w)
        {
            p = alongU ? pts[i, o] : pts[o, i];
            w = m_data.Weights != null ? (alongU ? m_data.Weights[i, o] : m_data.Weights[o, i]) : 1.0;
        }

        /// <summary>A copy of this surface (it is already in B-spline form).</summary>
        public void ApproximateSurface(out IwBSplineSurface approximation, int unused1, int unused2)
        {
            approximation = new IwBSplineSurface(this);
        }

        /// <summary>The approximate model-space lengths of the U and V sides (control polygon).</summary>
        public void ApproximateUVSize(out IwVector2d size)
        {
            IwVector3d[,] p = m_data.ControlPoints;
            int nu = p.GetLength(0), nv = p.GetLength(1);
            double u = 0, v = 0;
            for (int i = 1; i < nu; i++)
                u += p[i, 0].DistanceBetween(p[i - 1, 0]);
            for (int j = 1; j < nv; j++)
                v += p[0, j].DistanceBetween(p[0, j - 1]);
            size = new IwVector2d(u, v);
        }

        /// <summary>The surface is kept clamped; nothing changes.</summary>
        public void UnClampSurfaceIfPeriodic(out bool changed)
        {
            changed = false;
        }
    }

    /// <summary>A straight line in a surface's uv space, seen in model space.</summary>
    [Serializable]
    internal class IwSurfaceIsoCurve : IwCurve
    {
        private readonly IwSurface m_surface;
        private readonly IwVector2d m_a;
        private readonly IwVector2d m_b;

        public IwSurfaceIsoCurve(IwSurface surface, IwVector2d a, IwVector2d b)
        {
            m_surface = surface;
            m_a = a;
            m_b = b;
        }

        public override IwExtent1d NaturalInterval
        {
            get { return new IwExtent1d(0.0, 1.0); }
        }

        public override IwVector3d Evaluate(double t)
        {
            IwVector2d uv = m_a + (m_b - m_a) * t;
            return m_surface.Evaluate(uv.x, uv.y);
        }
    }

    /// <summary>A plane as a bilinear B-spline surface: origin, X and Y directions, uv scale and domain.</summary>
    [Serializable]
    public class IwBSPlane : IwBSplineSurface
    {
        private readonly IwVector3d m_origin;
        private readonly IwVector3d m_x;
        private readonly IwVector3d m_y;

        /// <summary>The plane at origin with the X axis and a Y direction given; uv (1, 1) is the point origin + X * scale.x + Y * scale.y.</summary>
        public IwBSPlane(IwVector3d origin, IwVector3d xAxis, IwVector3d yAxis, IwVector2d scale, IwExtent2d domain)
            : base(1, 1, new IwVector3d[2, 2], new[] { 0.0, 0.0, 1.0, 1.0 }, new[] { 0.0, 0.0, 1.0, 1.0 }, null)
        {
            m_origin = origin;
            IwVector3d x = xAxis.Normalized();
            IwVector3d y = (yAxis - x * yAxis.Dot(x)).Normalized();
            double sx = scale.x == 0 ? 1.0 : scale.x, sy = scale.y == 0 ? 1.0 : scale.y;
            m_x = x * sx;
            m_y = y * sy;
            TrimWithDomain(domain.IsEmpty ? new IwExtent2d(new IwVector2d(0, 0), new IwVector2d(1, 1)) : domain);
        }

        /// <summary>The uv point of the plane nearest the model point given.</summary>
        public void DropPoint(IwVector3d point, out IwVector2d uv)
        {
            IwVector3d d = point - m_origin;
            uv = new IwVector2d(d.Dot(m_x) / m_x.Dot(m_x), d.Dot(m_y) / m_y.Dot(m_y));
        }

        /// <summary>Makes the plane cover the uv domain given.</summary>
        public void TrimWithDomain(IwExtent2d domain)
        {
            if (domain.IsEmpty)
                return;
            IwVector2d a = domain.Min, b = domain.Max;
            IwVector3d[,] p = m_data.ControlPoints;
            p[0, 0] = m_origin + m_x * a.x + m_y * a.y;
            p[1, 0] = m_origin + m_x * b.x + m_y * a.y;
            p[0, 1] = m_origin + m_x * a.x + m_y * b.y;
            p[1, 1] = m_origin + m_x * b.x + m_y * b.y;
            m_data.m_uBasis.Knots = new[] { a.x, a.x, b.x, b.x };
            m_data.m_vBasis.Knots = new[] { a.y, a.y, b.y, b.y };
            m_domain = domain;
        }
    }
}
