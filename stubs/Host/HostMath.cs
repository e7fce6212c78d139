// Stand-in for the CAD host's math utility: points, vectors and transforms that keep the numbers given them.
using System;
using SolidWorks.Interop.sldworks;

namespace Host
{
    /// <summary>Makes points from coordinates.</summary>
    public class HostMathUtility : MathUtility
    {
        public object CreatePoint(object arrayData)
        {
            return new HostMathPoint((double[])arrayData);
        }
    }

    /// <summary>A point: x, y, z.</summary>
    public class HostMathPoint : MathPoint
    {
        public HostMathPoint(double[] data)
        {
            ArrayData = (double[])data.Clone();
        }

        public double[] ArrayData { get; private set; }

        public override string ToString()
        {
            return "(" + string.Join(", ", ArrayData) + ")";
        }
    }

    /// <summary>A vector: x, y, z.</summary>
    public class HostMathVector : MathVector
    {
        public HostMathVector(double x, double y, double z)
        {
            ArrayData = new[] { x, y, z };
        }

        public double[] ArrayData { get; private set; }
    }

    /// <summary>
    /// A transform kept as 16 values: the 3x3 rotation by rows (x axis, y axis, z axis), the translation, the
    /// scale and three unused values.
    /// </summary>
    public class HostMathTransform : MathTransform
    {
        public HostMathTransform(double[] data)
        {
            ArrayData = (double[])data.Clone();
        }

        /// <summary>A transform from three axes and an origin (scale 1).</summary>
        public static HostMathTransform FromAxes(double[] x, double[] y, double[] z, double[] origin)
        {
            return new HostMathTransform(new double[] { x[0], x[1], x[2], y[0], y[1], y[2], z[0], z[1], z[2], origin[0], origin[1], origin[2], 1, 0, 0, 0 });
        }

        public double[] ArrayData { get; private set; }

        public void GetData2(ref object xAxis, ref object yAxis, ref object zAxis, ref object translation, ref double scale)
        {
            double[] d = ArrayData;
            xAxis = new HostMathVector(d[0], d[1], d[2]);
            yAxis = new HostMathVector(d[3], d[4], d[5]);
            zAxis = new HostMathVector(d[6], d[7], d[8]);
            translation = new HostMathVector(d[9], d[10], d[11]);
            scale = d[12];
        }

        /// <summary>The inverse: transposed rotation, translation -R^T t / s, scale 1 / s.</summary>
        public MathTransform IInverse()
        {
            double[] d = ArrayData;
            double s = d[12] == 0 ? 1 : d[12];
            double[] r = { d[0], d[3], d[6], d[1], d[4], d[7], d[2], d[5], d[8] };
            double[] t = new double[3];
            for (int i = 0; i < 3; i++)
            {
                t[i] = -(r[i * 3] * d[9] + r[i * 3 + 1] * d[10] + r[i * 3 + 2] * d[11]) / s;
            }

            return new HostMathTransform(new double[] { r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7], r[8], t[0], t[1], t[2], 1 / s, 0, 0, 0 });
        }
    }
}
