/*
 * Reads and writes the right print margin as an eight-byte double on the PrintOptions found on the
 * context stack rather than on a worksheet directly.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class RIGHTMARGINRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>();
			// With no PrintOptions present, both methods return without reading or writing,
			// leaving the record body empty on save.
			if (printOptions == null)
				return;

			printOptions.RightMargin = loadManager.CurrentRecordStream.ReadDouble();
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>();
			if (printOptions == null)
				return;

			saveManager.CurrentRecordStream.Write(printOptions.RightMargin);
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.RIGHTMARGIN; }
		}
	}
}
