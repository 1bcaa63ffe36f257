/*
 * Records undo and redo actions on two stacks and replays them. AddUndoRedo wraps a pair of blocks
 * in an item and sends it to the open transaction, or onto the undo stack when none is open. Undo
 * pops an item, runs its undo block and moves the item to the redo stack; Redo does the reverse.
 * BeginTransaction opens a transaction that reports back through TransactionClosed, which clears
 * it.
 */
namespace Infragistics
{
    /// <summary>
    /// Undo and redo stacks of IUndoRedoItem. While a transaction is open, new items go into it,
    /// and a committed transaction reaches the undo stack as one item.
    /// </summary>
    public class UndoRedo : IUndoRedo, IUndoRedoTransactionObserver
    {
        /// <summary>
        /// Null when no transaction is open; a second BeginTransaction replaces the first as the
        /// place where new items go.
        /// </summary>
        private UndoRedoTransaction _currentTransaction;

        public UndoRedo()
        {
            UndoStack = new Stack<object>();
            RedoStack = new Stack<object>();
        }

        public Stack<object> UndoStack { get; private set; }

        public Stack<object> RedoStack { get; private set; }

        public bool CanUndo => UndoStack.Count > 0;

        public bool CanRedo => RedoStack.Count > 0;

        public bool IsUndo { get; private set; }

        public bool IsRedo { get; private set; }

        public bool IsRollback { get; internal set; }

        public IUndoRedoTransaction CurrentTransaction => _currentTransaction;

        public void AddUndoRedo(ExecutionBlock undo, ExecutionBlock redo)
        {
            UndoRedoItem item = new UndoRedoItem(undo, redo);
            if (_currentTransaction != null)
            {
                _currentTransaction.AddUndoRedo(item);
            }
            else
            {
                AddItemToUndoStack(item);
            }
        }

        /// <summary>
        /// A new item drops the redo history.
        /// </summary>
        internal void AddItemToUndoStack(IUndoRedoItem item)
        {
            UndoStack.Push(item);
            RedoStack.Clear();
        }

        public void Undo()
        {
            if (CanUndo)
            {
                IUndoRedoItem item = (IUndoRedoItem)UndoStack.Pop();
                // IsUndo is true only while the undo block runs, and finally resets it even if the
                // block throws; in that case the popped item goes onto neither stack.
                IsUndo = true;
                try
                {
                    item.ExecuteUndo();
                }
                finally
                {
                    IsUndo = false;
                }
                RedoStack.Push(item);
            }
        }

        public void Redo()
        {
            if (CanRedo)
            {
                IUndoRedoItem item = (IUndoRedoItem)RedoStack.Pop();
                IsRedo = true;
                try
                {
                    item.ExecuteRedo();
                }
                finally
                {
                    IsRedo = false;
                }
                // Pushed directly, not through AddItemToUndoStack, so the rest of the redo history
                // survives a redo.
                UndoStack.Push(item);
            }
        }

        public IUndoRedoTransaction BeginTransaction(string transactionName)
        {
            UndoRedoTransaction transaction = new UndoRedoTransaction(transactionName, new UndoRedoStorage(this));
            // As observer, this object hears when the transaction closes and can stop sending
            // items to it.
            transaction.RegisterObserver(this);
            _currentTransaction = transaction;
            return transaction;
        }

        void IUndoRedoTransactionObserver.TransactionClosed(IUndoRedoTransaction tr, TransactonClosedMetadata args)
        {
            // Only the current transaction is cleared, so a close from an earlier, replaced
            // transaction leaves the newer one open.
            if (_currentTransaction == tr)
            {
                _currentTransaction = null;
            }
        }
    }
}
