using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// Calculates a formula: walks its postfix tokens, pushes the value of each operand onto the
	/// number stack and lets each operator and function replace its arguments on the stack with
	/// its result. What is left on the stack is the formula's value.
	/// </summary>
	internal sealed class FormulaEvaluator : FormulaTokenVisitor
	{
		#region Member Variables

		private ExcelCalcNumberStack _numberStack;
		private UltraCalcFunctionFactory _functionFactory;
		private bool _mayUseDynamicReferences;

		/// <summary>
		/// The token class each operand token is used in, by token index, as the function that
		/// takes it expects.
		/// </summary>
		private readonly Dictionary<int, TokenClass> _expectedOperandClasses = new Dictionary<int, TokenClass>();

		#endregion // Member Variables

		#region Constructor

		private FormulaEvaluator()
		{
		}

		#endregion // Constructor

		#region Initialize

		/// <summary>
		/// Creates an evaluator of the formula of <paramref name="context"/> that calculates on
		/// <paramref name="numberStack"/>; <see cref="FormulaTokenVisitor.VisitAll"/> runs it.
		/// </summary>
		public static FormulaEvaluator Initialize(FormulaContext context, RefBase targetReference, ExcelCalcNumberStack numberStack)
		{
			FormulaEvaluator evaluator = new FormulaEvaluator();
			evaluator.Context = context;
			evaluator._numberStack = numberStack;

			Workbook workbook = context.Workbook ?? (targetReference == null ? null : targetReference.Workbook);
			evaluator._functionFactory = workbook != null ? workbook.CalcEngine.FunctionFactory : UltraCalcFunctionFactory.Default;
			evaluator._mayUseDynamicReferences = context.Formula.MayUseDynamicReferences;

			evaluator.FindExpectedOperandClasses(context.Formula.PostfixTokenList, CalcUtilities.GetExpectedFormulaResultTokenClass(targetReference));
			return evaluator;
		}

		/// <summary>
		/// Walks the tokens with a stack of token indexes, as the evaluation will, to learn the class
		/// each operand is expected in.
		/// </summary>
		private void FindExpectedOperandClasses(FormulaToken[] tokens, TokenClass resultClass)
		{
			Stack<int> operandIndexes = new Stack<int>();

			for (int i = 0; i < tokens.Length; i++)
			{
				FormulaToken token = tokens[i];
				int argumentCount;

				if (token is OperandToken)
				{
					operandIndexes.Push(i);
					continue;
				}

				IFunctionToken functionToken = token as IFunctionToken;
				if (functionToken != null)
					argumentCount = functionToken.ArgumentCount;
				else if (token is BinaryOperatorToken)
					argumentCount = 2;
				else if (token is UnaryOperatorToken)
					argumentCount = 1;
				else
					continue;

				for (int argumentIndex = argumentCount - 1; argumentIndex >= 0; argumentIndex--)
				{
					if (operandIndexes.Count == 0)
						break;

					int operandIndex = operandIndexes.Pop();
					this._expectedOperandClasses[operandIndex] = token.Accept<int, TokenClass>(ExpectedParameterClassVisitor.Instance, argumentIndex);
				}

				operandIndexes.Push(i);
			}

			if (operandIndexes.Count > 0)
				this._expectedOperandClasses[operandIndexes.Pop()] = resultClass;
		}

		#endregion // Initialize

		#region Base Class Overrides

		public override void Reset()
		{
			this._numberStack = null;
			this._functionFactory = null;
			this._expectedOperandClasses.Clear();

			base.Reset();
		}

		public override void VisitBinaryOperatorToken(BinaryOperatorToken token)
		{
			this.EvaluateFunction(token, 2);
		}

		public override void VisitFunctionToken(IFunctionToken token)
		{
			this.EvaluateFunction(token.FormulaToken, token.ArgumentCount);
		}

		public override void VisitUnaryOperatorToken(UnaryOperatorToken token)
		{
			this.EvaluateFunction(token, 1);
		}

		public override void VisitOperandToken(OperandToken token)
		{
			TokenClass expectedClass;
			if (!this._expectedOperandClasses.TryGetValue(this.CurrentTokenIndex, out expectedClass))
				expectedClass = TokenClass.Value;

			CalculationContext calculationContext = new CalculationContext(this._numberStack, expectedClass);
			calculationContext.WillUseValueInCalculations = true;

			object calcValue = token.GetCalcValue(this.Context);
			ExcelCalcValue value;

			RefBase reference = calcValue as RefBase;
			if (reference != null)
			{
				ExcelCalcErrorValue errorValue;
				RefBase resolvedReference = reference.ResolveReference(ref calculationContext, true, out errorValue);

				value = errorValue != null
					? new ExcelCalcValue(errorValue)
					: new ExcelCalcValue(resolvedReference);

				// The references in the arguments IF and CHOOSE jump over are no static references
				// of the formula; they are added as dynamic ones, as the lookup functions add theirs.
				if (this._mayUseDynamicReferences && errorValue == null && this._numberStack.CurrentFormula != null)
					this._numberStack.CurrentFormula.AddDynamicReference(resolvedReference, this._numberStack.Workbook.CalcEngine);
			}
			else
			{
				value = calcValue as ExcelCalcValue ?? new ExcelCalcValue(calcValue);
			}

			value.CalculationContext = calculationContext;
			this._numberStack.Push(value);
		}

		#endregion // Base Class Overrides

		#region EvaluateFunction

		private void EvaluateFunction(FormulaToken token, int argumentCount)
		{
			ExcelCalcFunction function = token.Accept<UltraCalcFunctionFactory, ExcelCalcFunction>(GetCalcFunctionVisitor.Instance, this._functionFactory);

			if (function == null)
			{
				// A function the engine does not know drops its arguments and gives #NAME?.
				this._numberStack.Reset(this._numberStack.Count() - argumentCount);
				this._numberStack.Push(new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Name)));
				return;
			}

			function.PerformEvaluation(this._numberStack, argumentCount);
		}

		#endregion // EvaluateFunction
	}
}
