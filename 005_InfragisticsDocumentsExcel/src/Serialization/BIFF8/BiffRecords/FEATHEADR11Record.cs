/*
 * Reads and writes the header that precedes table feature records. Both sides use the same
 * sequence: a future-record header, a 16-bit feature type, a reserved byte, a 32-bit reserved
 * value, the header data size, a 32-bit table id and a reserved word. Load copies the stored id
 * into the workbook's NextTableId, and Save writes that value back, so the next table id survives
 * a round trip.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region FEATHEADR11Record Class

	internal class FEATHEADR11Record : Biff8RecordBase
	{
		#region Methods

		#region Public Methods

        #region Serialization [Import]

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            loadManager.CurrentRecordStream.ReadFrtHeader();

            SharedFeatureType sharedType = (SharedFeatureType)loadManager.CurrentRecordStream.ReadUInt16();
            byte reserved1 = (byte)loadManager.CurrentRecordStream.ReadByte();

            uint reserved2 = loadManager.CurrentRecordStream.ReadUInt32();

            // The header data (cbHdrData is 0xFFFFFFFF) is idListNext and two reserved bytes.
            uint cbHdrData = loadManager.CurrentRecordStream.ReadUInt32();
            uint ifmtRecordType = loadManager.CurrentRecordStream.ReadUInt32();

            // Set the new table id on the workbook.
            loadManager.Workbook.NextTableId = ifmtRecordType;

            ushort reserved3 = loadManager.CurrentRecordStream.ReadUInt16();
        }

        #endregion // Serialization [Import] 

        #region Serialization [Export]

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            saveManager.CurrentRecordStream.WriteFrtHeader();

            ushort sharedType = (ushort)SharedFeatureType.List;

            // The reserved byte is written as 1, while the other reserved fields are 0.
            byte reserved1 = 1;
            uint reserved2 = 0;

            // All ones is the marker described in Load's comment, after which the id and the
            // reserved word follow.
            uint cbHdrData = 0xFFFFFFFF;
            uint ifmtRecordType = saveManager.Workbook.NextTableId;

            ushort reserved3 = 0;

            // The 32-bit reserved field is written after the reserved byte, as Load reads it.
            saveManager.CurrentRecordStream.Write(sharedType);
            saveManager.CurrentRecordStream.WriteByte(reserved1);
            saveManager.CurrentRecordStream.Write(reserved2);
            saveManager.CurrentRecordStream.Write(cbHdrData);
            saveManager.CurrentRecordStream.Write(ifmtRecordType);
            saveManager.CurrentRecordStream.Write(reserved3);
        }

        #endregion // Serialization [Export]

		#endregion // Public Methods

		#endregion // Methods

		#region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.FEATHEADR11; } }

		#endregion // Type

		#endregion // Properties
	}

	#endregion
}
