using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// Maps the worksheet's object-lock flag to and from AllowEditObjects.
	/// </summary>
	internal class OBJPROTECTRecord : Biff8RecordBase
	{
		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.OBJPROTECT;
			}
		}

		/// <summary>
		/// Loads an OBJPROTECT record
		/// </summary>
		/// <param name="loadManager">The current loading manager instance</param>
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			//Marks if drawing objects are locked when sheet is protected.
			Worksheet currentWorksheet = loadManager.ContextStack.Get<Worksheet>();
			if (currentWorksheet == null)
				return;

			// Only the value 1 counts as locked; 0 or any other value leaves objects editable.
			currentWorksheet.Protection.AllowEditObjects = loadManager.CurrentRecordStream.ReadUInt16() != 1;
		}

		/// <summary>
		/// Writes the OBJPROTECT record
		/// </summary>
		/// <param name="saveManager">The current save manager instance</param>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet currentWorksheet = saveManager.ContextStack.Get<Worksheet>();
			if (currentWorksheet == null)
				return;

			// AllowEditObjects is "true" when the locked value equals "0"
			saveManager.CurrentRecordStream.Write(Convert.ToUInt16(!currentWorksheet.Protection.AllowEditObjects));
		}

	}
}
