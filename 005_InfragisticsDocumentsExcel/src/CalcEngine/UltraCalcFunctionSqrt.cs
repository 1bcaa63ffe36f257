/*
 * Implements the one-argument sqrt worksheet function, returning the square root of its operand
 * after passing an error operand through.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionSqrt : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue number = numberStack.Pop();

            if (number.IsError)
            {
                return new ExcelCalcValue(number.ToErrorValue());
            }

            double fNumber;
            // An unconvertible operand and a negative one both give #NUM!, so sqrt(-4) yields
            // #NUM!. sqrt(16) reaches Math.Sqrt and yields 4, and zero passes and gives 0.
            if (!number.ToDouble(out fNumber) || fNumber < 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            return new ExcelCalcValue(Math.Sqrt(fNumber));
        }

        public override string Name
        {
            get { return "sqrt"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }
    }
}
