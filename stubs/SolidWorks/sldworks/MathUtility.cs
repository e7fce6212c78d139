// Stand-in declarations of the CAD host's math API, as far as the add-in calls them.
namespace SolidWorks.Interop.sldworks
{
    public interface MathPoint
    {
    }

    public interface MathVector
    {
    }
}
