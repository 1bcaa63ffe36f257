/*
 * Reads and writes one pane's selection: its pane location, active cell, a ranges id, and a
 * count-prefixed list of selected regions. Load appends a new WorksheetPaneSelection to the
 * DisplayOptions taken from the context stack. Save writes the WorksheetPaneSelection on the
 * context stack, or a default top-left one when there is none.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class SELECTIONRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            DisplayOptions displayOptions = loadManager.ContextStack.Get<DisplayOptions>();

            WorksheetPaneSelection selection = new WorksheetPaneSelection();

            PaneLocation paneLocation = (PaneLocation)loadManager.CurrentRecordStream.ReadByte();
            selection.Location = paneLocation;

            int rowIndex = loadManager.CurrentRecordStream.ReadUInt16();
            // Columns are stored as 16 bits for the active cell but as single bytes inside each
            // range.
            short columnIndex = (short)loadManager.CurrentRecordStream.ReadUInt16();
            selection.ActiveCell = new WorksheetCellAddress(rowIndex, columnIndex);

            selection.ActiveCellRangesId = loadManager.CurrentRecordStream.ReadUInt16();

            ushort cref = loadManager.CurrentRecordStream.ReadUInt16();
            for (int i = 0; i < cref; i++)
            {
                // 13465 - Row indices are UInt16, not UInt8
                int firstRow = loadManager.CurrentRecordStream.ReadUInt16();
                int lastRow = loadManager.CurrentRecordStream.ReadUInt16();

                short firstCol = (short)loadManager.CurrentRecordStream.ReadByte();
                short lastCol = (short)loadManager.CurrentRecordStream.ReadByte();

                // A range covering rows 0 through 16383 has its end stretched to row 65535; any
                // other range keeps its rows as read.
                if (firstRow == 0 && lastRow == 16383)
                    lastRow = 65535;

                selection.Ranges.Add(new WorksheetRegionAddress(firstRow, lastRow, firstCol, lastCol));
            }

            displayOptions.Selection.PaneSelections.Add(selection);
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // Field order here must match Load exactly: location byte, row, column, ranges id,
            // range count, then four values per range.
            WorksheetPaneSelection sel  = saveManager.ContextStack.Get<WorksheetPaneSelection>() ?? WorksheetPaneSelection.CreateDefault(PaneLocation.TopLeft);

            saveManager.CurrentRecordStream.Write((byte)sel.Location);
            saveManager.CurrentRecordStream.Write((ushort)sel.ActiveCell.RowIndex);
            saveManager.CurrentRecordStream.Write((ushort)sel.ActiveCell.ColumnIndex);
            saveManager.CurrentRecordStream.Write((ushort)sel.ActiveCellRangesId);

            saveManager.CurrentRecordStream.Write((ushort)sel.Ranges.Count);
            foreach (WorksheetRegionAddress address in sel.Ranges)
            {
                // Rows are truncated to 16 bits and columns to 8, so a column index above 255
                // loses its high bits.
                saveManager.CurrentRecordStream.Write((ushort)address.FirstRowIndex);
                saveManager.CurrentRecordStream.Write((ushort)address.LastRowIndex);

                // 13203 - If the last column index is -1,
                // we need to write out 0xff in its place.
                saveManager.CurrentRecordStream.Write((byte)address.FirstColumnIndex);
                saveManager.CurrentRecordStream.Write((byte)address.LastColumnIndex);
            }
        }

        public override BIFF8RecordType Type { get { return BIFF8RecordType.SELECTION; } }
    }
}
