/*
 * Keeps a linear undo/redo history in a list with a cursor, _currentIndex, which points at the
 * applied entry or is -1 when none is applied. Push drops every entry after the cursor before
 * appending, so a new change discards the redo branch. In the backing-store methods the entries
 * are JSON change strings. SetupWithDoc must run first to record the base document.
 * PushChangesFromDocument adds a snapshot when the changes differ from _prevChanges, and
 * ApplyChangesToDocument clones the base and applies the current snapshot.
 */
namespace Infragistics
{
    public class CPUndoRedoManager
    {
        private CPList _stack;
        private int _currentIndex;

        private ActivityTrackingBackingStore _backupDoc;

        /// <summary>
        /// Holds the JSON of the changes last pushed or applied, and is compared with the next
        /// snapshot so duplicates are not pushed.
        /// </summary>
        private string _prevChanges;

        public CPUndoRedoManager()
        {
            _stack = new CPList();
            _currentIndex = -1;
        }

        public void Reset()
        {
            this._stack.Clear();
            this._currentIndex = -1;
        }

        public void Push(object val)
        {
            // The cursor moves first so the cleanup starts at the new position. For example, with
            // 3 entries and the cursor at 0, the cursor moves to 1, entries 1 and 2 are removed,
            // and the value lands at index 1.
            this._currentIndex++;

            this.CleanStackToCurrent();

            this._stack.Add(val);
        }

        /// <summary>
        /// Removes every entry from _currentIndex onward. Removing at the same index works because
        /// later entries shift down.
        /// </summary>
        private bool CleanStackToCurrent()
        {
            bool anyRemoved = false;
            int count = _stack.Count;
            if (count > _currentIndex)
            {
                int maxStackItemsToRemove = count - _currentIndex;
                for (int i = 0; i < maxStackItemsToRemove; i++)
                {
                    _stack.RemoveAt(_currentIndex);
                    anyRemoved = true;
                }
            }

            return anyRemoved;
        }

        public bool PopToCurrent()
        {
            bool anyRemoved = false;
            if (this.CanRedo())
            {
                // Shifts the cursor forward so the cleanup keeps the current entry, then restores
                // it. For example, 4 entries with the cursor at 1 leave entries 0 and 1.
                _currentIndex++;
                anyRemoved = CleanStackToCurrent();
                _currentIndex--;
            }

            return anyRemoved;
        }

        public bool Undo()
        {
            if (this.CanUndo())
            {
                // Undo only moves the cursor; the entries stay in the list so Redo can step back
                // onto them. At -1, GetCurrent returns null.
                this._currentIndex--;
                return true;
            }

            return false;
        }

        public bool Redo()
        {
            if (this.CanRedo())
            {
                this._currentIndex++;
                return true;
            }

            return false;
        }

        public bool CanRedo()
        {
            int count = _stack.Count - 1;
            return _currentIndex < count;
        }

        public bool CanUndo()
        {
            return (_currentIndex >= 0);
        }

        public object GetCurrent()
        {
            if (_currentIndex >= 0)
            {
                return _stack[_currentIndex];
            }

            return null;
        }

        public CPList GetCurrentReplayStack()
        {
            CPList stack = new CPList();
            // Copies entries 0 through the cursor and leaves out the undone ones; the result is
            // empty when the cursor is -1.
            for (int i = 0; i <= this._currentIndex; i++)
            {
                stack.Add(_stack[i]);
            }

            return stack;
        }

        public void SetReplayStack(CPList list)
        {
            this.Reset();
            if (list != null)
            {
                this._stack = ArrayUtility.CopyCPList(list);
                // Every loaded entry counts as applied.
                this._currentIndex = this._stack.Count - 1;
            }
        }
        #region Backing Store Interaction

        public ActivityTrackingBackingStore SetupWithDoc(ActivityTrackingBackingStore document)
        {
            // first: load in any changes on the document so we have the correct starting state.
            if (document.UndoRedoStack != null && document.UndoRedoStack.Count > 0)
            {
                this.SetReplayStack(document.UndoRedoStack);

                // When the document carries a history, its original store becomes the base after
                // it receives the document's non-stored fields.
                var originalDoc = document.OriginalPropertyStore;
                document.TransferNonStoredFieldsTo(false, originalDoc);
                document = originalDoc;
            }

            _backupDoc = document.CloneObject(false);

            // With a loaded history the result is the base plus the current entry; otherwise it is
            // a plain clone of the base.
            if (this.CanUndo())
            {
                // apply any chagnes currently on the stack
                return this.ApplyChangesToDocument(null);
            }
            else
            {
                return document.CloneObject(false);
            }
        }

        public bool PushChangesFromDocument(ActivityTrackingBackingStore document)
        {
            ActivityTrackingBackingStore changesDoc = document.ResolveDocumentWithChanges();
            if (changesDoc == null && _prevChanges != null)
            {
                // If the changes were cleared, an empty temporary store is used so that the return
                // to no changes is pushed as its own entry.
                changesDoc = new TempActivityTrackingBackingStore(document.ContextId, null);
            }

            if (changesDoc != null)
            {
                string currStr = changesDoc.ConvertToString();
                if (!CPStringUtility.AreStringsEqual(_prevChanges, currStr))
                {
                    // Differing text alone does not push: snapshots whose parsed JSON compares
                    // equal are skipped.
                    if (_prevChanges == null || !ArrayUtility.CompareObjects(
                        CPJSONObject.CreateFromString(_prevChanges).JSONObject,
                        changesDoc.JSONObject))
                    {
                        this._prevChanges = currStr;
                        this.Push(currStr);

                        return true;
                    }
                }
            }

            return false;
        }


        public ActivityTrackingBackingStore ApplyChangesToDocument(ActivityTrackingBackingStore prevDoc)
        {
            // clone the backup doc  and apply the changes (if we have any)
            ActivityTrackingBackingStore clonedDoc = this._backupDoc.CloneObject(false);

            // Keeps _prevChanges in step with the applied entry; after an undo to -1 it becomes
            // null.
            this._prevChanges = (string)this.GetCurrent();
            if (_prevChanges != null)
            {
                clonedDoc.UpdatePartial(CPJSONObject.CreateFromString(_prevChanges), true);
            }

            if (prevDoc != null)
            {
                prevDoc.Unload();
            }

            return clonedDoc;
        }

        public void Unload()
        {
            // After this, ApplyChangesToDocument cannot run until SetupWithDoc sets a new base.
            if (_backupDoc != null)
            {
                _backupDoc.Unload();
                _backupDoc = null;
            }
        }

        #endregion // Backing Store Interaction
    }
}
