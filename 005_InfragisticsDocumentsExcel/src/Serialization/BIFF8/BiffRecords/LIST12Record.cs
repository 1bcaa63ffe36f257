/*
 * Carries extra data for a worksheet table identified by a 32-bit id. After a future-record
 * header, a 16-bit kind selects the payload: block-level formatting, table style info or the
 * display name. Load finds the table by id and hands the stream to the matching reader. Save
 * expects both the table and the kind on the context stack and calls the matching writer.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class LIST12Record : Biff8RecordBase
    {
        #region Methods

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
                return;

            loadManager.CurrentRecordStream.ReadFrtHeader();
            // The kind is cast straight from the raw value. Values outside the enum fall to the
            // default branch, and their payload is left unread.
            LIST12DataType dataType = (LIST12DataType)loadManager.CurrentRecordStream.ReadUInt16();

            // This appears to be a correlation id to the table.
            uint id = loadManager.CurrentRecordStream.ReadUInt32();

            // The table must already exist in the worksheet's Tables for the id to resolve.
            WorksheetTable table = worksheet.Tables.GetTableById(id);

            // If there is no table with the ID in the file, we cannot do much.
            if (table == null)
                return;

            switch (dataType)
            {
                case LIST12DataType.BlockLevelFormatting:
                    loadManager.CurrentRecordStream.ReadList12BlockLevel(table);
                    break;
                case LIST12DataType.StyleInfo:
                    loadManager.CurrentRecordStream.ReadList12TableStyleClientInfo(table);
                    break;
                case LIST12DataType.DisplayName:
                    loadManager.CurrentRecordStream.ReadList12DisplayName(table);
                    break;
                default:
                    break;
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            WorksheetTable table = saveManager.ContextStack.Get<WorksheetTable>(); 
            LIST12DataType dataType = saveManager.ContextStack.Get<LIST12DataType>();

            // Without a table nothing is written, even though the kind has already been fetched.
            if (table == null)
                return;

            saveManager.CurrentRecordStream.WriteFrtHeader();
            // The order is header, kind, id, then payload, which is the order Load reads them in.
            saveManager.CurrentRecordStream.Write((ushort) dataType);
             
            // This appears to be a correlation id to the table.
            saveManager.CurrentRecordStream.Write(table.Id);

            switch (dataType)
            {
                case LIST12DataType.BlockLevelFormatting:
                    saveManager.CurrentRecordStream.WriteList12BlockLevel(table);
                    break;
                case LIST12DataType.StyleInfo:
                    saveManager.CurrentRecordStream.WriteList12TableStyleClientInfo(table);
                    break;
                case LIST12DataType.DisplayName:
                    saveManager.CurrentRecordStream.WriteList12DisplayName(table);
                    break;
                default:
                    break;
            }
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type
        {
            get
            {
                return BIFF8RecordType.LIST12;
            }
        }
        #endregion // Type

        #region LIST12DataType

        /// <summary>
        /// Values of the 16-bit kind field. They must stay in step with the switch statements in
        /// Load and Save.
        /// </summary>
        public enum LIST12DataType
        {
            BlockLevelFormatting = 0x0000,
            StyleInfo =            0x0001,
            DisplayName =          0x0002,
        }
        #endregion // LIST12DataType
    }
}
