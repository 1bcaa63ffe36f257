/*
 * Load reads a single ushort and discards it, Save writes a ushort of 0, and no workbook state is
 * touched.
 */
using System;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class USESELFSRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            loadManager.CurrentRecordStream.ReadUInt16();
        }
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            saveManager.CurrentRecordStream.Write((ushort)0);
        }
        public override BIFF8RecordType Type
        {
            get
            {
                return BIFF8RecordType.USESELFS;
            }
        }
    }
}
