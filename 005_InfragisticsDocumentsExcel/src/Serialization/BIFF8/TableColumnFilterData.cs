using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Filtering;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
    /// <summary>
    /// Represents the filter data associated with a <see cref="WorksheetTableColumn"/>.
    /// </summary>
    internal class TableColumnFilterData
    {
        #region Member Variables

        /// <summary>
        /// Gets the allowed text values that have been pre-calculated for this filter.
        /// </summary>
        public readonly IList<string> AllowedTextValues;

        /// <summary>
        /// Gets the column index.
        /// </summary>
        public readonly RelativeIndex Index;

        /// <summary>
        /// Gets the <see cref="Filter"/>.
        /// </summary>
        public readonly Filter Filter;

        /// <summary>
        /// Gets the column this filter came from, or null when only a filter was supplied.
        /// </summary>
        public readonly WorksheetTableColumn Column;

        /// <summary>
        /// Gets whether a AUTOFILTER12 is required based on the current Filter.
        /// </summary>
        public readonly bool NeedsAUTOFILTER12Record;

        /// <summary>
        /// Returns whether the <see cref="Filter"/> can be represented properly in Excel 2003 format.
        /// </summary>
        public readonly bool ShouldSaveIn2003Formats;
        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// The filter is read from the column before the column is stored, so a column with no
        /// filter follows the null-filter path.
        /// </summary>
        public TableColumnFilterData(int index, WorksheetTableColumn column) : this(index, column.Filter)
        {
            this.Column = column;
        }

        /// <summary>
        /// Column stays null when built from a filter alone.
        /// </summary>
        public TableColumnFilterData(int index, Filter filter)
        {
            this.Index = new RelativeIndex(index);
            this.Filter = filter;

            // A null filter leaves ShouldSaveIn2003Formats and NeedsAUTOFILTER12Record false and
            // AllowedTextValues null.
            if (this.Filter == null)
            {
                this.ShouldSaveIn2003Formats = false;
            }
            else
            {
                bool needsAUTOFILTER12;
                IList<string> allowedTextValues;
                // The filter decides both flags and the precomputed text values in one call, so
                // all three fields stay consistent with each other.
                this.ShouldSaveIn2003Formats = this.Filter.ShouldSaveIn2003Formats(out needsAUTOFILTER12, out allowedTextValues);
                this.NeedsAUTOFILTER12Record = needsAUTOFILTER12;
                this.AllowedTextValues = allowedTextValues;
            }
        }

        #endregion //Constructor
    }
}
