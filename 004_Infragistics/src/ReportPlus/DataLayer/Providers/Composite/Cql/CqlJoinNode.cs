/*
 * Node for one join clause: the join type, the joined source and the ON condition.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlJoinNode : CqlNode
	{
		public CqlJoinType Type { get; set; }

		public CqlJoinConditionNode JoinCondition
		{
			get;
			set;
		}

		public CqlSingleSourceNode Source
		{
			get;
			set;
		}

		/// <summary>
		/// Builds a join to a single table alias with an empty condition list for the caller to
		/// fill.
		/// </summary>
		public static CqlJoinNode Create(string tableSource, CqlJoinType joinType)
		{
			CqlJoinNode node = new CqlJoinNode();
			node.Source = CqlTableAliasNode.Create(tableSource);
			node.Type = joinType;
			node.JoinCondition = CqlJoinConditionNode.Create();
			return node;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			// Pops in reverse of push order: the condition was pushed last, the source before it,
			// and the join type marker first.
			JoinCondition = (CqlJoinConditionNode)stack.Pop();
			Source = (CqlSingleSourceNode)stack.Pop();

			CqlJoinOpNode joinOp = (CqlJoinOpNode)stack.Pop();
			Type = joinOp.GetJoinOpType();

			stack.Push(this);
		}

		public CqlJoinNode Clone()
		{
			CqlJoinNode node = new CqlJoinNode();
			node.Source = Source.Clone();
			node.JoinCondition = JoinCondition.Clone();
			node.Type = Type;
			return node;
		}
	}
}
