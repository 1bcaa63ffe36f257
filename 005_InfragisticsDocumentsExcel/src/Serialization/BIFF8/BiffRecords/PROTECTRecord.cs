using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PROTECTRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// Only 1 counts as locked; any other value is treated as unlocked.
			bool locked = loadManager.CurrentRecordStream.ReadUInt16() == 1;

			/*
			 From the Microsoft Office Excel ISO doc:
			 --
			 This record is part of the Common Workbook Features. 
			 If present on a Worksheet substream, this record MUST occur after the WINDOW2 record.
			 --
			 This record is optional.
			 When not present, given locked cells of worksheet, the worksheet is to be treated as 
			 being unlocked and no content protection.
			 --
			 */
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			// Inside a worksheet the flag sets sheet protection; with no worksheet in context it
			// applies to the workbook.
			if ( worksheet != null )
				worksheet.Protection.PasswordInfo.InitializeIsProtected( locked );
			else
			{
				// From the Microsoft Office Excel ISO doc:
				// If present, this record MUST be the first record on the Worksheet globals substream.
				// If not present, given locked Window Structure Record (section 2.4.353) 
				// or locked Window Structure Record (section 2.4.353) and Global protection set of 
				// records (section 2.4.352, 2.4.350), the Workbook is to be treated as being unlocked and 
				// no content protection.
				loadManager.Workbook.Protection.AllowEditStructure = !locked;
				// Workbook protection stays on if it was already on, so an unlocked record cannot
				// clear it.
				loadManager.Workbook.Protection.PasswordInfo.InitializeIsProtected( locked || loadManager.Workbook.IsProtected );
			}
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			// This method works for all three scenarios: Document protection, worksheet protection or no protection
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			bool isProtected;

			if ( worksheet != null )
				isProtected = worksheet.IsProtected;
			else
			{
				Workbook workbook = saveManager.Workbook;
				// A workbook is written as locked only when it is protected and its structure
				// cannot be edited, the inverse of the Load mapping.
				isProtected = workbook.IsProtected && workbook.Protection.AllowEditStructure == false;
			}

			saveManager.CurrentRecordStream.Write( Convert.ToUInt16( isProtected ) );
		}

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.PROTECT; }
		}
	}
}
