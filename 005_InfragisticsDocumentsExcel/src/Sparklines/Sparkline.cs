namespace Infragistics.Documents.Excel.Sparklines
{
    /// <summary>
    /// Represents a single sparkline.
    /// </summary>
    public class Sparkline
    {
        #region Members

        /// <summary>
        /// The location is kept as a worksheet plus a single cell address, so only the top-left
        /// cell of any region passed in survives.
        /// </summary>
        private Worksheet _locationWs;
        private WorksheetCellAddress _locationAddress;

        /// <summary>
        /// The data region's worksheet is held separately from its address because the data may sit
        /// on a different worksheet than the location.
        /// </summary>
        private Worksheet _dataRegionWs;
        private WorksheetRegionAddress _dataRegionAddress;
        /// <summary>
        /// Kept as given by the caller or rebuilt from the address, so it can go stale if the
        /// address changes without going through WithDataRegionAddress.
        /// </summary>
        private string _dataRegionName;

        #endregion // Members

        #region Constructor

        /// <summary>
        /// Internal so that sparklines are only created through the collection, which fills in the
        /// regions.
        /// </summary>
        internal Sparkline()
        {
        }

        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Gets the worksheet region containing the data from which the Sparkline is created.
        /// </summary>
        /// <value>Returns the worksheet region object, or null if an invalid reference is found.</value>
        public WorksheetRegion DataRegion
        {
            get
            {
                // An invalid address yields null here rather than an exception, so callers must
                // check the result.
                if (_dataRegionWs != null && _dataRegionAddress.IsValid)
                {
                    return _dataRegionWs.GetCachedRegion(_dataRegionAddress);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the data region reference as a string in the A1 reference style with row and column factors turned off.
        /// </summary>
        public string DataRegionName
        {
            get { return _dataRegionName; }
        }

        /// <summary>
        /// Gets the worksheet region that is the location for the Sparkline.
        /// </summary>
        /// <value>Returns the worksheet cell region object, or null if the location range is invalid.</value>
        public WorksheetRegion Location
        {
            get
            {
                if (_locationWs != null && _locationAddress.IsValid)
                {
                    // A one-cell region is built from the stored cell address, since the location
                    // is always a single cell.
                    return _locationWs.GetCachedRegion(_locationAddress.RowIndex, _locationAddress.ColumnIndex,
                        _locationAddress.RowIndex, _locationAddress.ColumnIndex);
                }

                return null;
            }
        }

        #endregion // Public Properties

        #region Internal Properties

        internal WorksheetRegionAddress DataRegionAddress
        {
            get { return _dataRegionAddress; }
        }

        internal Worksheet DataRegionWorksheet
        {
            get { return _dataRegionWs; }
        }

        internal WorksheetCellAddress LocationAddress
        {
            get { return _locationAddress; }
        }

        internal Worksheet LocationWorksheet
        {
            get { return _locationWs; }
        }

        #endregion // Internal Properties

        #region Internal Methods

        /// <summary>
        /// Shallow copy: the worksheet references are shared and the address values are copied as
        /// structs.
        /// </summary>
        internal Sparkline Clone()
        {
            Sparkline clone = new Sparkline();
            clone._dataRegionAddress = _dataRegionAddress;
            clone._dataRegionName = _dataRegionName;
            clone._dataRegionWs = _dataRegionWs;
            clone._locationAddress = _locationAddress;
            clone._locationWs = _locationWs;
            return clone;
        }

        /// <summary>
        /// A null location or data region is stored as a null worksheet plus InvalidReference,
        /// which the DataRegion and Location getters then report as null.
        /// </summary>
        internal void InitializeRegions(WorksheetRegion location, WorksheetRegion dataRegion, string dataRegionName)
        {
            _locationWs = location != null ? location.Worksheet : null;
            // Only the first row and first column of the location are kept; a wider region passed
            // in is cut down to its top-left cell.
            _locationAddress = location != null ?
                new WorksheetCellAddress(location.Address.FirstRowIndex, location.Address.FirstColumnIndex) :
                WorksheetCellAddress.InvalidReference;

            _dataRegionWs = dataRegion != null ? dataRegion.Worksheet : null;
            _dataRegionAddress = dataRegion != null ? dataRegion.Address : WorksheetRegionAddress.InvalidReference;
            _dataRegionName = dataRegionName;
        }

        /// <summary>
        /// Returns a new instance and leaves this one untouched; the name is rebuilt from the new
        /// address and becomes null when that address is invalid or has no worksheet.
        /// </summary>
        internal Sparkline WithDataRegionAddress(WorksheetRegionAddress newAddress)
        {
            Sparkline clone = this.Clone();
            clone._dataRegionAddress = newAddress;
            var dataRegion = clone.DataRegion;
            // The three flags passed after A1 select the name's formatting; the name follows the
            // address so that the two do not diverge.
            clone._dataRegionName = dataRegion != null ? dataRegion.ToString(CellReferenceMode.A1, true, false, false) : null;
            return clone;
        }

        /// <summary>
        /// Only the cell address changes; the location worksheet is kept from the original, so the
        /// new cell is on the same sheet.
        /// </summary>
        internal Sparkline WithLocationAddress(int row, short column)
        {
            Sparkline clone = this.Clone();
            clone._locationAddress = new WorksheetCellAddress(row, column);
            return clone;
        }

        #endregion // Internal Methods
    }
}
