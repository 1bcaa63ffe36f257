namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
  using System;
  using Antlr4.Runtime.Misc;

  /// <summary>
  /// This interface defines a complete generic visitor for a parse tree produced by <see cref="CQLParser"/>.
  /// </summary>
  /// <typeparam name="Result">The return type of the visit operation.</typeparam>
  [System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
  [System.CLSCompliant(false)]
  public interface ICQLVisitor<Result> : Antlr4.Runtime.Tree.IParseTreeVisitor<Result>
  {
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.cql"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitCql([NotNull] CQLParser.CqlContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.selectStatement"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitSelectStatement([NotNull] CQLParser.SelectStatementContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.selectCore"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitSelectCore([NotNull] CQLParser.SelectCoreContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.joinSource"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitJoinSource([NotNull] CQLParser.JoinSourceContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.join"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitJoin([NotNull] CQLParser.JoinContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.singleSource"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitSingleSource([NotNull] CQLParser.SingleSourceContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.joinConstraint"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitJoinConstraint([NotNull] CQLParser.JoinConstraintContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.eqConditions"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitEqConditions([NotNull] CQLParser.EqConditionsContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.eqCondition"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitEqCondition([NotNull] CQLParser.EqConditionContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.projection"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitProjection([NotNull] CQLParser.ProjectionContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.tableAttributeAlias"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitTableAttributeAlias([NotNull] CQLParser.TableAttributeAliasContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.tableAttribute"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitTableAttribute([NotNull] CQLParser.TableAttributeContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.tableAlias"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitTableAlias([NotNull] CQLParser.TableAliasContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.attribute"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitAttribute([NotNull] CQLParser.AttributeContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.joinOp"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitJoinOp([NotNull] CQLParser.JoinOpContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.leftJoin"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitLeftJoin([NotNull] CQLParser.LeftJoinContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.innerJoin"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitInnerJoin([NotNull] CQLParser.InnerJoinContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.rightJoin"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitRightJoin([NotNull] CQLParser.RightJoinContext context);
    /// <summary>
    /// Visit a parse tree produced by <see cref="CQLParser.fullOuterJoin"/>.
    /// </summary>
    /// <param name="context">The parse tree.</param>
    /// <return>The visitor result.</return>
    Result VisitFullOuterJoin([NotNull] CQLParser.FullOuterJoinContext context);
  }
}
