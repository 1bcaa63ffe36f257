using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionCos : BuiltInFunctionBase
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

            // The result lies between -1 and 1; for example, an operand of π yields -1, and an
            // operand of 0 yields 1.
            return new ExcelCalcValue(Math.Cos(fVal));
        }

        public override string Name
        {
            get { return "cos"; }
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
