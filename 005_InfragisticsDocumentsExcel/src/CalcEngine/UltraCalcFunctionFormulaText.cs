using Infragistics.Documents.Excel.CalcEngine;

using Infragistics.Documents.Excel;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// FORMULATEXT returns a formula as text; a non-reference argument or a cell without a formula
    /// gives #N/A.
    /// </summary>
    internal class UltraCalcFunctionFormulaText : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate( ExcelCalcNumberStack numberStack, int argumentCount )
        {
            // The function accepts one argument that contains a reference.
            ExcelCalcValue reference = numberStack.Pop();
            // See if the passed argument is a reference.
            if (!reference.IsReference)
            {
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
            }

            // Get the calc reference.
            IExcelCalcReference calcReference = reference.ToReference();

            // Get the value and formula associated with this reference.
            ExcelCalcValue calcValue = calcReference.Value;
            IExcelCalcFormula calcFormula = calcReference.Formula;

            // If there is no formula -> return the NA error.
            if (calcFormula == null)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

            // There is a formula -> prepare the return value.
            string value;
            // Cells inside an array formula return the text of the array formula surrounded by braces.
            //
            if (calcFormula is ArrayInteriorFormula)
            {
                value = "{" + ((ArrayInteriorFormula)calcFormula).ArrayFormula.ToString() + "}";
            }
            else
            {
                value = calcFormula.FormulaString;
            }

            // Return back the formula text as a string.
            return new ExcelCalcValue(value);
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
                return "formulatext";
            }
        }
    }
}
