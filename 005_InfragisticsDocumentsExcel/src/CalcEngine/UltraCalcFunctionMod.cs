/*
 * Implements the two-argument mod worksheet function, returning the remainder of the first
 * argument divided by the second, with the sign of the divisor. Errors are passed through,
 * unconvertible operands give #NUM!, and a zero divisor gives #DIV/0!.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionMod : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The divisor is the last argument, so it comes off the stack first.
            ExcelCalcValue divisor = numberStack.Pop();
            ExcelCalcValue dividend = numberStack.Pop();

            // pe error values first
            if (dividend.IsError)
            {
                return new ExcelCalcValue(dividend.ToErrorValue());
            }

            if (divisor.IsError)
            {
                return new ExcelCalcValue(divisor.ToErrorValue());
            }

            double doubleDivisor, doubleDividend;
            if (!divisor.ToDouble(out doubleDivisor) ||
                !dividend.ToDouble(out doubleDividend))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // Catching a zero divisor here keeps the % below from producing NaN, which C# gives
            // for a double remainder by zero.
            if (doubleDivisor == 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
            }

            // calculate the result using the same algorithm from mod in excel.
            // see: http://stackoverflow.com/questions/3728736/behaviour-of-excels-mod-function
            double result = doubleDividend % doubleDivisor;
            // Math.Sign gives -1, 0 or 1. For 7 mod -3, C# % gives 1, whose sign differs from -1,
            // so the result becomes 1 + -3 = -2. For 6 mod -3 the remainder 0 is left as is.
            int remainderSign = Math.Sign(result);

            // A nonzero remainder whose sign differs from the divisor's takes the divisor added.
            // Example: -7 % 3 is -1 in C#, which this turns into 2.
            if (remainderSign != 0 && remainderSign != Math.Sign(doubleDivisor))
            {
                result += doubleDivisor;
            }

            return new ExcelCalcValue(result);
        }

        public override string Name
        {
            get { return "mod"; }
        }

        public override int MinArgs
        {
            get { return 2; }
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
