/*
 * Builds a hyperlink result from a link and an optional friendly name. When the name is omitted,
 * the link text is also used as the displayed name.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

    internal class UltraCalcFunctionHyperlink : BuiltInFunctionBase
    {
        #region Evaluate

        protected override Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue Evaluate(
            Infragistics.Documents.Excel.CalcEngine.ExcelCalcNumberStack numberStack,
            int argumentCount)
        {
            // get values off the stack
            //
            ExcelCalcValue friendlyNameValue = null;
            // The name is the second argument, so with two arguments it is popped before the link.
            if (argumentCount == 2)
                friendlyNameValue = numberStack.Pop();

            ExcelCalcValue linkValue = numberStack.Pop();

            // if value is an error, pass it along
            //
            if (linkValue.IsError)
                return linkValue;

            // The link is checked first, so its error wins when both arguments are errors.
            if (friendlyNameValue != null && friendlyNameValue.IsError)
                return friendlyNameValue;

            string linkStr = linkValue.ToString();
            // Both values are converted to strings.
            string nameStr = friendlyNameValue == null ? linkStr : friendlyNameValue.ToString();

            HyperlinkResult res = new HyperlinkResult(linkStr, nameStr);

            return new ExcelCalcValue(res);
        }

        #endregion	// Evaluate

        #region Name

        public override string Name
        {
            get { return "hyperlink"; }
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
