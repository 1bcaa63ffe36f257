/*
 * Holds the equality conditions of one join's ON clause, rebuilt from the evaluation stack or
 * deep-copied by Clone.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlJoinConditionNode : CqlNode
	{
		public List<object> EqConditions
		{
			get;
			set;
		}

		public static CqlJoinConditionNode Create()
		{
			CqlJoinConditionNode node = new CqlJoinConditionNode();
			node.EqConditions = new List<object>();
			return node;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			EqConditions = new List<object>();
			object obj = stack.Pop();
			// Gathers consecutive equality nodes from the stack top; the first other object is
			// pushed back for its owner, and an empty stack ends the loop because PopWrapedObject
			// returns null.
			while (obj != null &&
				   obj is CqlEqConditionNode)
			{
				EqConditions.Add(obj);
				obj = PopWrapedObject(stack);
			}

			if (obj != null)
			{
				stack.Push(obj);
			}

			// Conditions came off the stack last-first, so popped [E2, E1] is reversed to [E1,
			// E2], the written order.
			ReverseList(EqConditions);

			stack.Push(this);
		}

		public CqlJoinConditionNode Clone()
		{
			CqlJoinConditionNode node = new CqlJoinConditionNode();
			node.EqConditions = new List<object>();
			for (int i = 0; i < this.EqConditions.Count; i++)
			{
				CqlEqConditionNode eq = (CqlEqConditionNode)this.EqConditions[i];
				node.EqConditions.Add(eq.Clone());
			}
			return node;
		}
	}
}
