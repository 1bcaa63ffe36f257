using System;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class RSTRINGRecord : CellValueRecordBase
	{
		protected override void LoadCellValue(WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue)
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			StringElement element = stream.ReadFormattedStringFromBuffer(LengthType.SixteenBit, ref data, ref dataIndex);

			FormattedStringElement formattedElement = element as FormattedStringElement;
			// When the string has no runs of its own, the run count follows the characters and the
			// runs are read after it.
			if (formattedElement == null)
			{
				// The number of formatting runs is saved. We must read this value at the end of the string
				ushort runCount = stream.ReadUInt16FromBuffer(ref data, ref dataIndex);

				// read the specific formatting runs. there are no char read from the string (e.g. char 0)
				formattedElement = FormattedStringElement.Create(element);
				stream.ReadFormattingRunsFromBuffer(formattedElement, runCount, ref data, ref dataIndex);
			}

			cellValue = new FormattedString(loadManager.Workbook, formattedElement);
			lastCalculatedCellValue = cellValue;
		}

		protected override void SaveCellValue(WorkbookSaveManagerExcel2003 saveManager, System.IO.MemoryStream initialData)
		{
			//write the initial data as accumulated in base class
			saveManager.CurrentRecordStream.Write(initialData);
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.RSTRING; }
		}
	}
}
