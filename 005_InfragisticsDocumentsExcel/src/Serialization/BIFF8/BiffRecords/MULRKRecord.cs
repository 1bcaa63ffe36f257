/*
 * Supplies the per-cell part of a record for a run of numeric cells in one row. Each cell is a
 * 16-bit format index followed by a 32-bit RK-encoded number.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class MULRKRecord : MultipleCellValueRecordBase
    {
        protected override CellDefinition[] LoadCellValues(WorkbookLoadManagerExcel2003 loadManager, int numberOfCells, ref byte[] data, ref int dataIndex)
        {
            CellDefinition[] cells = new CellDefinition[numberOfCells];

            for (int i = 0; i < numberOfCells; i++)
            {
                ushort formatIndex = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex);
                // Utilities.DecodeRKValue turns the packed 32-bit form into the cell's value
                // object.
                object value = Utilities.DecodeRKValue(loadManager.CurrentRecordStream.ReadUInt32FromBuffer(ref data, ref dataIndex));
                cells[i] = new CellDefinition(formatIndex, value);
            }

            return cells;
        }

        protected override void SaveCellValues(WorkbookSaveManagerExcel2003 saveManager, CellDefinition[] value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                // Format index and value alternate cell by cell, in the order LoadCellValues reads
                // them.
                saveManager.CurrentRecordStream.Write(value[i].FormatIndex);
                // The cast unboxes Value directly, so each value must already be a boxed uint
                // holding the encoded number. Any other type throws InvalidCastException.
                saveManager.CurrentRecordStream.Write((uint)value[i].Value);
            }
        }

        #region Type

        public override BIFF8RecordType Type
        {
            get
            {
                return BIFF8RecordType.MULRK;
            }
        }
        #endregion // Type
    }
}
