/*
 * Reads and writes a worksheet's page header through the PrintOptions on the context stack.
 * Nothing is done when no PrintOptions is there.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The page header of a worksheet (an XLUnicodeString); a record without data means no header.
	/// </summary>
	internal class HEADERRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>();
			// A record with no data means no header, so the existing Header is left unchanged.
			if (printOptions != null && loadManager.CurrentRecordStream.Length > 0)
				printOptions.Header = loadManager.CurrentRecordStream.ReadXLUnicodeString();
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>();
			// A null or empty header writes no data, which Load reads back as no header.
			if (printOptions != null && !string.IsNullOrEmpty(printOptions.Header))
				saveManager.CurrentRecordStream.WriteXLUnicodeString(printOptions.Header);
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.HEADER; } }
	}
}
