/*
 * Implements the logical or worksheet function over one or more possibly enumerable arguments. Any
 * error value among them is returned. Otherwise the result is true if at least one argument
 * converts to true, and #VALUE! comes back when none converts.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionOr : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            bool result = false;
            bool has_value = false;

            // Pop all of the arguments, but skip over any empty values since they
            // are interpreted as false.
            ExcelCalcValue[] ops = this.GetArguments(numberStack, argumentCount, true);

            foreach (ExcelCalcValue op in ops)
            {
                if (op.IsError)
                {
                    return new ExcelCalcValue(op.ToErrorValue());
                }

                // A ToBoolean exception is swallowed, so an argument that cannot convert is
                // skipped and leaves has_value unchanged. Arguments converting to false, false and
                // true give true, while arguments that all fail to convert give #VALUE!.
                try
                {
                    if (op.ToBoolean())
                    {
                        result = true;
                    }
                    has_value = true;
                }
                catch
                {
                }
            }

            if (has_value)
            {
                return new ExcelCalcValue(result);
            }

            return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
        }

        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        public override string Name
        {
            get { return "or"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }

        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }
    }
}
