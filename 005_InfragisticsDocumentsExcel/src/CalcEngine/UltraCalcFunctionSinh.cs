using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionSinh : BuiltInFunctionBase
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

            // Math.Sinh keeps the sign of its operand and grows quickly; an operand of 0 gives 0,
            // and an operand of 1 gives about 1.1752.
            return new ExcelCalcValue(Math.Sinh(fVal));
        }

        public override string Name
        {
            get { return "sinh"; }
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
