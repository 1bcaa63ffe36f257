using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The header of the shared features of a worksheet ([MS-XLS] 2.4.112); this one heads the
	/// allowed edit ranges (protection features), each in a FEAT record.
	/// </summary>
	internal class FEATHEADRRecord : Biff8RecordBase
	{
		// The FEAT records carry all that is loaded.
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			stream.WriteFrtHeader();
			stream.Write((ushort)SharedFeatureType.Protection);
			stream.WriteByte(1); // reserved
			stream.Write(0xFFFFFFFF); // cbHdrData: an EnhancedProtection follows
			stream.Write((uint)0x4400); // selecting locked and unlocked cells is allowed
		}

		public override BIFF8RecordType Type { get { return BIFF8RecordType.FEATHEADR; } }
	}
}
