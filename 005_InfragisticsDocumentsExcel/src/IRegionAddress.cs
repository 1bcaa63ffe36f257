namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Interface implemented by objects which represent a region of cells.
	/// </summary>
	internal interface IRegionAddress
	{
		/// <summary>
		/// Determines if the address region contains specific columns.
		/// </summary>
		bool ContainsColumns(short firstColumn, short lastColumn);

		/// <summary>
		/// Determines if the address region intersects specific columns.
		/// </summary>
		bool IntersectsWithColumns(short firstColumn, short lastColumn);

		/// <summary>
		/// Determines if the address region contains specific rows
		/// </summary>
		/// <param name="firstRow">Row to test</param>
		/// <param name="lastRow">Row to test</param>
		/// <returns>True if Address region contains the row</returns>
		bool ContainsRows(int firstRow, int lastRow);

		/// <summary>
		/// Determines if the address region intersects specific rows
		/// </summary>
		bool IntersectsWithRows(int firstRow, int lastRow);
	}
}
