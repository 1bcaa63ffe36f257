/*
 * Converts a numeric cell value to and from an eight-byte double. Loading reads it from the record
 * buffer. Saving appends it to the bytes the base class already gathered in initialData and then
 * writes them out.
 */
using System;
using System.Text;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal sealed class NUMBERRecord : CellValueRecordBase
	{
		protected override void LoadCellValue(WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue)
		{
			cellValue = loadManager.CurrentRecordStream.ReadDoubleFromBuffer(ref data, ref dataIndex);
			// The stored number is also reported as the last calculated value.
			lastCalculatedCellValue = cellValue;
		}
		protected override void SaveCellValue(WorkbookSaveManagerExcel2003 saveManager, System.IO.MemoryStream initialData)
		{
			initialData.Write(BitConverter.GetBytes(Convert.ToDouble(saveManager.CurrentCellContext.Value, saveManager.Workbook.CultureResolved)), 0, 8);
			saveManager.CurrentRecordStream.Write(initialData);
		}
		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.NUMBER; }
		}
	}
}
