using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Spreadsheet ROUND(number, digits), with an optional third round-mode argument read when
    /// three arguments are passed.
    /// </summary>
    internal class UltraCalcFunctionRound : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue roundMode = null;

            if (argumentCount == 3)
            {
                roundMode = numberStack.Pop();
            }

            ExcelCalcValue digits = numberStack.Pop(); ;
            ExcelCalcValue number = numberStack.Pop();
            
            if (digits.IsError)
            {
                return new ExcelCalcValue(digits.ToErrorValue());
            }

            if (number.IsError)
            {
                return new ExcelCalcValue(number.ToErrorValue());
            }

            if (roundMode != null && roundMode.IsError)
            {
                return new ExcelCalcValue(roundMode.ToErrorValue());
            }

            double fNumber;
            // The local names are swapped: fNumber holds the digits argument and fNumberOfDigits
            // holds the value being rounded.
            if (!digits.ToDouble(out fNumber))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            double fNumberOfDigits;
            if (!number.ToDouble(out fNumberOfDigits))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // there are some ROUND computations that eg. must yield 1.635 when rounding to 3 digits; but the result of the computation is slightly different from 1.635.
            // by rounding first to 15 digits, we can achieve better precision in order to yield the correct result
            fNumberOfDigits = MathUtilities.RoundToExcelDisplayValue(fNumberOfDigits);

            // different round styles are only valid for 0 and 1
            double roundStyle = 0;

            // A mode outside 0 and 1 gives #NUM!. The mode is truncated to int before the range
            // check, so 1.9 counts as 1.
            if (roundMode != null)
            {
                if (!roundMode.ToDouble(out roundStyle))
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                }

                if ((int)roundStyle < 0 || (int)roundStyle > 1)
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                }
            }

            return new ExcelCalcValue(UltraCalcFunctionRound.Round(fNumberOfDigits, (int)fNumber, (int)roundStyle));
        }

        public override string Name
        {
            get { return "round"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            // MaxArgs is 2, so the argument-count check may never let the three-argument path be
            // reached.
            get { return 2; }
        }

        internal static double Round(double number, int power)
        {
            return Round(number, power, 0);
        }

        /// <summary>
        /// Style 0 rounds midpoints away from zero. Any other style uses Math.Round's default
        /// midpoint rule, to even.
        /// </summary>
        internal static double Round(double number, int power, int roundStyle)
        {
            // different rounding style
            if (roundStyle == 0)
            {
                return MathUtilities.MidpointRoundingAwayFromZero(number, power);
            }
            else if (power <= 15)
            {
                return Math.Round(number, power);
            }
            else
            {
                // see the private method Round(number * Math.Pow(10, digits)) / Math.Pow(10, digits) derived by analyzing
                // various files using different values for the round function
                double mult = Math.Pow(10 , power);
                double d1 = MathUtilities.RoundToExcelDisplayValue(number * mult);
                return (Math.Round(d1)) / mult;
            }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }
    }
}
