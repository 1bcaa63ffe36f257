namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Enumeration used specificy if diagonal borders are displayed and which borders to use when they are displayed.
	/// </summary>
	public enum DiagonalBorders
	{
		/// <summary>
		/// When assigned to a <see cref="CellFormat"/> it indicates the diagonal borders specified in the cascaded format should be used.
		/// </summary>
		Default = 0,

		/// <summary>
		/// Causes the cell to have no diagonal borders
		/// </summary>
		None = 1,

		/// <summary>
		/// Causes a diagonal border to appear in a cell from the top left corner to the lower right corner
		/// </summary>
		DiagonalDown = 3,

		/// <summary>
		/// Causes a diagonal border to appear in a cell from the bottom left corner to the upper right corner.
		/// </summary>
		DiagonalUp = 5,

		/// <summary>
		/// Causes both diagonal borders to appear in a cell. 
		/// </summary>
		All = 7,
	}
}
