using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The height of rows with no ROW record: flags (bit 0 the height differs from the font's, bit 1
	/// the rows are hidden), then the height in twips.
	/// </summary>
	internal class DEFAULTROWHEIGHTRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			ushort flags = loadManager.CurrentRecordStream.ReadUInt16();
			ushort height = loadManager.CurrentRecordStream.ReadUInt16();
			worksheet.DefaultRowHidden = (flags & 0x02) != 0;
			if (!worksheet.DefaultRowHidden && height != worksheet.DefaultRowHeight)
				worksheet.DefaultRowHeight = height;
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			saveManager.CurrentRecordStream.Write((ushort)((worksheet.HasCustomDefaultRowHeight ? 0x01 : 0) | (worksheet.DefaultRowHidden ? 0x02 : 0)));
			saveManager.CurrentRecordStream.Write((ushort)worksheet.DefaultRowHeight);
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.DEFAULTROWHEIGHT; } }
	}
}
