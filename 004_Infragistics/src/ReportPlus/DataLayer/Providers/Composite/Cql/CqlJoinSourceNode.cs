/*
 * Node for a FROM source: one leading source followed by zero or more joins, itself usable as a
 * nested source inside a join.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlJoinSourceNode : CqlSingleSourceNode
	{
		public CqlSingleSourceNode Source
		{
			get;
			set;
		}

		public List<object> Joins
		{
			get;
			set;
		}

		public static CqlJoinSourceNode Create()
		{
			CqlJoinSourceNode node = new CqlJoinSourceNode();
			node.Joins = new List<object>();
			return node;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			Joins = new List<object>();
			object obj = stack.Pop();
			// Pops join nodes until a non-join appears and takes that object as the leading
			// source, so a CqlSingleSourceNode must lie beneath the joins, or the cast or Pop on
			// an empty stack throws.
			while (obj is CqlJoinNode)
			{
				Joins.Add(obj);
				obj = stack.Pop();
			}
			Source = (CqlSingleSourceNode)obj;

			// Joins came off the stack last-first; reversing restores their written order.
			ReverseList(Joins);

			stack.Push(this);
		}

		public override bool IsAtom()
		{
			return false;
		}

		public override CqlSingleSourceNode Clone()
		{
			CqlJoinSourceNode node = new CqlJoinSourceNode();
			node.Joins = new List<object>();
			for (int i = 0; i < this.Joins.Count; i++)
			{
				CqlJoinNode join = (CqlJoinNode)this.Joins[i];
				node.Joins.Add(join.Clone());
			}
			node.Source = this.Source.Clone();
			return node;
		}
	}
}
