using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class PROT4REVPASSRecord : Biff8RecordBase
	{
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// The encrypted revision password hash is a 16-bit unsigned integer using the week password hash.
			// We don't actually care about this at the moment.
			loadManager.CurrentRecordStream.ReadUInt16();
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
            // For a non-password-protected document, signal such by writing all zeroes.
            saveManager.CurrentRecordStream.Write((ushort)0);
		}

		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.PROT4REVPASS;
			}
		}
	}
}
