namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Whether calculations use the stored values of cells or the values as they are displayed.
	/// </summary>
	public enum Precision
	{
		UseRealCellValues = 0,
		UseCellValuesAsDisplayed = 1,
	}
}
