/*
 * Rebuilds an expression string with selected column references renamed, acting as a visitor that
 * a parser drives while walking the text. For each reference, the parser passes its name, start
 * and length. When the name is in the map, this visitor copies the text since its last cut, writes
 * the new name in square brackets, and moves the cut past the old reference. Finish must be called
 * once the walk ends: it appends the remaining tail and returns the result. All other visit
 * callbacks do nothing and return null.
 */
using System;
using System.Text;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
	public class ColumnReferenceReplacerVisitorDelegate : IExprVisitorDelegate
	{

		private readonly CPDictionary replacementMap;

		/// <summary>
		/// Index in the source expression just past the last replaced reference; everything before
		/// it is already in outputExpression. It starts at 0, so references must arrive in order of
		/// position.
		/// </summary>
		private int lastIndexExclusive;

		private String expression;

		private StringBuilder outputExpression;

		public ColumnReferenceReplacerVisitorDelegate(String expression, CPDictionary replacementMap) {
			this.expression = expression;
			this.replacementMap = replacementMap;
			this.outputExpression = NativeStringUtility.CreateStringBuilder();
		}

		public String Finish() {
			// Copies the untouched tail after the last replacement, or the whole expression if
			// nothing was replaced.
			outputExpression.Append(CPStringUtility.Substring(this.expression, this.lastIndexExclusive));
			this.lastIndexExclusive = expression.Length;
			return NativeStringUtility.GetStringFromBuilder(outputExpression);
		}

		public void PushExpression() {
		}

		/// <summary>
		/// Names missing from the map return early without touching the output, so their text is
		/// copied verbatim later. Example: with the cut at 0, a mapped reference at start 4 with
		/// length 3 copies characters 0–3, appends the bracketed new name, and moves the cut to 7.
		/// </summary>
		public ExprNode VisitColumnReference(String name, int start, int length) {
			Object newName = replacementMap.Get(name);
			if (newName == null) {
				return null;
			}

			outputExpression.Append(NativeStringUtility.SubstringToIndex(this.expression, this.lastIndexExclusive, start));
			outputExpression.Append("[" + newName + "]");
			this.lastIndexExclusive = start + length;

			return null;
		}

		public ExprNode VisitComparisonOperatorTerm(String operation) {
			return null;
		}

		public ExprNode VisitDivFactor() {
			return null;
		}

		public ExprNode VisitDynamicEvaluationFunctionCall(String functionName, int parameterCount) {
			return null;
		}

		public ExprNode VisitExponentFactor() {
			return null;
		}

		public ExprNode VisitFunctionCall(String functionName, int parameterCount) {
			return null;
		}

		public ExprNode VisitMinusTerm() {
			return null;
		}

		public ExprNode VisitNumericConstant(String text, double value) {
			return null;
		}

		public ExprNode VisitParameterPlaceholder(String name) {
			return null;
		}

		public ExprNode VisitPlusTerm() {
			return null;
		}

		public ExprNode VisitStringConcatTerm() {
			return null;
		}

		public ExprNode VisitStringConstant(String text) {
			return null;
		}

		public ExprNode VisitTimesFactor() {
			return null;
		}

		public ExprNode VisitUnaryMinusTerm() {
			return null;
		}
	}
}
