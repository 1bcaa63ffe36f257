/*
 * Handles a record that holds one 16-bit flag. Load reads it and compares it with 1, while Save
 * always writes 0 whatever the workbook holds, so a saved file never carries the flag as set.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region DSFRecord Class

	internal class DSFRecord : Biff8RecordBase
	{

		#region Methods

		#region Public Methods

		#region Serialization [Import]

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			bool multiByte = loadManager.CurrentRecordStream.ReadUInt16() == 1;
		}

		#endregion // Serialization [Import]

		#region Serialization [Export]

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			// always write no
			saveManager.CurrentRecordStream.Write( (ushort)0 );
		}

		#endregion // Serialization [Export]

		#endregion  // Public Methods

		#endregion  // Methods



		#region Base Class Overrides

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.DSF; }
		}

		#endregion  // Type

		#endregion  // Base Class Overrides

	}

	#endregion  // DSFRecord class
}
