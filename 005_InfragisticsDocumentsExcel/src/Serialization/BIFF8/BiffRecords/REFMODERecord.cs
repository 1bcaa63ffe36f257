/*
 * Maps Workbook.CellReferenceMode to and from a 16-bit value by direct enum cast, so the stored
 * number round-trips only through the enum's numeric values.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class REFMODERecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			loadManager.Workbook.CellReferenceMode = (CellReferenceMode)loadManager.CurrentRecordStream.ReadUInt16();
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			saveManager.CurrentRecordStream.Write((ushort)saveManager.Workbook.CellReferenceMode);
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.REFMODE; }
		}
	}
}
