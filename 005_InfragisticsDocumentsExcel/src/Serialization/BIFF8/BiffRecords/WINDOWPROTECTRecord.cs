/*
 * Stores whether workbook windows are protected, as a 16-bit value of 1 or 0.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class WINDOWPROTECTRecord : Biff8RecordBase
    {
        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // Only exactly 1 counts as protected, and window protection alone also marks the
            // workbook protected through InitializeIsProtected.
            var windowProtect = loadManager.CurrentRecordStream.ReadUInt16() == 1;
            loadManager.Workbook.Protection.AllowEditWindows = !windowProtect;
            loadManager.Workbook.Protection.PasswordInfo.InitializeIsProtected(windowProtect || loadManager.Workbook.IsProtected);
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            // 1 is written only when the workbook is protected and window editing is disallowed.
            var protect = saveManager.Workbook.IsProtected && !saveManager.Workbook.Protection.AllowEditWindows ? 1 : 0;
            saveManager.CurrentRecordStream.Write((UInt16)protect);
        }

        public override BIFF8RecordType Type => BIFF8RecordType.WINDOWPROTECT;
    }
}
