/*
 * Holds the table that maps sheet reference indexes to a workbook reference with a first and last
 * sheet. Load reads a count and then that many entries. Each entry resolves to a single-sheet
 * reference, or to a multi-sheet reference when the first and last sheets differ, and is appended
 * to the load manager's list in file order. Save writes the save manager's list in order,
 * replacing each workbook reference with its position in the workbook reference list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region Class EXTERNSHEETRecord

	internal class EXTERNSHEETRecord : Biff8RecordBase
	{
		#region Methods

		#region Public methods

		#region Serialization [Import]

		public override void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
			ushort cXTI = loadManager.CurrentRecordStream.ReadUInt16( );

			List<WorkbookReferenceBase> workbookReferences = loadManager.WorkbookReferences;
			List<WorksheetReference> worksheetReferences = loadManager.WorksheetReferences;

			for ( int i = 0; i < cXTI; i++ )
			{
				ushort iSup = loadManager.CurrentRecordStream.ReadUInt16( );
				short itabFirst = loadManager.CurrentRecordStream.ReadInt16( );
				short itabLast = loadManager.CurrentRecordStream.ReadInt16( );

				// iSup indexes workbook references loaded before this record, so those records
				// must come first.
				WorkbookReferenceBase workbookReference = workbookReferences[ iSup ];

				WorksheetReference reference;
				WorksheetReferenceSingle worksheetReference = workbookReference.GetWorksheetReference( itabFirst );
				if ( itabFirst == itabLast )
				{
					reference = worksheetReference;
				}
				else
				{
					WorksheetReferenceSingle lastWorksheetReference = workbookReference.GetWorksheetReference( itabLast );
					reference = workbookReference.GetMultiSheetReference( worksheetReference, lastWorksheetReference );
				}
				// Appending in order keeps each list position equal to the entry's index in the
				// file.
				worksheetReferences.Add( reference );
			}
		}

		#endregion // Serialization [Import]

		#region Serialization [Export]

		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			List<WorksheetReference> references = saveManager.WorksheetReferences;
			List<WorkbookReferenceBase> workbookReferences = saveManager.WorkbookReferences;

			saveManager.CurrentRecordStream.Write( (ushort)references.Count);

			foreach ( WorksheetReference refs in references)
			{
				// IndexOf returns -1 for a workbook reference that is not in the list, and the
				// ushort cast below would write that as 65535.
				int iSup = workbookReferences.IndexOf( refs.WorkbookReference );

				saveManager.CurrentRecordStream.Write( (ushort)iSup );
				saveManager.CurrentRecordStream.Write( (short)refs.FirstWorksheetIndex );
				saveManager.CurrentRecordStream.Write( (short)refs.LastWorksheetIndex );
			}
		}

		#endregion // Serialization [Export]

		#endregion // Public methods

		#endregion // Methods

		#region Properties

		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.EXTERNSHEET; } }

		#endregion // Type

		#endregion // Properties

	}

	#endregion
}
