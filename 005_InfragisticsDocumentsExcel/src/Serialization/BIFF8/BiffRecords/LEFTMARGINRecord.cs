/*
 * Moves the left page margin between an 8-byte double in the record and PrintOptions.LeftMargin,
 * using the PrintOptions found on the context stack.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class LEFTMARGINRecord : Biff8RecordBase
    {
		#region Methods

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            PrintOptions printOptions = loadManager.ContextStack.Get<PrintOptions>();

            // With no print options in context the record is ignored, and its double is left
            // unread.
            if ( printOptions == null )
                return;

            printOptions.LeftMargin = loadManager.CurrentRecordStream.ReadDouble();
        }

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            PrintOptions printOptions = saveManager.ContextStack.Get<PrintOptions>();

            if ( printOptions == null )
                return;

            // The value is written exactly as held, with no unit conversion.
            saveManager.CurrentRecordStream.Write( printOptions.LeftMargin );
        }
        #endregion // Methods

        #region Type

        public override BIFF8RecordType Type 
        {
            get 
            {
                return BIFF8RecordType.LEFTMARGIN;
            }
        }
        #endregion // Type
    }
}
