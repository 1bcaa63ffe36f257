/*
 * Moves a sheet's page setup between PrintOptions and a fixed-layout record of 16-bit fields, a
 * flags word, two 64-bit margins and a copy count. Load reads every field, then decodes the flags
 * word into page order, orientation, color, draft, note and error printing, and page numbering. It
 * replaces some values with defaults when the record marks them unusable. Save gathers the same
 * values and packs the flags back in the same bit positions. Both return without touching the
 * stream when no PrintOptions is on the context stack.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class SETUPRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>();
            if (printOptions == null)
            {
                return;
            }

            // read from the stream
            PaperSize paperSize = (PaperSize)loadManager.CurrentRecordStream.ReadUInt16();
            ushort scalingFactor = loadManager.CurrentRecordStream.ReadUInt16();
            printOptions.StartPageNumber = loadManager.CurrentRecordStream.ReadInt16();
            printOptions.MaxPagesHorizontally = loadManager.CurrentRecordStream.ReadUInt16();
            printOptions.MaxPagesVertically = loadManager.CurrentRecordStream.ReadUInt16();
            ushort flags = loadManager.CurrentRecordStream.ReadUInt16();
            ushort dpi = loadManager.CurrentRecordStream.ReadUInt16();
            ushort vdpi = loadManager.CurrentRecordStream.ReadUInt16();
            printOptions.HeaderMargin = loadManager.CurrentRecordStream.ReadDouble();
            printOptions.FooterMargin = loadManager.CurrentRecordStream.ReadDouble();
            ushort copies = loadManager.CurrentRecordStream.ReadUInt16();

            // interpret flags
            printOptions.PageOrder = (PageOrder)(flags & 0x0001);
            // Orientation is held in a local rather than assigned at once, since the invalid and
            // no-orientation flags below may still replace it.
            Orientation orientation = (Orientation)((flags & 0x0002) >> 1);
            bool invalidFlag = ((flags & 0x0004) == 0x0004);
            printOptions.PrintInBlackAndWhite = ((flags & 0x0008) == 0x0008);
            printOptions.DraftQuality = ((flags & 0x0010) == 0x0010);
            bool printNotes = ((flags & 0x0020) == 0x0020);
            bool noOrientation = ((flags & 0x0040) == 0x0040);
            printOptions.PageNumbering = (PageNumbering)((flags & 0x0080) >> 7);
            bool endNotes = ((flags & 0x200) == 0x200);
            // Bits 10 and 11 hold a two-bit value: flags 0x0800 yields 2.
            printOptions.PrintErrors = (PrintErrors)((flags & 0x0C00) >> 10);

            // When bit 0x0004 is set, paper size, scaling, orientation, both resolutions and copy
            // count revert to fixed defaults. Page order, margins, start page and fit-to counts
            // read above still stand.
            if (invalidFlag)
            {
                paperSize = PaperSize.Letter;
                scalingFactor = 100;
                orientation = Orientation.Portrait;
                dpi = 600;
                vdpi = 600;
                copies = 1;
            }
            else if (noOrientation)
            {
                orientation = Orientation.Portrait;
            }

            // A paper size code that the PaperSize enum does not define falls back to Letter, even
            // when the record was otherwise valid.
            if (!Enum.IsDefined(typeof(PaperSize), paperSize))
                paperSize = PaperSize.Letter;

            // update the print options
            printOptions.PaperSize = paperSize;
            printOptions.SetScalingFactor(scalingFactor, false);
            printOptions.Resolution = dpi;
            printOptions.VerticalResolution = vdpi;
            printOptions.NumberOfCopies = copies;
            printOptions.Orientation = orientation;

            // The end-of-sheet bit only matters when the print-notes bit is set.
            if (printNotes)
            {
                if (endNotes)
                    printOptions.PrintNotes = PrintNotes.PrintAtEndOfSheet;
                else
                    printOptions.PrintNotes = PrintNotes.PrintAsDisplayed;
            }
            else
            {
                printOptions.PrintNotes = PrintNotes.DontPrint;
            }
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>();
            if (printOptions == null)
            {
                return;
            }

            // read from the print options
            PaperSize papersize = printOptions.PaperSize;
            ushort scalingFactor = (ushort)printOptions.ScalingFactor;
            short firstPageNumber = (short)printOptions.StartPageNumber;
            ushort fitToWidth = (ushort)printOptions.MaxPagesHorizontally;
            ushort fitToHeight = (ushort)printOptions.MaxPagesVertically;
            ushort dpi = (ushort)printOptions.Resolution;
            ushort vdpi = (ushort)printOptions.VerticalResolution;
            double hdrMargin = printOptions.HeaderMargin;
            double ftrMargin = printOptions.FooterMargin;
            ushort copies = (ushort)printOptions.NumberOfCopies;

            // interpret the flags from the print options
            ushort flags = 0;
            flags |= (ushort)printOptions.PageOrder;
            // OrientationResolved, not Orientation, is packed into bit 1.
            flags |= (ushort)((ushort)printOptions.OrientationResolved << 1);
            if (printOptions.PrintInBlackAndWhite) { flags |= 8; }
            if (printOptions.DraftQuality) { flags |= 16; }
            if (printOptions.PrintNotes != PrintNotes.DontPrint) { flags |= 32; }
            flags |= (ushort)((ushort)printOptions.PageNumbering << 7);

            if (printOptions.PrintNotes == PrintNotes.PrintAtEndOfSheet)
                flags |= 0x0200;

            // E.g. PrintErrors of 2 shifted by 10 gives 0x0800, which Load masks with 0x0C00 and
            // shifts back to 2.
            flags |= (ushort)((ushort)printOptions.PrintErrors << 10);

            // write
            saveManager.CurrentRecordStream.Write((ushort)papersize);
            saveManager.CurrentRecordStream.Write(scalingFactor);
            // The signed start page is written with its bit pattern unchanged, so ReadInt16 in
            // Load restores a negative value.
            saveManager.CurrentRecordStream.Write((ushort)firstPageNumber);
            saveManager.CurrentRecordStream.Write(fitToWidth);
            saveManager.CurrentRecordStream.Write(fitToHeight);
            saveManager.CurrentRecordStream.Write(flags);
            saveManager.CurrentRecordStream.Write(dpi);
            saveManager.CurrentRecordStream.Write(vdpi);
            saveManager.CurrentRecordStream.Write((double)hdrMargin);
            saveManager.CurrentRecordStream.Write((double)ftrMargin);
            saveManager.CurrentRecordStream.Write(copies);
        }

        public override BIFF8RecordType Type { get { return BIFF8RecordType.SETUP; } }
    }
}
