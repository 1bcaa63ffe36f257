/*
 * A cell format proxy that resolves its worksheet through its owner: when the owner is a
 * WorksheetRow, the row's worksheet is returned, and for any other owner, or none, the result is
 * null.
 */
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
   sealed class WorksheetRowOwnedCellFormatProxy : WorksheetCellFormatProxy
    {
        public WorksheetRowOwnedCellFormatProxy(GenericCachedCollectionEx<WorksheetCellFormatData> data, IWorksheetCellFormatProxyOwner owner)
            : base(data, owner)
        {
        }

        protected override internal Worksheet Worksheet
        {
            get
            {
                WorksheetRow row = this.Owner as WorksheetRow;
                if (null != row)
                {
                    return row.Worksheet;
                }
                return null;
            }
        }
    }
}
