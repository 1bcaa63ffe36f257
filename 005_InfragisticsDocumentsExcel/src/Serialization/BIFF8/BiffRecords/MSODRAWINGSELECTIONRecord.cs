/*
 * Parses drawing selection data through the Escher record layer on load. Save adds no bytes.
 */
using System;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal class MSODRAWINGSELECTIONRecord : Biff8RecordBase
	{
		#region Methods

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			EscherRecordBase.LoadRecord( loadManager, null );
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
				return BIFF8RecordType.MSODRAWINGSELECTION;
			}
		}
		#endregion // Type
	}
}
