namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Spreadsheet QUOTIENT: the integer part of dividend / divisor, truncated toward zero.
    /// </summary>
    internal class UltraCalcFunctionQuotient : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue divisor = numberStack.Pop();
            ExcelCalcValue dividend = numberStack.Pop();
            
            // pe error values first
            if (dividend.IsError)
            {
                return new ExcelCalcValue(dividend.ToErrorValue());
            }
            
            if (divisor.IsError)
            {
                return new ExcelCalcValue(divisor.ToErrorValue());
            }
            
            double doubleDivisor, doubleDividend;
            if (!divisor.ToDouble(out doubleDivisor) ||
                !dividend.ToDouble(out doubleDividend))
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }

            // Zero divisor gives #DIV/0!, but only after both arguments have converted to numbers.
            if (doubleDivisor == 0)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Div));
            }

            // use the same algorithm as MOD but return a Quotient (/) instead of a remainder (%), also divide by the divisor to obtain the quotient before removing the float part
            return new ExcelCalcValue((doubleDividend - doubleDividend % doubleDivisor) / doubleDivisor);
        }

        public override string Name
        {
            get { return "quotient"; }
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
