using System;
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	// The FORMULA record ([MS-XLS] 2.4.127): a cell with a formula, its cached result and its
	// token array. A string result follows in a STRING record and is not kept here; the formula is
	// calculated again after the load.
	internal sealed class FORMULARecord : CellValueRecordBase
	{
		protected override void LoadCellValue(WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue)
		{
			byte[] result = loadManager.CurrentRecordStream.ReadBytesFromBuffer(8, ref data, ref dataIndex);
			lastCalculatedCellValue = ReadResult(result);
			loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex); // grbit
			loadManager.CurrentRecordStream.ReadUInt32FromBuffer(ref data, ref dataIndex); // chn

			cellValue = loadManager.LoadFormula(FormulaType.Formula, ref data, ref dataIndex);
		}

		// The cached result: a number, or (when the last two bytes are 0xFFFF) a boolean, an error,
		// an empty string or a string given by the next record (null here).
		private static object ReadResult(byte[] result)
		{
			if (result[6] != 0xFF || result[7] != 0xFF)
				return BitConverter.ToDouble(result, 0);

			switch (result[0])
			{
				case 1: return result[2] != 0;
				case 2: return ErrorValue.FromValue(result[2]);
				case 3: return string.Empty;
				default: return null;
			}
		}

		protected override void SaveCellValue(WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData)
		{
			throw new NotSupportedException(Utilities.GetString("LE_NotSupportedException_SaveFormat"));
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.FORMULA; }
		}
	}
}
