using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class XCTRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // this record tells us that the next records are external data for the external worksheet
            loadManager.CurrentRecordStream.ReadUInt16(); // (2 bytes) XCT
            var externalWorksheetFunctionCount = loadManager.CurrentRecordStream.ReadUInt16();

            loadManager.PrepareForDataFromExternalWorksheetIndex(externalWorksheetFunctionCount);
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
        }

        public override BIFF8RecordType Type => BIFF8RecordType.XCT;
    }
}
