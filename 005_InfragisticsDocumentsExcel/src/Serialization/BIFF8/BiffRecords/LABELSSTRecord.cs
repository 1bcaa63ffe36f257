/*
 * Loads and saves a cell string stored as a 32-bit index into the workbook's shared string table
 * instead of inline.
 */
using System;
using System.IO;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	internal sealed class LABELSSTRecord : CellValueRecordBase
	{
		#region Methods

		protected override void LoadCellValue( WorkbookLoadManagerExcel2003 loadManager, ref byte[] data, ref int dataIndex, out object cellValue, out object lastCalculatedCellValue )
		{
			int index = loadManager.CurrentRecordStream.ReadInt32FromBuffer( ref data, ref dataIndex );

			// The index is applied directly to SharedStringTable, so the table has to be populated
			// before any such cell is read.
			StringElement stringElement = loadManager.SharedStringTable[index];
			FormattedStringElement formattedElement = stringElement as FormattedStringElement;

			// Formatted entries become a FormattedString. Plain entries are used as the table
			// element itself.
			if ( formattedElement != null && formattedElement.HasFormatting )
				cellValue = new FormattedString( loadManager.Workbook, stringElement );
			else
				cellValue = stringElement;

			lastCalculatedCellValue = cellValue;
		}

		protected override void SaveCellValue( WorkbookSaveManagerExcel2003 saveManager, MemoryStream initialData )
		{
			// The cell value is expected to be a StringElementIndex. Otherwise index 0 is written,
			// so the field still occupies 4 bytes.
			StringElementIndex index = saveManager.CurrentCellContext.Value as StringElementIndex;

			if ( index != null )
				initialData.Write( BitConverter.GetBytes( index.IndexInSharedStringTable ), 0, 4 );
			else
				initialData.Write( BitConverter.GetBytes( 0 ), 0, 4 );

			// The base data and the appended index are written out together.
			saveManager.CurrentRecordStream.Write( initialData );
		}
		#endregion // Methods

		#region Type

		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.LABELSST;
			}
		}
		#endregion // Type
	}
}
