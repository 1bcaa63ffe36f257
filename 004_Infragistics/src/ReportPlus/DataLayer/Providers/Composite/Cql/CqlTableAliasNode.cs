/*
 * Leaf node naming a table alias; evaluation just pushes it, and IsAtom returning true lets
 * generators write Alias directly.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlTableAliasNode : CqlSingleSourceNode
	{
		public string Alias
		{
			get;
			set;
		}

		public static CqlTableAliasNode Create(string alias)
		{
			CqlTableAliasNode node = new CqlTableAliasNode();
			node.Alias = alias;
			return node;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			stack.Push(NativeDataLayerUtility.WrapNull(this));
		}

		public override bool IsAtom()
		{
			return true;
		}

		/// <summary>
		/// Alias is a string, so copying the reference is enough for an independent node.
		/// </summary>
		public override CqlSingleSourceNode Clone()
		{
			CqlTableAliasNode node = new CqlTableAliasNode();
			node.Alias = this.Alias;
			return node;
		}
	}
}
