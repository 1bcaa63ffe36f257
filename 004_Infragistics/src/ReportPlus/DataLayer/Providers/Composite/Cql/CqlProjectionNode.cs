/*
 * Node for the select list: an ordered list of aliased table attributes, rebuilt from the
 * evaluation stack, searchable by alias and deep-copied by Clone.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlProjectionNode : CqlNode
	{
		public List<object> Columns
		{
			get;
			set;
		}

		public static CqlProjectionNode Create()
		{
			CqlProjectionNode node = new CqlProjectionNode();
			node.Columns = new List<object>();
			return node;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			Columns = new List<object>();
			object obj = NativeDataLayerUtility.UnwrapNull(stack.Pop());
			// Takes aliased-attribute nodes off the stack until another object or an empty stack;
			// a different object is pushed back wrapped so the enclosing select core can still pop
			// it.
			while (obj != null &&
					obj is CqlTableAttributeAliasNode)
			{
				Columns.Add(obj);
				obj = PopWrapedObject(stack);
			}

			if (obj != null)
			{
				stack.Push(NativeDataLayerUtility.WrapNull(obj));
			}

			// Columns were popped last-first; reversing restores the written order before the node
			// pushes itself.
			ReverseList(Columns);
			stack.Push(NativeDataLayerUtility.WrapNull(this));
		}

		/// <summary>
		/// Returns whether a projection with the given alias already exists
		/// </summary>
		/// <param name="alias">The alias to check for</param>
		/// <returns>True if a projection with the given alias is found, false otherwise</returns>
		public bool ContainsProjectionWithAlias(string alias)
		{
			for (int i = 0; i < Columns.Count; i++)
			{
				// C# string equality is ordinal and case-sensitive, so aliases differing only in
				// case do not match.
				if(((CqlTableAttributeAliasNode) Columns[i]).AttributeAlias == alias)
				{
					return true;
				}
			}

			return false;
		}

		public CqlProjectionNode Clone()
		{
			CqlProjectionNode node = new CqlProjectionNode();
			node.Columns = new List<object>();
			for (int i = 0; i < this.Columns.Count; i++)
			{
				CqlTableAttributeAliasNode attr = (CqlTableAttributeAliasNode)this.Columns[i];
				node.Columns.Add(attr.Clone());
			}
			return node;
		}
	}
}
