using System;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    #region BACKUPRecord

    // http://msdn.microsoft.com/en-us/library/dd947020.aspx

    internal class BACKUPRecord : Biff8RecordBase
    {
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.BACKUP; }
        }

        #endregion Type

        #region Load/Save

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // We don't care what the file was saved as
            bool backupOriginalFile = loadManager.CurrentRecordStream.ReadUInt16( ) == 1;
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // Always save as a new file, not as a backup of the original
            saveManager.CurrentRecordStream.Write( ( ushort )0x0000 );
        }

        #endregion Load/Save
    }

    #endregion BACKUPRecord
}
