// Stand-in for the vendor framework's static UI callback facade: forwards to the installed callback.
namespace TeltaZo.SubdivisionLibrary.GlobalFramework
{
    using TeltaZo.Platform;

    /// <summary>
    /// Static access to the host's UI callback (<see cref="TeltaZo.Platform.GlobalFramework.UICallback"/>).
    /// </summary>
    public static class UICallback
    {
        private static AbstractUICallback Callback
        {
            get { return TeltaZo.Platform.GlobalFramework.UICallback; }
        }

        public static void RepaintMainWindow()
        {
            Callback.RepaintMainWindow();
        }

        public static bool CanExecuteUICommand(string label)
        {
            return Callback.CanExecuteUICommand(label);
        }

        public static void ExecuteUICommand(string label)
        {
            Callback.ExecuteUICommand(label);
        }

        public static void ConnectDuplicateUI(string label)
        {
            Callback.ConnectDuplicateUI(label);
        }

        public static void ClearContextMenu(bool force)
        {
            Callback.ClearContextMenu(force);
        }

        public static void LoadSubObjectContextMenu(object editObject, int x, int y)
        {
            Callback.LoadSubObjectContextMenu(editObject, x, y);
        }

        public static string GetCommandTooltip(string label)
        {
            return Callback.GetCommandTooltip(label);
        }

        public static void SetPropertyGridObject(object obj, string title, bool show)
        {
            Callback.SetPropertyGridObject(obj, title, show);
        }

        public static void ResetOverrideCursor()
        {
            Callback.ResetOverrideCursor();
        }
    }
}
