/*
 * Adapts the ANTLR-generated visitor to CqlVisitorDelegate. Every override first calls the base
 * method, which visits the rule's children, and only then asks the delegate to append a node for
 * the current rule. This yields the node list in postfix order, children before parents, which is
 * the order CqlEvaluator needs to rebuild the tree on its stack. Return values of the base calls
 * are ignored; the delegate's list is the real output.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlNativeVisitor : CQLBaseVisitor<CqlNode>
	{
		CqlVisitorDelegate visitor;

		public CqlNativeVisitor(CqlVisitorDelegate visitor)
			: base()
		{
			this.visitor = visitor;
		}

		public override CqlNode VisitSelectStatement(CQLParser.SelectStatementContext context)
		{
			base.VisitSelectStatement(context);
			return visitor.VisitSelectStatement();
		}

		public override CqlNode VisitSelectCore(CQLParser.SelectCoreContext context)
		{
			base.VisitSelectCore(context);
			return visitor.VisitSelectCore();
		}

		public override CqlNode VisitJoinSource(CQLParser.JoinSourceContext context)
		{
			base.VisitJoinSource(context);
			return visitor.VisitJoinSource();
		}

		public override CqlNode VisitJoin(CQLParser.JoinContext context)
		{
			// The join type marker, source and constraint are appended before the join node
			// itself, matching the pops in CqlJoinNode.Evaluate.
			base.VisitJoin(context);
			return visitor.VisitJoin();
		}

		public override CqlNode VisitTableAlias(CQLParser.TableAliasContext context)
		{
			base.VisitTableAlias(context);
			// The table alias text is taken whole from the rule, with no bracket stripping.
			return visitor.VisitTableAlias(context.GetText());
		}

		public override CqlNode VisitJoinConstraint(CQLParser.JoinConstraintContext context)
		{
			base.VisitJoinConstraint(context);
			return visitor.VisitJoinConstraint();
		}

		public override CqlNode VisitEqCondition(CQLParser.EqConditionContext context)
		{
			base.VisitEqCondition(context);
			return visitor.VisitEqCondition();
		}

		public override CqlNode VisitProjection(CQLParser.ProjectionContext context)
		{
			base.VisitProjection(context);
			return visitor.VisitProjection();
		}

		public override CqlNode VisitTableAttributeAlias(CQLParser.TableAttributeAliasContext context)
		{
			base.VisitTableAttributeAlias(context);
			// Only the attribute sub-rule's text is used, minus its first and last characters, and
			// it becomes the node's AttributeAlias; the table attribute itself is linked later
			// from the stack.
			return visitor.VisitTableAttributeAlias(this.RemoveBrackets(context.attribute().GetText()));
		}

		public override CqlNode VisitTableAttribute(CQLParser.TableAttributeContext context)
		{
			base.VisitTableAttribute(context);
			return visitor.VisitTableAttribute(this.RemoveBrackets(context.attribute().GetText()));
		}

		public override CqlNode VisitInnerJoin(CQLParser.InnerJoinContext context)
		{
			base.VisitInnerJoin(context);
			return visitor.VisitInnerJoin();
		}

		public override CqlNode VisitLeftJoin(CQLParser.LeftJoinContext context)
		{
			base.VisitLeftJoin(context);
			return visitor.VisitLeftJoin();
		}

		public override CqlNode VisitRightJoin(CQLParser.RightJoinContext context)
		{
			base.VisitRightJoin(context);
			return visitor.VisitRightJoin();
		}

		public override CqlNode VisitFullOuterJoin(CQLParser.FullOuterJoinContext context)
		{
			base.VisitFullOuterJoin(context);
			return visitor.VisitFullOuterJoin();
		}

		/// <summary>
		/// Drops the first and last characters, e.g. [Name] becomes Name; text shorter than two
		/// characters makes Substring throw ArgumentOutOfRangeException.
		/// </summary>
		string RemoveBrackets(string text)
		{
			return text.Substring(1, text.Length - 2);
		}
	}
}
