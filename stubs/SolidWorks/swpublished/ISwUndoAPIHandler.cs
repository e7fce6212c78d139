// Stand-in for the CAD host's published undo interface, which the add-in's IwUndoAPIHandler implements.
namespace SolidWorks.Interop.swpublished
{
    /// <summary>Undo/redo callbacks for an API undo object registered with the document.</summary>
    public interface ISwUndoAPIHandler
    {
        /// <summary>The host's undo reached this object.</summary>
        void DoUndo();

        /// <summary>The host resets the undo object.</summary>
        void UndoReSet();
    }
}
