using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class INTERFACEHDRRecord : Biff8RecordBase
    {
        #region Methods

        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            // It appears that the record can be empty.
            if ( loadManager.CurrentRecordStream.Length > 0 )
            {
                // The code page is read only to consume the bytes, and the value is not kept.
                ushort codePage = loadManager.CurrentRecordStream.ReadUInt16();
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // We should always use UTF-16.
            saveManager.CurrentRecordStream.Write((ushort)Utilities.EncodingGetCodePage(System.Text.Encoding.Unicode));
        }
        #endregion // Methods

        #region CanBeEncrypted

        /// <summary>
        /// Gets a value indicating whether then the record is encrypted.
        /// </summary>
        public override bool CanBeEncrypted
        {
            // Even if the file is encrypted, this record is not.
            get { return false; }
        }
        #endregion // CanBeEncrypted

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.INTERFACEHDR;
            }
        }
        #endregion // Type
    }
}
