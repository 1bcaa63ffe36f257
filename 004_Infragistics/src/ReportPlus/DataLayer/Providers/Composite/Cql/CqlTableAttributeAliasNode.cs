/*
 * Node for one select-list column: a table attribute paired with the alias the column gets in the
 * output.
 */
using System.Collections.Generic;


namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlTableAttributeAliasNode : CqlNode
	{
		public string AttributeAlias
		{
			get;
			set;
		}

		public CqlTableAttributeNode TableAttribute
		{
			get;
			set;
		}

		/// <summary>
		/// Builds the nested attribute and table alias nodes in one call; argument order is column
		/// alias, table alias, attribute.
		/// </summary>
		public static CqlTableAttributeAliasNode Create(string attrAlias, string tableAlias, string attribute)
		{
			CqlTableAttributeAliasNode node = new CqlTableAttributeAliasNode();
			node.TableAttribute = new CqlTableAttributeNode();
			node.TableAttribute.TableAlias = new CqlTableAliasNode();
			node.TableAttribute.TableAlias.Alias = tableAlias;
			node.TableAttribute.Attribute = attribute;
			node.AttributeAlias = attrAlias;
			return node;
		}

		public override void Evaluate(CqlEvaluationContext context, Stack<object> stack)
		{
			// AttributeAlias is set when the node is created, so evaluation only takes the
			// preceding table attribute node off the stack.
			TableAttribute = (CqlTableAttributeNode)NativeDataLayerUtility.UnwrapNull(stack.Pop());
			stack.Push(NativeDataLayerUtility.WrapNull(this));
		}

		public CqlTableAttributeAliasNode Clone()
		{
			CqlTableAttributeAliasNode node = new CqlTableAttributeAliasNode();
			node.AttributeAlias = this.AttributeAlias;
			node.TableAttribute = this.TableAttribute.Clone();
			return node;
		}
	}
}
