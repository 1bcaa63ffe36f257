/*
 * Copies Workbook.Precision to and from one 16-bit value by casting the number straight to and
 * from the enum. No range check is made on load.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PRECISIONRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			loadManager.Workbook.Precision = (Precision)loadManager.CurrentRecordStream.ReadUInt16();
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			saveManager.CurrentRecordStream.Write( ( ushort ) saveManager.Workbook.Precision );
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PRECISION; }
		}
	}
}
