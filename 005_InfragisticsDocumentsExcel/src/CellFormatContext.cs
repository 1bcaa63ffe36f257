/*
 * Remembers a column index and, optionally, already-resolved format data together with the array
 * it came from, so a format proxy can later be obtained for any row. When either piece is missing,
 * GetProxy asks the row to look the format up by column; otherwise it builds the proxy directly
 * from the supplied data.
 */
using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel
{
    class CellFormatContext
    {
        private WorksheetCellFormatData[] cellFormatBlock;
        private WorksheetCellFormatData cellFormatData;
        private short columnIndex;

        public CellFormatContext(short columnIndex, WorksheetCellFormatData cellFormatData, WorksheetCellFormatData[] cellFormatBlock)
        {
            this.columnIndex = columnIndex;
            this.cellFormatData = cellFormatData;
            this.cellFormatBlock = cellFormatBlock;
        }

        public WorksheetCellFormatProxy GetProxy(WorksheetRow row)
        {
            if (this.cellFormatData == null || this.cellFormatBlock == null)
                return row.GetCellFormatInternal(this.columnIndex, true);

            return row.GetCellFormatProxyFromData(this.columnIndex, this.cellFormatData, this.cellFormatBlock, true);
        }

        public short ColumnIndex
        {
            get { return columnIndex; }
        }
    }
}
