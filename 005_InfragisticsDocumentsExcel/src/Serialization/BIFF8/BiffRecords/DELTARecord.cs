/*
 * Carries the workbook's MaxChangeInIteration value as a double. Load copies it from the stream
 * into the workbook, and Save writes the workbook's current value back, so a load followed by a
 * save keeps the value.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region DELTARecord Class

	internal class DELTARecord : Biff8RecordBase
	{

		#region Methods

		#region Public Methods

        #region Serialization [Import]

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			loadManager.Workbook.MaxChangeInIteration = loadManager.CurrentRecordStream.ReadDouble();
		}

		#endregion // Serialization [Import]

        #region Serialization [Export]

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
            // The double overload of Write is chosen here, matching the ReadDouble that Load uses.
            saveManager.CurrentRecordStream.Write(saveManager.Workbook.MaxChangeInIteration);
		}

        #endregion // Serialization [Export]

		#endregion  // Public Methods

		#endregion  // Methods



		#region Base Class Overrides

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.DELTA; }
		}

		#endregion  // Type

		#endregion  // Base Class Overrides

	}

	#endregion  // DELTARecord class
}
