/*
 * Reads and writes a worksheet's display state: a 16-bit flag word of view toggles, the top-left
 * row and column of the view, and gridline colour and zoom settings. Both directions work on the
 * Worksheet from the context stack and do nothing without one. Load accepts two layouts, a 10-byte
 * one carrying an RGB gridline colour and a longer one carrying a colour index and two
 * magnifications. Save always writes the longer 18-byte layout. Zero magnifications are translated
 * so that default zooms come back unchanged after a load and save cycle.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class WINDOW2Record : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            var worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (worksheet == null) return;

            var flags = loadManager.CurrentRecordStream.ReadUInt16();
            worksheet.DisplayOptions.ShowFormulasInCells = (flags & 1) == 1;
            worksheet.DisplayOptions.ShowGridlines = (flags & 2) == 2;
            worksheet.DisplayOptions.ShowRowAndColumnHeaders = (flags & 4) == 4;
            worksheet.DisplayOptions.PanesAreFrozen = (flags & 8) == 8;
            worksheet.DisplayOptions.ShowZeroValues = (flags & 16) == 16;
            worksheet.DisplayOptions.UseAutomaticGridlineColor = (flags & 32) == 32;
            worksheet.DisplayOptions.OrderColumnsRightToLeft = (flags & 64) == 64;
            worksheet.DisplayOptions.ShowOutlineSymbols = (flags & 128) == 128;
            // Bit 256 is kept aside because it only matters for frozen panes, where it is stored
            // inverted as KeepSplitIfRemoveFreeze.
            var freezePanesNoSplit = (flags & 256) == 256;
            worksheet.IsTabSelected = (flags & 512) == 512;

            // Only the page-break-preview bit changes View here; when it is clear, the existing
            // View is left as it was.
            var showAsPageBreakPreview = (flags & 2048) == 2048;
            if (showAsPageBreakPreview)
                worksheet.DisplayOptions.View = WorksheetView.PageBreakPreview;

            // The row and column go to the frozen or unfrozen pane settings depending on
            // PanesAreFrozen, which must already be set from bit 8 above.
            var row = loadManager.CurrentRecordStream.ReadUInt16();
            var col = loadManager.CurrentRecordStream.ReadUInt16();
            if (worksheet.DisplayOptions.PanesAreFrozen)
            {
                worksheet.DisplayOptions.FrozenPaneSettings.KeepSplitIfRemoveFreeze = !freezePanesNoSplit;
                worksheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane = col;
                worksheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane = row;
            }
            else
            {
                worksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane = col;
                worksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane = row;
            }

            // The 10-byte layout is 2 bytes of flags, 2 of row, 2 of column and 4 colour bytes;
            // any other length is read as the 18-byte layout.
            if (loadManager.CurrentRecordStream.Length == 10) // BIFF8v2
            {
                var colorRValue = loadManager.CurrentRecordStream.ReadByte();
                var colorGValue = loadManager.CurrentRecordStream.ReadByte();
                var colorBValue = loadManager.CurrentRecordStream.ReadByte();
                loadManager.CurrentRecordStream.ReadByte();
                // The fourth colour byte is skipped, and the colour is applied only when the
                // automatic-gridline flag is clear, so an explicit colour never overrides
                // automatic mode.
                var gridlineColor = Utilities.ColorFromArgb((byte)colorRValue, (byte)colorGValue, (byte)colorBValue);
                if (!worksheet.DisplayOptions.UseAutomaticGridlineColor)
                    worksheet.DisplayOptions.GridlineColor = gridlineColor;
            }
            else
            {
                worksheet.DisplayOptions.GridlineColorIndex = loadManager.CurrentRecordStream.ReadUInt16();

                loadManager.CurrentRecordStream.ReadUInt16(); // would be preview magnification ([0,256]), unused in binary

                int previewMagnification = loadManager.CurrentRecordStream.ReadUInt16(); // [10,400]; 0 === 60%
                if (previewMagnification == 0)
                    previewMagnification = 60;

                // The value, including a substituted default, is passed by reference to
                // EnsureMagnificationIsValid, which may change it before it is assigned.
                Utilities.EnsureMagnificationIsValid(ref previewMagnification);
                worksheet.DisplayOptions.MagnificationInPageBreakView = previewMagnification;

                int normalMagnification = loadManager.CurrentRecordStream.ReadUInt16(); // [10,400]; 0 === 100%
                if (normalMagnification == 0)
                    normalMagnification = 100;

                Utilities.EnsureMagnificationIsValid(ref normalMagnification);
                worksheet.DisplayOptions.MagnificationInNormalView = normalMagnification;

                loadManager.CurrentRecordStream.ReadUInt32(); // unused (4 bytes)
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            var worksheet = saveManager.ContextStack.Get<Worksheet>();
            if (worksheet == null) return;

            ushort flags = 0;

            if (worksheet.DisplayOptions.ShowFormulasInCells)
                flags |= 1;

            if (worksheet.DisplayOptions.ShowGridlines)
                flags |= 2;

            if (worksheet.DisplayOptions.ShowRowAndColumnHeaders)
                flags |= 4;

            if (worksheet.DisplayOptions.PanesAreFrozen)
                flags |= 8;

            if (worksheet.DisplayOptions.ShowZeroValues)
                flags |= 16;

            if (worksheet.DisplayOptions.UseAutomaticGridlineColor)
                flags |= 32;

            if (worksheet.DisplayOptions.OrderColumnsRightToLeft)
                flags |= 64;

            if (worksheet.DisplayOptions.ShowOutlineSymbols)
                flags |= 128;

            // Bit 256 is written only for frozen panes that should not keep their split, which is
            // the inverse of how Load sets KeepSplitIfRemoveFreeze.
            if (worksheet.DisplayOptions.PanesAreFrozen && !worksheet.DisplayOptions.FrozenPaneSettings.KeepSplitIfRemoveFreeze)
                flags |= 256;

            if (worksheet.IsTabSelected)
                flags |= 512;

            // The workbook's selected worksheet also gets bits 512 and 1024 even when
            // IsTabSelected is false; Load reads 512 but not 1024.
            if (worksheet == worksheet.Workbook.WindowOptions.SelectedWorksheet)
            {
                flags |= 512;
                flags |= 1024;
            }

            if (worksheet.DisplayOptions.View == WorksheetView.PageBreakPreview)
                flags |= 2048;

            saveManager.CurrentRecordStream.Write(flags);

            // Each coordinate comes from one of two settings, chosen by whether that direction has
            // frozen rows or columns, or a nonzero split size.
            if (worksheet.DisplayOptions.PanesAreFrozen)
            {
                if (worksheet.DisplayOptions.FrozenPaneSettings.FrozenRows == 0)
                    saveManager.CurrentRecordStream.Write((UInt16)worksheet.DisplayOptions.FrozenPaneSettings.FirstRowInBottomPane);
                else
                    saveManager.CurrentRecordStream.Write((UInt16)worksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane);

                if (worksheet.DisplayOptions.FrozenPaneSettings.FrozenColumns == 0)
                    saveManager.CurrentRecordStream.Write((UInt16)worksheet.DisplayOptions.FrozenPaneSettings.FirstColumnInRightPane);
                else
                    saveManager.CurrentRecordStream.Write((UInt16)worksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane);
            }
            else
            {
                // With no top pane height the view starts at the bottom pane's first row; with a
                // split, the top pane's first row is written instead, and columns follow the same
                // rule using LeftPaneWidth.
                if (worksheet.DisplayOptions.UnfrozenPaneSettings.TopPaneHeight == 0)
                    saveManager.CurrentRecordStream.Write((UInt16)worksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInBottomPane);
                else
                    saveManager.CurrentRecordStream.Write((UInt16)worksheet.DisplayOptions.UnfrozenPaneSettings.FirstRowInTopPane);

                if (worksheet.DisplayOptions.UnfrozenPaneSettings.LeftPaneWidth == 0)
                    saveManager.CurrentRecordStream.Write((UInt16)worksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInRightPane);
                else
                    saveManager.CurrentRecordStream.Write((UInt16)worksheet.DisplayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane);
            }

            saveManager.CurrentRecordStream.Write((UInt16)worksheet.DisplayOptions.GridlineColorIndex);

            // these use 0 for the defaults; we don't want to alter the values but want to retain the default if not changed. 
            saveManager.CurrentRecordStream.Write((UInt16)0); // 0 === automatic

            var previewMagnification = worksheet.DisplayOptions.MagnificationInPageBreakView;
            // Writing 0 makes Load restore 60; e.g. a sheet in Normal view with the default 60
            // preview zoom writes 0, while the same sheet in page break preview writes 60.
            if (previewMagnification == 60 && worksheet.DisplayOptions.View != WorksheetView.PageBreakPreview) // this will save it as it was
                previewMagnification = 0;

            saveManager.CurrentRecordStream.Write((UInt16)previewMagnification);

            var normalMagnification = worksheet.DisplayOptions.MagnificationInNormalView;
            // Likewise, 100 becomes 0 only when the view is not Normal, and Load turns that 0 back
            // into 100.
            if (normalMagnification == 100 && worksheet.DisplayOptions.View != WorksheetView.Normal) // this will save it as it was
                normalMagnification = 0;

            saveManager.CurrentRecordStream.Write((UInt16)normalMagnification);

            saveManager.CurrentRecordStream.Write((UInt32)0); // unused (4 bytes)
        }

        public override BIFF8RecordType Type => BIFF8RecordType.WINDOW2;
    }
}
