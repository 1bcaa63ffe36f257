/*
 * Callback contracts for driving undo and redo, and for reporting an action with its sender.
 */
namespace Infragistics;

public interface CPUndoRedoDelegate
{
    bool CanUndo();
    bool CanRedo();
    void Undo();
    void Redo();
}

public interface CPObjectDelegate
{
    void ActionOccurred(object sender, object data);
}
