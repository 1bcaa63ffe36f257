/*
 * Enumerates text directions valued 0 to 6, Horizontal being the zero default.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum TextDirection
{
	Horizontal,
	Vertical,
	Vertical270,
	EastAsianVertical,
	MongolianVertical,
	WordArtVertical,
	WordArtVerticalRtl
}
