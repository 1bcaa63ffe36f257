/*
 * Represents an immutable rectangular block of worksheet cells by inclusive zero-based first and
 * last row and column indexes, with rows stored as int and columns as short. The hash code is
 * computed once in the constructor from the same four bounds that the equality operators compare,
 * so equal addresses always hash alike. Containment, intersection and the IsValid check all read
 * these bounds directly, while the With methods and Intersection build new values instead of
 * changing one. A negative first row or column marks an invalid address, as in InvalidReference,
 * which Contains rejects and ToString renders as #REF!.
 */
using System;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel
{
    internal struct WorksheetRegionAddress
            : IComparable<WorksheetRegionAddress>, IRegionAddress
    {
        private readonly short _firstColumnIndex; //column
        private readonly int _firstRowIndex; // row
        private readonly short _lastColumnIndex;
        private readonly int _lastRowIndex;

        /// <summary>
        /// All four bounds are -1, so IsValid is false for it.
        /// </summary>
        internal static readonly WorksheetRegionAddress InvalidReference = new WorksheetRegionAddress( -1, -1, -1, -1 );
        /// <summary>
        /// Cached because every field is readonly and the bounds never change after construction.
        /// </summary>
        private readonly int _hashCode;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// No checking Is done to validate the input.
        /// </remarks>
        public WorksheetRegionAddress( int firstRowIndex, int lastRowIndex,
                                       short firstColumnIndex, short lastColumnIndex )
        {
            // Bounds are stored in the order given, so passing a first index above the last yields
            // a Height or Width of zero or less; rows 5 to 3, for example, give a Height of -1.
            _firstColumnIndex = firstColumnIndex;
            _firstRowIndex = firstRowIndex;
            _lastColumnIndex = lastColumnIndex;
            _lastRowIndex = lastRowIndex;
            _hashCode = CalculateHashCode( _firstRowIndex, _lastRowIndex,
                                           _firstColumnIndex, _lastColumnIndex );
        }

        /// <summary>
        /// Constructor.  
        /// </summary>
        /// <remarks>
        /// The object has a test of size >= 1 CELL, so no checking is done to validate the input.
        /// </remarks>
        public WorksheetRegionAddress( WorksheetCellAddress cell1,
                                       WorksheetCellAddress cell2 )
        {
            // Takes the minimum and maximum of each coordinate so either corner order works: cells
            // at row 5, column 2 and row 2, column 0 give rows 2 to 5 and columns 0 to 2.
            _firstColumnIndex = Math.Min( cell1.ColumnIndex, cell2.ColumnIndex );
            _firstRowIndex = Math.Min( cell1.RowIndex, cell2.RowIndex );
            _lastColumnIndex = Math.Max( cell1.ColumnIndex, cell2.ColumnIndex );
            _lastRowIndex = Math.Max( cell1.RowIndex, cell2.RowIndex );
            _hashCode = CalculateHashCode( _firstRowIndex, _lastRowIndex,
                                           _firstColumnIndex, _lastColumnIndex );
        }

        #region IComparable<WorksheetRegionAddress> Members

        /// <summary>
        /// Orders by first column, then first row, then last column, then last row, so first column
        /// 1 with first row 9 sorts before first column 2 with first row 0.
        /// </summary>
        int IComparable<WorksheetRegionAddress>.CompareTo( WorksheetRegionAddress other )
        {
            int cmp = _firstColumnIndex - other._firstColumnIndex;

            if ( cmp != 0 )
                return cmp;

            cmp = _firstRowIndex - other._firstRowIndex;
            if ( cmp != 0 )
                return cmp;

            cmp = _lastColumnIndex - other._lastColumnIndex;
            if ( cmp != 0 )
                return cmp;

            cmp = _lastRowIndex - other._lastRowIndex;
            if ( cmp != 0 )
                return cmp;

            return 0;
        }

        #endregion 

        /// <summary>
        /// Only a boxed WorksheetRegionAddress can be equal; anything else, including null, returns
        /// false before the unboxing cast.
        /// </summary>
        public override bool Equals( object obj )
        {
            if ( !( obj is WorksheetRegionAddress ) )
                return false;

            WorksheetRegionAddress other = (WorksheetRegionAddress)obj;

            return this == other;
        }

        public override int GetHashCode()
        {
            return _hashCode;
        }

        public override string ToString()
        {
            // Passes false for both relative flags, Excel2007 format, A1 mode and no sheet name.
            return ToString(false, false, WorkbookFormat.Excel2007, CellReferenceMode.A1, null);
        }

        public static bool operator ==( WorksheetRegionAddress a, WorksheetRegionAddress b )
        {
            return a._firstColumnIndex == b._firstColumnIndex
                   && a._firstRowIndex == b._firstRowIndex
                   && a._lastColumnIndex == b._lastColumnIndex
                   && a._lastRowIndex == b._lastRowIndex;
        }

        public static bool operator !=( WorksheetRegionAddress a, WorksheetRegionAddress b )
        {
            return !( a == b );
        }

        /// <summary>
        /// XORs the bounds shifted by 0, 5, 10 and 15 bits, so rows 1 to 2 and columns 3 to 4 give
        /// 1 ^ 64 ^ 3072 ^ 131072 = 134209. The shifted values overlap, so distinct regions can
        /// share a hash and Equals has to tell them apart.
        /// </summary>
        private static int CalculateHashCode( int firstRowIndex, int lastRowIndex,
                                              short firstColumnIndex, short lastColumnIndex )
        {
            return firstRowIndex
                   ^ ( lastRowIndex << 5 )
                   ^ ( firstColumnIndex << 10 )
                   ^ ( lastColumnIndex << 15 );
        }

        /// <summary>
        /// Rebuilds through the four-index constructor, which recomputes the same hash.
        /// </summary>
        public WorksheetRegionAddress Clone()
        {
            return new WorksheetRegionAddress(_firstRowIndex, _lastRowIndex, _firstColumnIndex, _lastColumnIndex);
        }

        public bool Contains(WorksheetCellAddress address)
        {
            return this.Contains(address.RowIndex, address.ColumnIndex);
        }

        public bool Contains(int rowIndex, short columnIndex)
        {
            // A reference with an invalid range will throw errors below, so exit early. With this change we don't even have to bother checking
            // the individual column and row indexes below 
            if (false == this.IsValid)
                return false;

            // Both bounds are inclusive: for rows 2 to 5, row 5 is inside and row 6 is not.
            if (rowIndex < _firstRowIndex || rowIndex > _lastRowIndex)
                return false;
            if (columnIndex < _firstColumnIndex || columnIndex > _lastColumnIndex)
                return false;
            return true;
        }

        public bool Contains(WorksheetRegionAddress other)
        {
            // A reference with an invalid range will throw errors below, so exit early. With this change we don't even have to bother checking
            // the individual column and row indexes below 
            if (false == this.IsValid)
                return false;

            // Only this region's validity is checked; an invalid other with first row -1 still
            // fails here because -1 is below any valid first row.
            if (other._firstRowIndex < _firstRowIndex ||
                other._firstColumnIndex < _firstColumnIndex ||
                other._lastRowIndex > _lastRowIndex ||
                other._lastColumnIndex > _lastColumnIndex)
                return false;
            return true;
        }

        internal static WorksheetRegionAddress? Intersection(WorksheetRegionAddress region1, WorksheetRegionAddress region2)
        {
            if (region1.IntersectsWith(region2))
            {
                // Takes the larger first and smaller last on each axis, so rows 1 to 5 and 3 to 8
                // give rows 3 to 5; null is returned when the regions share no cell.
                return new WorksheetRegionAddress(Math.Max(region1.FirstRowIndex, region2.FirstRowIndex),
                                                  Math.Min(region1.LastRowIndex, region2.LastRowIndex),
                                                  Math.Max(region1.FirstColumnIndex, region2.FirstColumnIndex),
                                                  Math.Min(region1.LastColumnIndex, region2.LastColumnIndex));
            }
            else
                return null;
        }

        public bool IntersectsWith(WorksheetRegionAddress other)
        {
            // Edges are inclusive, so rows 1 to 3 and rows 3 to 6 intersect on row 3; neither
            // region's validity is checked.
            if (other._lastRowIndex < _firstRowIndex ||
              other._lastColumnIndex < _firstColumnIndex ||
             _lastRowIndex  < other._firstRowIndex ||
             _lastColumnIndex  < other._firstColumnIndex)
                return false;
            return true;
        }

        /// <summary>
        /// Returns a value indicating whether the region address represents a full column reference ('D:F').
        /// </summary>
        internal bool IsFullColumnAddress(Workbook workbook)
        {
            // The last row must be MaxRowCount - 1, the final zero-based row of the given
            // workbook.
            return this._firstRowIndex == 0 && this._lastRowIndex == workbook.MaxRowCount - 1;
        }

        /// <summary>
        /// Returns a value indicating whether the region address represents a full row reference ('2:4').
        /// </summary>
        internal bool IsFullRowAddress(Workbook workbook)
        {
			// Same test across columns, using the workbook's MaxColumnCount.
			return this._firstColumnIndex == 0 && this._lastColumnIndex == workbook.MaxColumnCount - 1;
		}

        public string ToString(bool useRelativeRow, bool useRelativeColumn, WorkbookFormat format, CellReferenceMode cellReferenceMode = CellReferenceMode.A1, string sheetName = null)
        {
            // Checked first so an invalid address never reaches the cell reference formatting.
            if (IsValid == false) return "#REF!";
            // sheetName is prepended as given with no separator added here, and a single-cell
            // region still prints both ends joined by a colon. Both reference calls pass the
            // region's first row and column as their trailing pair, so only the formatted cell
            // differs between them.
            return string.Format("{0}{1}{2}{3}", new object[]
                                                     {
                                                         sheetName ?? string.Empty,
                                                         CellAddress.GetCellReferenceString(
                                                             this._firstRowIndex, this._firstColumnIndex,
                                                             format, useRelativeRow,
                                                             useRelativeColumn, this._firstRowIndex,
                                                             this._firstColumnIndex, false, cellReferenceMode),
                                                         ':',
                                                         CellAddress.GetCellReferenceString(
                                                             this._lastRowIndex, this._lastColumnIndex, format,
                                                             useRelativeRow, useRelativeColumn, this._firstRowIndex,
                                                             this._firstColumnIndex, false, cellReferenceMode)
                                                     });
        }

        public WorksheetRegionAddress WithFirstColumnIndex(short firstColumnIndex)
        {
            // Returns the current value when the index already matches; the new index is not
            // checked against the last column, so the bounds can end up reversed.
            if (firstColumnIndex == this._firstColumnIndex)
                return this;

            return new WorksheetRegionAddress(this._firstRowIndex, this._lastRowIndex, firstColumnIndex, this._lastColumnIndex);
        }

        public WorksheetRegionAddress WithFirstRowIndex(int firstRowIndex)
        {
			// We should always return the same object if nothing is different - just for the sake of saving instantiations
			if (firstRowIndex == this._firstRowIndex)
				return this;

			return new WorksheetRegionAddress(firstRowIndex, this._lastRowIndex, this._firstColumnIndex, this._lastColumnIndex);
        }

        public WorksheetRegionAddress WithLastColumnIndex(short lastColumnIndex)
        {
			// We should always return the same object if nothing is different - just for the sake of saving instantiations
			if (lastColumnIndex == this._lastColumnIndex)
				return this;
            
            return new WorksheetRegionAddress(this._firstRowIndex, this._lastRowIndex, this._firstColumnIndex, lastColumnIndex);
        }

        public WorksheetRegionAddress WithLastRowIndex(int lastRowIndex)
        {
			// We should always return the same object if nothing is different - just for the sake of saving instantiations
			if (lastRowIndex == this._lastRowIndex)
				return this;
            
            return new WorksheetRegionAddress(this._firstRowIndex, lastRowIndex, this._firstColumnIndex, this._lastColumnIndex);
        }

        public short FirstColumnIndex
        {
            get { return _firstColumnIndex; }
        }

        public int FirstRowIndex
        {
            get { return _firstRowIndex; }
        }

        public int Height
        {
            get
            {
                // Inclusive count, so rows 3 to 7 give 5.
                return _lastRowIndex - _firstRowIndex + 1;
            }
        }

        public bool IsSingleCell
        {
            get
            {
                return _firstRowIndex == _lastRowIndex && _firstColumnIndex == _lastColumnIndex;
            }
        }

        public bool IsValid
        {
            get
            {
                // Only the first row and column are tested; the last indexes play no part.
                return _firstRowIndex >= 0 && _firstColumnIndex >= 0;
            }
        }

        public short LastColumnIndex
        {
            get { return _lastColumnIndex; }
        }

        public int LastRowIndex
        {
            get { return _lastRowIndex; }
        }

        public int Width
        {
            get
            {
                // Inclusive count, so columns 0 to 2 give 3.
                return _lastColumnIndex - _firstColumnIndex + 1;
            }
        }

        public bool ContainsColumns(short firstColumn, short lastColumn)
        {
            // Unlike Contains, there is no IsValid check; for columns 2 to 6, the range 3 to 6 is
            // contained and 1 to 4 is not.
            return firstColumn >= _firstColumnIndex && lastColumn <= _lastColumnIndex;
        }

        public bool ContainsRows(int firstRow, int lastRow)
        {
            return firstRow >= _firstRowIndex && lastRow <= _lastRowIndex;
        }

        public bool IntersectsWithRows(int firstRow, int lastRow)
        {
            // Overlap test with inclusive edges: for rows 4 to 8, rows 8 to 10 intersect and rows
            // 9 to 10 do not.
            if (lastRow < _firstRowIndex || _lastRowIndex < firstRow)
                return false;

            return true;
        }

        public bool IntersectsWithColumns(short firstColumn, short lastColumn)
        {
            // Column form of the same inclusive overlap test.
            if (lastColumn < _firstColumnIndex || _lastColumnIndex < firstColumn)
                return false;

            return true;
        }
    }
}
