using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;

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

        /// <summary>
        /// Sends (or runs again) the current tool's command with its present parameters, then
        /// repaints. Does nothing when no tool is running.
        /// </summary>
        public static void SendCurrent()
        {
            VPGACommandModeDistributor distributor = Global.CommandModeController.CurrentCommandMode as VPGACommandModeDistributor;
            if (distributor == null || distributor.CommandModeMgr == null)
                return;

            VPGAToolCmdMode mode = distributor.CommandModeMgr.CurrentCommandMode as VPGAToolCmdMode;
            if (mode != null)
            {
                mode.SendCurrentCommand();
                AbstractExecutive.IconsNeedUpdate = true;
                GlobalFramework.UICallback.RepaintMainWindow();
            }
        }
    }
}
