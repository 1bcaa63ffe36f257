/*
 * A record with no body: Load reads nothing and Save writes nothing, and only the Type property
 * identifies it.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class INTERFACEENDRecord : Biff8RecordBase
    {
        #region Methods

        /// <summary>
        /// Any bytes the record holds are not consumed here.
        /// </summary>
        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            // Intentionally do nothing
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            // Intentionally do nothing
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.INTERFACEEND;
            }
        }
        #endregion // Type
    }
}
