/*
 * Turns an ANTLR parse tree of an expression into ExprNode results by passing each construct to an
 * IExprVisitorDelegate. Operator rules first visit their children through the base visitor and
 * discard what those visits return. They then call a delegate method that takes no operands, so
 * the delegate must keep the state built by the earlier child visits and combine it in post-order.
 * Leaf rules such as numbers, strings, column references and parameter placeholders pass their
 * text straight to the delegate.
 */
using System;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using System.Globalization;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
    public class ExprNativeVisitor : ExprBaseVisitor<ExprNode>
    {
        /// <summary>
        /// Receives every callback. This class builds no nodes itself, so every non-null result
        /// comes from this delegate.
        /// </summary>
        private IExprVisitorDelegate visitor;

        public ExprNativeVisitor(IExprVisitorDelegate visitor)
        {
            this.visitor = visitor;
        }

        public override ExprNode VisitPlusTerm([NotNull] ExprParser.PlusTermContext context)
        {
            // Visits both operands before the operator callback, so the delegate has already seen
            // the left and right terms when VisitPlusTerm runs. The same pattern holds for the
            // other binary rules below.
            base.VisitPlusTerm(context);
            return visitor.VisitPlusTerm();
        }

        public override ExprNode VisitMinusTerm([NotNull] ExprParser.MinusTermContext context)
        {
            base.VisitMinusTerm(context);
            return visitor.VisitMinusTerm();
        }

        public override ExprNode VisitTimesFactor([NotNull] ExprParser.TimesFactorContext context)
        {
            base.VisitTimesFactor(context);
            return visitor.VisitTimesFactor();
        }

        public override ExprNode VisitDivFactor([NotNull] ExprParser.DivFactorContext context)
        {
            base.VisitDivFactor(context);
            return visitor.VisitDivFactor();
        }

        public override ExprNode VisitExponentFactor([NotNull] ExprParser.ExponentFactorContext context)
        {
            base.VisitExponentFactor(context);
            return visitor.VisitExponentFactor();
        }

        public override ExprNode VisitNumber([NotNull] ExprParser.NumberContext context)
        {
            // Invariant culture keeps the decimal point fixed, so "1.5" parses as 1.5 whatever the
            // current locale. The raw text is passed along with the parsed value.
            return visitor.VisitNumericConstant(context.GetText(), Convert.ToDouble(context.GetText(), CultureInfo.InvariantCulture));
        }

        public override ExprNode VisitFunction([NotNull] ExprParser.FunctionContext context)
        {
            string function = context.WORD().GetText();
            // A call with no parameter list counts as zero parameters rather than failing on a
            // null list.
            int paramCount = context.parameterList() == null ? 0 : context.parameterList().parameter().Length;
            // Dynamic-evaluation functions get each argument visited on its own, after a
            // PushExpression call. This lets the delegate keep every argument apart instead of
            // evaluating them as one stream.
            if (ExprFunctionFactory.IsDynamicEvaluationFunction(function))
            {
                // The array is only read inside the loop, which does not run when paramCount is
                // zero, so the null is never indexed.
                ExprParser.ParameterContext[] parameters = paramCount > 0 ? context.parameterList().parameter() : null;
                for (int i = 0; i < paramCount; ++i)
                {
                    visitor.PushExpression();
                    parameters[i].Accept(this);
                }
                return visitor.VisitDynamicEvaluationFunctionCall(function, paramCount);
            }
            else
            {
                // Ordinary functions visit all arguments in order first, then report only the name
                // and argument count.
                base.VisitFunction(context);
                return visitor.VisitFunctionCall(function, paramCount);
            }
        }

        public override ExprNode VisitPotentiallyNumericTermWithSign([NotNull] ExprParser.PotentiallyNumericTermWithSignContext context)
        {
            base.VisitPotentiallyNumericTermWithSign(context);
            // A term with no minus sign yields null, and the operand's own result from the base
            // visit is not returned here.
            return context.MINUS() == null ? null : visitor.VisitUnaryMinusTerm();
        }

        public override ExprNode VisitStringConcatTerm([NotNull] ExprParser.StringConcatTermContext context)
        {
            base.VisitStringConcatTerm(context);
            return visitor.VisitStringConcatTerm();
        }

        public override ExprNode VisitQuotedString([NotNull] ExprParser.QuotedStringContext context)
        {
            string str = context.GetText();
            // Strips the first and last characters, which are the delimiters, leaving only the
            // string body.
            str = str.Substring(1, str.Length - 2);
            return visitor.VisitStringConstant(str);
        }

        public override ExprNode VisitColReference([NotNull] ExprParser.ColReferenceContext context)
        {
            string str = context.GetText();
            // Removes the enclosing brackets, so "[Sales]" becomes "Sales".
            str = str.Substring(1, str.Length - 2);
            var token = context.Start;       // Start of delimiter (square bracket)
            // The position and length come from the first token of the reference. ANTLR stop
            // indexes are inclusive, hence the +1.
            return visitor.VisitColumnReference(str, token.StartIndex, token.StopIndex - token.StartIndex + 1);
        }

        public override ExprNode VisitComparisonOperatorTerm([NotNull] ExprParser.ComparisonOperatorTermContext context)
        {
            base.VisitComparisonOperatorTerm(context);
            // The operands are visited before this line, and the operator text (for example ">=")
            // is read afterwards and passed as a string.
            string op = context.comparisonOp().GetText();
            return visitor.VisitComparisonOperatorTerm(op);
        }

        public override ExprNode VisitParameterPlaceholder([NotNull] ExprParser.ParameterPlaceholderContext context)
        {
            string str = context.GetText();
            // Drops the delimiter characters around the placeholder name.
            str = str.Substring(1, str.Length - 2);
            return visitor.VisitParameterPlaceholder(str);
        }
    }
}
