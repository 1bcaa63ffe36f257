/*
 * Handles a numeric cell held in the compact 32-bit RK form. Loading decodes the four bytes with
 * Utilities.DecodeRKValue, and saving encodes the cell value back into four bytes.
 */
using System;
using System.Text;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal sealed class RKRecord : CellValueRecordBase
	{
		protected override void LoadCellValue(WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue)
		{
			cellValue = Utilities.DecodeRKValue(loadManager.CurrentRecordStream.ReadUInt32FromBuffer(ref data, ref dataIndex));
			// The decoded number is also reported as the last calculated value.
			lastCalculatedCellValue = cellValue;
		}

		protected override void SaveCellValue(WorkbookSaveManagerExcel2003 saveManager, System.IO.MemoryStream initialData)
		{
			// The value starts at 0 and then holds whatever TryEncodeRKValue outputs. Those four
			// bytes follow the data the base class gathered in initialData.
			uint value = 0;
			Utilities.TryEncodeRKValue(Convert.ToDouble(saveManager.CurrentCellContext.Value, saveManager.Workbook.CultureResolved), out value);
			initialData.Write(BitConverter.GetBytes(value), 0, 4);
			saveManager.CurrentRecordStream.Write(initialData);
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.RK; }
		}
	}
}
