namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The ft values that tag the sub-records of an OBJ record.
	/// </summary>
	internal enum OBJRecordType : ushort
	{
		End = 0x0000,
		Macro = 0x0004,
		Button = 0x0005,
		GMO = 0x0006,
		Cf = 0x0007,
		PioGrbit = 0x0008,
		PictFmla = 0x0009,
		Cbls = 0x000A,
		Rbo = 0x000B,
		Sbs = 0x000C,
		Nts = 0x000D,
		LinkFmlaClipboard = 0x000E,
		GBOData = 0x000F,
		Edo = 0x0010,
		RboData = 0x0011,
		CblsData = 0x0012,
		LbsData = 0x0013,
		LinkFmlaTxbx = 0x0014,
		Cmo = 0x0015,
	}
}
