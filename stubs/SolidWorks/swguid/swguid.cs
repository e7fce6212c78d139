// Stand-in for the CAD host's GUID namespace (swguid): the add-in imports the namespace but calls nothing in it.
namespace SolidWorks.Interop.swguid
{
    /// <summary>
    /// Empty holder: a namespace exists in a compiled assembly only through a type, and SwUtilities.UnitsAndBitmaps.cs
    /// imports this one.
    /// </summary>
    public static class swGuidNamespace
    {
    }
}
