/*
 * Implements FACT and provides the Factorial helper that FACTDOUBLE, COMBIN, COMBINA and
 * MULTINOMIAL call. Evaluate truncates the argument, rejects negatives, and reports an infinite
 * product as #NUM!.
 */
namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Factorial
    /// </summary>
    internal class UltraCalcFunctionFact : BuiltInFunctionBase
    {
        #region Evaluate

        /// <summary>
        /// Returns the factorial of a number in the numberStack.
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

            // Casting truncates, so 5.7 is evaluated as 5! = 120.
            int counter = (int)number;

            // Above 170 the product exceeds the range of double and becomes infinity, which the
            // next check turns into #NUM!.
            double factorial = Factorial(counter);

            // The Factorial Function doesn't accept numbers bigger than 170
            if (double.IsInfinity(factorial))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));


            return new ExcelCalcValue(factorial);
        }

        #endregion //Evaluate

        #region Name

        public override string Name
        {
            get { return "fact"; }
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

        #region Factorial

        /// <summary>
        /// Multiplies number, number − step, and so on while the factor exceeds 1. Step 1 gives n!,
        /// and step 2 gives the double factorial (7 gives 7·5·3 = 105). Zero and negative input
        /// return 1. A step of 0 would never end the loop for number above 1.
        /// </summary>
        internal static double Factorial(int number, int step = 1)
        {
            if (number == 0)
                number = 1;

            double factResult = 1;

            for (int index = number; index > 1; index -= step)
            {
                factResult *= index;
            }

            return factResult;
        }

        #endregion

        /// <summary>
        /// Returns true for every parameter, regardless of isCreatedFromRegionReference.
        /// </summary>
        protected internal override bool DoesParameterAllowIntermediateResultArray(int parameterIndex, bool isCreatedFromRegionReference)
        {
            return true;
        }
    }
}
