/*
 * Implements DOLLARFR, the inverse of DOLLARDE. The part after the point is multiplied by the
 * fraction and divided by a power of ten so that its digits read as the numerator. CalculateBase
 * supplies that power of ten and is shared with DOLLARDE.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Converts a dollar price expressed as a decimal number into a dollar price expressed as a fraction.
    /// </summary>
    internal class UltraCalcFunctionDollarFr : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            //dollar_decimal (Decimal dollar)
            ExcelCalcValue dollar_decimalV = numberStack.Pop();
            if (dollar_decimalV.IsError)
                return new ExcelCalcValue(dollar_decimalV.ToErrorValue());
            // The fraction argument leaves the stack first. It must be non-negative and is
            // truncated, so values below 1 give #DIV/0!.
            decimal dollar_decimal = dollar_decimalV.ToDecimal();

            //frac (Fraction)
            if (dollar_decimal < 0.0M)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            int frac = (int)dollar_decimal;
            if (frac == 0)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

            dollar_decimalV = numberStack.Pop();
            if (dollar_decimalV.IsError)
                return new ExcelCalcValue(dollar_decimalV.ToErrorValue());
            double actual_decimal = dollar_decimalV.ToDouble();

            // Example: 1.125 with fraction 16. Here 0.125 · 16 = 2, and dividing by 100 gives
            // 0.02, so the result is 1.02.
            double intPart = MathUtilities.Truncate(actual_decimal);
            double decimalPart = actual_decimal - intPart;
            decimalPart *= frac;
            double base_frac = CalculateBase(frac);
            decimalPart /= base_frac;

            actual_decimal = intPart + decimalPart;

            return new ExcelCalcValue(actual_decimal);
        }

        /// <summary>
        /// Returns the smallest power of ten not below denominator. Rounding log10 gives the
        /// nearest power, which is multiplied by 10 if it is still short. Examples: 8 gives 10, 16
        /// gives 100, 100 stays 100, and 101 gives 1000.
        /// </summary>
        internal static double CalculateBase(int denominator)
        {
            double digits = Math.Log10(denominator);
            double intPart = Math.Round(digits);
            double result = Math.Pow(10, intPart);
            if (result < denominator)
                result *= 10;
            // The final rounding removes floating error left by Math.Pow.
            return Math.Round(result, 0);
        }

        public override string Name
        {
            get { return "dollarfr"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }
    }
}
