/*
 * Transfers a worksheet's default column width as one 16-bit value, where zero means no width
 * change on load.
 */
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class STANDARDWIDTHRecord : Biff8RecordBase
    {

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // set the default column width
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
            {
                return;
            }

            // read the width
            ushort width = loadManager.CurrentRecordStream.ReadUInt16();
            // A zero width leaves DefaultColumnWidth as it was, but the flag below is set either
            // way.
            if (width != 0)
            {
                worksheet.DefaultColumnWidth = width;
            }
            worksheet.ShouldSaveDefaultColumnWidths256th = true;
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
            if (worksheet == null)
            {
                return;
            }

            // convert the unit value into excel units
            ushort width = (ushort)worksheet.DefaultColumnWidth;
            // All returns true for an empty sequence too, so a sheet with no column blocks also
            // writes 0. Otherwise the width is truncated to 16 bits.
            if (worksheet.ColumnBlocks.All(b => b.Hidden))
                width = 0;

            // write the width
            saveManager.CurrentRecordStream.Write(width);
        }

        public override BIFF8RecordType Type { get { return BIFF8RecordType.STANDARDWIDTH; } }
    }
}
