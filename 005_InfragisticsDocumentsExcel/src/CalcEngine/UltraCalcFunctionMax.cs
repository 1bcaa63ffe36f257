/*
 * Implements the max worksheet function. CalcFunctionUtilities.Calculate collects numbers from one
 * or more possibly enumerable arguments under CalcArgumentFlags.Normal and hands the list to the
 * static Evaluate, which picks the largest.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionMax : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The method group refers to the static List<double> overload, not to this override.
            return CalcFunctionUtilities.Calculate(numberStack, argumentCount, CalcArgumentFlags.Normal, UltraCalcFunctionMax.Evaluate);
        }

        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        internal static ExcelCalcValue Evaluate(List<double> values)
        {
            // When no numbers were collected, the result is 0 rather than an error.
            if (values.Count == 0)
            {
                return new ExcelCalcValue(0);
            }

            // The scan is seeded with the first value and keeps the greater value at each step. So
            // [3, 9, 4] returns 9, and [-5, -2] returns -2.
            double result = values[0];
            for (int i = 1; i < values.Count; i++)
            {
                if (values[i] > result)
                {
                    result = values[i];
                }
            }

            return new ExcelCalcValue(result);

        }

        public override string Name
        {
            get { return "max"; }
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
