/*
 * Bundles a worksheet row with its serialization cache, both fixed at construction, plus a
 * settable Value slot that callers fill while working on that row.
 */
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization
{
    internal class CellContext
    {
        public CellContext(WorksheetRow row, WorksheetRowSerializationCache rowCache)
        {
            this.Row = row;
            this.RowCache = rowCache;
        }

        public WorksheetRow Row
        {
            get;
            private set;
        }
        public WorksheetRowSerializationCache RowCache
        {
            get;
            private set;
        }

        public object Value
        {
            get;
            set;
        }
    }
}
