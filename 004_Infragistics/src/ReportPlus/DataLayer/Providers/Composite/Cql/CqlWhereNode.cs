/*
 * Node for a WHERE clause made of IS NULL tests on table attributes, which the generator joins
 * with AND.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlWhereNode : CqlNode
	{
		public List<object> IsNullConditionsAttributes
		{
			get;
			set;
		}

		public static CqlWhereNode Create()
		{
			CqlWhereNode node = new CqlWhereNode();
			node.IsNullConditionsAttributes = new List<object>();
			return node;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			IsNullConditionsAttributes = new List<object>();

			object obj = NativeDataLayerUtility.UnwrapNull(stack.Pop());
			// Takes consecutive table-attribute nodes off the stack; a different object is pushed
			// back wrapped, and an empty stack ends the loop.
			while (obj != null && obj is CqlTableAttributeNode)
			{
				IsNullConditionsAttributes.Add(obj);
				obj = PopWrapedObject(stack);
			}

			if (obj != null)
			{
				stack.Push(NativeDataLayerUtility.WrapNull(obj));
			}

			// Reversal restores written order, e.g. popped [B, A] becomes [A, B].
			ReverseList(IsNullConditionsAttributes);

			stack.Push(NativeDataLayerUtility.WrapNull(this));
		}

		/// <summary>
		/// Deep copy: each attribute node is cloned, so changes to the copy leave this node
		/// untouched.
		/// </summary>
		public CqlWhereNode Clone()
		{
			CqlWhereNode node = new CqlWhereNode();
			node.IsNullConditionsAttributes = new List<object>();

			for (int i = 0; i < this.IsNullConditionsAttributes.Count; i++)
			{
				CqlTableAttributeNode attr = (CqlTableAttributeNode)this.IsNullConditionsAttributes[i];
				node.IsNullConditionsAttributes.Add(attr.Clone());
			}

			return node;
		}
	}
}
