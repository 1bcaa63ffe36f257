/*
 * Stores what a divider should receive: an Inner flag, vertical margins and a cell pattern. Apply
 * copies the flag and margins and then applies the cell pattern to every cell; the cast requires
 * the library's TableDivider.
 */
using System;


namespace Infragistics.Documents.Reports.Report.Table
{
	public class TableDividerPattern
	{
		private bool _inner;
		private VerticalMargins _margins;
		private TableCellPattern _cell;

		public TableDividerPattern()
		{
			_margins = new VerticalMargins();
			_cell = new TableCellPattern();
		}


		public TableCellPattern Cell
		{
			get
			{
				return _cell;
			}
		}

		public bool Inner
		{
			get
			{
				return _inner;
			}
			set
			{
				_inner = value;
			}
		}

		/// <summary>
		/// Never null: created in the constructor, and the setter rejects null.
		/// </summary>
		public VerticalMargins Margins
		{
			get
			{
				return _margins;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_margins = value;
			}
		}


		public void Apply( ITableDivider divider )
		{
			if (divider == null)
			{
				throw new ArgumentNullException("divider");
			}
			divider.Inner = _inner;
			divider.Margins = _margins;
			foreach (TableCell cell in ((TableDivider)divider).Cells)
			{
				_cell.Apply(cell);
			}
		}
	}
}
