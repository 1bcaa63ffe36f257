using Antlr4.Runtime;
using Antlr4.Runtime.Atn;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DFA = Antlr4.Runtime.Dfa.DFA;
using System;

using IExprVisitorDelegate = Infragistics.ReportPlus.DataLayer.Engine.Expressions.IExprVisitorDelegate;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions {
using Antlr4.Runtime.Atn;
using IToken = Antlr4.Runtime.IToken;

[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
[System.CLSCompliant(false)]
public interface IExprListener : IParseTreeListener {
	void EnterExpr([NotNull] ExprParser.ExprContext context);
	void ExitExpr([NotNull] ExprParser.ExprContext context);

	void EnterComparisonExpr([NotNull] ExprParser.ComparisonExprContext context);
	void ExitComparisonExpr([NotNull] ExprParser.ComparisonExprContext context);

	void EnterComparisonTerm([NotNull] ExprParser.ComparisonTermContext context);
	void ExitComparisonTerm([NotNull] ExprParser.ComparisonTermContext context);

	void EnterComparisonOperatorTerm([NotNull] ExprParser.ComparisonOperatorTermContext context);
	void ExitComparisonOperatorTerm([NotNull] ExprParser.ComparisonOperatorTermContext context);

	void EnterNumericExpr([NotNull] ExprParser.NumericExprContext context);
	void ExitNumericExpr([NotNull] ExprParser.NumericExprContext context);

	void EnterTerm([NotNull] ExprParser.TermContext context);
	void ExitTerm([NotNull] ExprParser.TermContext context);

	void EnterPlusTerm([NotNull] ExprParser.PlusTermContext context);
	void ExitPlusTerm([NotNull] ExprParser.PlusTermContext context);

	void EnterMinusTerm([NotNull] ExprParser.MinusTermContext context);
	void ExitMinusTerm([NotNull] ExprParser.MinusTermContext context);

	void EnterStringConcatTerm([NotNull] ExprParser.StringConcatTermContext context);
	void ExitStringConcatTerm([NotNull] ExprParser.StringConcatTermContext context);

	void EnterFactor([NotNull] ExprParser.FactorContext context);
	void ExitFactor([NotNull] ExprParser.FactorContext context);

	void EnterTimesFactor([NotNull] ExprParser.TimesFactorContext context);
	void ExitTimesFactor([NotNull] ExprParser.TimesFactorContext context);

	void EnterDivFactor([NotNull] ExprParser.DivFactorContext context);
	void ExitDivFactor([NotNull] ExprParser.DivFactorContext context);

	void EnterExponentFactor([NotNull] ExprParser.ExponentFactorContext context);
	void ExitExponentFactor([NotNull] ExprParser.ExponentFactorContext context);

	void EnterPhrase([NotNull] ExprParser.PhraseContext context);
	void ExitPhrase([NotNull] ExprParser.PhraseContext context);

	void EnterPotentiallyNumericExpr([NotNull] ExprParser.PotentiallyNumericExprContext context);
	void ExitPotentiallyNumericExpr([NotNull] ExprParser.PotentiallyNumericExprContext context);

	void EnterPotentiallyNumericTermWithSign([NotNull] ExprParser.PotentiallyNumericTermWithSignContext context);
	void ExitPotentiallyNumericTermWithSign([NotNull] ExprParser.PotentiallyNumericTermWithSignContext context);

	void EnterPotentiallyNumericTerm([NotNull] ExprParser.PotentiallyNumericTermContext context);
	void ExitPotentiallyNumericTerm([NotNull] ExprParser.PotentiallyNumericTermContext context);

	void EnterGroupedNumericExpr([NotNull] ExprParser.GroupedNumericExprContext context);
	void ExitGroupedNumericExpr([NotNull] ExprParser.GroupedNumericExprContext context);

	void EnterNumber([NotNull] ExprParser.NumberContext context);
	void ExitNumber([NotNull] ExprParser.NumberContext context);

	void EnterColReference([NotNull] ExprParser.ColReferenceContext context);
	void ExitColReference([NotNull] ExprParser.ColReferenceContext context);

	void EnterFunction([NotNull] ExprParser.FunctionContext context);
	void ExitFunction([NotNull] ExprParser.FunctionContext context);

	void EnterParameterList([NotNull] ExprParser.ParameterListContext context);
	void ExitParameterList([NotNull] ExprParser.ParameterListContext context);

	void EnterParameter([NotNull] ExprParser.ParameterContext context);
	void ExitParameter([NotNull] ExprParser.ParameterContext context);

	void EnterParameterPlaceholder([NotNull] ExprParser.ParameterPlaceholderContext context);
	void ExitParameterPlaceholder([NotNull] ExprParser.ParameterPlaceholderContext context);

	void EnterComparisonOp([NotNull] ExprParser.ComparisonOpContext context);
	void ExitComparisonOp([NotNull] ExprParser.ComparisonOpContext context);

	void EnterQuotedString([NotNull] ExprParser.QuotedStringContext context);
	void ExitQuotedString([NotNull] ExprParser.QuotedStringContext context);
}
}
namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions {
	using System;
	using Antlr4.Runtime;
	using Antlr4.Runtime.Atn;
	using Antlr4.Runtime.Misc;
	using Antlr4.Runtime.Tree;
	using DFA = Antlr4.Runtime.Dfa.DFA;

[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
[System.CLSCompliant(false)]
public interface IExprVisitor<Result> : IParseTreeVisitor<Result> {
	Result VisitExpr([NotNull] ExprParser.ExprContext context);

	Result VisitComparisonExpr([NotNull] ExprParser.ComparisonExprContext context);

	Result VisitComparisonTerm([NotNull] ExprParser.ComparisonTermContext context);

	Result VisitComparisonOperatorTerm([NotNull] ExprParser.ComparisonOperatorTermContext context);

	Result VisitNumericExpr([NotNull] ExprParser.NumericExprContext context);

	Result VisitTerm([NotNull] ExprParser.TermContext context);

	Result VisitPlusTerm([NotNull] ExprParser.PlusTermContext context);

	Result VisitMinusTerm([NotNull] ExprParser.MinusTermContext context);

	Result VisitStringConcatTerm([NotNull] ExprParser.StringConcatTermContext context);

	Result VisitFactor([NotNull] ExprParser.FactorContext context);

	Result VisitTimesFactor([NotNull] ExprParser.TimesFactorContext context);

	Result VisitDivFactor([NotNull] ExprParser.DivFactorContext context);

	Result VisitExponentFactor([NotNull] ExprParser.ExponentFactorContext context);

	Result VisitPhrase([NotNull] ExprParser.PhraseContext context);

	Result VisitPotentiallyNumericExpr([NotNull] ExprParser.PotentiallyNumericExprContext context);

	Result VisitPotentiallyNumericTermWithSign([NotNull] ExprParser.PotentiallyNumericTermWithSignContext context);

	Result VisitPotentiallyNumericTerm([NotNull] ExprParser.PotentiallyNumericTermContext context);

	Result VisitGroupedNumericExpr([NotNull] ExprParser.GroupedNumericExprContext context);

	Result VisitNumber([NotNull] ExprParser.NumberContext context);

	Result VisitColReference([NotNull] ExprParser.ColReferenceContext context);

	Result VisitFunction([NotNull] ExprParser.FunctionContext context);

	Result VisitParameterList([NotNull] ExprParser.ParameterListContext context);

	Result VisitParameter([NotNull] ExprParser.ParameterContext context);

	Result VisitParameterPlaceholder([NotNull] ExprParser.ParameterPlaceholderContext context);

	Result VisitComparisonOp([NotNull] ExprParser.ComparisonOpContext context);

	Result VisitQuotedString([NotNull] ExprParser.QuotedStringContext context);
}
}
