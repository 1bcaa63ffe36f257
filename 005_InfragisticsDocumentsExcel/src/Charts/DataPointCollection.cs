using Infragistics.Documents.Excel.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// A list of <see cref="DataPoint"/> instances.
    /// </summary>
    public class DataPointCollection : ChartObject, IEnumerable<DataPoint>
    {
        #region Fields

        /// <summary>
        /// Data points read at load time, keyed by index; held until the workbook finishes loading,
        /// then merged into the live list and set back to null.
        /// </summary>
        private Dictionary<int, DataPoint> _deserializedDataPoints;
        /// <summary>
        /// Set when synchronization was asked for before a loaded workbook existed; every public
        /// read checks it and synchronizes first.
        /// </summary>
        private bool _synchronizePending;
        private List<DataPoint> _dataPoints = new List<DataPoint>();

        #endregion //Fields

        #region Constructor

        internal DataPointCollection(IChartObject owner)
            : base(owner)
        {
        }

        #endregion //Constructor

        #region Base class overrides

        #region IsReferencingAnythingInRegionImpl

        internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
        {
            foreach (DataPoint item in this)
            {
                if (item.IsReferencingAnythingInRegionImpl(ws, region))
                    return true;
            }

            return false;
        }

        #endregion // IsReferencingAnythingInRegionImpl

        #region IterateFormulasImpl

        internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
        {
            foreach (DataPoint item in this)
                item.IterateFormulasImpl(callback);
        }

        #endregion // IterateFormulasImpl

        #region OnShiftRegionImpl

        internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            foreach (DataPoint item in this)
                item.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
        }

        #endregion // OnShiftRegionImpl

        #region UndoShiftImpl

        /// <summary>
        /// Reverses the changes recorded by OnSeriesShift or by an earlier undo, and returns the
        /// matching redo list, or null if nothing applied.
        /// </summary>
        internal override object UndoShiftImpl(object context)
        {
            List<UndoContext> undoContexts = context as List<UndoContext>;

            if (undoContexts == null)
                return null;

            // Later contexts' indexes are taken before earlier ranges were reversed, so the
            // running net size change is added to each one.
            int pendingAdjustmentSum = 0;
            List<UndoContext> redoList = new List<UndoContext>();

            for (int i = 0; i < undoContexts.Count; i++)
            {
                UndoContext ctx = undoContexts[i];
                bool isDelete = ctx._isDelete;
                // Example: reinserting 3 points at 2 and then undoing an insert recorded at 4
                // removes from 4 + 3 = 7.
                int dpOffset = pendingAdjustmentSum + ctx._index;
                DataPoint[] redoDataPoints = ctx._dataPoints;
                int redoDataPointsCount = redoDataPoints.Length;

                if (isDelete)
                {
                    // we need to reinsert them
                    _dataPoints.InsertRange(dpOffset, redoDataPoints);
                    pendingAdjustmentSum += redoDataPointsCount;
                }
                else
                {
                    // we need to remove them
                    _dataPoints.RemoveRange(dpOffset, redoDataPointsCount);
                    // The redo entry flips the delete flag, so applying the redo list repeats the
                    // original change.
                    pendingAdjustmentSum -= redoDataPoints.Length;
                }

                // add an entry so we can undo that change
                redoList.Add(new UndoContext(!isDelete, dpOffset, redoDataPoints));
            }

            if (redoList.Count > 0)
            {
                redoList.TrimExcess();
                return redoList;
            }

            return null;
        }

        #endregion // UndoShiftImpl

        #region VerifyFormulasImpl

        internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
        {
            foreach (DataPoint item in this)
                item.VerifyFormulasImpl(removedWorksheet);
        }

        #endregion // VerifyFormulasImpl

        #endregion // Base class overrides

        #region Properties

        internal Series Series
        {
            get { return this.Owner as Series; }
        }

        #endregion // Properties

        #region Indexer

        /// <summary>
        /// Returns the <see cref="DataPoint"/> instance at the specified index.
        /// </summary>
        public DataPoint this[int index]
        {
            get
            {
                // Any read may first resize the list, so the count and indexes seen can change
                // after loading completes.
                if (this._synchronizePending)
                    this.SynchronizeFromSeriesValues();

                if (index < 0 || index >= this._dataPoints.Count)
                    throw new IndexOutOfRangeException();

                return this._dataPoints[index];
            }
        }

        #endregion // Indexer

        #region Methods

        private void Clear()
        {
            this._dataPoints.Clear();
        }

        #endregion // Methods

        #region IEnumerable<DataPoint> Members

        /// <summary>
        /// Returns the number of instances in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                if (this._synchronizePending)
                    this.SynchronizeFromSeriesValues();

                return this._dataPoints.Count;
            }
        }

        /// <summary>
        /// Determines if an instance is within the collection.
        /// </summary>
        /// <param name="item">The instance to find.</param>
        /// <returns>True if the instance is in the collection; otherwise false.</returns>
        public bool Contains(DataPoint item)
        {
            if (this._synchronizePending)
                this.SynchronizeFromSeriesValues();

            return this._dataPoints.Contains(item);
        }

        /// <summary>
        /// Returns the enumerator to enumerate the items in the collection.
        /// </summary>
        /// <returns>The enumerator to enumerate the items in the collection.</returns>
        public IEnumerator<DataPoint> GetEnumerator()
        {
            if (this._synchronizePending)
                this.SynchronizeFromSeriesValues();

            return this._dataPoints.GetEnumerator();
        }

        /// <summary>
        /// Returns the index of the specified item.
        /// </summary>
        /// <param name="item">The instance whose index is to be returned.</param>
        /// <returns>The index of the specified item.</returns>
        public int IndexOf(DataPoint item)
        {
            if (this._synchronizePending)
                this.SynchronizeFromSeriesValues();

            return this._dataPoints.IndexOf(item);
        }

        #endregion //IEnumerable<DataPoint> Members

        #region Internal methods

        // When the series values change (e.g. the formula changes or the value array changes) then we need to synchronize
        // the data points in the series.
        // 
        internal void OnSeriesShift(
            int totalPointsExpected, List<Tuple<bool, int, int>> changeRanges, Action<IChartObject, object> callback)
        {
            // first make sure we have exactly the expected number of points
            while (this.Count < totalPointsExpected)
                this._dataPoints.Add(new DataPoint(this));

            if (this._dataPoints.Count > totalPointsExpected)
                this._dataPoints.RemoveRange(totalPointsExpected, this._dataPoints.Count - totalPointsExpected);

            // now ensure the collection is in sync with the changeRanges
            int pendingAdjustmentSum = 0;
            List<DataPoint> buffer = new List<DataPoint>();
            List<UndoContext> redoList = new List<UndoContext>();

            // Each range's offset is taken before earlier ranges in the list were applied, so the
            // running net change is added. Example: deleting 2 at 1 and then inserting 1 at 5
            // inserts at 5 - 2 = 3.
            for (int i = 0; i < changeRanges.Count; i++)
            {
                Tuple<bool, int, int> tuple = changeRanges[i];
                bool isDelete = tuple.Item1;
                int dpOffset = pendingAdjustmentSum + tuple.Item2;
                int valLength = tuple.Item3;

                int currentIndex = dpOffset;
                for (; valLength > 0; valLength--)
                {
                    // Deleted points are kept in the buffer so an undo can reinsert those same
                    // instances.
                    buffer.Add(isDelete ? this._dataPoints[currentIndex] : new DataPoint(this));
                    currentIndex++;
                }

                if (isDelete)
                {
                    this._dataPoints.RemoveRange(dpOffset, buffer.Count);
                    pendingAdjustmentSum -= buffer.Count;
                }
                else
                {
                    this._dataPoints.InsertRange(dpOffset, buffer);
                    pendingAdjustmentSum += buffer.Count;
                }

                // add an entry so we can undo that change
                redoList.Add(new UndoContext(isDelete, dpOffset, buffer.ToArray()));
                buffer.Clear();
            }

            // make sure we have an entry in the undo/redo stack
            if (redoList.Count > 0)
            {
                redoList.TrimExcess();
                // The callback is only invoked when at least one range was applied.
                callback(this, redoList);
            }
        }

        /// <summary>
        /// Resizes the list to match the series values; if there is no workbook, or it is still
        /// loading, it only sets the pending flag.
        /// </summary>
        internal void SynchronizeFromSeriesValues()
        {
            Series series = this.Series;

            // if we aren't in a workbook then we don't know for sure if the worksheet has a cell for the series
            // so flag it for later
            //
            var wbInst = this.Workbook;
            if (wbInst == null ||
                wbInst.IsLoading)
            {
                this._synchronizePending = true;
                return;
            }
            else
                this._synchronizePending = false;

            if (null == series)
                return;

            // when treemap series we need to create individual data points for each 'bar'
            if (series.ChartType == ChartType.Treemap &&
                SynchronizeFromSeriesValues_Treemap(series))
            {
                return;
            }

            SeriesValues values = series.Values;

            // if we don't have the list of data for the series then clear it out
            if (null == values)
            {
                this.Clear();
                return;
            }

            // verify we have values
            object[] items = values.GetValues();
            if (null == items || items.Length == 0)
            {
                this.Clear();
                return;
            }

            // remove any extraneous data points
            if (this.Count > items.Length)
            {
                this._dataPoints.RemoveRange(items.Length, this.Count - items.Length);
                return;
            }

            while (this.Count < items.Length)
                this._dataPoints.Add(new DataPoint(this));
        }

        private bool SynchronizeFromSeriesValues_Treemap(Series series)
        {
            // need to call a method like this so we know whether to look to the deserialized data points
            return this.InitializeDataPoints_Treemap(series, isDeserializing: false);
        }

        internal DataPoint[] ToArray()
        {
            // We need to ensure that the data points have been created on demand
            if (this._synchronizePending)
                this.SynchronizeFromSeriesValues();

            return this._dataPoints.ToArray();
        }
        #endregion //Internal methods

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            if (this._synchronizePending)
                this.SynchronizeFromSeriesValues();

            return this._dataPoints.GetEnumerator();
        }

        #endregion //IEnumerable Members

        #region Common

        /// <summary>
        /// Merges the points read at load into the list; indexes with no loaded point get a new
        /// blank one.
        /// </summary>
        internal void DeserializeDataPoints()
        {
            if (this._deserializedDataPoints != null)
            {
                Series series = this.Owner as Series;

                if (series != null &&
                    series.ChartType == ChartType.Treemap &&
                    series.XValues != null &&
                    this.InitializeDataPoints_Treemap(series, isDeserializing: true))
                {
                    return;
                }

                // The series here comes from a cast to Series. A point read at an index beyond the
                // values' length is dropped.
                var values = series.Values != null ? series.Values.GetValues() : new object[0];

                this._dataPoints = new List<DataPoint>(values.Length);

                for (int i = 0; i < values.Length; i++)
                {
                    DataPoint dataPoint = null;
                    this._deserializedDataPoints.TryGetValue(i, out dataPoint);

                    if (dataPoint == null)
                        dataPoint = new DataPoint(this);
                    else
                        dataPoint.Initialize(this);

                    this._dataPoints.Add(dataPoint);
                }

                this._deserializedDataPoints = null;
            }
        }

        /// <summary>
        /// Rebuilds the list with one point per treemap node taken from string-array x values;
        /// returns false when the x values are not a string array, so the caller falls back.
        /// </summary>
        internal bool InitializeDataPoints_Treemap(Series series, bool isDeserializing)
        {
            GetXValuesResult xvalsInfo = series.XValues != null ? series.XValues.GetXValues() : null;

            if (xvalsInfo == null ||
                xvalsInfo.DataType != XValuesDataType.StringArray)
            {
                return false;
            }

            // in Excel when you've specified x values for a treemap it creates a data point for the
            // values in the top level instance only if any instance is different from its predecessor.. 
            //  e.g. if x values were 
            //      Europe France
            //      Europe UK
            //
            // then the data points would be
            //      Europe
            //      Europe France
            //      Europe UK
            // and not two data points for Europe
            //
            List<string> sideBySideList = new List<string>();

            // need to verify the first value in the array
            Func<List<XValue>, int, string> FindPriorFirstValue = (xValList, index) =>
            {
                // Searches backwards for the latest non-empty top-level label, because blank cells
                // in the first column repeat the label above them.
                for (int i = index; i >= 0; i--)
                {
                    var xValue = xValList[i];
                    var firstVal = xValue.StringArrayValue[0];

                    if (!string.IsNullOrEmpty(firstVal))
                        return firstVal;
                }

                return null;
            };

            for (int i = 0; i < xvalsInfo.Values.Count; i++)
            {
                var thisVal = xvalsInfo.Values[i];
                var priorVal = i > 0 ? xvalsInfo.Values[i - 1] : null;

                // the side by side runs per array value but reset if a value is different
                //
                bool isSideBySide = true;

                // The last array entry is the leaf. It always gets a point and is never compared
                // with the previous row.
                int topLevelIndex = thisVal.StringArrayValue.Length - 1;

                for (int j = 0; j < thisVal.StringArrayValue.Length; j++)
                {
                    var item = thisVal.StringArrayValue[j];

                    if (string.IsNullOrEmpty(item))
                    {
                        // Blank inner levels are skipped; only a blank first level is filled from
                        // an earlier row.
                        if (j != 0)
                            continue;

                        item = FindPriorFirstValue(xvalsInfo.Values, i);
                    }

                    if (priorVal != null && j < topLevelIndex)
                    {
                        var priorItem = j == 0 ? FindPriorFirstValue(xvalsInfo.Values, i - 1) : priorVal.StringArrayValue[j];

                        var isSame = string.Equals(item, priorItem, StringComparison.InvariantCulture);

                        if (isSideBySide &&
                            isSame == false)
                        {
                            isSideBySide = false;
                        }

                        // once a value differs from its predecessor, every following level
                        // gets its own entry
                        if (!isSideBySide)
                            sideBySideList.Add(item);
                    }
                    else
                    {
                        sideBySideList.Add(item);
                    }
                }
            }

            // Existing points are reused by position, so formatting stays on the same index even
            // if the node order changes.
            var existingDataPoints = isDeserializing ? this._deserializedDataPoints : this.GetExistingDataPoints();

            this._dataPoints = new List<DataPoint>(sideBySideList.Count);

            for (int i = 0; i < sideBySideList.Count; i++)
            {
                DataPoint dataPoint = null;

                if (null != existingDataPoints)
                    existingDataPoints.TryGetValue(i, out dataPoint);

                if (dataPoint == null)
                    dataPoint = new DataPoint(this);
                else
                    dataPoint.Initialize(this);

                this._dataPoints.Add(dataPoint);
            }

            if (isDeserializing)
                this._deserializedDataPoints = null;

            return true;
        }

        /// <summary>
        /// Index-keyed snapshot of the current list, so the treemap rebuild can reuse instances by
        /// position.
        /// </summary>
        private Dictionary<int, DataPoint> GetExistingDataPoints()
        {
            var dictionary = new Dictionary<int, DataPoint>();

            if (null == this._dataPoints)
                return dictionary;

            for (int i = 0; i < this._dataPoints.Count; i++)
                dictionary.Add(i, this._dataPoints[i]);

            return dictionary;
        }

        /// <summary>
        /// Only stores the loaded points; the live list is built later by DeserializeDataPoints
        /// once the workbook has loaded.
        /// </summary>
        internal void InitializeDataPoints(Dictionary<int, DataPoint> dataPoints)
        {
            this._deserializedDataPoints = new Dictionary<int, DataPoint>(dataPoints.Count);

            foreach (KeyValuePair<int, DataPoint> pair in dataPoints)
            {
                pair.Value.Initialize(this);
                this._deserializedDataPoints.Add(pair.Key, pair.Value);
            }
        }

        internal void OnWorkbookLoaded()
        {
            this.DeserializeDataPoints();
        }

        #endregion //Common

        #region UndoContext

        /// <summary>
        /// One recorded range change: whether it was a delete, the start index when it was applied,
        /// and the point instances involved.
        /// </summary>
        private struct UndoContext
        {
            internal readonly bool _isDelete;
            internal readonly int _index;
            internal readonly DataPoint[] _dataPoints;

            internal UndoContext(bool isDelete, int index, DataPoint[] dataPoints)
            {
                _isDelete = isDelete;
                _index = index;
                _dataPoints = dataPoints;
            }
        }

        #endregion //UndoContext
    }
}
