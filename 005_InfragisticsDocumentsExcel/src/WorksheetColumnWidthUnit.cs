/*
 * Lists the units a worksheet column width can be given in.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorksheetColumnWidthUnit
	{
		Character,
		CharacterPaddingExcluded,
		Character256th,
		Pixel,
		Point,
		Twip,
	}
}
