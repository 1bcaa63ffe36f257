/*
 * Implements the trunc worksheet function, cutting a number toward zero to an optional number of
 * decimal digits that defaults to 0.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionTrunc : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            int numDigits = 0;
            double fNumber;

            // The digit count is the last argument, so when given it is popped before the number
            // and converted with ToInt32.
            if (argumentCount == 2)
            {
                ExcelCalcValue num_digits = numberStack.Pop();
                if (num_digits.IsError)
                {
                    return new ExcelCalcValue(num_digits.ToErrorValue());
                }
                numDigits = num_digits.ToInt32();
            }

            ExcelCalcValue number = numberStack.Pop();

            if (number.IsError)
            {
                return new ExcelCalcValue(number.ToErrorValue());
            }

            if (!number.ToDouble(out fNumber))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            double fMultiplier = Math.Pow(10, numDigits);
            double result = fNumber * fMultiplier;

            // Floor for non-negative values and Ceiling for negative ones both move toward zero.
            // For example, -3.789 with 2 digits becomes -378.9, then -378, then -3.78. 1234 with
            // -2 digits becomes 12.34, then 12, then 1200.
            result = result >= 0 ? Math.Floor(result) : Math.Ceiling(result);

            result /= fMultiplier;

            return new ExcelCalcValue(result);
        }

        public override string Name
        {
            get { return "trunc"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }
    }
}
