using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionACos : BuiltInFunctionBase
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

            // Math.Acos gives an angle between 0 and π; for example, an operand of 0 yields about
            // 1.5708 and an operand of 1 yields 0.
            return new ExcelCalcValue(Math.Acos(fVal));
        }

        public override string Name
        {
            get { return "acos"; }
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
