namespace Infragistics.Documents.Excel.Sorting
{
	/// <summary>
	/// Whether a sort reorders rows or columns.
	/// </summary>
	public enum WorksheetSortType
	{
		Rows,
		Columns,
	}
}
