/*
 * A callback that looks up a border property's value and returns whether one was found.
 */
namespace Infragistics.Documents.Excel
{
	internal delegate bool GetAdjacentBorderValueCallback(CellFormatValue borderProperty, out object value);
}
