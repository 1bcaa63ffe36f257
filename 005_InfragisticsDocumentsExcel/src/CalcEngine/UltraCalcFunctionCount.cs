/*
 * Implements the count worksheet function, taking one or more possibly enumerable arguments. It
 * hands the whole computation to CalcFunctionUtilities.Count with CalcArgumentFlags.Count, which
 * decides what each argument contributes.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionCount : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return CalcFunctionUtilities.Count(numberStack, argumentCount, CalcArgumentFlags.Count);
        }

        /// <summary>
        /// Returns true for every parameter index, so each argument may be an enumerable value.
        /// </summary>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        public override string Name
        {
            get { return "count"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }
    }
}
