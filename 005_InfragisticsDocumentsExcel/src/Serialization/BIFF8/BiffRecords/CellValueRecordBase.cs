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

		/// <summary>Writes the record: <paramref name="initialData"/> holds the Cell structure, to which the record adds its value.</summary>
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

			this.SetCellValue(loadManager, row, columnIndex, cellValue, lastCalculatedCellValue);
		}

		/// <summary>Gives the loaded value to the cell.</summary>
		protected virtual void SetCellValue(WorkbookLoadManagerExcel2003 loadManager, WorksheetRow row, short columnIndex, object cellValue, object lastCalculatedCellValue)
		{
			row.SetCellValueRaw(columnIndex, cellValue, true);
		}

		/// <summary>Writes the Cell structure of the save manager's current cell, then the value.</summary>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			CellDataContext cellDataContext = saveManager.CurrentCellDataContext;
			ushort formatIndex = cellDataContext.CellFormatData == null
				? (ushort)WorkbookSerializationDataExcel2003.DefaultCellFormatXfId
				: saveManager.GetCellFormatIndex(cellDataContext.CellFormatData);

			MemoryStream initialData = new MemoryStream();
			initialData.Write(BitConverter.GetBytes((ushort)saveManager.CurrentCellContext.Row.Index), 0, 2);
			initialData.Write(BitConverter.GetBytes((ushort)cellDataContext.ColumnIndex), 0, 2);
			initialData.Write(BitConverter.GetBytes(formatIndex), 0, 2);

			this.SaveCellValue(saveManager, initialData);
		}
	}
}
