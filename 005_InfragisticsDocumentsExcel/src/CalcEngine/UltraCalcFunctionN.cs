using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionN : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue value = numberStack.Pop();
            if (value.IsError)
                return new ExcelCalcValue(value.ToErrorValue());

            // true and false are 1 and 0 respectively.
            double number;
            // Booleans are checked before GetResolvedValue, so they never reach the DateTime or
            // string tests.
            if (value.IsBoolean)
            {
                number = (value.ToBoolean()) ? 1 : 0;
                return new ExcelCalcValue(number);
            }

            object val = value.GetResolvedValue();

            // if it is dateTime return DateTime
            if (val is DateTime)
                return new ExcelCalcValue((DateTime)val);
            
            // if it is string return 0
            if (val is string)
                return new ExcelCalcValue(0);

            // try to parse it
            bool success = value.ToDouble(out number);
            
            // A failed conversion gives 0 rather than an error.
            return success ? new ExcelCalcValue(number) : new ExcelCalcValue(0);

        }

        public override string Name
        {
            get { return "n"; }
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
            return !isCreatedFromRegionReference;
        }
    }
}
