using System;
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Base class of the single-cell value records (LABEL, LABELSST, NUMBER, RK, RSTRING): a Cell
	/// structure ([MS-XLS] 2.5.19: rw, col, ixfe, 2 bytes each) followed by the value.
	/// </summary>
	internal abstract class CellValueRecordBase : Biff8RecordBase
	{
		/// <summary>Reads the value after the Cell structure from the buffered record data.</summary>
		protected abstract void LoadCellValue(WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue);

		/// <summary>Writes the record: <paramref name="initialData"/> holds the Cell structure and the value bytes prepared by the caller.</summary>
		protected abstract void SaveCellValue(WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData);

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			byte[] data = new byte[0];
			int dataIndex = 0;

			ushort rowIndex = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex);
			short columnIndex = loadManager.CurrentRecordStream.ReadInt16FromBuffer(ref data, ref dataIndex);
			ushort formatIndex = loadManager.CurrentRecordStream.ReadUInt16FromBuffer(ref data, ref dataIndex);

			object cellValue;
			object lastCalculatedCellValue;
			this.LoadCellValue(loadManager, ref data, ref dataIndex, out cellValue, out lastCalculatedCellValue);

			WorksheetRow row = loadManager.GetRow(worksheet, rowIndex);

			if (formatIndex < loadManager.Formats.Count)
				row.SetCellFormatWhileLoading(columnIndex, loadManager.Formats[formatIndex]);

			row.SetCellValueRaw(columnIndex, cellValue, true);
		}

		/// <summary>Writing cell records is part of the .xls save, which this version does not implement.</summary>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			throw new NotSupportedException(Utilities.GetString("LE_NotSupportedException_SaveFormat"));
		}
	}
}
