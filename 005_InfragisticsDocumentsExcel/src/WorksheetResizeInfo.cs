#region Infragistics Namespaces
using System.Collections.Generic;
#endregion Infragistics Namespaces

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Records shape positions around a move or resize so it can be undone; the two dictionaries
    /// are swapped and refilled on each new operation.
    /// </summary>
    internal class WorksheetResizeInfo
    {
        // Optimization - make these static and thread static so we can reuse them
        // and thus avoid having to reallocate memory every time we perform and undo a move or resize
        // operation.
        [System.ThreadStatic]
        private static List<WorksheetShapePosition> _positionPool;
        
        // Optimization - cache maximum of 500 positions per thread
        private const int MaxPositionCache = 500;

        /// <summary>
        /// Positions to restore when the operation is undone; OnEnded walks this one.
        /// </summary>
        private Dictionary<WorksheetShape, WorksheetShapePosition> _newPositions;
        /// <summary>
        /// Positions captured as shapes change bounds; at the next OnStarting these become the undo
        /// set.
        /// </summary>
        private Dictionary<WorksheetShape, WorksheetShapePosition> _originalPositions;

        /// <summary>
        /// True until the first OnEnded, so the first start/end pair records no undo data.
        /// </summary>
        private bool _isInitialState = true;

        internal WorksheetResizeInfo()
        {
            this._originalPositions = new Dictionary<WorksheetShape, WorksheetShapePosition>();
            this._newPositions = new Dictionary<WorksheetShape, WorksheetShapePosition>();
        }

        /// <summary>
        /// On the first call this only clears the initial flag; afterwards every shape in the
        /// new-positions set is put back to its stored position.
        /// </summary>
        internal void OnEnded()
        {
            // The InitialState flag is used to determine if there is any undo info expected.
            // If it is true then don't do anything since nothing has been changed yet.
            // Since OnStarting does nothing if IsInitialState is true we should just skip
            // this method too.
            if (this._isInitialState)
            {
                this._isInitialState = false;
                return;
            }

            foreach (KeyValuePair<WorksheetShape, WorksheetShapePosition> kvp in this._newPositions)
                kvp.Key.UndoPositionChange(kvp.Value);
        }
        /// <summary>
        /// Returns position objects to the per-thread pool, creating the pool on first use on this
        /// thread because thread-static fields start null on each thread.
        /// </summary>
        private static void CachePositions(IEnumerable<WorksheetShapePosition> positions)
        {
            if (_positionPool == null)
            {
                _positionPool = new List<WorksheetShapePosition>();
            }

            // Optimization - just use to AddRange method instead of enumerating
            _positionPool.AddRange(positions);
            
            // Optimization - remove extras
            if (_positionPool.Count > WorksheetResizeInfo.MaxPositionCache)
            {
                // Keeps the first 500 entries and drops the rest, so a pool of 620 loses 120.
                _positionPool.RemoveRange(WorksheetResizeInfo.MaxPositionCache, _positionPool.Count - WorksheetResizeInfo.MaxPositionCache);
            }
        }

        /// <summary>
        /// Reuses the last pooled position when one exists; the pool must already be created on
        /// this thread, because a null pool fails on the Count check.
        /// </summary>
        private static WorksheetShapePosition CreatePosition(WorksheetShape shape)
        {
            if (_positionPool.Count > 0)
            {
                // Optimization - get the last element using the Count
                // and also remove it so we don't have to look at it again
                int lastIndex = _positionPool.Count - 1;
                WorksheetShapePosition retVal = _positionPool[lastIndex];
                _positionPool.RemoveAt(lastIndex);

                // A pooled object still holds an older shape's data, so it must be reinitialized
                // before reuse.
                retVal.Initialize(shape);

                return retVal;
            }

            return new WorksheetShapePosition(shape);
        }

        /// <summary>
        /// The same shape changing bounds twice keeps only its latest position, since the indexer
        /// overwrites.
        /// </summary>
        internal void OnShapeBoundsChanged(WorksheetShape shape, System.Drawing.Rectangle oldBounds)
        {
            this._originalPositions[shape] = new WorksheetShapePosition(shape);
        }

        /// <summary>
        /// Does nothing on the first call; later calls make the last captured positions the undo
        /// set and start a fresh capture.
        /// </summary>
        internal void OnStarting()
        {
            if (!this._isInitialState)
            {
                // Optimization - swap dictionaries so we don't have to
                // reallocate and copy values on each move or resize operation
                Dictionary<WorksheetShape, WorksheetShapePosition> temp = this._newPositions;

                this._newPositions = this._originalPositions;

                this._originalPositions = temp;

                // Add all the positions back to the pool so we can reuse them
                WorksheetResizeInfo.CachePositions( this._originalPositions.Values );

                // Cleared only after its values were handed to the pool; clearing first would
                // leave nothing to cache.
                this._originalPositions.Clear();

                // Each shape in the undo set also gets a fresh entry for its current position,
                // drawn from the pool where possible.
                foreach (KeyValuePair<WorksheetShape, WorksheetShapePosition> kvp in this._newPositions)
                {
                    // Pass the shape to the CreatePosition call. 
                    this._originalPositions[kvp.Key] = CreatePosition( kvp.Key );
                }
            }
        }
    }
}
