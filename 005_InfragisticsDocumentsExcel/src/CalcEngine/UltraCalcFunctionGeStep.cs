/*
 * Implements GESTEP: returns 1 when the value is greater than or equal to the step, which defaults
 * to 0, and returns 0 otherwise. An error in either argument becomes the result.
 */
using System;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
    // GESTEP(value,[step_value])
	internal class UltraCalcFunctionGeStep : BuiltInFunctionBase
	{
		protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
		{
            // optional argument, defaults to 0
            double step_value;
            // The step is the last argument, so it is popped first. For example, GESTEP(5,5) gives
            // 1, and GESTEP(-1) compares against 0 and gives 0.
            if (argumentCount == 2)
            {
                ExcelCalcValue secondValue = numberStack.Pop();
                if (secondValue.IsError)
                    return new ExcelCalcValue(secondValue.ToErrorValue());
                step_value = secondValue.ToDouble();
            }
            else
                step_value = 0;

            ExcelCalcValue value = numberStack.Pop();
            if (value.IsError)
                return new ExcelCalcValue(value.ToErrorValue());
            double final_value = value.ToDouble();

            // Because the test is >=, a value equal to the step counts as meeting it.
            double ret = final_value >= step_value ? 1 : 0;

            return new ExcelCalcValue(ret);

		}
		#region BuiltInFunctionBase CLSCompliant Property Overrides
		public override string Name
		{
			get { return "gestep"; }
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
		/// Returns true unless the argument comes from a region reference, regardless of
		/// parameterIndex.
		/// </summary>
		protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
		{
			return !isCreatedFromRegionReference;
		}
	}
}
