/*
 * Closes a per-sheet custom view block. Load pops the entries the begin record pushed, and Save
 * writes a ushort of 1.
 */
using System;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class USERSVIEWENDRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // Without a CustomView on the stack, Load returns before popping anything.
            CustomView customView = loadManager.ContextStack.Get <CustomView>();
            if (customView == null)
            {
                return;
            }
            bool isValid = Convert.ToBoolean(loadManager.CurrentRecordStream.ReadUInt16());
            // The pops reverse the begin record's pushes: the view, then the display options, then
            // the print options when the view saves them.
            loadManager.ContextStack.Pop();
            loadManager.ContextStack.Pop();
            if (customView.SavePrintOptions)
            {
                loadManager.ContextStack.Pop();
            }
        }
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            saveManager.CurrentRecordStream.Write(Convert.ToUInt16(true));
        }
        public override BIFF8RecordType Type
        {
            get
            {
                return BIFF8RecordType.USERSVIEWEND;
            }
        }
    }
}
