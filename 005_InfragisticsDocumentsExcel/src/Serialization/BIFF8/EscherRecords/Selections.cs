/*
 * Reads a selections record by consuming three 32-bit header fields and then every remaining
 * 4-byte value. All of these values are discarded. Save writes only what the base class writes, so
 * none of the loaded data goes back out.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	internal class Selections : EscherRecordBase
	{
		#region Constructor

		public Selections(byte version, ushort instance, uint recordLength)
            : base(version, instance, recordLength)
        { }

		#endregion Constructor

		#region Base class overrides

		#region Load/Save

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// xti
			uint xti = loadManager.CurrentRecordStream.ReadUInt32();
			
			// rwFirst and rwLast
			uint rowRange = loadManager.CurrentRecordStream.ReadUInt32();

			// colFirst and colLast
			uint columnRange = loadManager.CurrentRecordStream.ReadUInt32();

			// Read the number of selections:
			long numberOfSelections = (loadManager.CurrentRecordStream.Length - 20) / 4;
			// The count is (stream length - 20) / 4. For example, a 36-byte stream gives 4 values.
			// A stream shorter than 20 bytes gives a count of zero or less, so the loop does not
			// run.
			for (int i = 0; i < numberOfSelections; i++)
			{
				uint selection = loadManager.CurrentRecordStream.ReadUInt32();
			}
		}

		/// <summary>
		/// Nothing beyond the base output is written, so the values read by Load are not preserved.
		/// </summary>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			base.Save(saveManager);
		}

		#endregion Load/Save

		#endregion Base class overrides

		#region Properties

		public override EscherRecordType Type
		{
			get
			{
				return EscherRecordType.Selections;
			}
		}
		#endregion Properties
	}
}
