/*
 * Implements the logical and worksheet function over one or more arguments, which may be
 * enumerable. Any error value among the arguments is returned. Otherwise the result is true only
 * if every argument that converts to a boolean is true, and #VALUE! comes back when no argument
 * converts.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionAnd : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            bool result = true;
            bool has_value = false;

            // Pop all of the arguments, but skip over any empty values since they
            // are interpreted as false.
            ExcelCalcValue[] ops = this.GetArguments (numberStack, argumentCount, true);

            foreach (ExcelCalcValue op in ops)
            {
                if (op.IsError)
                {
                    return new ExcelCalcValue(op.ToErrorValue());
                }

                // A ToBoolean exception is swallowed, so an argument that cannot convert is
                // skipped and does not set has_value. Arguments converting to true, true and false
                // give false, while arguments that all fail to convert give #VALUE! rather than
                // true.
                try
                {
                    if (!op.ToBoolean())
                    {
                        result = false;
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
            get { return "and"; }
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
