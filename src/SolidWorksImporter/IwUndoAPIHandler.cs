using SolidWorks.Interop.swpublished;
using SolidWorks.Interop.sldworks;
using TeltaZo;
using TeltaZo.SubdivisionLibrary;

namespace SolidWorksImporter
{
    /// <summary>
    /// Undo handler that forwards the host's undo requests to the editor
    /// </summary>
    public class IwUndoAPIHandler : ISwUndoAPIHandler
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes the Undo object with the editor passed in
        /// </summary>
        /// <param name="editor"></param>
        public IwUndoAPIHandler(SubdivisionEditor editor)
        {
            this.Editor = editor;
        }

        #endregion // Construction and Destruction

        #region DoUndo Members

        /// <summary>
        /// Implementation of the editor's Undo Last Operation
        /// </summary>
        public void DoUndo()
        {
            // Undo requests are ignored outside editing mode, so host undo does not reach the
            // editor when no SubD is being edited.
            if (Editor.IsEditingMode)
            {
                Editor.UndoCommand(false);
                // Registers a new host undo object after undoing, so that the next host undo again
                // reaches this handler.
                SwUtilities.SetSWUndoObject();
            }
        }

        /// <summary>
        /// Reserved for performing reset operations
        /// </summary>
        public void UndoReSet()
        {
        }

        public SubdivisionEditor Editor { get; private set; }

        #endregion // DoUndo Members
    }
}
