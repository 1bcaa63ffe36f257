/*
 * Holds two single-byte fields. Load reads and discards them, and Save always writes them as zero.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class MMSRecord : Biff8RecordBase
    {
        #region Methods

        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            // Both bytes are read only to move past them; their values are not kept.
            loadManager.CurrentRecordStream.ReadByte();
            loadManager.CurrentRecordStream.ReadByte();
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            saveManager.CurrentRecordStream.Write( (byte) 0 );
            saveManager.CurrentRecordStream.Write( (byte) 0 );
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.MMS;
            }
        }
        #endregion // Type
    }
}
