using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using IToken = Antlr4.Runtime.IToken;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
[System.Diagnostics.DebuggerNonUserCode]
[System.CLSCompliant(false)]
public class CQLBaseListener : ICQLListener
{
	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterCql([NotNull] CQLParser.CqlContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitCql([NotNull] CQLParser.CqlContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterSelectStatement([NotNull] CQLParser.SelectStatementContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitSelectStatement([NotNull] CQLParser.SelectStatementContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterSelectCore([NotNull] CQLParser.SelectCoreContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitSelectCore([NotNull] CQLParser.SelectCoreContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterJoinSource([NotNull] CQLParser.JoinSourceContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitJoinSource([NotNull] CQLParser.JoinSourceContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
    public virtual void EnterJoin([NotNull] CQLParser.JoinContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitJoin([NotNull] CQLParser.JoinContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterSingleSource([NotNull] CQLParser.SingleSourceContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitSingleSource([NotNull] CQLParser.SingleSourceContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterJoinConstraint([NotNull] CQLParser.JoinConstraintContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitJoinConstraint([NotNull] CQLParser.JoinConstraintContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterEqConditions([NotNull] CQLParser.EqConditionsContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitEqConditions([NotNull] CQLParser.EqConditionsContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterEqCondition([NotNull] CQLParser.EqConditionContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitEqCondition([NotNull] CQLParser.EqConditionContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterProjection([NotNull] CQLParser.ProjectionContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitProjection([NotNull] CQLParser.ProjectionContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterTableAttributeAlias([NotNull] CQLParser.TableAttributeAliasContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitTableAttributeAlias([NotNull] CQLParser.TableAttributeAliasContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterTableAttribute([NotNull] CQLParser.TableAttributeContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitTableAttribute([NotNull] CQLParser.TableAttributeContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterTableAlias([NotNull] CQLParser.TableAliasContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitTableAlias([NotNull] CQLParser.TableAliasContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterAttribute([NotNull] CQLParser.AttributeContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitAttribute([NotNull] CQLParser.AttributeContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterJoinOp([NotNull] CQLParser.JoinOpContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitJoinOp([NotNull] CQLParser.JoinOpContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterLeftJoin([NotNull] CQLParser.LeftJoinContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitLeftJoin([NotNull] CQLParser.LeftJoinContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterInnerJoin([NotNull] CQLParser.InnerJoinContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitInnerJoin([NotNull] CQLParser.InnerJoinContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterRightJoin([NotNull] CQLParser.RightJoinContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitRightJoin([NotNull] CQLParser.RightJoinContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterFullOuterJoin([NotNull] CQLParser.FullOuterJoinContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitFullOuterJoin([NotNull] CQLParser.FullOuterJoinContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void EnterEveryRule([NotNull] ParserRuleContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void ExitEveryRule([NotNull] ParserRuleContext context) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void VisitTerminal([NotNull] ITerminalNode node) { }

	[System.Diagnostics.DebuggerNonUserCode]
	public virtual void VisitErrorNode([NotNull] IErrorNode node) { }
}
}
