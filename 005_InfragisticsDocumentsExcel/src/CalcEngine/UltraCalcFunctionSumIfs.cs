/*
 * Evaluates sumifs through the shared conditional evaluation. It starts from a total of 0, adds
 * each matching item's value to the running total, and wraps the final total as a calc value.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionSumIfs : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            return UltraCalcConditionalFunctionBase.CalculateIfs(
                numberStack,
                argumentCount,
                0d, 
                (v, c) => new ExcelCalcValue(v),
                (temp, itemValue) => temp + itemValue);            
        }

        public override string Name
        {
            get { return "sumifs"; }
        }

        /// <summary>
        /// At least three arguments are required.
        /// </summary>
        public override int MinArgs
        {
            get { return 3; }
        }

        /// <summary>
        /// No upper limit is set, so any number of further arguments is accepted.
        /// </summary>
        public override int MaxArgs
        {
            get { return int.MaxValue; }
        }
    }
}
