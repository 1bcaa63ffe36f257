/*
 * Implements ISFORMULA, which pops one argument and returns true only when that argument is a
 * reference whose calc reference carries a formula. Any argument that is not a reference gives
 * false rather than an error.
 */
using Infragistics.Documents.Excel.CalcEngine;

using Infragistics.Documents.Excel;


namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionIsFormula : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            ExcelCalcValue reference = numberStack.Pop();

            // The function accepts one argument that contains a reference.
            bool b = false;
            // A non-reference argument, such as a literal 5, skips this block and leaves b false.
            if (reference.IsReference)
            {
                // Get the calc reference.
                IExcelCalcReference calcReference = reference.ToReference();

                // Get the value and formula associated with this reference.
                ExcelCalcValue calcValue = calcReference.Value;
                // A cell holding a typed constant has no formula, so it yields false.
                b = calcReference.Formula != null;
            }
            return new ExcelCalcValue(b);
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override string Name
        {
            get
            {
                return "isformula";
            }
        }
    }
}
