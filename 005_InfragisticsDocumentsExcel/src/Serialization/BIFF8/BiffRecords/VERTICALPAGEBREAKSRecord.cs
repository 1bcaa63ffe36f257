/*
 * Reads and writes a worksheet's vertical page breaks as a 16-bit count followed by six bytes per
 * break: id, first row and last row. Both directions act on the PrintOptions found on the context
 * stack and do nothing when none is present.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class VERTICALPAGEBREAKSRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // An empty record has no count to read, so it adds no breaks.
            if (loadManager.CurrentRecordStream.Length == 0) return;

            var printOptions = loadManager.ContextStack.Get<PrintOptions>();

            if (printOptions == null) return;

            var count = loadManager.CurrentRecordStream.ReadUInt16();

            for (var i = 0; i < count; i++)
            {
                var id = loadManager.CurrentRecordStream.ReadUInt16();
                var minRow = loadManager.CurrentRecordStream.ReadUInt16();
                var maxRow = loadManager.CurrentRecordStream.ReadUInt16();

                // Each break is tied to a print area looked up from the same id and row span.
                var pageBreak = new VerticalPageBreak(id, printOptions.PrintAreas.GetPrintArea(id, minRow, maxRow, true));
                printOptions.VerticalPageBreaks.Add(pageBreak);
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            var printOptions = saveManager.ContextStack.Get<PrintOptions>();

            if (printOptions == null) return;

            saveManager.CurrentRecordStream.Write((UInt16)printOptions.VerticalPageBreaks.Count);

            for (var i = 0; i < printOptions.VerticalPageBreaks.Count; i++)
            {
                var pageBreak = printOptions.VerticalPageBreaks[i];
                saveManager.CurrentRecordStream.Write((UInt16)pageBreak.Id);
                saveManager.CurrentRecordStream.Write((UInt16)pageBreak.MinResolved);

                // The last row is clamped to the workbook's final row index; e.g. with a
                // MaxRowCount of 1000, a MaxResolved of 5000 is written as 999.
                var restrictedMax = Math.Min(pageBreak.MaxResolved, saveManager.Workbook.MaxRowCount - 1);
                saveManager.CurrentRecordStream.Write((UInt16)restrictedMax);
            }
        }

        public override BIFF8RecordType Type => BIFF8RecordType.VERTICALPAGEBREAKS;
    }
}
