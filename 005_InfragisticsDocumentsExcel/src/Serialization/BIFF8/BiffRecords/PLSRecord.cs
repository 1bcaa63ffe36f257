/*
 * Registers the record type only: loading ignores its bytes and saving adds no data.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PLSRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// Excel does not read this record.
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
		}

		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.PLS;
			}
		}
	}
}
