/*
 * Carries a single string: Load pushes the unformatted text onto the context stack, and Save
 * writes the string on top of that stack.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class STRINGRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // load the string
            string s = loadManager.CurrentRecordStream.ReadFormattedString(LengthType.SixteenBit).UnformattedString;

            // push onto the context stack
            loadManager.ContextStack.Push(s);
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // If the top of the stack is not a string, nothing is written.
            string s = saveManager.ContextStack.Current as string;
            if (s == null)
                return;

            // write the user-typed string
            saveManager.CurrentRecordStream.Write(s, LengthType.SixteenBit);
        }

        public override BIFF8RecordType Type { get { return BIFF8RecordType.STRING; } }
    }
}
