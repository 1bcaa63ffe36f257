/*
 * Implements the one-argument tanh worksheet function, the hyperbolic tangent. The operand is
 * popped and an error is passed through. An unconvertible value becomes #NUM!, and any other
 * number goes to Math.Tanh.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionTanh : BuiltInFunctionBase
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

            // The result lies between -1 and 1; an operand of 0 gives 0, and an operand of 1 gives
            // about 0.7616.
            return new ExcelCalcValue(Math.Tanh(fVal));
        }

        public override string Name
        {
            get { return "tanh"; }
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
