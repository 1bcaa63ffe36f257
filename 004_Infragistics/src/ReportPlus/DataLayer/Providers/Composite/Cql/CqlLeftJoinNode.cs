/*
 * Marker node for a left join; evaluation pushes it unchanged so the following CqlJoinNode can pop
 * it and read Left_Join.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlLeftJoinNode : CqlJoinOpNode
	{
		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			stack.Push(this);
		}

		public override CqlJoinType GetJoinOpType()
		{
			return CqlJoinType.Left_Join;
		}
	}
}
