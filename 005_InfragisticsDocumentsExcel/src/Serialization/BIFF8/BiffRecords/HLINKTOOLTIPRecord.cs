/*
 * Reads and writes the tooltip text for a worksheet hyperlink. Load reads a header giving a cell
 * region, then a null-terminated Unicode string, and stores the string on the hyperlink whose
 * source region matches. Save takes the hyperlink from the save context stack and writes its
 * source region and tooltip in that same order.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class HLINKTOOLTIPRecord : Biff8RecordBase
    {
        #region Methods

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();

            // With no worksheet or no hyperlinks there is nothing to attach the tooltip to, so the
            // record's bytes are left unread.
            if (worksheet == null || worksheet.Hyperlinks.Count == 0)
                return;

            WorksheetRegion region = loadManager.CurrentRecordStream.ReadFrtRefHeaderNoGrbit( worksheet );
            string toolTip = loadManager.CurrentRecordStream.ReadNullTerminatedUnicodeString();

            // The last hyperlink is tried first. Only when its region differs does the loop scan
            // the whole list and take the first match.
            WorksheetHyperlink hyperlink = worksheet.Hyperlinks[worksheet.Hyperlinks.Count - 1];

            if (hyperlink.SourceRegion != region)
            {
                hyperlink = null;

                for (int i = 0; i < worksheet.Hyperlinks.Count; i++)
                {
                    if (worksheet.Hyperlinks[i].SourceRegion == region)
                    {
                        hyperlink = worksheet.Hyperlinks[i];
                        break;
                    }
                }
            }

            // A tooltip whose region matches no hyperlink is dropped.
            if (hyperlink == null)
                return;

            hyperlink.ToolTip = toolTip;
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            WorksheetHyperlink link = saveManager.ContextStack.Get<WorksheetHyperlink>();
            if (link == null)
                return;

            saveManager.CurrentRecordStream.WriteFrtRefHeaderNoGrbit(link.SourceRegion);
            saveManager.CurrentRecordStream.WriteNullTerminatedUnicodeString(link.ToolTip);
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.HLINKTOOLTIP;
            }
        }
        #endregion // Type
    }
}
