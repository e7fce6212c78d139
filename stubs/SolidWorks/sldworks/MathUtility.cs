// Stand-in declarations of the CAD host's math API (sldworks): points, vectors and transforms, as far as the
// add-in calls them.
namespace SolidWorks.Interop.sldworks
{
    /// <summary>Makes math points.</summary>
    public interface MathUtility
    {
        /// <summary>A point from x, y, z.</summary>
        object CreatePoint(object arrayData);
    }

    /// <summary>A point.</summary>
    public interface MathPoint
    {
        /// <summary>x, y, z.</summary>
        double[] ArrayData { get; }
    }

    /// <summary>A vector.</summary>
    public interface MathVector
    {
        /// <summary>x, y, z.</summary>
        double[] ArrayData { get; }
    }

    /// <summary>A transform: rotation, translation and scale.</summary>
    public interface MathTransform
    {
        /// <summary>The 16 values: 9 rotation, 3 translation, 1 scale, 3 unused.</summary>
        double[] ArrayData { get; }

        /// <summary>The transform's x, y and z axes, translation (MathVector) and scale.</summary>
        void GetData2(ref object xAxis, ref object yAxis, ref object zAxis, ref object translation, ref double scale);

        /// <summary>The inverse transform.</summary>
        MathTransform IInverse();
    }
}
