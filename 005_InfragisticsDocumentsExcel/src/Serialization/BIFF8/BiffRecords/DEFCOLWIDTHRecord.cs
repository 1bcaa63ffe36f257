/*
 * Reads and writes a worksheet's default column width as a 16-bit value in the character unit that
 * excludes padding. Both directions take the worksheet from the context stack and do nothing when
 * none is current, so the record has effect only inside a worksheet's block.
 */
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;
using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region DEFCOLWIDTHRecord Class

	internal class DEFCOLWIDTHRecord : Biff8RecordBase
	{

		#region Methods

		#region Public Methods

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			ushort defaultColumnWidth = loadManager.CurrentRecordStream.ReadUInt16();
			worksheet.SetDefaultColumnWidth(
				defaultColumnWidth,
				WorksheetColumnWidthUnit.CharacterPaddingExcluded,
				true,
				false);
			// Set after the width is applied, so the flag is raised only once a value has actually
			// been taken from the record.
			worksheet.hasExplicitlyLoadedDefaultColumnWidth = true;
		}

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();
			if (worksheet == null)
				return;

			// Truncation drops the fraction before the cast to ushort; for example, a width of
			// 8.43 is written as 8.
			int defWidth = (int)MathUtilities.Truncate(worksheet.GetDefaultColumnWidth(WorksheetColumnWidthUnit.CharacterPaddingExcluded));
			saveManager.CurrentRecordStream.Write((ushort)defWidth);

		}

		#endregion  // Public Methods

		#endregion  // Methods



		#region Base Class Overrides

		#region Type

		public override BIFF8RecordType Type
		{
			get { return BIFF8RecordType.DEFCOLWIDTH; }
		}

		#endregion  // Type

		#endregion

	}

	#endregion  // DEFCOLWIDTHRecord class
}
