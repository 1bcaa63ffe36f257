using System.Collections;

namespace Infragistics
{
    // Class holds metadata associated with transaction clossing evnet
    internal class TransactonClosedMetadata
    {
        public bool Committed
        {
            get;
            private set;
        }

        public TransactonClosedMetadata(bool committed)
        {
            this.Committed = committed;
        }
    }

    /// <summary>
    /// Implements IUndoRedoTransaction
    /// Represents transaction which contains undo/redo events.
    /// Once committed all undo items are treated as one.
    /// </summary>
    internal class UndoRedoTransaction : IUndoRedoTransaction
    {
        #region Members
        private IUndoRedoTransactionObserver _observer;

        #endregion // Members

        #region Properties

        public string TransactionName { get; private set; }

        private ArrayList Items { get; set; }

        private IUndoRedoItemsCollection ParentUndoRedoItems { get; set; }

        #endregion // Properties

        #region Constructor

        public UndoRedoTransaction(string transactionName, IUndoRedoItemsCollection parentUndoRedoItems)
        {
            this.Items = new ArrayList();
            this.TransactionName = transactionName;
            this.ParentUndoRedoItems = parentUndoRedoItems;
        }

        #endregion // Constructor

        #region IUndoRedoTransaction Members
        /// <summary>
        /// Is transaction closed
        /// </summary>
        public bool IsClosed { get; private set; }

        /// <summary>
        /// Add UndoRedoItem
        /// </summary>
        /// <param name="undoRedoItem">The IUndoRedoItem to be added to transaction</param>
        public void AddUndoRedo(IUndoRedoItem undoRedoItem)
        {
            this.Items.Add(undoRedoItem);
        }

        public void RegisterObserver(IUndoRedoTransactionObserver observer)
        {
            this._observer = observer;
        }

        /// <summary>
        /// Commit changes in UndoRedoManager
        /// </summary>
        public void Commit()
        {
            // A closed transaction cannot be committed again or rolled back.
            this.VerifyCanCommit();

            // An empty transaction leaves no history entry but still closes.
            this.AddToParentUndoRedoItems();

            this.CloseTransaction(true);
        }

        /// <summary>
        /// Undo all changed in the transaction
        /// </summary>
        public void Rollback()
        {
            // The changes are reverted at once and the items dropped, so nothing reaches the
            // parent history.
            this.VerifyCanRollback();

            this.UndoChanges();

            this.ClearUndoRedoItems();

            this.CloseTransaction(false);
        }

        /// <summary>
        /// Executes the undo when a transaction is encountered
        /// </summary>
        public void ExecuteUndo()
        {
            this.UndoChanges();
        }

        /// <summary>
        /// Executes the redo when a transaction is encountered
        /// </summary>
        public void ExecuteRedo()
        {
            // Redo replays in the original order, the opposite of undo.
            for (int i = 0; i < this.Items.Count; i++)
            {
                ((IUndoRedoItem)this.Items[i]).ExecuteRedo();
            }
        }

        #endregion // IUndoRedoTransaction Members

        #region Private Methods

        private void AddToParentUndoRedoItems()
        {
            if (this.Items.Count > 0)
            {
                this.ParentUndoRedoItems.AddUndoRedo(this);
            }
        }

        private void UndoChanges()
        {
            // IUndoRedoItem's must be reverted in reverse order.
            for (int i = this.Items.Count - 1; i >= 0; i--)
            {
                ((IUndoRedoItem)this.Items[i]).ExecuteUndo();
            }
        }

        private void CloseTransaction(bool isCommitted)
        {
            this.IsClosed = true;

            if (this._observer != null)
            {
                this._observer.TransactionClosed(this, new TransactonClosedMetadata(isCommitted));
            }
        }

        private void ClearUndoRedoItems()
        {
            this.Items.Clear();
        }

        private void VerifyCanRollback()
        {
            if (this.IsClosed)
            {
                throw new UndoRedoException(string.Format("Cannot rollback closed transaction: '{0}'", this.TransactionName));
            }
        }

        private void VerifyCanCommit()
        {
            if (this.IsClosed)
            {
                throw new UndoRedoException(string.Format("Cannot commit closed transaction: '{0}'", this.TransactionName));
            }
        }

        #endregion // Private Methods
    }
}
