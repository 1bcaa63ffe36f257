/*
 * Reads and writes a record of Instance 32-bit values. The parameterless constructor sets version
 * 0, an Instance of 4 and a length of 16, which is four 4-byte values. Load reads and discards
 * Instance values. Save always writes the same four constants, whatever was loaded.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	internal class SplitMenuColors : EscherRecordBase
	{
		#region Constructor

		public SplitMenuColors()
			: this(0, 4, 16)
		{
		}

		public SplitMenuColors(byte version, ushort instance, uint recordLength) : base (version, instance, recordLength) { }

		#endregion Constructor

		#region Base class overrides

		#region Load/Save

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// Each value is read only to advance the stream. Nothing is kept.
			for (int i = 0; i < Instance;  i++)
			{
				loadManager.CurrentRecordStream.ReadUInt32();
			}
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			base.Save(saveManager);

			// The four fixed values match the Instance of 4 and the 16-byte length set by the
			// parameterless constructor.
			saveManager.CurrentRecordStream.Write((uint)0x0800000D);
			saveManager.CurrentRecordStream.Write((uint)0x0800000C);
			saveManager.CurrentRecordStream.Write((uint)0x08000017);
			saveManager.CurrentRecordStream.Write((uint)0x100000F7);
		}

		#endregion Load/Save

		#endregion Base class overrides

		#region Properies

		public override EscherRecordType Type
		{
			get { return EscherRecordType.SplitMenuColors; }
		}

		#endregion Properies
	}
}
