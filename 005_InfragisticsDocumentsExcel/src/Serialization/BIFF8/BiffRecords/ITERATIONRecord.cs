/*
 * Stores the workbook's IterativeCalculationsEnabled flag as a single 16-bit value.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class ITERATIONRecord : Biff8RecordBase
    {
		#region Methods

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            // Convert.ToBoolean treats any nonzero value as true, so both 1 and 0xFFFF turn
            // iteration on.
            loadManager.Workbook.IterativeCalculationsEnabled = Convert.ToBoolean( loadManager.CurrentRecordStream.ReadUInt16() );
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            // Convert.ToUInt16 writes true as 1 and false as 0.
            saveManager.CurrentRecordStream.Write( Convert.ToUInt16( saveManager.Workbook.IterativeCalculationsEnabled ) );
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.ITERATION;
            }
        }
        #endregion // Type
    }
}
