/*
 * Registers the record type only: loading skips its contents and saving adds no data to the
 * record.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class OBPROJRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// The VBA project data is ignored.
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
		}
		
		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.OBPROJ;
			}
		}
	}
}
