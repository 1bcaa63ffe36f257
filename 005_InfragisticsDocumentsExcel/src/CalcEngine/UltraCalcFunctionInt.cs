namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Spreadsheet INT: rounds down toward negative infinity, so -2.5 gives -3.
    /// </summary>
    internal class UltraCalcFunctionInt : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            decimal value = numberStack.Pop().ToDecimal();
            
            // Floor is taken on decimal and the result is kept as decimal, so values outside the int
            // range still fit.
            return new ExcelCalcValue(decimal.Floor(value));
        }

        public override string Name
        {
            get { return "int"; }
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
