/*
 * Implements the two-argument atan2 worksheet function, giving the angle in radians of the point
 * whose x is the first argument and whose y is the second. Errors are passed through, and a point
 * at the origin is rejected.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionATan2 : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Arguments pop last first, so xnum holds the second argument and ynum the first. When
            // both are errors, ynum's error is the one returned.
            ExcelCalcValue xnum = numberStack.Pop();
            ExcelCalcValue ynum = numberStack.Pop();

            // pe error values first
            if (ynum.IsError)
            {
                return new ExcelCalcValue(ynum.ToErrorValue());
            }

            if (xnum.IsError)
            {
                return new ExcelCalcValue(xnum.ToErrorValue());
            }

            double dxnum, dynum;
            // The first popped value (the second argument) goes into dynum and becomes
            // Math.Atan2's y, so arguments 1 and 1 give π/4. Both being zero gives #DIV/0! below.
            if (!xnum.ToDouble(out dynum) ||
                !ynum.ToDouble(out dxnum))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            if (dxnum == 0 && dynum == 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
            }

            return new ExcelCalcValue(Math.Atan2(dynum, dxnum));
        }

        public override string Name
        {
            get { return "atan2"; }
        }

        public override int MinArgs
        {
            get { return 2; }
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
