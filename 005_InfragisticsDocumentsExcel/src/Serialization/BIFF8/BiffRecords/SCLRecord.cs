/*
 * Converts a worksheet's zoom between the stored numerator/denominator pair and the integer
 * percentage held in DisplayOptions. The current View decides which of three magnification
 * properties is used. Load and Save both need a Worksheet on the context stack and do nothing
 * without one.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class SCLRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
            {
                return;
            }

            ushort numerator = loadManager.CurrentRecordStream.ReadUInt16();
            ushort denominator = loadManager.CurrentRecordStream.ReadUInt16();

            // The ratio becomes a percentage truncated toward zero: 3/4 gives 75, and 2/3 gives
            // 66.
            int magnification = (int)(((double)numerator / (double)denominator) * 100.0);
            Utilities.EnsureMagnificationIsValid(ref magnification);
            DisplayOptions displayOptions = worksheet.DisplayOptions;
            // Any view other than Normal or PageBreakPreview falls through to the page layout
            // magnification, on Load and on Save alike.
            if (displayOptions.View == WorksheetView.Normal)
                displayOptions.MagnificationInNormalView = magnification;
            else if (displayOptions.View == WorksheetView.PageBreakPreview)
                displayOptions.MagnificationInPageBreakView = magnification;
            else
                displayOptions.MagnificationInPageLayoutView = magnification;
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
            {
                return;
            }

            DisplayOptions displayOptions = worksheet.DisplayOptions;
            int magnification;
            if (displayOptions.View == WorksheetView.Normal)
                magnification = displayOptions.MagnificationInNormalView;
            else if (displayOptions.View == WorksheetView.PageBreakPreview)
                magnification = displayOptions.MagnificationInPageBreakView;
            else
                magnification = displayOptions.MagnificationInPageLayoutView;

            int numerator = magnification;
            int denominator = 100;

            // This starts from magnification/100, e.g. 150/100. Load only needs the ratio, so any
            // equal fraction such as 3/2 reads back as 150. Both parts are then written as 16-bit
            // values.
            Utilities.ReduceFraction(ref numerator, ref denominator);

            // write
            saveManager.CurrentRecordStream.Write((ushort)numerator);
            saveManager.CurrentRecordStream.Write((ushort)denominator);
        }

        public override BIFF8RecordType Type { get { return BIFF8RecordType.SCL; } }
    }
}
