/*
 * Two sort directions with explicit values: Ascending 0, Descending 1.
 */
namespace Infragistics.Documents.Excel.Sorting
{
	public enum SortDirection
	{
		Ascending   = 0,
		Descending  = 1,
	}
}
