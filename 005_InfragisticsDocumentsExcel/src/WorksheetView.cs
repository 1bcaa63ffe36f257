/*
 * Names the three ways a worksheet can be displayed, each with a fixed number.
 */
namespace Infragistics.Documents.Excel
{
	public enum WorksheetView
	{
		Normal = 0,
		PageBreakPreview = 1,
		PageLayout = 2,
	}
}
