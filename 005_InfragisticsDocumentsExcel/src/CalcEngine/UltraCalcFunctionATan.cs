/*
 * Implements the one-argument atan worksheet function. It pops its operand and passes an error
 * value through unchanged. An unconvertible value becomes #NUM!, and any other number returns
 * Math.Atan of it.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionATan : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue val = numberStack.Pop();

            if (val.IsError)
            {
                return new ExcelCalcValue(val.ToErrorValue());
            }

            double fVal;
            if (!val.ToDouble(out fVal))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // Math.Atan accepts any number and returns radians between -π/2 and π/2; for example,
            // an operand of 1 yields about 0.7854 and 0 yields 0.
            return new ExcelCalcValue(Math.Atan(fVal));
        }

        public override string Name
        {
            get { return "atan"; }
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
