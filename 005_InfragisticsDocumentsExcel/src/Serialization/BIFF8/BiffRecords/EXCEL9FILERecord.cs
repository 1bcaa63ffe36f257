/*
 * Load and Save neither read nor write any bytes, so only the record type returned by Type
 * distinguishes this record.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Class EXCEL9FILERecord

	internal class EXCEL9FILERecord : Biff8RecordBase
	{
		#region Methods

		#region Public methods

		#region Serialization [Import]

		public override void Load( WorkbookLoadManagerExcel2003 loadManager ) { }

        #endregion // Serialization [Import]

        #region Serialization [Export]

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
            // no payload
		}

        #endregion // Serialization [Export]
        #endregion // Public methods

        #endregion // Methods

        #region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.EXCEL9FILE; } }

		#endregion // Type

		#endregion // Properties
	}

	#endregion
}
