/*
 * Root node of a statement; Unions holds one select core per UNION branch.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlSelectStatementNode : CqlNode
	{
		public List<object> Unions
		{
			get;
			set;
		}

		public static CqlSelectStatementNode Create()
		{
			CqlSelectStatementNode node = new CqlSelectStatementNode();
			node.Unions = new List<object>();
			return node;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			Unions = new List<object>();
			object obj = NativeDataLayerUtility.UnwrapNull(stack.Pop());
			// Drains the whole stack without type checks, then reverses to restore branch order,
			// so anything left beneath the branches also becomes a union entry.
			while (obj != null)
			{
				Unions.Add(obj);
				obj = PopWrapedObject(stack);
			}

			ReverseList(Unions);
			stack.Push(NativeDataLayerUtility.WrapNull(this));
		}
	}
}
