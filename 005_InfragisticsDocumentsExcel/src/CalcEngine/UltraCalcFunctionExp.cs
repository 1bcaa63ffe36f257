/*
 * Implements the one-argument exp worksheet function, returning e raised to the operand after
 * passing an error operand through.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionExp : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue number = numberStack.Pop();

            if (number.IsError)
            {
                return new ExcelCalcValue(number.ToErrorValue());
            }

            double fNumber;
            if (!number.ToDouble(out fNumber))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }

            double result = Math.Exp(fNumber);

            // Math.Exp overflows to positive infinity once the operand passes about 709.78, so
            // exp(710) becomes #VALUE!. Large negative operands only approach zero and are
            // returned normally.
            if (Double.IsInfinity(result))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }

            return new ExcelCalcValue(result);
        }

        public override string Name
        {
            get { return "exp"; }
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
