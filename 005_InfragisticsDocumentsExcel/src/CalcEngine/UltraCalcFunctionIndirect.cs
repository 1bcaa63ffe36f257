namespace Infragistics.Documents.Excel.CalcEngine
{
    using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

    /// <summary>
    /// INDIRECT formula function, which turns reference text into a live reference.
    /// </summary>
    internal class UltraCalcFunctionIndirect : BuiltInFunctionBase
    {
        #region Evaluate

        protected override Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue Evaluate(
            Infragistics.Documents.Excel.CalcEngine.ExcelCalcNumberStack numberStack,
            int argumentCount)
        {
            // get values off the stack
            //
            ExcelCalcValue a1Value = null;
            if (argumentCount == 2)
                a1Value = numberStack.Pop();

            ExcelCalcValue refTextValue = numberStack.Pop();

            // if value is an error, pass it along
            //
            if (refTextValue.IsError)
                return refTextValue;

            if (a1Value != null && a1Value.IsError)
                return a1Value;

            string refText = refTextValue.ToString();
            // With no second argument A1 style is used; a false value switches to R1C1.
            bool a1 = a1Value == null ? true : a1Value.ToBoolean();
            CellReferenceMode referenceMode = a1 ? CellReferenceMode.A1 : CellReferenceMode.R1C1;

            // if we are inside an array formula, the formula owner should be a tagged formula.
            // we dont want to do the cast here as it is expensive, but just want to know if
            // the owner needs to be resolved or not.  if it is resolved, use it as-is.
            //
            RefBase refBase = ExcelCalcEngine.GetResolvedReference(numberStack.FormulaOwner) as RefBase;
            // The text is resolved relative to the formula owner's cell. Without a resolvable
            // owner there is nothing to anchor it to, so a reference error is returned.
            if (refBase == null)
                return new ExcelCalcValue(ExcelReferenceError.Instance);

            IExcelCalcReference thisRef = CalcUtilities.GetReference(refText, refBase.Row, refBase.ColumnIndex, refBase.Worksheet, refBase.Workbook, referenceMode);

            return new ExcelCalcValue(thisRef);
        }

        #endregion	// Evaluate

        #region Name

        public override string Name
        {
            get { return "indirect"; }
        }

        #endregion // Name

        #region MinArgs

        public override int MinArgs
        {
            get { return 1; }
        }

        #endregion // MinArgs

        #region MaxArgs

        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion // MaxArgs
    }
}
