using Antlr4.Runtime;
using Antlr4.Runtime.Atn;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DFA = Antlr4.Runtime.Dfa.DFA;
using System;


namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
    using Antlr4.Runtime.Atn;
    using IToken = Antlr4.Runtime.IToken;

    public enum CqlJoinType
    {
        Left_Join,
        Right_Join,
        Inner_Join,
        Full_Outer_Join
    }

    [System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
    [System.CLSCompliant(false)]
    public interface ICQLListener : IParseTreeListener
    {
        void EnterCql([NotNull] CQLParser.CqlContext context);
        void ExitCql([NotNull] CQLParser.CqlContext context);
        void EnterSelectStatement([NotNull] CQLParser.SelectStatementContext context);
        void ExitSelectStatement([NotNull] CQLParser.SelectStatementContext context);
        void EnterSelectCore([NotNull] CQLParser.SelectCoreContext context);
        void ExitSelectCore([NotNull] CQLParser.SelectCoreContext context);
        void EnterJoinSource([NotNull] CQLParser.JoinSourceContext context);
        void ExitJoinSource([NotNull] CQLParser.JoinSourceContext context);
        void EnterJoin([NotNull] CQLParser.JoinContext context);
        void ExitJoin([NotNull] CQLParser.JoinContext context);
        void EnterSingleSource([NotNull] CQLParser.SingleSourceContext context);
        void ExitSingleSource([NotNull] CQLParser.SingleSourceContext context);
        void EnterJoinConstraint([NotNull] CQLParser.JoinConstraintContext context);
        void ExitJoinConstraint([NotNull] CQLParser.JoinConstraintContext context);
        void EnterEqConditions([NotNull] CQLParser.EqConditionsContext context);
        void ExitEqConditions([NotNull] CQLParser.EqConditionsContext context);
        void EnterEqCondition([NotNull] CQLParser.EqConditionContext context);
        void ExitEqCondition([NotNull] CQLParser.EqConditionContext context);
        void EnterProjection([NotNull] CQLParser.ProjectionContext context);
        void ExitProjection([NotNull] CQLParser.ProjectionContext context);
        void EnterTableAttributeAlias([NotNull] CQLParser.TableAttributeAliasContext context);
        void ExitTableAttributeAlias([NotNull] CQLParser.TableAttributeAliasContext context);
        void EnterTableAttribute([NotNull] CQLParser.TableAttributeContext context);
        void ExitTableAttribute([NotNull] CQLParser.TableAttributeContext context);
        void EnterTableAlias([NotNull] CQLParser.TableAliasContext context);
        void ExitTableAlias([NotNull] CQLParser.TableAliasContext context);
        void EnterAttribute([NotNull] CQLParser.AttributeContext context);
        void ExitAttribute([NotNull] CQLParser.AttributeContext context);
        void EnterJoinOp([NotNull] CQLParser.JoinOpContext context);
        void ExitJoinOp([NotNull] CQLParser.JoinOpContext context);
        void EnterLeftJoin([NotNull] CQLParser.LeftJoinContext context);
        void ExitLeftJoin([NotNull] CQLParser.LeftJoinContext context);
        void EnterInnerJoin([NotNull] CQLParser.InnerJoinContext context);
        void ExitInnerJoin([NotNull] CQLParser.InnerJoinContext context);
        void EnterRightJoin([NotNull] CQLParser.RightJoinContext context);
        void ExitRightJoin([NotNull] CQLParser.RightJoinContext context);
        void EnterFullOuterJoin([NotNull] CQLParser.FullOuterJoinContext context);
        void ExitFullOuterJoin([NotNull] CQLParser.FullOuterJoinContext context);
    }
}
