/*
 * Reads the recalculation record without keeping anything in the workbook; saving adds no data.
 */
using System;
using System.Diagnostics;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class RECALCIDRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// The body begins with its own record type, checked only in debug builds, followed by
			// a 16-bit field and a 32-bit engine id.
			BIFF8RecordType recordId = (BIFF8RecordType)loadManager.CurrentRecordStream.ReadUInt16();
			Debug.Assert(recordId == BIFF8RecordType.RECALCID, "Incorrect record id!");

			ushort col = loadManager.CurrentRecordStream.ReadUInt16();
			uint engineId = loadManager.CurrentRecordStream.ReadUInt32();
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
		}

		public override BIFF8RecordType Type => BIFF8RecordType.RECALCID;
	}
}
