using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using IToken = Antlr4.Runtime.IToken;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions {
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DFA = global::Antlr4.Runtime.Dfa.DFA;

/// <summary>
/// This class provides an empty implementation of <see cref="IExprVisitor{Result}"/>,
/// which can be extended to create a visitor which only needs to handle a subset
/// of the available methods.
/// </summary>
/// <typeparam name="Result">
/// The return type of the visit operation. Use <see cref="object"/> for
/// operations with no return type.
/// </typeparam>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
[System.Diagnostics.DebuggerNonUserCode]
[System.CLSCompliant(false)]
public class ExprBaseVisitor<Result> : AbstractParseTreeVisitor<Result>, IExprVisitor<Result> {
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.expr"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitExpr([NotNull] ExprParser.ExprContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.comparisonExpr"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitComparisonExpr([NotNull] ExprParser.ComparisonExprContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.comparisonTerm"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitComparisonTerm([NotNull] ExprParser.ComparisonTermContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.comparisonOperatorTerm"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitComparisonOperatorTerm([NotNull] ExprParser.ComparisonOperatorTermContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.numericExpr"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitNumericExpr([NotNull] ExprParser.NumericExprContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.term"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitTerm([NotNull] ExprParser.TermContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.plusTerm"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitPlusTerm([NotNull] ExprParser.PlusTermContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.minusTerm"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitMinusTerm([NotNull] ExprParser.MinusTermContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.stringConcatTerm"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitStringConcatTerm([NotNull] ExprParser.StringConcatTermContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.factor"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitFactor([NotNull] ExprParser.FactorContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.timesFactor"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitTimesFactor([NotNull] ExprParser.TimesFactorContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.divFactor"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitDivFactor([NotNull] ExprParser.DivFactorContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.exponentFactor"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitExponentFactor([NotNull] ExprParser.ExponentFactorContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.phrase"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitPhrase([NotNull] ExprParser.PhraseContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.potentiallyNumericExpr"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitPotentiallyNumericExpr([NotNull] ExprParser.PotentiallyNumericExprContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.potentiallyNumericTermWithSign"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitPotentiallyNumericTermWithSign([NotNull] ExprParser.PotentiallyNumericTermWithSignContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.potentiallyNumericTerm"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitPotentiallyNumericTerm([NotNull] ExprParser.PotentiallyNumericTermContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.groupedNumericExpr"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitGroupedNumericExpr([NotNull] ExprParser.GroupedNumericExprContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.number"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitNumber([NotNull] ExprParser.NumberContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.colReference"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitColReference([NotNull] ExprParser.ColReferenceContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.function"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitFunction([NotNull] ExprParser.FunctionContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.parameterList"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitParameterList([NotNull] ExprParser.ParameterListContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.parameter"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitParameter([NotNull] ExprParser.ParameterContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.parameterPlaceholder"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitParameterPlaceholder([NotNull] ExprParser.ParameterPlaceholderContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.comparisonOp"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitComparisonOp([NotNull] ExprParser.ComparisonOpContext context) {
		return VisitChildren(context);
	}
	/// <summary>
	/// Visit a parse tree produced by <see
	/// cref="ExprParser.quotedString"/>.
	/// <para>
	/// The default implementation returns the result of calling <see
	/// cref="AbstractParseTreeVisitor{Result}.VisitChildren(IRuleNode)"/> on <paramref name="context"/>.
	/// </para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	/// <return>The visitor result.</return>
	public virtual Result VisitQuotedString([NotNull] ExprParser.QuotedStringContext context) {
		return VisitChildren(context);
	}
}
} // namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
