/*
 * Base for CQL tree nodes rebuilt by stack evaluation, with helpers shared by nodes that gather
 * lists from the stack.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public abstract class CqlNode
	{
		public abstract void Evaluate(CqlEvaluationContext context, Stack<object> stack);

		/// <summary>
		/// Reverses in place by removing the first item, reversing the rest and appending it: [a,
		/// b, c] gives [c, b, a]; recursion depth grows with the count.
		/// </summary>
		protected List<object> ReverseList(List<object> list)
		{
			if (list.Count > 1)
			{
				object obj = list[0];
				list.RemoveAt(0);
				ReverseList(list);
				list.Add(obj);
			}
			return list;
		}

		/// <summary>
		/// Returns null instead of throwing on an empty stack, which ends the collecting loops.
		/// </summary>
		protected object PopWrapedObject(Stack<object> stack)
		{
			if (!NativeDataLayerUtility.IsEmptyStack(stack))
			{
				return stack.Pop();
			}
			return null;
		}
	}
}
