/*
 * Connects the workbook-level drawing group record to the Escher record layer. Load hands the
 * stream to EscherRecordBase.LoadRecord with no parent. Save builds a DrawingGroupContainer from
 * the save manager and lets it write itself.
 */
using System;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class MSODRAWINGGROUPRecord : Biff8RecordBase
    {
        #region Methods

        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            EscherRecordBase.LoadRecord( loadManager, null );
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            DrawingGroupContainer container = new DrawingGroupContainer( saveManager );
            container.Save( saveManager );
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.MSODRAWINGGROUP;
            }
        }
        #endregion // Type
    }
}
