namespace Infragistics
{
    /// <summary>
    /// This class is used to store undo/redo items added via the UndoRedoManager
    /// It is a wrapper over the UndoRedo class.
    /// </summary>
    internal class UndoRedoStorage : IUndoRedoItemsCollection
    {
        #region Properties

        private UndoRedo UndoRedo { get; set; }

        #endregion // Properties

        #region Constructor

        public UndoRedoStorage(UndoRedo undoRedo)
        {
            this.UndoRedo = undoRedo;
        }

        #endregion // Constructor

        #region IUndoRedoItemsCollection Members

        public void AddUndoRedo(IUndoRedoItem item)
        {
            this.UndoRedo.AddItemToUndoStack(item);
        }

        #endregion

        #region Operations
        /// <summary>
        /// Forces rollback
        /// </summary>
        public void Rollback()
        {
            // rollback forced by starting rollback observer operation but not adding anything to it
            this.UndoRedo.IsRollback = true;
            this.UndoRedo.IsRollback = false;
        }

        #endregion
    }
}
