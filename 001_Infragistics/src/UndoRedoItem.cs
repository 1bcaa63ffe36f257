/*
 * Wraps a pair of undo and redo callbacks as one item. Either callback may be null, and then the
 * matching Execute method does nothing.
 */
namespace Infragistics
{
    internal class UndoRedoItem : IUndoRedoItem
    {
        #region Properties

        private ExecutionBlock UndoAction { get; set; }

        private ExecutionBlock RedoAction { get; set; }

        #endregion  // Properties

        #region Constructor

        public UndoRedoItem(ExecutionBlock undo, ExecutionBlock redo)
        {
            this.UndoAction = undo;
            this.RedoAction = redo;
        }

        #endregion // Constructor

        #region Operations

        public void ExecuteRedo()
        {
            if (this.RedoAction != null)
            {
                // The item keeps no state, so each call runs the action again without checking
                // order.
                this.RedoAction();
            }
        }

        public void ExecuteUndo()
        {
            if (this.UndoAction != null)
            {
                this.UndoAction();
            }
        }

        #endregion
    }
}
