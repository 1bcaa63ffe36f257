/*
 * Loads and saves one workbook-level custom view: its name, identifier, window bounds in pixels,
 * selected sheet, tab bar width and a set of window option bits. Load creates the CustomView in
 * the workbook's collection and fills its WindowOptions. Save takes the CustomView from the save
 * manager's context stack and writes the fields back in the same order, with fixed values in the
 * fields Load discards.
 */
using System;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class USERBVIEWRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // The first field and the three ushort fields after the flags are read only to advance
            // the stream; Save writes fixed values in their places.
            uint codeName = loadManager.CurrentRecordStream.ReadUInt32();
            int activeSheet = loadManager.CurrentRecordStream.ReadInt32();
            // The per-sheet records look the view up by this 16-byte identifier.
            Guid id = new Guid(loadManager.CurrentRecordStream.ReadBytes(16));
            int windowLeft = loadManager.CurrentRecordStream.ReadInt32();
            int windowTop = loadManager.CurrentRecordStream.ReadInt32();
            int windowWidth = loadManager.CurrentRecordStream.ReadInt32();
            int windowHeight = loadManager.CurrentRecordStream.ReadInt32();
            ushort tabBarWidth = loadManager.CurrentRecordStream.ReadUInt16();
            ushort flags = loadManager.CurrentRecordStream.ReadUInt16();
            bool showFormulaBar = (flags & 1) == 1;
            bool showStatusBar = (flags & 2) == 2;
            bool hscroll = (flags & 16) == 16;
            bool vscroll = (flags & 32) == 32;
            bool tabs = (flags & 64) == 64;
            bool maximized = (flags & 128) == 128;
            // Bits 8 and 9 hold the object display style; for example, flags containing 512 give
            // style value 2.
            ObjectDisplayStyle objectDisplayStyle = (ObjectDisplayStyle)((flags & 768) >> 8);
            bool printOptions = (flags & 1024) == 1024;
            bool hiddenRowsAndColumns = (flags & 2048) == 2048;
            loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.CurrentRecordStream.ReadUInt16();
            string name = loadManager.CurrentRecordStream.ReadFormattedString(LengthType.SixteenBit).UnformattedString;
            // The print-options and hidden-rows-and-columns bits go to Add rather than to
            // WindowOptions.
            CustomView customView = loadManager.Workbook.CustomViews.Add(name, printOptions, hiddenRowsAndColumns);
            customView.Id = id;

            ScrollBars scrollBars = ScrollBars.None;
            scrollBars |= hscroll ? ScrollBars.Horizontal : ScrollBars.None;
            scrollBars |= vscroll ? ScrollBars.Vertical : ScrollBars.None;
            customView.WindowOptions.BoundsInPixels = Utilities.CreateRectangle(windowLeft, windowTop, windowWidth, windowHeight);
            customView.WindowOptions.Maximized = maximized;
            customView.WindowOptions.ObjectDisplayStyle = objectDisplayStyle;
            customView.WindowOptions.ScrollBars = scrollBars;
            // The raw sheet value goes to SelectedWorksheetTabId, while Save writes the selected
            // sheet's SheetId.
            customView.WindowOptions.SelectedWorksheetTabId = activeSheet;
            customView.WindowOptions.ShowFormulaBar = showFormulaBar;
            customView.WindowOptions.ShowStatusBar = showStatusBar;
            customView.WindowOptions.TabBarVisible = tabs;
            customView.WindowOptions.TabBarWidth = (int)tabBarWidth;
        }
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            CustomView customView = saveManager.ContextStack.Get <CustomView>();
            if (customView == null)
            {
                return;
            }
            // A fixed value fills the first field.
            saveManager.CurrentRecordStream.Write(2190u);
            Sheet selectedSheet = customView.WindowOptions.SelectedSheet;
            // When no sheet is selected, 0 is written here and bit value 4096 is set in the flags
            // below.
            if (selectedSheet == null)
            {
                saveManager.CurrentRecordStream.Write(0u);
            }
            else
            {
                saveManager.CurrentRecordStream.Write((uint)selectedSheet.SheetId);
            }
            saveManager.CurrentRecordStream.Write(customView.Id.ToByteArray());
            // Bounds are cast to uint, and negative coordinates keep their bit pattern, so Load's
            // ReadInt32 recovers them.
            saveManager.CurrentRecordStream.Write((uint)customView.WindowOptions.BoundsInPixels.Left);
            saveManager.CurrentRecordStream.Write((uint)customView.WindowOptions.BoundsInPixels.Top);
            saveManager.CurrentRecordStream.Write((uint)customView.WindowOptions.BoundsInPixels.Width);
            saveManager.CurrentRecordStream.Write((uint)customView.WindowOptions.BoundsInPixels.Height);
            saveManager.CurrentRecordStream.Write((ushort)customView.WindowOptions.TabBarWidth);
            // Bit value 4 is always set; Load reads no option from it.
            ushort flags = 4;
            if (customView.WindowOptions.ShowFormulaBar)
            {
                flags |= 1;
            }
            if (customView.WindowOptions.ShowStatusBar)
            {
                flags |= 2;
            }
            if ((customView.WindowOptions.ScrollBars & ScrollBars.Horizontal) != ScrollBars.None)
            {
                flags |= 16;
            }
            if ((customView.WindowOptions.ScrollBars & ScrollBars.Vertical) != ScrollBars.None)
            {
                flags |= 32;
            }
            if (customView.WindowOptions.TabBarVisible)
            {
                flags |= 64;
            }
            if (customView.WindowOptions.Maximized)
            {
                flags |= 128;
            }
            // Shifting by 8 places the display style in the bits Load masks with 768.
            flags |= (ushort)((ushort)customView.WindowOptions.ObjectDisplayStyle << 8);
            if (customView.SavePrintOptions)
            {
                flags |= 1024;
            }
            if (customView.SaveHiddenRowsAndColumns)
            {
                flags |= 2048;
            }
            if (selectedSheet == null)
            {
                flags |= 4096;
            }
            saveManager.CurrentRecordStream.Write(flags);
            // These three values fill the fields that Load reads and discards.
            ushort defaultValue = 100;
            saveManager.CurrentRecordStream.Write(defaultValue);
            saveManager.CurrentRecordStream.Write(Convert.ToUInt16(false));
            saveManager.CurrentRecordStream.Write((ushort)65535);
            saveManager.CurrentRecordStream.Write(customView.Name, LengthType.SixteenBit);
        }
        public override BIFF8RecordType Type
        {
            get
            {
                return BIFF8RecordType.USERBVIEW;
            }
        }
    }
}
