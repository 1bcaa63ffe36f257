/*
 * The record's presence alone marks the loaded workbook write-protected; no payload is read, and
 * Save writes none.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class WRITEPROTRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            loadManager.IsWriteProtected = true;
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
        }

        public override BIFF8RecordType Type => BIFF8RecordType.WRITEPROT;
    }
}
