/*
 * Implements the product worksheet function. CalcFunctionUtilities.Calculate gathers numbers from
 * one or more possibly enumerable arguments under CalcArgumentFlags.Normal and passes the list to
 * the static Evaluate, which wraps CalcFunctionUtilities.Product of it.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionProduct : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The method group names the static List<double> overload rather than this override.
            return CalcFunctionUtilities.Calculate(numberStack, argumentCount,
                CalcArgumentFlags.Normal, UltraCalcFunctionProduct.Evaluate);
        }

        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return true;
        }

        internal static ExcelCalcValue Evaluate(List<double> values)
        {
            return new ExcelCalcValue(CalcFunctionUtilities.Product(values));
        }

        public override string Name
        {
            get { return "product"; }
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
            // Intermediate result arrays are allowed for a parameter unless it was created from a
            // region reference.
            return !isCreatedFromRegionReference;
        }
    }
}
