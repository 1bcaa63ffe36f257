/*
 * Ends a block of records on load by unwinding the context stack. LoadAsync first drops a trailing
 * shape context, then pops the block's owner and branches on it. For the workbook, it waits for
 * the formats to be verified and then runs the after-globals step. Otherwise it removes invalid
 * shapes from a worksheet, pops two more entries, advances the worksheet index and clears the
 * per-worksheet shared-formula state. The synchronous Load and Save have no body.
 */
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;
using System;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Class EOFRecord

	internal class EOFRecord : Biff8RecordBase
	{
        /// <inheritdoc />
        public override bool IsAsyncLoadingSupported => true;

        #region Methods

        #region Public methods

        #region Serialization [Import]

        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
            // need to call asynchronous version
		}

        #endregion // Serialization [Import]

        #region LoadAsync
        public override Core.WorkItem LoadAsync(WorkbookLoadManagerExcel2003 loadManager)
        {
			// The popped context tells whether the globals or a worksheet is ending.
			// The last shape of a worksheet's drawing is the context of the records after it until here.
			if ( loadManager.ContextStack.Current is WorksheetShape )
				loadManager.ContextStack.Pop( );

			object context = loadManager.ContextStack.Pop( );
            return Core.Async.If(context is Workbook, () =>
            {				
                return loadManager.VerifyFormatsLoaded().Then(() =>
				{
					loadManager.OnAfterLoadGlobalSettings();
				});
			}, () =>
			{
				Worksheet worksheet = context as Worksheet;
				if ( worksheet != null )
					worksheet.Shapes.RemoveInvalidShapes();

				loadManager.ContextStack.Pop( );
				loadManager.ContextStack.Pop( );

				loadManager.NextWorksheetIndex++;

				// Cleared so that shared formulas from this worksheet are not matched while the
				// next worksheet loads.
				loadManager.SharedFormulasInCurrentWorksheet.Clear();
				loadManager.PendingSharedFormulaRoots.Clear();

				return null;
			});
        }
        #endregion // LoadAsync

		#region Serialization [Export]

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			
		}

		#endregion // Serialization [Export]

		#endregion // Public methods

		#endregion // Methods



		#region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.EOF; } }

		#endregion // Type

		#endregion // Properties

	}

	#endregion
}
