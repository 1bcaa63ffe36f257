/*
 * Implements DELTA: returns 1 when the first argument equals the second argument, or equals 0 when
 * only one argument is given, and returns 0 otherwise. The test is exact double equality with no
 * tolerance. An error value in either argument becomes the result.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Returns whether two items are equal
	/// </summary>
	// DELTA(number1, [number2])
	internal class UltraCalcFunctionDelta : BuiltInFunctionBase
	{
		
		#region BuiltInFunctionBase Members

		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
            // optional argument, defaults to 0
            double numberToCompareTo;
            // The optional second argument is on top of the stack, so it is popped before the
            // first. With one argument the comparison value is 0, so DELTA(0) gives 1 and DELTA(5)
            // gives 0.
            if (argumentCount == 2)
            {
                ExcelCalcValue secondValue = numberStack.Pop();
                // The second argument is checked before the first is popped, so when both
                // arguments are errors, the second one's error is returned.
                if (secondValue.IsError)
                    return new ExcelCalcValue(secondValue.ToErrorValue());
                numberToCompareTo = secondValue.ToDouble();
            }
            else
                numberToCompareTo = 0;

            ExcelCalcValue value = numberStack.Pop();
            if (value.IsError)
                return new ExcelCalcValue(value.ToErrorValue());
            double number = value.ToDouble();

            double ret = number == numberToCompareTo ? 1 : 0;

            return new ExcelCalcValue(ret);

		}
		#endregion
        
        #region BuiltInFunctionBase CLSCompliant Property Overrides
        public override string Name
		{
			get { return "delta"; }
		}
		public override int MinArgs
		{
			get { return 1; }
		}
		public override int MaxArgs
		{
			get { return 2; }
		}
		#endregion

		/// <summary>
		/// Allows intermediate result arrays except when the argument comes from a region
		/// reference, whichever parameter is asked about.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return !isCreatedFromRegionReference;
		}

	}
}
