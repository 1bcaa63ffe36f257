/*
 * Kinds of cell shift or table resize, each stored in a byte.
 */
namespace Infragistics.Documents.Excel
{
	internal enum CellShiftType : byte
	{
		HorizontalShift = 0,
		TableResizedWithoutShift = 0x1,
		VerticalRotate = 0x2,
		VerticalShift = 0x3,
	}
}
