/*
 * Holds vertical margins and a cell pattern for table rows. Apply copies the margins onto a row
 * and then applies the cell pattern to each of its cells, casting the row to the library's
 * TableRow.
 */
using System;


namespace Infragistics.Documents.Reports.Report.Table
{
	public class TableRowPattern
	{
		private VerticalMargins _margins;
		private TableCellPattern _cell;

		public TableRowPattern()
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


		public void Apply( ITableRow row )
		{
			if (row == null)
			{
				throw new ArgumentNullException("row");
			}
			row.Margins = _margins;
			foreach (TableCell cell in ((TableRow)row).Cells)
			{
				_cell.Apply(cell);
			}
		}
	}
}
