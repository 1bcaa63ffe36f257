/*
 * Steps a PivotPostCalculator through rows startRow to lastRow inclusive for the expression
 * engine, positioning it on each row before the caller reads values through it.
 */
using System;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotPostDataIterator : IExprDataIterator
	{
		private PivotPostCalculator calculator;
		private int row;
		private int rowCount;
		private int startColumn;
		private int lastRow;

		public PivotPostDataIterator(int rowCount, PivotPostCalculator calculator, int startRow, int startColumn, bool hasTotals,
			int scopeLastRow)
		{
			this.rowCount = rowCount;
			this.calculator = calculator;
			this.startColumn = startColumn;
			this.row = startRow;
			this.lastRow = scopeLastRow;
			// The scope always covers at least the start row, even when the given last row is
			// before it.
			if (lastRow < startRow)
				lastRow = startRow;
		}

		public object GetColumnValue(String columnName)
		{
			return calculator.GetColumnValue(columnName);
		}

		public bool MoveNext()
		{
			if (row <= lastRow)
			{
				// Positions the calculator on the row and then advances, so the first MoveNext
				// lands on startRow; the scope is not reset.
				calculator.SetCurrentPosition(row, startColumn, false, lastRow);
				this.row++;
				return true;
			}

			return false;
		}
	}
}
