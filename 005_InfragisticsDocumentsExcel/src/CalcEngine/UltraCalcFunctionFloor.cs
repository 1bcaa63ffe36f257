/*
 * Implements the floor worksheet function, rounding a number down to a multiple of an optional
 * significance that defaults to 1. Its sign rules and zero cases yield 0, #DIV/0! or #NUM!.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionFloor : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // the default value for significance should be 1
            double significance = 1;     

            // The significance is the last argument, so when present it is popped before the
            // number. An error in it is reported before any check of the number.
            if (argumentCount > 1)
            {
                ExcelCalcValue sigOpValue = numberStack.Pop();
                if (sigOpValue.IsError)
                {
                    return new ExcelCalcValue(sigOpValue.ToErrorValue());
                }
                if (!sigOpValue.ToDouble(out significance))
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                }
            }
            ExcelCalcValue opval = numberStack.Pop();
            if (opval.IsError)
            {
                return new ExcelCalcValue(opval.ToErrorValue());
            }
            double number;
            if (!opval.ToDouble(out number))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // Both being zero returns 0 before the zero check below, so only a zero significance
            // with a nonzero number gives #DIV/0!.
            if (number == 0 && significance == 0)
            {
                // object references mean 0
                return new ExcelCalcValue(0);
            }
            if (significance == 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
            }
            int sigPos = number < 0 ? -1 : 1;
            int sigSig = significance < 0 ? -1 : 1;
            // A positive number with a negative significance is rejected, while a negative number
            // may use either sign. A zero number never reaches this rejection.
            if (number != 0 && significance != 0 && sigPos > 0 && sigSig < 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }
            // The quotient passes through MathUtilities.RoundToExcelDisplayValue before
            // Math.Floor. For example, 2.5 with significance 1 gives 2, -2.5 with 1 gives -3, and
            // -2.5 with -2 gives floor(1.25) * -2 = -2.
            double result = Math.Floor(MathUtilities.RoundToExcelDisplayValue(number / significance)) * significance;           
            return new ExcelCalcValue(result);
        }

        public override string Name
        {
            get { return "floor"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }
    }
}
