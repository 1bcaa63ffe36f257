/*
 * Undo/redo contracts: IUndoRedo records paired undo and redo blocks on two stacks, can group
 * changes into named transactions that end in Commit or Rollback, and reports whether an undo,
 * redo or rollback is running. A transaction extends the item interface, so it can be undone or
 * redone as a single item. The observer and collection interfaces carry no access modifier, so
 * they are internal to the assembly.
 */
namespace Infragistics
{
    public interface IUndoRedo
    {
        void AddUndoRedo(ExecutionBlock undo, ExecutionBlock redo);

        void Undo();
        void Redo();
        bool CanUndo { get; }
        bool CanRedo { get; }

        bool IsUndo { get; }
        bool IsRedo { get; }
        bool IsRollback { get; }

        System.Collections.Generic.Stack<object> UndoStack { get; }
        System.Collections.Generic.Stack<object> RedoStack { get; }

        IUndoRedoTransaction BeginTransaction(string transactionName);
        IUndoRedoTransaction CurrentTransaction { get; }
    }

    public interface IUndoRedoItem
    {
        void ExecuteUndo();
        void ExecuteRedo();
    }

    public interface IUndoRedoTransaction : IUndoRedoItem
    {
        string TransactionName { get; }

        bool IsClosed { get; }

        void Commit();
        void Rollback();
    }

    interface IUndoRedoTransactionObserver
    {
        void TransactionClosed(IUndoRedoTransaction tr, TransactonClosedMetadata args);
    }

    interface IUndoRedoItemsCollection
    {
        void AddUndoRedo(IUndoRedoItem item);
    }
}
