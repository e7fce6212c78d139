using TeltaZo.Platform;

namespace SolidWorksImporter
{
    /// <summary>
    /// Finds the command the current tool edits: the working command of the edited object's
    /// current command mode, under the command-mode distributor (see UIBridgeGroup.BridgeMode).
    /// </summary>
    internal static class UIToolCommand
    {
        /// <summary>
        /// The current tool's command when it is a <typeparamref name="T"/>; null outside the
        /// distributor, with no tool running, or for another command.
        /// </summary>
        public static T Current<T>() where T : class
        {
            VPGACommandModeDistributor distributor = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
            if (distributor == null || distributor.CommandModeMgr == null)
                return null;

            AbstractCommandMode mode = distributor.CommandModeMgr.CurrentCommandMode;
            return mode == null ? null : mode.Command as T;
        }
    }
}
