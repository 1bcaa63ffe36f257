/*
 * Implements IMLOG2. The argument is read as text and parsed into
 * UltraCalcFunctionComplex.ComplexNumber using the stack's culture. That value goes through its
 * Log2 method and comes back as text. A failed parse or an invalid result yields #NUM!.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionImLog2 : BuiltInFunctionBase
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

            UltraCalcFunctionComplex.ComplexNumber result = number.Log2();
            if(!result.IsValid)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // The result is returned as text via ComplexNumber.ToString, not as a number.
            return new ExcelCalcValue(result.ToString());
        }

        #endregion //Evaluate

        #region Name

        public override string Name
        {
            get { return "imlog2"; }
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
