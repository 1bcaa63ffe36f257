using System;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The background of a cell: a pattern (solid included) or a gradient.
	/// </summary>
	public abstract class CellFill
	{
		/// <summary>A fill with no color.</summary>
		public static readonly CellFill NoColor = new CellFillPattern(WorkbookColorInfo.Automatic, WorkbookColorInfo.Automatic, FillPatternStyle.None);

		internal CellFill()
		{
		}

		/// <summary>Creates a fill of one color.</summary>
		public static CellFill CreateSolidFill(Color color)
		{
			return new CellFillPattern(new WorkbookColorInfo(color), WorkbookColorInfo.Automatic, FillPatternStyle.Solid);
		}

		// The same fill with every color replaced by how it shows in the workbook.
		internal abstract CellFill ToResolvedColorFill(Workbook workbook);
	}
}
