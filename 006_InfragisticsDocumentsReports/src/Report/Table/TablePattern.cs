/*
 * Bundles a whole table style: header, footer and divider patterns, a row pattern, and table-level
 * borders, margins, paddings and background. Apply pushes each sub-pattern onto the matching part
 * of the table, then assigns the table-level values, and finally runs the row pattern over every
 * row. Borders and the four sub-patterns exist from construction. Margins, paddings and background
 * stay null until read or set, and in that case they reach the table as null.
 */
using System;


namespace Infragistics.Documents.Reports.Report.Table
{
	public class TablePattern
	{
		private TableHeaderPattern _header;
		private TableFooterPattern _footer;
		private TableDividerPattern _divider;
		private Borders _borders;
		private Margins _margins;
		private Paddings _paddings;
		private Background _background;
		private TableRowPattern _row;

		public TablePattern()
		{
			_header = new TableHeaderPattern();
			_footer = new TableFooterPattern();
			_divider = new TableDividerPattern();
			_borders = new Borders();
			_row = new TableRowPattern();
		}


		public Background Background
		{
			get
			{
				if (_background == null)
				{
					_background = new Background();
				}
				return _background;
			}
			set
			{
				_background = value;
			}
		}

		public Borders Borders
		{
			get
			{
				return _borders;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_borders = value;
			}
		}

		public TableDividerPattern Divider
		{
			get
			{
				return _divider;
			}
		}

		public TableFooterPattern Footer
		{
			get
			{
				return _footer;
			}
		}

		public TableHeaderPattern Header
		{
			get
			{
				return _header;
			}
		}

		public Paddings Paddings
		{
			get
			{
				if (_paddings == null)
				{
					_paddings = new Paddings();
				}
				return _paddings;
			}
			set
			{
				_paddings = value;
			}
		}

		public TableRowPattern Row
		{
			get
			{
				return _row;
			}
		}

		public Margins Margins
		{
			get
			{
				if (_margins == null)
				{
					_margins = new Margins();
				}
				return _margins;
			}
			set
			{
				_margins = value;
			}
		}


		/// <summary>
		/// The cast to Table accepts only the library's own table type, and a null Header, Footer
		/// or Divider on the table makes the matching sub-pattern's Apply throw
		/// ArgumentNullException before anything else is assigned.
		/// </summary>
		public void Apply(ITable table)
		{
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}
			_header.Apply(table.Header);
			_footer.Apply(table.Footer);
			_divider.Apply(table.Divider);
			table.Borders = _borders;
			table.Margins = _margins;
			table.Paddings = _paddings;
			table.Background = _background;
			foreach (TableRow row in ((Table)table).Rows)
			{
				_row.Apply(row);
			}
		}
	}
}
