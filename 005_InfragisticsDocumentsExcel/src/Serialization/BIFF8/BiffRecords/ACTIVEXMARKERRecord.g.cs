using System;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    #region ACTIVEXMARKERRecord

    // http://msdn.microsoft.com/en-us/library/dd903797.aspx

    internal class ACTIVEXMARKERRecord : Biff8RecordBase
    {
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.ACTIVEXMARKER; }
        }

        #endregion Type

        #region Load/Save

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {

        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            saveManager.Workbook.Has2003ActiveXMarker = true;
        }

        #endregion Load/Save
    }

    #endregion ACTIVEXMARKERRecord
}
