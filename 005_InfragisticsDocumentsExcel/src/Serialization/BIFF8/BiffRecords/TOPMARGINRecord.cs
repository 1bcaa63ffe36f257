/*
 * Reads and writes the top print margin as a double, through the PrintOptions found on the load or
 * save context stack.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The top margin of the printed page, in inches, as an 8-byte double.
	/// </summary>
	internal class TOPMARGINRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>();
			// Without PrintOptions on the stack, the margin value stays unread in the record
			// stream.
			if (printOptions != null)
				printOptions.TopMargin = loadManager.CurrentRecordStream.ReadDouble();
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>();
			// Without PrintOptions, nothing is written to the record.
			if (printOptions != null)
				saveManager.CurrentRecordStream.Write(printOptions.TopMargin);
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.TOPMARGIN; } }
	}
}
