/*
 * Marker node for a full outer join; evaluation pushes it unchanged so the following CqlJoinNode
 * can pop it and read Full_Outer_Join.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlFullOuterJoinNode : CqlJoinOpNode
	{
		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			stack.Push(this);
		}

		public override CqlJoinType GetJoinOpType()
		{
			return CqlJoinType.Full_Outer_Join;
		}
	}
}
