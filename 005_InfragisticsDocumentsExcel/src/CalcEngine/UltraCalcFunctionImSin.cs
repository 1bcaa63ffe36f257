/*
 * Implements IMSIN. The argument is taken as text, parsed into
 * UltraCalcFunctionComplex.ComplexNumber with the stack's culture, passed through its Sin method,
 * and returned as text. A failed parse or an invalid result gives #NUM!.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionImSin : BuiltInFunctionBase
    {
        #region Evaluate

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue inputValue = numberStack.Pop();
            // An error argument is returned as the popped value itself rather than wrapped in a
            // new value.
            if (inputValue.IsError)
                return inputValue;

            string input = inputValue.ToString();

            UltraCalcFunctionComplex.ComplexNumber number = new UltraCalcFunctionComplex.ComplexNumber(numberStack.Culture, input);
            if(!number.IsValid)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // The validity of the result is checked separately from the input, so an input that
            // parses can still end in #NUM!.
            UltraCalcFunctionComplex.ComplexNumber result = number.Sin();
            if(!result.IsValid)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // The result is returned as text via ComplexNumber.ToString.
            return new ExcelCalcValue(result.ToString());
        }

        #endregion //Evaluate

        #region Name

        public override string Name
        {
            get { return "imsin"; }
        }

        #endregion //Name

        #region MinArgs

        public override int MinArgs
        {
            get { return 1; }
        }

        #endregion //MinArgs

        #region MaxArgs

        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion //MaxArgs

        #region DoesParameterAllowIntermediateResultArray

        /// <summary>
        /// Intermediate result arrays are allowed unless they come from a region reference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }

        #endregion //DoesParameterAllowIntermediateResultArray
    }
}
