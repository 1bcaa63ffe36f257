using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report.QuickTable
{
    /// <summary>
    /// Represents a collection of quick table cell objects.
    /// </summary>
    internal class QuickTableCellCollection : List<QuickTableCell>
    {
        #region Construction

        /// <summary>
        /// A plain List of cells with no extra behaviour.
        /// </summary>
        public QuickTableCellCollection()
            :base()
        {
        }

        #endregion Construction
    }
}
