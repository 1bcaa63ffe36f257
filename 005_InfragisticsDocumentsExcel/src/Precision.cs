namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Whether calculations use the stored values of cells or the values as they are displayed.
	/// </summary>
	public enum Precision
	{
		// The values of the BIFF8 PRECISION record, which the record casts: 1 is full precision.
		UseRealCellValues = 1,
		UseCellValuesAsDisplayed = 0,
	}
}
