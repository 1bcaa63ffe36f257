using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Internal structure to be used as the result of a cell shifting or moving operation on a worksheet.
    /// </summary>
    internal struct WorksheetCellShiftResult
    {
        internal readonly CellShiftResult Result;
        internal readonly List<WorksheetTable> TablesModified;

        /// <summary>
        /// Keeps the given list reference as is; the list is not copied.
        /// </summary>
        internal WorksheetCellShiftResult(CellShiftResult result, List<WorksheetTable> tablesModified)
        {
            Result = result;
            TablesModified = tablesModified;
        }
    }
}
