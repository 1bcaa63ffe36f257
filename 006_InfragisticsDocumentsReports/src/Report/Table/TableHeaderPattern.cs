/*
 * Stores what a header should receive: a Repeat flag, vertical margins and a cell pattern. Apply
 * copies the flag and margins and then applies the cell pattern to every cell; the cast requires
 * the library's TableHeader.
 */
using System;


namespace Infragistics.Documents.Reports.Report.Table
{
	public class TableHeaderPattern
	{
		private bool _repeat;
		private VerticalMargins _margins;
		private TableCellPattern _cell;

		public TableHeaderPattern()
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


		public void Apply(ITableHeader header)
		{
			if (header == null)
			{
				throw new ArgumentNullException("header");
			}
			header.Repeat = _repeat;
			header.Margins = _margins;
			foreach (TableCell cell in ((TableHeader)header).Cells)
			{
				_cell.Apply(cell);
			}
		}
	}
}
