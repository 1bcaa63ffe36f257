/*
 * Stores a worksheet's tab color as a header block with a size field, an indexed color and, when
 * the size is at least 40, a full color description. Load and Save need a Worksheet on the context
 * stack.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class SHEETEXTRecord : Biff8RecordBase
    {
        private const uint SHEETEXTRecordSize = 40;

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet worksheetDoc = loadManager.ContextStack.Get<Worksheet>();
            if (worksheetDoc == null)
            {
                return;
            }

            loadManager.CurrentRecordStream.ReadFrtHeader();
            uint cbSheetExt = loadManager.CurrentRecordStream.ReadUInt32();

            uint flags1 = loadManager.CurrentRecordStream.ReadUInt32();
            int iTabColor = Utilities.GetBits(flags1, 0, 6);
            // Shorter records carry only the indexed color, so the tab color is built from that
            // index. Longer ones replace it with the color read by ReadCFColor.
            if (cbSheetExt < SHEETEXTRecordSize)
            {
                worksheetDoc.DisplayOptions.TabColorInfo = new WorkbookColorInfo(loadManager.Workbook, iTabColor);
                return;
            }

            uint flags2 = loadManager.CurrentRecordStream.ReadUInt32();
            int iThemedTabColor = Utilities.GetBits(flags2, 0, 6);
            bool fXlsrun = Utilities.TestBit(flags2, 7);
            bool fDynamic = Utilities.TestBit(flags2, 8);
            worksheetDoc.DisplayOptions.TabColorInfo = loadManager.CurrentRecordStream.ReadCFColor();
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
            {
                return;
            }

            // save header
            saveManager.CurrentRecordStream.WriteFrtHeader();

            // write size
            saveManager.CurrentRecordStream.Write(SHEETEXTRecordSize);

            // prepare the tab color
            WorkbookColorInfo tabColorInfo = worksheet.DisplayOptions.TabColorInfo;
            int tabColorIndex = tabColorInfo.GetIndex(saveManager.Workbook, ColorableItem.WorksheetTab);
            // This 32-bit value lands where Load reads its first flags word, putting the index in
            // that word's low bits.
            saveManager.CurrentRecordStream.Write(tabColorIndex);

            uint flags1 = 0;
            Utilities.AddBits(ref flags1, tabColorIndex, 0, 6);
            Utilities.SetBit(ref flags1, true, 7);
            Utilities.SetBit(ref flags1, false, 8);
            // Load reads this as its second flags word: the same index, bit 7 set and bit 8 clear.
            saveManager.CurrentRecordStream.Write(flags1);
            saveManager.CurrentRecordStream.WriteCFColor(tabColorInfo, ColorableItem.WorksheetTab);
        }

        public override BIFF8RecordType Type { get { return BIFF8RecordType.SHEETEXT; } }
    }
}
