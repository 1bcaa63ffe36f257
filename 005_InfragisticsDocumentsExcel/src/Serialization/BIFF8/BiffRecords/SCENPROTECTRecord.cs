/*
 * Stores whether scenarios are locked on a worksheet as a 16-bit value; outside a worksheet
 * context both methods do nothing.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class SCENPROTECTRecord : Biff8RecordBase
	{
		/// <summary>
		/// Only exactly 1 counts as locked, so any other stored value, such as 2, allows editing.
		/// Saving inverts the property back to 1 or 0, so a stored 2 returns as 0.
		/// </summary>
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet currentWorksheet = loadManager.ContextStack.Get<Worksheet>();
			if (currentWorksheet == null)
				return;

			// AllowEditScenarios returns "true" when SCENLOCKED equals "0"
			currentWorksheet.Protection.AllowEditScenarios = loadManager.CurrentRecordStream.ReadUInt16() != 1;
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet currentWorksheet = saveManager.ContextStack.Get<Worksheet>();
			if (currentWorksheet == null)
				return;

			// AllowEditScenarios returns "true" when SCENLOCKED equals "0"
			saveManager.CurrentRecordStream.Write(Convert.ToUInt16(!currentWorksheet.Protection.AllowEditScenarios));
		}

		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.SCENPROTECT;
			}
		}
	}
}
