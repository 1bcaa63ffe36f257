/*
 * Converts horizontal page breaks between the record's list of (row, first column, last column)
 * triples and the HorizontalPageBreaks collection of the PrintOptions on the context stack. Load
 * rebuilds each break and ties it to a matching print area when one exists. Save writes a count
 * followed by one triple per break.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class HORIZONTALPAGEBREAKSRecord : Biff8RecordBase
    {
        #region Methods

        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            // An empty record has no count to read, so loading stops here.
            if (loadManager.CurrentRecordStream.Length == 0)
                return;

            PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>();

            if (printOptions == null)
                return;

            ushort numberOfBreaks = loadManager.CurrentRecordStream.ReadUInt16();
            for (int i = 0; i < numberOfBreaks; i++)
            {
                ushort row = loadManager.CurrentRecordStream.ReadUInt16();
                ushort firstColumn = loadManager.CurrentRecordStream.ReadUInt16();
                ushort lastColumn = loadManager.CurrentRecordStream.ReadUInt16();

                // A column bound at the edge of the sheet becomes null, meaning unbounded. A first
                // column of 0 gives no minimum, and a last column equal to MaxColumnCountInternal
                // - 1 gives no maximum. For example, with 256 columns the triple (10, 0, 255)
                // gives a break at row 10 with both bounds null.
                int? minimum = firstColumn;
                if (firstColumn == 0)
                    minimum = null;

                int? maximum = lastColumn;
                if (lastColumn == loadManager.Workbook.MaxColumnCountInternal - 1)
                    maximum = null;

                // When the column span matches a print area, the break is built against that area
                // instead of explicit column bounds.
                WorksheetRegion region = printOptions.PrintAreas.GetPrintArea(row, firstColumn, lastColumn, false);
                HorizontalPageBreak pageBreak;

                if (region != null)
                {
                    pageBreak = new HorizontalPageBreak(row, region);
                }
                else
                {
                    pageBreak = new HorizontalPageBreak(row, minimum, maximum);
                    pageBreak.PrintArea = region;
                }

                printOptions.HorizontalPageBreaks.Add(pageBreak);
            }
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>();

            if (printOptions == null)
                return;

            // The count is cast to ushort, so only its low 16 bits are stored.
            saveManager.CurrentRecordStream.Write( (ushort) printOptions.HorizontalPageBreaks.Count );

            for ( int i = 0; i < printOptions.HorizontalPageBreaks.Count; i++ )
            {
                PageBreak pageBreak = printOptions.HorizontalPageBreaks[i];

                saveManager.CurrentRecordStream.Write( (ushort) pageBreak.Id ); // Page Break
                saveManager.CurrentRecordStream.Write( (ushort) pageBreak.MinResolved );
                // The resolved maximum is clamped to the workbook's last column before the cast to
                // ushort.
                int maxColumn = Math.Min( pageBreak.MaxResolved, saveManager.Workbook.MaxColumnCountInternal - 1 );
                saveManager.CurrentRecordStream.Write( (ushort) maxColumn  );
            }
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.HORIZONTALPAGEBREAKS;
            }
        }
        #endregion // Type
    }
}
