/*
 * Enumerates parent label layouts valued 0 to 2, with None as the zero default.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum ParentLabelLayout
{
	None,
	Banner,
	Overlapping
}
