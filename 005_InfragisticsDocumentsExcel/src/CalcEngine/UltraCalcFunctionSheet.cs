/*
 * Evaluates the sheet formula function, which returns the 1-based position of a worksheet. With no
 * argument, it uses the worksheet of the cell that owns the formula. With one argument, it accepts
 * a reference, a sheet name string or an error. Any other argument gives a calc error.
 */
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionSheet : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(
            ExcelCalcNumberStack numberStack,
            int argumentCount)
        {
            ExcelCalcValue argRef = null;
            // The argument is popped only when one was passed. When none was, argRef stays null,
            // and the zero-argument branch runs first, so argRef is never read.
            if (argumentCount == 1)
            {
                argRef = numberStack.Pop();
            }

            Worksheet sheet = null;

            // Ref set on current sheet
            if (argumentCount == 0)
            {
                if (numberStack.OwningCell != null)
                    sheet = numberStack.OwningCell.Worksheet;
            }
            else if (argRef.IsReference)
            {
                var refer = argRef.ToReference();

                sheet = ((RefBase)refer).Worksheet;

                // A reference that has no worksheet gives the #NAME error.
                if (sheet == null)
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Name));
            }
            else if (argRef.IsString)
            {
                string sheetName = argRef.ToString();

                // A name that matches no worksheet gives #N/A, not #REF.
                if (!numberStack.Workbook.Worksheets.Exists(sheetName))
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));

                sheet = numberStack.Workbook.Worksheets[sheetName];
            }
            else if (argRef.IsError)
            {
                // An error argument passes through unchanged.
                return new ExcelCalcValue(argRef.ToErrorValue());
            }
            else
            {
                // Numbers, booleans and other plain values give #N/A.
                return new ExcelCalcValue(
                    new ExcelCalcErrorValue(ExcelCalcErrorCode.NA));
            }

            // If no worksheet found, return error
            if (sheet == null)
                return new ExcelCalcValue(
                    new ExcelCalcErrorValue(ExcelCalcErrorCode.Reference));

            // Compensate for 0-based indexing
            return new ExcelCalcValue(sheet.SheetIndex + 1);
        }

        /// <summary>
        /// At most one argument, so Evaluate pops at most once.
        /// </summary>
        public override int MaxArgs
        {
            get { return 1; }
        }

        public override int MinArgs
        {
            get { return 0; }
        }

        /// <summary>
        /// The function name is lower-case here.
        /// </summary>
        public override string Name
        {
            get { return "sheet"; }
        }
    }
}
