/*
 * Marker node for an inner join; evaluation pushes it unchanged so the following CqlJoinNode can
 * pop it and read Inner_Join.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlInnerJoinNode : CqlJoinOpNode
	{
		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			stack.Push(this);
		}

		public override CqlJoinType GetJoinOpType()
		{
			return CqlJoinType.Inner_Join;
		}
	}
}
