/*
 * Steps through a data iterator's rows, reading column values from the current row; other lookups
 * use its own provider-less base.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
	public class ExprEvaluationIterationContext : ExprEvaluationContext
	{

		private ExprEvaluationContext parent;

		private IExprDataIterator iterator;

		internal ExprEvaluationIterationContext(ExprEvaluationContext parent, IExprDataIterator iterator) :
				base() {
			this.parent = parent;
			this.iterator = iterator;
		}

		public bool MoveNext() {
			return this.iterator != null && this.iterator.MoveNext();
		}

		/// <summary>
		/// Needs a non-null iterator positioned by a MoveNext that returned true.
		/// </summary>
		public override Object GetColumnValue(String name) {
			return this.iterator.GetColumnValue(name);
		}
	}
}
