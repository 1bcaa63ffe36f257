/*
 * Implements the two-argument power worksheet function, raising the first argument to the second.
 * Errors are passed through, unconvertible operands give #VALUE!, and a zero base with a zero or
 * negative power is refused.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionPower : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The power is the last argument, so exponentValue (the second argument) is popped
            // before numberValue.
            ExcelCalcValue exponentValue = numberStack.Pop();
            ExcelCalcValue numberValue = numberStack.Pop();

            // pe error values first
            if (numberValue.IsError)
            {
                return new ExcelCalcValue(numberValue.ToErrorValue());
            }

            if (exponentValue.IsError)
            {
                return new ExcelCalcValue(exponentValue.ToErrorValue());
            }

            double exponent, number;
            // exponentValue's double goes into number and numberValue's goes into exponent. So
            // exponent holds the base and number holds the power, which is the order
            // Math.Pow(exponent, number) takes them below.
            if (!exponentValue.ToDouble(out number) ||
                !numberValue.ToDouble(out exponent))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }

            // With a zero base, a zero power gives #NUM! and a negative power gives #DIV/0!; for
            // example, power(2, 3) skips this block and yields 8.
            if (exponent == 0)
            {
                if (number == 0)
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                }
                else if (number < 0)
                {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
                }
            }

            return new ExcelCalcValue(Math.Pow(exponent, number));
        }

        public override string Name
        {
            get { return "power"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }
    }
}
