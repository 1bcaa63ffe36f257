/*
 * Carries a VBA object name with a 16-bit length prefix. In both Load and Save, the name belongs
 * to the worksheet when one is on the context stack, and otherwise to the workbook.
 */
using System;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class VBAOBJECTNAMERecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            string unformattedString = loadManager.CurrentRecordStream.ReadFormattedString(LengthType.SixteenBit).UnformattedString;
            Worksheet worksheet = loadManager.ContextStack.Get <Worksheet>();
            // Load returns after setting the sheet's name, so the workbook's name is set only when
            // no worksheet is on the stack.
            if (worksheet != null)
            {
                worksheet.VBAObjectName = unformattedString;
                return;
            }
            loadManager.Workbook.VBAObjectName = unformattedString;
        }
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            string text = null;
            // Save uses the same worksheet check as Load to choose which name to write.
            Worksheet worksheet = saveManager.ContextStack.Get <Worksheet>();
            if (worksheet != null)
            {
                text = worksheet.VBAObjectName;
            }
            else
            {
                text = saveManager.Workbook.VBAObjectName;
            }
            saveManager.CurrentRecordStream.Write(text, LengthType.SixteenBit);
        }
        public override BIFF8RecordType Type
        {
            get
            {
                return BIFF8RecordType.VBAOBJECTNAME;
            }
        }
    }
}
