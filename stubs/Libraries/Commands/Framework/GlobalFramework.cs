// Stand-in for the vendor framework's global entry point: holds the installed UI callback.
namespace TeltaZo.Platform
{
    /// <summary>
    /// The framework's globals: the UI callback the host installs.
    /// </summary>
    public class GlobalFramework
    {
        private static AbstractUICallback s_uiCallback;

        /// <summary>
        /// The host's UI callback. A framework without a host gets a callback that draws nothing.
        /// </summary>
        public static AbstractUICallback UICallback
        {
            get
            {
                if (s_uiCallback == null)
                {
                    s_uiCallback = new DefaultUICallback();
                }
                return s_uiCallback;
            }
            set
            {
                s_uiCallback = value;
            }
        }

        /// <summary>
        /// The callback used before a host installs its own.
        /// </summary>
        private sealed class DefaultUICallback : AbstractUICallback
        {
        }
    }
}
