using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PROT4REVRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// protection of shared workbook is not supported,
			// prohibit reading

			// 0 = shared workbook is not protected, 1 = shared workbook is protected
			loadManager.CurrentRecordStream.ReadUInt16();
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
            // prohibit writing!
            saveManager.CurrentRecordStream.Write((ushort)0);
		}

		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.PROT4REV;
			}
		}
	}
}
