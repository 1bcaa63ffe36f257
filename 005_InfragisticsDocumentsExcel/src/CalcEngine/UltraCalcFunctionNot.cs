/*
 * Implements the one-argument not worksheet function, returning the boolean opposite of its
 * operand and passing an error operand through unchanged.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionNot : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue result = numberStack.Pop();

            if (result.IsError)
            {
                return new ExcelCalcValue(result.ToErrorValue());
            }

            // Unlike in AND and OR, no exception from ToBoolean is caught here, so an operand that
            // cannot convert is not turned into an error value by this method.
            return new ExcelCalcValue(!result.ToBoolean());
        }

        public override string Name
        {
            get { return "not"; }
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
