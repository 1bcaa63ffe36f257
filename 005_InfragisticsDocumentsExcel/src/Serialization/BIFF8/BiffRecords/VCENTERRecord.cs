/*
 * Maps the print-options vertical-centering flag to and from a 16-bit record value, using whatever
 * PrintOptions is current on the load or save context stack.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class VCENTERRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            var printOptions = loadManager.ContextStack.Get<PrintOptions>();

            if (printOptions == null) return;

            // Any nonzero value loads as true; Save writes 1 or 0.
            printOptions.CenterVertically = Convert.ToBoolean(loadManager.CurrentRecordStream.ReadUInt16());
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            var printOptions = saveManager.ContextStack.Get<PrintOptions>();

            if (printOptions == null) return;

            saveManager.CurrentRecordStream.Write(Convert.ToUInt16(printOptions.CenterVertically));
        }

        public override BIFF8RecordType Type => BIFF8RecordType.VCENTER;
    }
}
