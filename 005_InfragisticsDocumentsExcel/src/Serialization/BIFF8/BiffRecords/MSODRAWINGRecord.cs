/*
 * Loads sheet drawing data through the Escher record layer. On save it writes a byte array taken
 * from the context stack instead of building the data itself.
 */
using System;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class MSODRAWINGRecord : Biff8RecordBase
    {
        #region Methods

        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            // The stream is parsed as Escher records with no parent record given.
            EscherRecordBase.LoadRecord( loadManager, null );
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            // The part of the sheet's drawing this record holds (see DrawingContainer.GetRecordParts).
            saveManager.CurrentRecordStream.Write( saveManager.ContextStack.Get<byte[]>() );
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.MSODRAWING;
            }
        }
        #endregion // Type
    }
}
