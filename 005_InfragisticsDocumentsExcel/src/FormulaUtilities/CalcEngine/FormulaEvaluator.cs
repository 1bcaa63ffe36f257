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

		/// <summary>
		/// The tokens in an array position: in an array formula, or under a parameter of class Array.
		/// </summary>
		private readonly HashSet<int> _tokensInArrayPosition = new HashSet<int>();

		private TokenClass _resultClass;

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

			evaluator._resultClass = CalcUtilities.GetExpectedFormulaResultTokenClass(targetReference);
			FindExpectedOperandClasses(context.Formula.PostfixTokenList, evaluator._resultClass, evaluator._expectedOperandClasses, evaluator._tokensInArrayPosition);
			return evaluator;
		}

		/// <summary>
		/// Walks the tokens with a stack of token indexes, as the evaluation will, to learn the class
		/// each operand is expected in, and the tokens in an array position.
		/// </summary>
		internal static void FindExpectedOperandClasses(FormulaToken[] tokens, TokenClass resultClass, Dictionary<int, TokenClass> expectedOperandClasses, HashSet<int> tokensInArrayPosition)
		{
			Stack<int> operandIndexes = new Stack<int>();
			Dictionary<int, int> parentIndexes = new Dictionary<int, int>();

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
					expectedOperandClasses[operandIndex] = token.Accept<int, TokenClass>(ExpectedParameterClassVisitor.Instance, argumentIndex);
					parentIndexes[operandIndex] = i;
				}

				operandIndexes.Push(i);
			}

			if (operandIndexes.Count > 0)
			{
				int resultIndex = operandIndexes.Pop();
				expectedOperandClasses[resultIndex] = resultClass;

				if (resultClass == TokenClass.Array)
					tokensInArrayPosition.Add(resultIndex);
			}

			// A function comes after its arguments, so walking back reaches it before them.
			for (int i = tokens.Length - 1; i >= 0; i--)
			{
				int parentIndex;
				if (parentIndexes.TryGetValue(i, out parentIndex) &&
					(expectedOperandClasses[i] == TokenClass.Array || tokensInArrayPosition.Contains(parentIndex)))
					tokensInArrayPosition.Add(i);
			}
		}

		#endregion // Initialize

		#region Base Class Overrides

		public override void Reset()
		{
			this._numberStack = null;
			this._functionFactory = null;
			this._expectedOperandClasses.Clear();
			this._tokensInArrayPosition.Clear();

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

			// In an array position a range stays whole, to be used element by element.
			if (expectedClass == TokenClass.Value && this._tokensInArrayPosition.Contains(this.CurrentTokenIndex))
				expectedClass = TokenClass.Array;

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

		/// <summary>
		/// A cell's formula gives one value: of a range, its cell in line with the formula's cell,
		/// else #VALUE!; of an array, its first element, or in a cell of an array formula its own.
		/// </summary>
		protected override void OnVisitAllCompleted()
		{
			CellCalcReference owner = this._numberStack.FormulaOwner as CellCalcReference;

			if (owner != null && this._numberStack.Count() != 0)
			{
				ExcelCalcValue result = this._numberStack.Pop();
				RefBase reference = result.Value as RefBase;

				if (reference != null && this._resultClass == TokenClass.Value)
				{
					CalculationContext calculationContext = new CalculationContext(this._numberStack, TokenClass.Value);
					ExcelCalcErrorValue errorValue;
					RefBase cell = reference.ResolveReference(ref calculationContext, true, out errorValue);

					if (errorValue != null)
						result = new ExcelCalcValue(errorValue);
					else if (cell != reference)
						result = new ExcelCalcValue(cell) { IsDynamicReference = result.IsDynamicReference, CalculationContext = result.CalculationContext };
				}

				if (!(result.Value is RefBase) || this._resultClass == TokenClass.Array)
				{
					int column = 0, row = 0;
					if (this._resultClass == TokenClass.Array)
						owner.GetRelativeAddressesInArrayFormula(out column, out row);

					if (result.IsArray || result.IsArrayGroup)
						result = GetElement(result.ToArrayProxy(), column, row);
				}

				this._numberStack.Push(result);
			}

			base.OnVisitAllCompleted();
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

			ExcelCalcValue[] arguments = new ExcelCalcValue[argumentCount];
			ArrayProxy[] arrays = new ArrayProxy[argumentCount];
			int columns = 0, rows = 0;

			for (int i = argumentCount - 1; i >= 0; i--)
				arguments[i] = this._numberStack.Pop();

			// An array where a parameter takes one value, and no intermediate array, is used
			// element by element (operators always are); a single value goes with every element.
			for (int i = 0; i < argumentCount; i++)
			{
				ExcelCalcValue argument = arguments[i];
				if (token.Accept<int, TokenClass>(ExpectedParameterClassVisitor.Instance, i) != TokenClass.Value || !argument.IsArray ||
					(!function.IsOperator && function.DoesParameterAllowIntermediateResultArray(i, argument.IsReference)))
					continue;

				arrays[i] = argument.ToArrayProxy();
				columns = Math.Max(columns, arrays[i].GetLength(0));
				rows = Math.Max(rows, arrays[i].GetLength(1));
			}

			if (columns == 0 || rows == 0)
			{
				foreach (ExcelCalcValue argument in arguments)
					this._numberStack.Push(argument);

				function.PerformEvaluation(this._numberStack, argumentCount);
				return;
			}

			ExcelCalcValue[,] results = new ExcelCalcValue[columns, rows];
			for (int column = 0; column < columns; column++)
			{
				for (int row = 0; row < rows; row++)
				{
					for (int i = 0; i < argumentCount; i++)
						this._numberStack.Push(arrays[i] == null ? arguments[i] : GetElement(arrays[i], column, row));

					function.PerformEvaluation(this._numberStack, argumentCount);
					results[column, row] = new ExcelCalcValue(this._numberStack.Pop().GetResolvedValue());
				}
			}

			this._numberStack.Push(new ExcelCalcValue(new CLRArrayProxy(results)));
		}

		/// <summary>
		/// The element of <paramref name="array"/> at the column and row; an array of one row or
		/// column repeats along the other, and outside the array it is #N/A.
		/// </summary>
		private static ExcelCalcValue GetElement(ArrayProxy array, int column, int row)
		{
			int columns = array.GetLength(0), rows = array.GetLength(1);

			if (columns == 1)
				column = 0;
			if (rows == 1)
				row = 0;

			if (column >= columns || row >= rows)
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

			return array[column, row];
		}

		#endregion // EvaluateFunction
	}
}
