/*
 * The order printed pages follow; DownThenOver is the PrintOptions default.
 */
namespace Infragistics.Documents.Excel
{
	public enum PageOrder
	{
		DownThenOver = 0,
		OverThenDown = 1,
	}
}
