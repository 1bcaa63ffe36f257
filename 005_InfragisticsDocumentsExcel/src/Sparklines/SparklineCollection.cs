using System;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Excel.Sparklines
{
    /// <summary>
    /// A collection of Sparkline objects.
    /// </summary>
    public class SparklineCollection : IEnumerable<Sparkline>
    {
        #region Member Variables

        /// <summary>
        /// The owning group supplies the worksheet, the workbook and the initialized state that
        /// decide whether changes raise notifications.
        /// </summary>
        private SparklineGroup _owner;

        private List<Sparkline> _sparklines;

        #endregion // Member Variables

        #region Constructor

        internal SparklineCollection(SparklineGroup owner)
        {
            _owner = owner;
            _sparklines = new List<Sparkline>();
        }

        /// <summary>
        /// The array is copied into a new list, so later changes to the caller's array do not
        /// affect the collection.
        /// </summary>
        internal SparklineCollection(SparklineGroup owner, Sparkline[] lines)
        {
            _owner = owner;
            _sparklines = new List<Sparkline>(lines);
        }

        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Gets the number of sparklines in the collection.
        /// </summary>
        public int Count
        {
            get { return _sparklines.Count; }
        }

        /// <summary>
        /// Gets a particular sparkline from the collection.
        /// </summary>
        /// <value>Returns the sparkline in the current collection at the specified index location.</value>
        public Sparkline this[int index]
        {
            get { return _sparklines[index]; }
            // Internal setter replaces an entry in place without notifying the group or the
            // worksheet.
            internal set { _sparklines[index] = value; }
        }

        #endregion // Public Properties

        #region Internal Properties

        internal Workbook Workbook
        {
            get { return _owner.Workbook; }
        }

        internal Worksheet Worksheet
        {
            get { return _owner.Worksheet; }
        }

        #endregion // Internal Properties

        #region Public Methods

        /// <summary>
        /// Creates a new Sparkline object and adds it to the current SparklineCollection.
        /// </summary>
        /// <param name="row">The row location for the sparkline.</param>
        /// <param name="column">The column location for the sparkline.</param>
        /// <param name="dataRegion">The data region.</param>
        /// <param name="cellReferenceMode">The style to use when parsing the data range.</param>
        /// <returns>Returns the new sparkline that was added to the sparkline collection.</returns>
        /// <remarks>
        /// <para class="body">
        /// A sparkline can only be added to a Worksheet. Also, its location and data region must be specified in terms
        /// of cells in that worksheet.
        /// </para>
        /// <para class="body">
        /// If the row and column cell reference mode is set to CellReferenceMode.A1, then only a non-absolute reference to
        /// that starting cell is allowed, e.g. "C5" but not "$C$5" because the cell factors are always relative to the 
        /// row and column location.
        /// </para>
        /// </remarks>
        public Sparkline Add(int row, int column, string dataRegion, CellReferenceMode? cellReferenceMode = null)
        {
            // This throws a NullReferenceException when the group has no worksheet, so Add
            // requires a group that is attached to a worksheet.
            Worksheet worksheet = this.Worksheet;
            Infragistics.Documents.Core.Utilities.VerifyNotNull(dataRegion, "dataRegion");

            if (cellReferenceMode.HasValue)
                Utilities.VerifyEnumValue(cellReferenceMode.Value, "cellReferenceMode");

            CellReferenceMode rcFactorMode =
                cellReferenceMode.HasValue ? cellReferenceMode.Value : this.Worksheet.Workbook.CellReferenceMode;
            WorksheetRegion dataRange = null;
            WorksheetRegionAddress dataRegionAddress;

            // A shared scratch list from the worksheet is reused; it is cleared before and after
            // use so that leftover entries cannot pass the single-entry check below.
            var stringToTupleList = Worksheet.TempRegionAddressWorkList;
            try
            {
                stringToTupleList.Clear();
                // verify data range
                Formula refFormula = Utilities.ParseRegionAddressAsFormula(dataRegion, worksheet,
                                                row, (short)column,
                                                rcFactorMode, "dataRange", "LE_InvalidRegion",
                                                stringToTupleList, null, FormulaType.Formula);

                // Exactly one valid region must come out of the parse, so a union of ranges or a
                // broken reference is rejected with ArgumentException.
                if (refFormula == null || stringToTupleList.Count != 1 ||
                        stringToTupleList[0].Item2.IsValid == false)
                {
                    throw new ArgumentException(Utilities.GetString("LE_InvalidRegion"), "dataRegion");
                }

                // Item1 is the worksheet of the parsed reference and may be null; in that case
                // dataRange stays null while the address is still kept.
                if (stringToTupleList[0].Item1 != null)
                {
                    // The region is looked up on its own worksheet by rebuilding its text, which
                    // lets a reference to another sheet resolve there.
                    dataRange = stringToTupleList[0].Item1.GetRegion(
                        stringToTupleList[0].Item2.ToString(false, false, WorkbookFormat.Excel2007, rcFactorMode, null));
                }

                dataRegionAddress = stringToTupleList[0].Item2;
            }
            finally
            {
                stringToTupleList.Clear();
            }

            // A valid region has at least one row and one column; for example, C5:C14 has width 1
            // and height 10 and is accepted, while C5:D14 is rejected.
            bool isValidDataRange = dataRegionAddress.Width > 0 && dataRegionAddress.Height > 0;

            // we're listing them as having a width or a height of 1 in order to prevent 
            // our 2d subset functions from taking over as they only support lines
            if (isValidDataRange)
                isValidDataRange = dataRegionAddress.Width == 1 || dataRegionAddress.Height == 1;

            if (!isValidDataRange)
                throw new InvalidOperationException(Utilities.GetString("LE_LocationOrDataAreaInvalid"));
            
            // The location is always the single cell at (row, column) on the group's worksheet.
            WorksheetRegion locationRegion = worksheet.GetCachedRegion(row, column, row, column);

            Sparkline newSparkline = new Sparkline();            
            // Before the group is initialized, the sparkline is added without telling the
            // worksheet's group collection or raising notifications.
            if (!_owner.IsInitialized)
            {
                newSparkline.InitializeRegions(locationRegion, dataRange, dataRegion);
                _sparklines.Add(newSparkline);
                return newSparkline;
            }

            // Once the group is initialized, adding goes through AddCore so that the worksheet's
            // sparkline groups learn of the new sparkline.
            AddCore(this.Count, newSparkline, locationRegion, dataRange, dataRegion);
            return newSparkline;
        }

        /// <summary>
        /// Removes all sparklines from the collection.
        /// </summary>
        public void Clear()
        {
            if (!_owner.IsInitialized)
            {
                _sparklines.Clear();
                return;
            }

            // Removing from the end keeps the remaining indexes valid, and each removal raises its
            // own change notification.
            for (int i = _sparklines.Count - 1; i >= 0; i--)
            {
                RemoveAt(i);
            }            
        }

        /// <summary>
        /// Returns true if the specified sparkline object exists in the collection.
        /// </summary>
        /// <param name="sparkline">A Sparkline object.</param>
        /// <returns>Returns true if the specified sparkline object exists in the collection.</returns>
        public bool Contains(Sparkline sparkline)
        {
            return _sparklines.Contains(sparkline);
        }

        /// <summary>
        /// GetEnumerator returns a type safe enumerator over elements in this collection.
        /// </summary>
        /// <returns>Type safe enumerator which enumerates objects of type Sparkline.</returns>
        public IEnumerator<Sparkline> GetEnumerator()
        {
            return _sparklines.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _sparklines.GetEnumerator();
        }

        /// <summary>
        /// Returns the index of the specified sparkline reference.
        /// </summary>
        /// <param name="sparkline">The reference to the sparkline.</param>
        /// <returns>The location index of the specified sparkline, or -1 if not found.</returns>
        public int IndexOf(Sparkline sparkline)
        {
            return _sparklines.IndexOf(sparkline);
        }

        /// <summary>
        /// Removes the specified sparkline from the collection.
        /// </summary>
        /// <param name="sparkline">The sparkline to remove.</param>
        /// <returns>True if the sparkline was found and removed.</returns>
        public bool Remove(Sparkline sparkline)
        {
            // Lookup uses List.IndexOf, which falls back to reference equality because Sparkline
            // does not override Equals.
            int index = this.IndexOf(sparkline);
            if (index < 0)
                return false;

            this.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Removes the sparkline at the specified location index.
        /// </summary>
        /// <param name="index">The location index of the sparkline.</param>
        public void RemoveAt(int index)
        {
            // Both branches remove the item; only an initialized group notifies the workbook.
            if (!_owner.IsInitialized)
            {
                _sparklines.RemoveAt(index);
                return;
            }

            _sparklines.RemoveAt(index);           
            _owner.NotifyWorkbookOnSparklineChanged();
        }


        #endregion // Public Methods

        #region Internal Methods

        /// <summary>
        /// The regions are written into the sparkline before it is inserted, so it is complete when
        /// the worksheet's group collection is told about it.
        /// </summary>
        internal void AddCore(int insertAtIndex, Sparkline sparkline, WorksheetRegion location, WorksheetRegion dataRange, 
            string dataRegionName, bool notify = true)
        {            
            sparkline.InitializeRegions(location, dataRange, dataRegionName);
            if (!_owner.IsInitialized)
            {
                _sparklines.Insert(insertAtIndex, sparkline);
                return;
            }

            _sparklines.Insert(insertAtIndex, sparkline);
            // OnSparklineAdded is called even when notify is false; that flag only suppresses the
            // workbook change notification.
            this.Worksheet.SparklineGroups.OnSparklineAdded(sparkline);
            if (notify)
            {
                this._owner.NotifyWorkbookOnSparklineChanged();
            }
        }

        /// <summary>
        /// Swaps the whole contents without any notification and returns the previous items; a null
        /// array leaves the collection empty.
        /// </summary>
        internal Sparkline[] ReplaceAll(Sparkline[] newSparklines)
        {
            Sparkline[] existing = _sparklines.ToArray();
            _sparklines.Clear();
            if (newSparklines != null)
                _sparklines.AddRange(newSparklines);
            return existing;
        }

        #endregion // Internal Methods
    }
}
