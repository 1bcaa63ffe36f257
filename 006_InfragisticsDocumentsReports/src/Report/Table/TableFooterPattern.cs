/*
 * Stores what a footer should receive: a Repeat flag, vertical margins and a cell pattern. Apply
 * copies the flag and margins and then applies the cell pattern to every cell; the cast requires
 * the library's TableFooter.
 */
using System;


namespace Infragistics.Documents.Reports.Report.Table
{
	public class TableFooterPattern
	{
		private bool _repeat;
		private VerticalMargins _margins;
		private TableCellPattern _cell;

		public TableFooterPattern()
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

		public bool Repeat
		{
			get
			{
				return _repeat;
			}
			set
			{
				_repeat = value;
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


		public void Apply( ITableFooter footer )
		{
			if (footer == null)
			{
				throw new ArgumentNullException("footer");
			}
			footer.Repeat = _repeat;
			footer.Margins = _margins;
			foreach (TableCell cell in ((TableFooter)footer).Cells)
			{
				_cell.Apply(cell);
			}
		}
	}
}
