/*
 * Implements SUBTOTAL: the first argument is a function code and every later argument is a
 * reference or value to aggregate. Evaluate pops the references into an array in argument order,
 * then pops the code. It sends codes 1 to 11 to the shared CalcFunctionUtilities helpers, with
 * flags built from the number stack. Codes above 100 select the same eleven operations with the
 * nested-subtotal flag set.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Subtotal
	/// </summary>
	#pragma warning disable
	internal class UltraCalcFunctionSubtotal : BuiltInFunctionBase
	{
		#region Evaluate

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
			// Multiple Arrays. ExcelCalcValue can represent an array. So make a list of arrays.

			ExcelCalcValue[] rangeReferences = new ExcelCalcValue[argumentCount - 1];

			// Filling from the end keeps rangeReferences in argument order, because the last
			// argument sits on top of the stack. MinArgs of 2 ensures the array has at least one
			// element.
			for (int i = rangeReferences.Length - 1; i >= 0; i--)
			{
				ExcelCalcValue val = numberStack.Pop();
				rangeReferences[i] = val;
			}

			ExcelCalcValue par1 = numberStack.Pop();
			// An error in the code is returned as the same value, not wrapped in a new one.
			if (par1.IsError)
				return par1;

			double theFunctionNum;
			if (!par1.ToDouble(out theFunctionNum)) // This also takes care of values that are Empty
			{
				return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
			}

			int theFunctionNumInt = (int)theFunctionNum; // The function number is truncated

			bool igoreNestedSubtotals = false;
			// For example, 109.9 truncates to 109, which sets the flag and leaves 9, a sum. A code
			// of 100 is not above 100, so it stays 100 and falls to the default.
			if (theFunctionNumInt > 100)
			{
				igoreNestedSubtotals = true;
				theFunctionNumInt -= 100;
			}

			// Any code still outside 1 to 11 at this point, such as 0, 12, 100, 112 or a negative
			// code, gives #VALUE!.
			switch (theFunctionNumInt) 
			{
				case 1: // average
					return CalcFunctionUtilities.Calculate(rangeReferences, CalcFunctionUtilities.GetCalculateArgumentFlags(numberStack, false, false, igoreNestedSubtotals) | CalcArgumentFlags.ArraysContainEmptyValues, UltraCalcFunctionAverage.Evaluate);

				// Codes 2 and 3 differ only in the second argument to GetCountArgumentFlags. Both
				// add SkipSubtotals, where the list-based cases add ArraysContainEmptyValues.
				case 2: // Count numbers
					return CalcFunctionUtilities.Count(rangeReferences, CalcFunctionUtilities.GetCountArgumentFlags(numberStack, false, false, igoreNestedSubtotals) | CalcArgumentFlags.SkipSubtotals);

				case 3: // Count anything
					return CalcFunctionUtilities.Count(rangeReferences, CalcFunctionUtilities.GetCountArgumentFlags(numberStack, true, false, igoreNestedSubtotals) | CalcArgumentFlags.SkipSubtotals);

				case 4: // Max
					return CalcFunctionUtilities.Calculate(rangeReferences, CalcFunctionUtilities.GetCalculateArgumentFlags(numberStack, false, false, igoreNestedSubtotals) | CalcArgumentFlags.ArraysContainEmptyValues, UltraCalcFunctionMax.Evaluate);

				case 5: // Min
					return CalcFunctionUtilities.Calculate(rangeReferences, CalcFunctionUtilities.GetCalculateArgumentFlags(numberStack, false, false, igoreNestedSubtotals) | CalcArgumentFlags.ArraysContainEmptyValues, UltraCalcFunctionMin.Evaluate);

				case 6: // Product
					return CalcFunctionUtilities.Calculate(rangeReferences, CalcFunctionUtilities.GetCalculateArgumentFlags(numberStack, false, false, igoreNestedSubtotals) | CalcArgumentFlags.ArraysContainEmptyValues, UltraCalcFunctionProduct.Evaluate);

				case 7: // Standard Deviation
					return CalcFunctionUtilities.Calculate(rangeReferences, CalcFunctionUtilities.GetCalculateArgumentFlags(numberStack, false, false, igoreNestedSubtotals) | CalcArgumentFlags.ArraysContainEmptyValues, (List<double> l) => UltraCalcFunctionStdev.Evaluate(l, true));

				case 8: // Sample Standard Deviation
					return CalcFunctionUtilities.Calculate(rangeReferences, CalcFunctionUtilities.GetCalculateArgumentFlags(numberStack, false, false, igoreNestedSubtotals) | CalcArgumentFlags.ArraysContainEmptyValues, (List<double> l) => UltraCalcFunctionStdev.Evaluate( l, false ) );

				case 9: // Sum
					// The lambda adds every item into sum. A null result from CalculateItems means
					// there is no early result, so the total is returned wrapped in a value; any
					// non-null result, such as an error, is returned instead.
					double sum = 0.0;
					return CalcFunctionUtilities.CalculateItems(rangeReferences, CalcFunctionUtilities.GetCalculateArgumentFlags(numberStack, false, false, igoreNestedSubtotals) | CalcArgumentFlags.SkipSubtotals, (double d) => { sum += d; }) ?? new ExcelCalcValue(sum);

				case 10: // Sample Variance
					return CalcFunctionUtilities.Calculate(rangeReferences, CalcFunctionUtilities.GetCalculateArgumentFlags(numberStack, false, false, igoreNestedSubtotals) | CalcArgumentFlags.ArraysContainEmptyValues, (List<double> l) => UltraCalcFunctionVar.Evaluate(l, true));

				case 11: // Variance
					return CalcFunctionUtilities.Calculate(rangeReferences, CalcFunctionUtilities.GetCalculateArgumentFlags(numberStack, false, false, igoreNestedSubtotals) | CalcArgumentFlags.ArraysContainEmptyValues, (List<double> l) => UltraCalcFunctionVar.Evaluate(l, false));

				default:
					{
						return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
					}
			}
		}

		#endregion //Evaluate

		#region Properties

		// All of them can be enumerable.
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			// Index 0, the function code, is excluded; each later argument may be enumerable.
			return 1 <= parameterIndex;
		}

		public override string Name
		{
			get { return "subtotal"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}

		#endregion //Properties

		#region DoesParameterAllowIntermediateResultArray

		/// <summary>
		/// The result is true for every parameter, whatever isCreatedFromRegionReference says.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			// If the value was referring to a cell we'll deference it into array
			// as these ranges can be discontinuous.  
			return true;
		}

		#endregion //DoesParameterAllowIntermediateResultArray
    
	}

	#pragma warning restore
}
