// Stand-in for the vendor's host adapter (TeltaZo.Adapters.SolidWorks.SolidManagement): the enable states a command item reports.
namespace TeltaZo.Adapters.SolidWorks.SolidManagement
{
    /// <summary>
    /// What an enable callback returns for a command-manager item; the names carry their values.
    /// </summary>
    public enum CommandManagerItemEnableState
    {
        disable0 = 0,
        enable1 = 1
    }
}
