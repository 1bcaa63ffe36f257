/*
 * Orders worksheet regions for a cell shift, by first column when the shift is not vertical and by
 * first row when it is, reversing the order for positive shift amounts.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    internal class RegionShiftComparer<T> : IComparer<T> where T : WorksheetRegion
    {
        bool _ascending;
        bool _columnSort;

        internal RegionShiftComparer(CellShiftOperation operation)
        {
            _columnSort = operation.IsVertical == false;
            // A shift of 2 sorts descending, while 0 or -3 sorts ascending.
            _ascending = operation.ShiftAmount < 1;
        }

        #region IComparer Members

        public int Compare(T x, T y)
        {
            int cmp = _columnSort ? x.FirstColumn.CompareTo(y.FirstColumn) : x.FirstRow.CompareTo(y.FirstRow);

            return _ascending ? cmp : -cmp;
        }

        #endregion

    }
}
