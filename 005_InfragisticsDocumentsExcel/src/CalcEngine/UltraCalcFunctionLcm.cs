/*
 * Implements LCM over one or more arguments by folding LCM pairwise across the values that
 * GetArguments gathers. Negatives give #NUM!, an error in a later argument is returned as its
 * error, and a single argument comes back unchanged.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Lowest Common Multiple
    /// </summary>
    internal class UltraCalcFunctionLcm : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue[] arguments = this.GetArguments(numberStack, argumentCount, true);
            int lcm = arguments[0].ToInt();

            if (lcm < 0)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            if (arguments.Length == 1)
                return new ExcelCalcValue(lcm);

            for (int i = 1; i < arguments.Length; i++)
            {
                ExcelCalcValue value = arguments[i];
                if (value.IsError)
                    return new ExcelCalcValue(value.ToErrorValue());

                int currentArgumentValue = value.ToInt();

                if (currentArgumentValue < 0)
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                // Example: 4, 6, 10. LCM(4,6) = 12, then LCM(12,10) = 60.
                lcm = LCM(lcm, currentArgumentValue);
            }

            return new ExcelCalcValue(lcm);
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
            get { return "lcm"; }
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
        /// Computes a / GCD(a,b) · b, dividing before multiplying so the intermediate value is no
        /// larger than the result. Both zero returns 0 early, because GCD(0,0) is 0 and the
        /// division would fail. With one zero the formula gives 0; for example LCM(0,5) = 0/5·5 =
        /// 0.
        /// </summary>
        internal static int LCM(int num1, int num2)
        {
            if (num1 == 0 && num2 == 0)
                return 0;
            return num1 / UltraCalcFunctionGcd.GCD(num1, num2) * num2;
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }
    }
}
