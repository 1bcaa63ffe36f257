/*
 * Supplies the per-cell part of a record for a run of blank cells in one row. Each cell is only a
 * 16-bit format index, and MultipleCellValueRecordBase handles the row and column bounds.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class MULBLANKRecord : MultipleCellValueRecordBase
    {
        protected override CellDefinition[] LoadCellValues(WorkbookLoadManagerExcel2003 loadManager, int numberOfCells, ref byte[] data, ref int dataIndex)
        {
            // numberOfCells arrives as last column minus first column plus one, so columns 3 to 6
            // give 4 entries.
            CellDefinition[] cells = new CellDefinition[numberOfCells];

            for (int i = 0; i < numberOfCells; i++)
            {
                ushort formatIndex = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex);
                // The value is null; only the format index is carried.
                cells[i] = new CellDefinition(formatIndex, null);
            }

            return cells;
        }

        protected override void SaveCellValues(WorkbookSaveManagerExcel2003 saveManager, CellDefinition[] value)
        {
            // One format index per cell, in column order.
            for (int i = 0; i < value.Length; i++)
                saveManager.CurrentRecordStream.Write(value[i].FormatIndex);
        }

        #region Type

        public override BIFF8RecordType Type
        {
            get
            {
                return BIFF8RecordType.MULBLANK;
            }
        }
        #endregion // Type
    }
}
