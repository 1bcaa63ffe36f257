/*
 * Consumes the record's formatted string, which has a 16-bit length, on load and writes no payload
 * on save.
 */
using System;
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class WRITEACCESSRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // A string shorter than its declared length raises EndOfStreamException, which is
            // swallowed so that loading continues.
            try
            {
                loadManager.CurrentRecordStream.ReadFormattedString(LengthType.SixteenBit);
            }
            catch (EndOfStreamException) { }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
        }

        public override BIFF8RecordType Type => BIFF8RecordType.WRITEACCESS;
    }
}
