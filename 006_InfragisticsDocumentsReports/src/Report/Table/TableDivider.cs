/*
 * A table row marked as a divider, with an Inner flag. It takes cell styles from the table
 * pattern's divider cell pattern when the table has one, and presents itself to a visitor with its
 * cells between Process and Exit.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;


namespace Infragistics.Documents.Reports.Report.Table
{
	internal class TableDivider : TableRow, ITableDivider
	{
		private bool _inner;

		public TableDivider(Report report, Table table) : base(report, table)
		{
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
		/// Does nothing when the table has no pattern, leaving the cell's own styles.
		/// </summary>
		protected override void ApplyPattern(ITableCell cell)
		{
			if (_table.Pattern != null)
			{
				_table.Pattern.Divider.Cell.Apply(cell);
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
				return ElementType.TableDivider;
			}
		}
	}
}
