// Stand-in for the vendor framework's UI callback: the host side of the framework (repaint, menus, property grid)
// and the default dispatch of UI commands through the framework's command table.
namespace TeltaZo.Platform
{
    using System;

    /// <summary>
    /// The host side of the framework. The add-in derives its own callback from this class and installs it
    /// as <see cref="GlobalFramework.UICallback"/>; the framework calls it to redraw, show menus and run commands.
    /// </summary>
    public abstract class AbstractUICallback
    {
        /// <summary>
        /// Redraws the main window. The base class has no window to draw.
        /// </summary>
        public virtual void RepaintMainWindow()
        {
        }

        /// <summary>
        /// Answers whether the command with the given label can run now, from the framework's command table.
        /// </summary>
        public virtual bool CanExecuteUICommand(string label)
        {
            return CommandTable.CanExecute(label);
        }

        /// <summary>
        /// Runs the command with the given label through the framework's command table: the command is put
        /// on the command stack and the main window is redrawn.
        /// </summary>
        public virtual void ExecuteUICommand(string label)
        {
            if (CommandTable.Execute(label))
            {
                RepaintMainWindow();
            }
        }

        /// <summary>
        /// Connects the duplicate UI elements (other buttons of the same command) to the command just run.
        /// </summary>
        public virtual void ConnectDuplicateUI(string label)
        {
        }

        /// <summary>
        /// Closes the context menu.
        /// </summary>
        public virtual void ClearContextMenu(bool force)
        {
        }

        /// <summary>
        /// Shows the context menu for the sub-objects of the given object at the given position.
        /// </summary>
        public virtual void LoadSubObjectContextMenu(object editObject, int x, int y)
        {
        }

        /// <summary>
        /// Returns the tooltip of the command with the given label; the label itself where the host has none.
        /// </summary>
        public virtual string GetCommandTooltip(string label)
        {
            return label;
        }

        /// <summary>
        /// Shows an object in the property grid.
        /// </summary>
        public virtual void SetPropertyGridObject(object obj, string title, bool show)
        {
        }

        /// <summary>
        /// Closes the property grid.
        /// </summary>
        public virtual void ClosePropertyGrid()
        {
        }

        /// <summary>
        /// Shows the text of the selection viewer.
        /// </summary>
        public virtual void SetSelectionViewerStatus(string status)
        {
        }

        /// <summary>
        /// Drops a cursor that a command mode put over the view.
        /// </summary>
        public virtual void ResetOverrideCursor()
        {
        }
    }
}
