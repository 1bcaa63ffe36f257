/*
 * Implements GCD over one or more arguments by folding Euclid's algorithm across the values that
 * GetArguments gathers. Any negative argument gives #NUM!, and an error value in a later argument
 * is returned as its error.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Greatest Common Divisor
    /// </summary>
    internal class UltraCalcFunctionGcd : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue[] arguments = this.GetArguments(numberStack, argumentCount, true);
            // A single argument is returned unchanged, so GCD(12) is 12.
            int gcd = arguments[0].ToInt();

            if (gcd < 0)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            if (arguments.Length == 1)
                return new ExcelCalcValue(gcd);

            for (int i = 1; i < arguments.Length; i++)
            {
                ExcelCalcValue value = arguments[i];
                if (value.IsError)
                    return new ExcelCalcValue(value.ToErrorValue());

                int currentArgumentValue = value.ToInt();

                if (currentArgumentValue < 0)
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                // Example: 12, 18, 8. GCD(12,18) = 6, then GCD(6,8) = 2.
                gcd = GCD(gcd, currentArgumentValue);
            }

            return new ExcelCalcValue(gcd);
        }

        /// <summary>
        /// Every parameter may be enumerable.
        /// </summary>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        public override string Name
        {
            get { return "gcd"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return Int32.MaxValue; }
        }

        /// <summary>
        /// Recursive Euclid: GCD(12,18) → GCD(18,12) → GCD(12,6) → GCD(6,0) = 6. A zero second
        /// argument returns the first one, so GCD(0,0) is 0 and GCD(7,0) is 7.
        /// </summary>
        internal static int GCD(int num1, int num2)
        {
            if (num2 == 0)
                return num1;
            return GCD(num2, num1 % num2);
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }
    }
}
