/*
 * Stores whether a worksheet prints gridlines as a 16-bit value; outside a worksheet context both
 * methods do nothing.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PRINTGRIDLINESRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet sheet = loadManager.ContextStack.Get<Worksheet>();
			if (sheet == null)
				return;

			// Any nonzero value loads as true, and true saves as 1, so a stored 2 loads as true
			// and saves back as 1.
			sheet.PrintOptions.PrintGridlines = Convert.ToBoolean(loadManager.CurrentRecordStream.ReadUInt16());
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet sheet = saveManager.ContextStack.Get<Worksheet>();
			if (sheet == null)
				return;

			saveManager.CurrentRecordStream.Write(Convert.ToUInt16(sheet.PrintOptions.PrintGridlines));
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PRINTGRIDLINES; }
		}
	}
}
