/*
 * Node referencing one attribute of a table alias, used in projections, equality conditions and IS
 * NULL tests.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlTableAttributeNode : CqlNode
	{
		public CqlTableAliasNode TableAlias
		{
			get;
			set;
		}

		public string Attribute
		{
			get;
			set;
		}

		public static CqlTableAttributeNode Create(string tblAlias, string attr)
		{
			CqlTableAttributeNode node = new CqlTableAttributeNode();
			node.TableAlias = CqlTableAliasNode.Create(tblAlias); 
			node.Attribute = attr;
			return node;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			// The attribute name is set when the node is created; evaluation pops the table alias
			// node pushed just before it.
			TableAlias = (CqlTableAliasNode)NativeDataLayerUtility.UnwrapNull(stack.Pop());
			stack.Push(NativeDataLayerUtility.WrapNull(this));
		}

		public CqlTableAttributeNode Clone()
		{
			CqlTableAttributeNode node = new CqlTableAttributeNode();
			// The cast holds because CqlTableAliasNode.Clone returns a new CqlTableAliasNode typed
			// as its base.
			node.TableAlias = (CqlTableAliasNode)this.TableAlias.Clone();
			node.Attribute = this.Attribute;
			return node;
		}
	}
}
