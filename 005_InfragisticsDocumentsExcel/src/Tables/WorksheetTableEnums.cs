namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The areas of a table that can be formatted.
	/// </summary>
	public enum WorksheetTableArea
	{
		WholeTable,
		HeaderRow,
		DataArea,
		TotalsRow,
	}

	/// <summary>
	/// The areas of a table column that can be formatted.
	/// </summary>
	public enum WorksheetTableColumnArea
	{
		HeaderCell,
		DataArea,
		TotalCell,
	}

	/// <summary>
	/// The areas of a table style, with the values of the table style element types of the file
	/// format; the whole table (0) cannot be set on its own.
	/// </summary>
	public enum WorksheetTableStyleArea
	{
		HeaderRow = 1,
		TotalRow = 2,
		FirstColumn = 3,
		LastColumn = 4,
		RowStripe = 5,
		AlternateRowStripe = 6,
		ColumnStripe = 7,
		AlternateColumnStripe = 8,
		FirstHeaderCell = 9,
		LastHeaderCell = 10,
		FirstTotalCell = 11,
		LastTotalCell = 12,
	}
}
