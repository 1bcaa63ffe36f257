/*
 * Implements FACTDOUBLE by calling UltraCalcFunctionFact.Factorial with step 2, so only every
 * second factor down from the argument is multiplied in. Negative input gives #NUM!.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Double Factorial
    /// </summary>
    internal class UltraCalcFunctionFactDouble : BuiltInFunctionBase
    {
        #region Evaluate

        /// <summary>
        /// Returns the Double factorial of a number in the numberStack.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue inputValue = numberStack.Pop();
            if (inputValue.IsError)
                return new ExcelCalcValue(inputValue.ToErrorValue());

            decimal number = inputValue.ToDecimal();

            // The Factorial Function doesn't accept numbers smaller than zero
            if (number < 0)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // Truncation makes 6.9 count as 6, which gives 6·4·2 = 48. Both 0 and 1 give 1.
            int counter = (int)number;

            // Odd input keeps only odd factors, so 7 gives 7·5·3 = 105. A product that overflows
            // becomes infinity and is reported as #NUM! below.
            double factDouble = UltraCalcFunctionFact.Factorial(counter, 2);

            // The result is too big to be represented
            if (double.IsInfinity(factDouble))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            return new ExcelCalcValue(factDouble);
        }

        #endregion //Evaluate

        #region Name

        public override string Name
        {
            get { return "factdouble"; }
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

        /// <summary>
        /// Intermediate result arrays are allowed unless they come from a region reference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return !isCreatedFromRegionReference;
        }
    }
}
