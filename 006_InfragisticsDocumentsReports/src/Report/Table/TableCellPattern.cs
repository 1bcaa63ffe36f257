/*
 * Holds a reusable set of cell styles and copies them onto a cell with Apply. Alignment, borders
 * and margins exist from construction, while paddings and background stay null until read or set
 * and are passed on as null in that case. With TableCell the cell stores the very objects it is
 * given, so every cell a pattern was applied to shares them, and later changes to those objects
 * show in all of those cells.
 */
using System;


namespace Infragistics.Documents.Reports.Report.Table
{
	public class TableCellPattern
	{
		private ContentAlignment _alignment;
		private Borders _borders;
		private HorizontalMargins _margins;
		private Paddings _paddings;
		private Background _background;

		public TableCellPattern()
		{
			_alignment = new ContentAlignment();
			_borders = new Borders();
			_margins = new HorizontalMargins();
		}


		public ContentAlignment Alignment
		{
			get
			{
				return _alignment;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_alignment = value;
			}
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

		public HorizontalMargins Margins
		{
			get
			{
				return _margins;
			}
			set
			{
				_margins = value;
			}
		}


		/// <summary>
		/// Margins may be null if set so, which TableCell accepts by falling back to defaults; its
		/// Borders setter rejects null, but this pattern never holds null borders.
		/// </summary>
		public void Apply(ITableCell cell)
		{
			if (cell == null)
			{
				throw new ArgumentNullException("cell");
			}
			cell.Alignment = _alignment;
			cell.Borders = _borders;
			cell.Margins = _margins;
			cell.Paddings = _paddings;
			cell.Background = _background;
		}
	}
}
