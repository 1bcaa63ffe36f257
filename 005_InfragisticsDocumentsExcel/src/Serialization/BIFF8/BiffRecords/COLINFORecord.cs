/*
 * Turns a COLINFO record into a block of worksheet columns on load, and writes one from the
 * WorksheetColumnBlock on the save context stack. The load splits the flags word into hidden,
 * custom width and outline level, and clamps the last column to the sheet. It then drops a format
 * equal to the workbook default so the block carries none, and passes the result to the worksheet
 * in one call.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The width, format and outline of a range of columns ([MS-XLS] 2.4.53): colFirst (2),
	/// colLast (2), coldx (2, in 1/256 of a character), ixfe (2), flags (2), unused (2).
	/// </summary>
	internal class COLINFORecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			ushort colFirst = loadManager.CurrentRecordStream.ReadUInt16();
			ushort colLast = loadManager.CurrentRecordStream.ReadUInt16();
			ushort coldx = loadManager.CurrentRecordStream.ReadUInt16();
			ushort ixfe = loadManager.CurrentRecordStream.ReadUInt16();
			ushort flags = loadManager.CurrentRecordStream.ReadUInt16();

			// Bit 0 marks the columns hidden and bit 1 a custom width, and the outline level is
			// taken from bits 8 to 10.
			bool hidden = Utilities.TestBit(flags, 0);
			bool customWidth = Utilities.TestBit(flags, 1);
			int outlineLevel = Utilities.GetBits(flags, 8, 10);

			// The last column of a BIFF8 sheet is 255; a record can name 256 for the rest of the row.
			short lastColumn = (short)Math.Min(colLast, (ushort)255);
			// For example, colFirst 300 with colLast 400 clamps to 255 and the record is skipped,
			// while colFirst 10 with colLast 256 loads as columns 10 to 255.
			if (colFirst > lastColumn)
				return;

			WorksheetCellFormatData xfData = null;
			// An ixfe past the end of the loaded formats leaves the block without a format instead
			// of failing.
			if (ixfe < loadManager.Formats.Count)
			{
				WorksheetCellFormatData loadedXfData = loadManager.Formats[ixfe];
				if (loadedXfData.EqualsInternal(loadManager.Workbook.CellFormats.DefaultElement) == false)
					xfData = loadedXfData;
			}

			worksheet.OnColumnBlockLoaded((short)colFirst, lastColumn, coldx, hidden, outlineLevel, xfData, customWidth);
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetColumnBlock block = saveManager.ContextStack.Get<WorksheetColumnBlock>();
			if (block == null)
				return;

			ushort flags = 0;
			Utilities.SetBit(ref flags, block.Hidden, 0);
			// Only a Width of zero or more sets the custom-width bit, and a negative Width leaves
			// it clear.
			Utilities.SetBit(ref flags, block.Width >= 0, 1);
			Utilities.AddBits(ref flags, block.OutlineLevel, 8, 10);

			saveManager.CurrentRecordStream.Write((ushort)block.FirstColumnIndex);
			saveManager.CurrentRecordStream.Write((ushort)block.LastColumnIndex);
			// The width comes from the worksheet for the block's first column, not from the block,
			// so a Worksheet must also be on the context stack.
			saveManager.CurrentRecordStream.Write((ushort)saveManager.ContextStack.Get<Worksheet>().GetColumnWidthIn256ths(block.FirstColumnIndex, true));
			saveManager.CurrentRecordStream.Write(saveManager.GetCellFormatIndex(block.CellFormat));
			saveManager.CurrentRecordStream.Write(flags);
			saveManager.CurrentRecordStream.Write((ushort)0);
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.COLINFO; } }
	}
}
