using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Antlr4.Runtime.Misc;
using IErrorNode = Antlr4.Runtime.Tree.IErrorNode;
using ITerminalNode = Antlr4.Runtime.Tree.ITerminalNode;
using IToken = Antlr4.Runtime.IToken;
using ParserRuleContext = Antlr4.Runtime.ParserRuleContext;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions {
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DFA = global::Antlr4.Runtime.Dfa.DFA;

/// <summary>
/// This class provides an empty implementation of <see cref="IExprListener"/>,
/// which can be extended to create a listener which only needs to handle a subset
/// of the available methods.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
[System.Diagnostics.DebuggerNonUserCode]
[System.CLSCompliant(false)]
public class ExprBaseListener : IExprListener {
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.expr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterExpr([NotNull] ExprParser.ExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.expr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitExpr([NotNull] ExprParser.ExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.comparisonExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterComparisonExpr([NotNull] ExprParser.ComparisonExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.comparisonExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitComparisonExpr([NotNull] ExprParser.ComparisonExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.comparisonTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterComparisonTerm([NotNull] ExprParser.ComparisonTermContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.comparisonTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitComparisonTerm([NotNull] ExprParser.ComparisonTermContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.comparisonOperatorTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterComparisonOperatorTerm([NotNull] ExprParser.ComparisonOperatorTermContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.comparisonOperatorTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitComparisonOperatorTerm([NotNull] ExprParser.ComparisonOperatorTermContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.numericExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterNumericExpr([NotNull] ExprParser.NumericExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.numericExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitNumericExpr([NotNull] ExprParser.NumericExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.term"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterTerm([NotNull] ExprParser.TermContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.term"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitTerm([NotNull] ExprParser.TermContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.plusTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPlusTerm([NotNull] ExprParser.PlusTermContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.plusTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPlusTerm([NotNull] ExprParser.PlusTermContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.minusTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMinusTerm([NotNull] ExprParser.MinusTermContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.minusTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMinusTerm([NotNull] ExprParser.MinusTermContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.stringConcatTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterStringConcatTerm([NotNull] ExprParser.StringConcatTermContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.stringConcatTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitStringConcatTerm([NotNull] ExprParser.StringConcatTermContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.factor"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFactor([NotNull] ExprParser.FactorContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.factor"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFactor([NotNull] ExprParser.FactorContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.timesFactor"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterTimesFactor([NotNull] ExprParser.TimesFactorContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.timesFactor"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitTimesFactor([NotNull] ExprParser.TimesFactorContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.divFactor"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterDivFactor([NotNull] ExprParser.DivFactorContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.divFactor"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitDivFactor([NotNull] ExprParser.DivFactorContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.exponentFactor"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterExponentFactor([NotNull] ExprParser.ExponentFactorContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.exponentFactor"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitExponentFactor([NotNull] ExprParser.ExponentFactorContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.phrase"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPhrase([NotNull] ExprParser.PhraseContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.phrase"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPhrase([NotNull] ExprParser.PhraseContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.potentiallyNumericExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPotentiallyNumericExpr([NotNull] ExprParser.PotentiallyNumericExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.potentiallyNumericExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPotentiallyNumericExpr([NotNull] ExprParser.PotentiallyNumericExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.potentiallyNumericTermWithSign"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPotentiallyNumericTermWithSign([NotNull] ExprParser.PotentiallyNumericTermWithSignContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.potentiallyNumericTermWithSign"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPotentiallyNumericTermWithSign([NotNull] ExprParser.PotentiallyNumericTermWithSignContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.potentiallyNumericTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPotentiallyNumericTerm([NotNull] ExprParser.PotentiallyNumericTermContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.potentiallyNumericTerm"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPotentiallyNumericTerm([NotNull] ExprParser.PotentiallyNumericTermContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.groupedNumericExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterGroupedNumericExpr([NotNull] ExprParser.GroupedNumericExprContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.groupedNumericExpr"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitGroupedNumericExpr([NotNull] ExprParser.GroupedNumericExprContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.number"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterNumber([NotNull] ExprParser.NumberContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.number"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitNumber([NotNull] ExprParser.NumberContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.colReference"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterColReference([NotNull] ExprParser.ColReferenceContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.colReference"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitColReference([NotNull] ExprParser.ColReferenceContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.function"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterFunction([NotNull] ExprParser.FunctionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.function"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitFunction([NotNull] ExprParser.FunctionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.parameterList"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterParameterList([NotNull] ExprParser.ParameterListContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.parameterList"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitParameterList([NotNull] ExprParser.ParameterListContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.parameter"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterParameter([NotNull] ExprParser.ParameterContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.parameter"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitParameter([NotNull] ExprParser.ParameterContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.parameterPlaceholder"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterParameterPlaceholder([NotNull] ExprParser.ParameterPlaceholderContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.parameterPlaceholder"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitParameterPlaceholder([NotNull] ExprParser.ParameterPlaceholderContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.comparisonOp"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterComparisonOp([NotNull] ExprParser.ComparisonOpContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.comparisonOp"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitComparisonOp([NotNull] ExprParser.ComparisonOpContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see
	/// cref="ExprParser.quotedString"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterQuotedString([NotNull] ExprParser.QuotedStringContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see
	/// cref="ExprParser.quotedString"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitQuotedString([NotNull] ExprParser.QuotedStringContext context) { }

	/// <inheritdoc/>
	/// <para>The default implementation does nothing.</para>
	public virtual void EnterEveryRule([NotNull] ParserRuleContext context) { }
	/// <inheritdoc/>
	/// <para>The default implementation does nothing.</para>
	public virtual void ExitEveryRule([NotNull] ParserRuleContext context) { }
	/// <inheritdoc/>
	/// <para>The default implementation does nothing.</para>
	public virtual void VisitTerminal([NotNull] ITerminalNode node) { }
	/// <inheritdoc/>
	/// <para>The default implementation does nothing.</para>
	public virtual void VisitErrorNode([NotNull] IErrorNode node) { }
}
} // namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
