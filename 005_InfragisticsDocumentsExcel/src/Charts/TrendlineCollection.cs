using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// List of <see cref="Trendline"/> instances for a series.
    /// </summary>
    /// <seealso cref="Series.Trendlines"/>
    public class TrendlineCollection : ChartObject, IEnumerable<Trendline>
    {
        #region Fields

        private const int AddID = 0;
        private const int RemoveID = 1;
        private const int NextID = 2;

        private List<Trendline> _trendlines = new List<Trendline>();

        #endregion //Fields

        #region Constructor

        internal TrendlineCollection(IChartObject owner)
            : base(owner)
        {
        }

        #endregion //Constructor

        #region Base class overrides

        #region IsReferencingAnythingInRegionImpl

        internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
        {
            for (int i = 0; i < _trendlines.Count; i++)
            {
                var trendline = _trendlines[i];

                if (trendline.IsReferencingAnythingInRegionImpl(ws, region))
                    return true;
            }

            return false;
        }

        #endregion // IsReferencingAnythingInRegionImpl

        #region IterateFormulasImpl

        internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
        {
            foreach (Trendline item in this)
                item.IterateFormulasImpl(callback);
        }

        #endregion // IterateFormulasImpl

        #region OnShiftRegionImpl

        internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            foreach (Trendline item in this)
                item.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
        }

        #endregion // OnShiftRegionImpl

        #region VerifyFormulasImpl

        internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
        {
            foreach (Trendline trendline in this)
                trendline.VerifyFormulasImpl(removedWorksheet);
        }

        #endregion // VerifyFormulasImpl

        #endregion // Base class overrides

        #region Indexer

        /// <summary>
        /// Returns the <see cref="Trendline"/> instance at the specified index.
        /// </summary>
        public Trendline this[int index]
        {
            // No index check; List throws ArgumentOutOfRangeException for an index outside the
            // range.
            get { return _trendlines[index]; }
        }

        #endregion // Indexer

        #region IEnumerable<Trendline> Members


        /// <summary>
        /// Returns the number of items in the collection.
        /// </summary>
        public int Count
        {
            get { return _trendlines.Count; }
        }

        #region IsReadOnly

        /// <summary>
        /// Indicates if the collection or its contents cannot not be modified.
        /// </summary>
        public bool IsReadOnly
        {
            // Read-only only when the collection is in a workbook that doesn't support charts; a
            // collection without a workbook is writable.
            get
            {
                var workbook = this.Workbook;
                return null != workbook &&
                    workbook.AreChartsSupported == false;
            }
        }

        #endregion //IsReadOnly

        /// <summary>
        /// Adds a new <see cref="Trendline"/> to the series.
        /// </summary>
        /// <returns>The newly created instance</returns>
        public Trendline Add()
        {
            // NOTE: Excel adds it to the end
            return this.Insert(this._trendlines.Count);
        }

        /// <summary>
        /// Used at load time: skips the mutability check and the change notification. An instance
        /// owned by another object is rejected.
        /// </summary>
        internal void Add(Trendline trendline)
        {
            if (null == trendline.Owner)
                trendline.Initialize(this);
            else
                VerifyOwner(trendline.Owner, this);

            this._trendlines.Add(trendline);
        }

        /// <summary>
        /// Removes all contained instances from the collection.
        /// </summary>
        public void Clear()
        {
            this.VerifyIsMutable();

            // Removing from the end keeps the remaining indexes valid, and each removal raises its
            // own notification.
            for (int i = this._trendlines.Count - 1; i >= 0; i--)
                this.RemoveAt(i);
        }

        /// <summary>
        /// Determines if an instance is in the collection.
        /// </summary>
        /// <param name="item">The instance to find.</param>
        /// <returns>True if the instance is in the collection; otherwise false.</returns>
        public bool Contains(Trendline item)
        {
            return this._trendlines.Contains(item);
        }

        /// <summary>
        /// Returns the enumerator to enumerate through the items in the collection.
        /// </summary>
        /// <returns>The enumerator to enumerate the items in the collection.</returns>
        public IEnumerator<Trendline> GetEnumerator()
        {
            return this._trendlines.GetEnumerator();
        }

        /// <summary>
        /// Returns the index of the specified item.
        /// </summary>
        /// <param name="item">The instance whose index is to be returned.</param>
        /// <returns>The index of the specified item.</returns>
        public int IndexOf(Trendline item)
        {
            return this._trendlines.IndexOf(item);
        }

        /// <summary>
        /// Creates and inserts a new instance at the specified index.
        /// </summary>
        public Trendline Insert(int index)
        {
            this.VerifyIsMutable();

            Trendline trendline = new Trendline(this);
            InternalInsert(index, trendline);

            return trendline;
        }

        /// <summary>
        /// The notify argument is not read; a notification is always raised.
        /// </summary>
        private void InternalInsert(int insertAtIndex, Trendline trendline, bool notify = true)
        {
            this._trendlines.Insert(insertAtIndex, trendline);

            ((IChartObject)this).OnPropertyChanged();
        }

        /// <summary>
        /// Removes an instance from the collection.
        /// </summary>
        /// <param name="item">The instance to remove.</param>
        /// <returns>True if the instance is in the collection; otherwise false.</returns>
        public bool Remove(Trendline item)
        {
            int index = this.IndexOf(item);

            if (index >= 0)
            {
                this.RemoveAt(index);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes an instance at the specified position.
        /// </summary>
        /// <param name="index">The index of the instance to remove.</param>
        /// <exception cref="ArgumentOutOfRangeException"/>
        public void RemoveAt(int index)
        {
            this.VerifyIsMutable();

            this._trendlines.RemoveAt(index);

            ((IChartObject)this).OnPropertyChanged();
        }

        #endregion //IEnumerable<Trendline> Members

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this._trendlines.GetEnumerator();
        }

        #endregion //IEnumerable Members
    }
}
