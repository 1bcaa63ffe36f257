using System;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    #region Record1904

    // http://msdn.microsoft.com/en-us/library/dd907005.aspx

    internal class Record1904 : Biff8RecordBase
    {
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.Record1904; }
        }

        #endregion Type

        #region Load/Save

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            loadManager.Workbook.DateSystem = (DateSystem)loadManager.CurrentRecordStream.ReadUInt16();
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            saveManager.CurrentRecordStream.Write( (ushort)saveManager.Workbook.DateSystem );
        }

        #endregion Load/Save
    }

    #endregion Record1904
}
