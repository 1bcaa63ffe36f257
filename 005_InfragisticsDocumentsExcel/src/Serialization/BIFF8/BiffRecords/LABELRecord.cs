/*
 * Loads a cell string stored inline in the record rather than by table index. Saving only copies
 * the bytes the base class has already prepared.
 */
using System;
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal sealed class LABELRecord : CellValueRecordBase
	{
		#region Methods

		protected override void LoadCellValue( WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue )
		{
			// The string has a 16-bit length prefix and is read from the shared buffer, which
			// moves dataIndex past it.
			StringElement stringElement = loadManager.CurrentRecordStream.ReadFormattedStringFromBuffer( LengthType.SixteenBit, ref data, ref dataIndex );

			FormattedStringElement formattedElement = stringElement as FormattedStringElement;

			// Only strings with formatting runs are wrapped in a FormattedString bound to the
			// workbook. Plain strings stay as the element itself.
			if ( formattedElement != null && formattedElement.HasFormatting )
				cellValue = new FormattedString( loadManager.Workbook, stringElement );
			else
				cellValue = stringElement;

			// A constant string serves as its own calculated value.
			lastCalculatedCellValue = cellValue;
		}

		protected override void SaveCellValue( WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData )
		{
			// No string text is added to initialData here.
			saveManager.CurrentRecordStream.Write( initialData );
		}
		#endregion // Methods

		#region Type

		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.LABEL;
			}
		}
		#endregion // Type
	}
}
