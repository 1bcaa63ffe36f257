/*
 * Implements DOLLARDE. The integer part of the price is kept, and the digits after the point are
 * read as a numerator over the fraction argument. That part is then divided by the fraction and
 * rescaled by the power of ten from UltraCalcFunctionDollarFr.CalculateBase.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Converts a dollar price expressed as a fraction into a dollar price expressed as a decimal number.
    /// </summary>
    internal class UltraCalcFunctionDollarDe : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            //frac_dollar (fractional dollar)
            ExcelCalcValue frac_dollarV = numberStack.Pop();
            if (frac_dollarV.IsError)
                return new ExcelCalcValue(frac_dollarV.ToErrorValue());
            // frac_dollar holds the fraction argument, popped first because arguments leave the
            // stack last-first.
            decimal frac_dollar = frac_dollarV.ToDecimal();

            //frac (Fraction)
            if (frac_dollar < 0.0M)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            // The fraction is truncated, so 0.5 becomes 0 and yields #DIV/0!.
            int frac = (int)frac_dollar;
            if (frac == 0)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));

            frac_dollarV = numberStack.Pop();
            if (frac_dollarV.IsError)
                return new ExcelCalcValue(frac_dollarV.ToErrorValue());
            double actual_frac = frac_dollarV.ToDouble();

            // Example: 1.02 with fraction 16. Here 0.02 / 16 = 0.00125, and multiplying by base
            // 100 gives 0.125, so the result is 1.125.
            double intPart = MathUtilities.Truncate(actual_frac);
            double decimalPart = actual_frac - intPart;
            decimalPart /= frac;
            double base_frac = UltraCalcFunctionDollarFr.CalculateBase(frac);
            decimalPart *= base_frac;
            actual_frac = intPart + decimalPart;

            return new ExcelCalcValue(actual_frac);
        }

        public override string Name
        {
            get { return "dollarde"; }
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
