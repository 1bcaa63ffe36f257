/*
 * Handles two cell records with a small value part: BLANK adds nothing to the data the base class
 * passes in, while BOOLERR adds one value byte and one flag byte that decide between a boolean and
 * an error.
 */
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>BLANK ([MS-XLS] 2.4.20): a cell with a format and no value.</summary>
	internal sealed class BLANKRecord : CellValueRecordBase
	{
		protected override void LoadCellValue(WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue)
		{
			// Both the value and the last calculated value are null, so a loaded blank cell has no
			// value.
			cellValue = null;
			lastCalculatedCellValue = null;
		}

		protected override void SaveCellValue(WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData)
		{
			saveManager.CurrentRecordStream.Write(initialData);
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.BLANK; }
		}
	}

	/// <summary>BOOLERR ([MS-XLS] 2.4.24): a cell with a boolean or an error value (Bes: bBoolErr, fError).</summary>
	internal sealed class BOOLERRRecord : CellValueRecordBase
	{
		protected override void LoadCellValue(WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue)
		{
			byte value = loadManager.CurrentRecordStream.ReadByteFromBuffer(ref data, ref dataIndex);
			bool isError = loadManager.CurrentRecordStream.ReadByteFromBuffer(ref data, ref dataIndex) != 0;

			// A nonzero flag makes the first byte an error code; otherwise any nonzero byte reads
			// as true, e.g. 0x01 gives true and 0x00 gives false.
			if (isError)
				cellValue = ErrorValue.FromValue(value);
			else
				cellValue = value != 0;

			lastCalculatedCellValue = cellValue;
		}

		protected override void SaveCellValue(WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData)
		{
			object value = saveManager.CurrentCellContext.Value;
			ErrorValue error = value as ErrorValue;

			if (error != null)
			{
				initialData.WriteByte(error.Value);
				initialData.WriteByte(1);
			}
			else
			{
				// Any value that is neither an ErrorValue nor a true bool is written as false,
				// with flag 0.
				initialData.WriteByte((value is bool && (bool)value) ? (byte)1 : (byte)0);
				initialData.WriteByte(0);
			}

			saveManager.CurrentRecordStream.Write(initialData);
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.BOOLERR; }
		}
	}
}
