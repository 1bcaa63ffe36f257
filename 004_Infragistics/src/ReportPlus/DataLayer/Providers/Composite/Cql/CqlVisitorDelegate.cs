/*
 * Creates one empty CQL node per visited grammar rule, appends it to the inherited Nodes list and
 * returns it to the visitor. Only text known at visit time is stored here, namely a table alias,
 * an attribute name or a column alias; every child link is filled later when CqlEvaluator replays
 * the list on a stack. Because the visitor calls these methods after visiting children, the list
 * ends up in postfix order.
 */
using System;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlVisitorDelegate : VisitorDelegateBase
	{
		public CqlVisitorDelegate()
			: base()
		{

		}

		public CqlNode VisitProjection()
		{
			CqlProjectionNode node = new CqlProjectionNode();
			return AddNode(node);
		}

		public CqlNode VisitSelectCore()
		{
			CqlSelectCoreNode node = new CqlSelectCoreNode();
			return AddNode(node);
		}

		public CqlNode VisitJoinSource()
		{
			CqlJoinSourceNode node = new CqlJoinSourceNode();
			return AddNode(node);
		}

		public CqlNode VisitJoin()
		{
			CqlJoinNode node = new CqlJoinNode();
			return AddNode(node);
		}

		public CqlNode VisitSelectStatement()
		{
			CqlSelectStatementNode node = new CqlSelectStatementNode();
			return AddNode(node);
		}

		public CqlNode VisitTableAlias(string tableAlias)
		{
			CqlTableAliasNode node = new CqlTableAliasNode();
			node.Alias = tableAlias;
			return AddNode(node);
		}

		/// <summary>
		/// Only the attribute name is set; the owning table alias node is linked during evaluation.
		/// </summary>
		public CqlNode VisitTableAttribute(string attribute)
		{
			CqlTableAttributeNode node = new CqlTableAttributeNode();
			node.Attribute = attribute;
			return AddNode(node);
		}

		public CqlNode VisitTableAttributeAlias(string attributeAlias)
		{
			CqlTableAttributeAliasNode node = new CqlTableAttributeAliasNode();
			node.AttributeAlias = attributeAlias;
			return AddNode(node);
		}

		public CqlNode VisitJoinConstraint()
		{
			CqlJoinConditionNode node = new CqlJoinConditionNode();
			return AddNode(node);
		}

		public CqlNode VisitEqCondition()
		{
			CqlEqConditionNode node = new CqlEqConditionNode();
			return AddNode(node);
		}

		public CqlNode VisitLeftJoin()
		{
			CqlLeftJoinNode node = new CqlLeftJoinNode();
			return AddNode(node);
		}

		public CqlNode VisitRightJoin()
		{
			CqlRightJoinNode node = new CqlRightJoinNode();
			return AddNode(node);
		}

		public CqlNode VisitInnerJoin()
		{
			CqlInnerJoinNode node = new CqlInnerJoinNode();
			return AddNode(node);
		}

		public CqlNode VisitFullOuterJoin()
		{
			CqlFullOuterJoinNode node = new CqlFullOuterJoinNode();
			return AddNode(node);
		}

		/// <summary>
		/// Append order becomes evaluation order, so nodes must be added in the order the visitor
		/// reaches the finished rules.
		/// </summary>
		private CqlNode AddNode(CqlNode node)
		{
			Nodes.Add(node);
			return node;
		}
	}
}
