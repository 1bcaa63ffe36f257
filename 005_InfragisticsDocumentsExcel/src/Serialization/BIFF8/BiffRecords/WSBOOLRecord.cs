/*
 * Maps worksheet outline-indicator placement and the fit-to-pages scaling choice to bits of a
 * 16-bit flag word, using the Worksheet from the context stack.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class WSBOOLRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            var worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (worksheet == null) return;

            var flags = loadManager.CurrentRecordStream.ReadUInt16();

            worksheet.ShowExpansionIndicatorBelowGroup = (flags & 64) == 64;
            // Bit 64 sets both the worksheet property and an explicit True or False display
            // option, so the loaded display option is always explicit.
            worksheet.DisplayOptions.ShowExpansionIndicatorBelowGroupedRows = (worksheet.ShowExpansionIndicatorBelowGroup) ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;

            worksheet.DisplayOptions.ShowExpansionIndicatorToRightOfGroupedColumns = ((flags & 128) == 128) ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
            // With bit 256 clear, the sheet is set to UseScalingFactor rather than keeping its
            // previous scaling type.
            var fitToPages = (flags & 256) == 256;
            if (fitToPages)
                worksheet.PrintOptions.ScalingType = ScalingType.FitToPages;
            else
                worksheet.PrintOptions.ScalingType = ScalingType.UseScalingFactor;
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            var worksheet = saveManager.ContextStack.Get<Worksheet>();
            if (worksheet == null) return;

            ushort flags = 0;

            // A fixed base value is always included, and Load does not read those bits back.
            flags |= 1025;

            // Save reads the resolved indicator settings, so a defaulted option is written as
            // whatever it resolves to.
            if (worksheet.DisplayOptions.ShowExpansionIndicatorBelowGroupedRowsResolved)
                flags |= 64;

            if (worksheet.DisplayOptions.ShowExpansionIndicatorToRightOfGroupedColumnsResolved)
                flags |= 128;

            if (worksheet.PrintOptions.ScalingType == ScalingType.FitToPages)
                flags |= 256;

            saveManager.CurrentRecordStream.Write(flags);
        }

        public override BIFF8RecordType Type => BIFF8RecordType.WSBOOL;
    }
}
