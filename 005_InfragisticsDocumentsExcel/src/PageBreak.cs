using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A manual page break of a printed worksheet, before a row (horizontal) or column (vertical),
	/// across a span of columns or rows.
	/// </summary>
	public abstract class PageBreak
	{
		private readonly int _id;
		private readonly int? _min;
		private readonly int? _max;

		internal PageBreak(int id, int? min, int? max)
		{
			_id = id;
			_min = min;
			_max = max;
			this.ManuallyCreated = true;
		}

		internal PageBreak(int id, WorksheetRegion printArea)
			: this(id, null, null)
		{
			this.PrintArea = printArea;
		}

		// The row or column the break is before.
		internal int Id
		{
			get { return _id; }
		}

		internal int? Min
		{
			get { return _min; }
		}

		internal int? Max
		{
			get { return _max; }
		}

		// The first column (row) the break spans: the print area's, else Min, else the first.
		internal int MinResolved
		{
			get
			{
				if (this.PrintArea != null)
					return this.IsHorizontal ? this.PrintArea.FirstColumn : this.PrintArea.FirstRow;
				return _min ?? 0;
			}
		}

		internal int MaxResolved
		{
			get
			{
				if (this.PrintArea != null)
					return this.IsHorizontal ? this.PrintArea.LastColumn : this.PrintArea.LastRow;
				return _max ?? (this.IsHorizontal ? Workbook.MaxExcel2007ColumnCount - 1 : Workbook.MaxExcel2007RowCount - 1);
			}
		}

		/// <summary>The print area the break belongs to, or null.</summary>
		public WorksheetRegion PrintArea { get; internal set; }

		internal bool ManuallyCreated { get; set; }

		internal bool CreatedByPivotTable { get; set; }

		internal abstract bool IsHorizontal { get; }
	}

	/// <summary>
	/// A page break before a row.
	/// </summary>
	public class HorizontalPageBreak : PageBreak
	{

		/// <summary>Creates a break before the row of the print area.</summary>
		public HorizontalPageBreak(int firstRowOnPage, WorksheetRegion printArea)
			: base(firstRowOnPage, printArea)
		{
		}

		internal HorizontalPageBreak(int firstRowOnPage, int? firstColumn, int? lastColumn)
			: base(firstRowOnPage, firstColumn, lastColumn)
		{
		}

		internal override bool IsHorizontal
		{
			get { return true; }
		}
	}

	/// <summary>
	/// A page break before a column.
	/// </summary>
	public class VerticalPageBreak : PageBreak
	{

		/// <summary>Creates a break before the column of the print area.</summary>
		public VerticalPageBreak(int firstColumnOnPage, WorksheetRegion printArea)
			: base(firstColumnOnPage, printArea)
		{
		}

		internal VerticalPageBreak(int firstColumnOnPage, int? firstRow, int? lastRow)
			: base(firstColumnOnPage, firstRow, lastRow)
		{
		}

		internal override bool IsHorizontal
		{
			get { return false; }
		}
	}
}
