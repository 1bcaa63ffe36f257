/*
 * Serializes workbook-level window settings: the window rectangle in twips, a flag word for
 * minimized state, scroll bars and tab bar, then the selected sheet, first visible tab, selected
 * tab count and tab bar width. Load and Save must keep the same field order, because the record is
 * a fixed sequence of 16-bit values.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class WINDOW1Record : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // Left and top are signed while width and height are unsigned, matching the
            // ConstrainShort and ConstrainUShort calls in Save.
            var x = loadManager.CurrentRecordStream.ReadInt16();
            var y = loadManager.CurrentRecordStream.ReadInt16();
            var w = loadManager.CurrentRecordStream.ReadUInt16();
            var h = loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.Workbook.WindowOptions.BoundsInTwips = Utilities.CreateRectangle(x, y, w, h);

            // Flag bits not tested below, such as 1, are ignored on load and written as zero on
            // save.
            var flags = loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.Workbook.WindowOptions.Minimized = (flags & 2) == 2;
            var horzScroll = (flags & 8) == 8;
            var vertScroll = (flags & 16) == 16;
            loadManager.Workbook.WindowOptions.TabBarVisible = (flags & 32) == 32;
            // The two scroll-bar bits are merged into one value, so with both bits set the result
            // is Horizontal | Vertical.
            var scrollBars = ScrollBars.None;
            scrollBars |= horzScroll ? ScrollBars.Horizontal : ScrollBars.None;
            scrollBars |= vertScroll ? ScrollBars.Vertical : ScrollBars.None;
            loadManager.Workbook.WindowOptions.ScrollBars = scrollBars;

            loadManager.Workbook.WindowOptions.SelectedSheetIndex = loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.Workbook.WindowOptions.FirstVisibleTabIndex = loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.CurrentRecordStream.ReadUInt16(); // selected worksheet tabs
            loadManager.Workbook.WindowOptions.TabBarWidth = loadManager.CurrentRecordStream.ReadUInt16();
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            var options = saveManager.Workbook.WindowOptions;

            saveManager.CurrentRecordStream.Write(Utilities.ConstrainShort(options.BoundsInTwips.Left));
            saveManager.CurrentRecordStream.Write(Utilities.ConstrainShort(options.BoundsInTwips.Top));

            saveManager.CurrentRecordStream.Write(Utilities.ConstrainUShort(options.BoundsInTwips.Width));
            saveManager.CurrentRecordStream.Write(Utilities.ConstrainUShort(options.BoundsInTwips.Height));

            ushort flags = 0;

            if (options.Minimized)
                flags |= 2;

            if ((options.ScrollBars & ScrollBars.Horizontal) != 0)
                flags |= 8;

            if ((options.ScrollBars & ScrollBars.Vertical) != 0)
                flags |= 16;

            if (options.TabBarVisible)
                flags |= 32;

            saveManager.CurrentRecordStream.Write(flags);

            // The selected sheet is written as its position in the save manager's sheet list,
            // which Load reads back into SelectedSheetIndex.
            var selectedSheetIndex = saveManager.Sheets.IndexOf(options.SelectedSheet);
            // Clamps to the last sheet index; e.g. a FirstVisibleTabIndex of 5 with 3 sheets
            // writes 2.
            var firstVisibleTabIndex = Math.Min(options.FirstVisibleTabIndex, saveManager.Sheets.Count - 1);
            // Only one selected tab is ever reported, and Load discards this field.
            var selectedTabCount = 1;

            saveManager.CurrentRecordStream.Write((UInt16)selectedSheetIndex);
            saveManager.CurrentRecordStream.Write((UInt16)firstVisibleTabIndex);

            saveManager.CurrentRecordStream.Write((UInt16)selectedTabCount);
            saveManager.CurrentRecordStream.Write((UInt16)options.TabBarWidth);
        }

        public override BIFF8RecordType Type => BIFF8RecordType.WINDOW1;
    }
}
