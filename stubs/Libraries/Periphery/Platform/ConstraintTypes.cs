// Stand-in for the vendor's surface-constraint kinds (TeltaZo.SubdivisionLibrary): the add-in lists their names in combo boxes.
namespace TeltaZo.SubdivisionLibrary
{
    /// <summary>
    /// Kinds of a surface constraint. The add-in names no value; it lists the names and selects index 0
    /// (UISurfaceConstraint.cs:69-71), so one value with a neutral name is declared.
    /// </summary>
    public enum ConstraintType
    {
        Value0
    }

    /// <summary>
    /// Kinds of a one-off (tangency) constraint. The add-in names no value; it lists the names, selects
    /// index 1 (UISurfaceConstraint.cs:76) and relies on values running 0, 1, 2 (UITangencyOverrideGroup.cs:73),
    /// so three values with neutral names are declared.
    /// </summary>
    public enum OneOffConstraintType
    {
        Value0,
        Value1,
        Value2
    }
}
