/*
 * A table row used as the footer, with a Repeat flag. It takes cell styles from the table
 * pattern's footer cell pattern when the table has one, and presents itself to a visitor with its
 * cells between Process and Exit.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;


namespace Infragistics.Documents.Reports.Report.Table
{
	internal class TableFooter : TableRow, ITableFooter
	{
		private bool _repeat;

		public TableFooter(Report report, Table table) : base(report, table)
		{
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
		/// Does nothing when the table has no pattern, leaving the cell's own styles.
		/// </summary>
		protected override void ApplyPattern(ITableCell cell)
		{
			if (_table.Pattern != null)
			{
				_table.Pattern.Footer.Cell.Apply(cell);
			}
		}

		public override void Process(Visitor visitor)
		{
			visitor.Process(this);

			foreach (TableCell cell in _cells)
			{
				cell.Process(visitor);
			}

			visitor.Exit(this);
		}

		public override ElementType Type
		{
			get
			{
				return ElementType.TableFooter;
			}
		}
	}
}
