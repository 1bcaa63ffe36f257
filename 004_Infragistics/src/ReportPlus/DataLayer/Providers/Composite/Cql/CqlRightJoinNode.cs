/*
 * Marker node for a right join; evaluation pushes it through WrapNull so the following CqlJoinNode
 * can pop it and read Right_Join.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlRightJoinNode : CqlJoinOpNode
	{
		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			stack.Push(NativeDataLayerUtility.WrapNull(this));
		}

		public override CqlJoinType GetJoinOpType()
		{
			return CqlJoinType.Right_Join;
		}
	}
}
