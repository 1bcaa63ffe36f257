/*
 * Tracks the workbook's selected worksheet and the active cell of that worksheet's active pane.
 * The constructor reads them once, and Update reads them again when called. If no worksheet is
 * selected, or the active pane has no selection, the row and column become 0.
 */
namespace Infragistics.Documents.Excel
{
    internal class ActiveCellChangedInfo
    {
        readonly Workbook _workbook;
        internal ActiveCellChangedInfo(Workbook workbook)
        {
            _workbook = workbook;

            this.Update();
        }

        internal void Update()
        {
            var worksheet = _workbook.WindowOptions.SelectedWorksheet;
            this.Worksheet = worksheet;

            if (worksheet == null)
            {
                this.RowIndex = this.ColumnIndex = 0;
                return;
            }

            var displayOptions = worksheet.DisplayOptions;
            var selection = displayOptions.Selection.GetSelection(displayOptions.ActivePane);
            this.RowIndex = selection != null ? selection.ActiveCell.RowIndex : 0;
            this.ColumnIndex = selection != null ? selection.ActiveCell.ColumnIndex : 0;
        }

        public Worksheet Worksheet { get; private set; }
        public int RowIndex { get; private set; }
        public int ColumnIndex { get; private set; }
    }
}
