// Stand-in for the vendor's licence server client: it always refuses. Nothing passes it.
// In the global namespace: UILicensing.cs imports no vendor namespace, so this is the one place all its callers reach.

/// <summary>
/// Licence checks. The stand-in has no licence server: every check, upgrade and deactivation is refused,
/// and the values passed by reference are handed back unchanged.
/// </summary>
public static class LicenseInterface
{
    /// <summary>
    /// Checks the licence of a product. Always refused: returns false, leaves <paramref name="licenseField"/> as it was.
    /// </summary>
    public static bool CheckProduct(int product, ref int licenseField)
    {
        return false;
    }

    /// <summary>
    /// Upgrades the licence. Always refused: returns false, leaves <paramref name="licenseField"/> as it was.
    /// </summary>
    public static bool UpgradeWrapper(ref int licenseField)
    {
        return false;
    }

    /// <summary>
    /// Deactivates the licence. Always refused: returns false.
    /// </summary>
    public static bool DeactivateWrapper()
    {
        return false;
    }
}

namespace TeltaZo.SubdivisionLibrary.Resources
{
    /// <summary>
    /// Editions a licence field can carry. Flags: the add-in tests each with a bitwise and.
    /// </summary>
    [System.Flags]
    public enum LicenseFlag
    {
        Educational = 1 << 0,
        NfrReseller = 1 << 1,
        RurbanExtend = 1 << 2,
        PowerSurfacingStd = 1 << 3,
        PowerSubD = 1 << 4,
        PowerSurfacing = 1 << 5
    }
}
