/*
 * Maps Workbook.RecalculateBeforeSave to a 16-bit flag: nonzero loads as true, and saving writes 1
 * or 0. It works at workbook level and needs no worksheet context.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class SAVERECALCRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			loadManager.Workbook.RecalculateBeforeSave =  Convert.ToBoolean(loadManager.CurrentRecordStream.ReadUInt16());
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			saveManager.CurrentRecordStream.Write(Convert.ToUInt16(saveManager.Workbook.RecalculateBeforeSave));
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.SAVERECALC; }
		}
	}
}
