// Stand-in for the vendor's icon index enums (TeltaZo.Power.Platform): names of icons, numbered from 0 in the order the add-in first names them.
namespace TeltaZo.Power.Platform
{
    /// <summary>
    /// Icon indices; the add-in casts them to int as indices into its icon strips.
    /// </summary>
    public enum FileMenuIconsList
    {
        ToolsMenu
    }
}
