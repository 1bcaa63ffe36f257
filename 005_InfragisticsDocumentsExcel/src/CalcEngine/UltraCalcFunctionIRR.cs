/*
 * Computes an internal rate of return by Newton's method, working on x = 1 + rate and re-reading
 * the cash-flow array on every pass. Each pass evaluates the cash-flow polynomial and its
 * derivative by Horner's rule, then steps x by their ratio. It stops once a step is below 1e-7,
 * and gives #NUM! after 20 passes or when the flows cannot have a root.
 */
using System;



namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Implementation of IRR function.
    /// </summary>
    internal class UltraCalcFunctionIRR : BuiltInFunctionBase
    {



        #region Methods



        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {

            // 1. Constants

            const double CCLOSE = 0.0000001;
            const int COUNT = 20;


            // 2. Parameters

            double initialGuess = 0.1;

            // The guess is the last argument, so it is on top of the stack and must be popped
            // before the values.
            if (argumentCount == 2) {
                ExcelCalcValue initialGuessNumberValue = numberStack.Pop();
                if (!(initialGuessNumberValue.ToDouble(out initialGuess)))
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                // A guess within 1e-7 of zero is replaced by the default 0.1.
                if (Math.Abs(initialGuess) < CCLOSE) { initialGuess = 0.1; }
            }

            // From here on the iterate is 1 + rate, so a guess of 0.1 becomes 1.1.
            initialGuess = initialGuess + 1.0;


            // 3. Input values

            ExcelCalcValue valuesValue = numberStack.Pop();
            if (!valuesValue.IsArray)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));


            // 4. Compute

            double sum = 0.0;
            double over = 0.0;
            double number = 0.0;

            for (int i = 0; i < COUNT; i++) {
                bool firstNumber = true;
                int count = 0;
                bool foundPositive = false;
                bool foundNegative = false;

                ArrayProxy arrayProxy = valuesValue.ToArrayProxy();
                foreach (ExcelCalcValue valueValue in arrayProxy) {

                    if (valueValue.ToDouble(out number)) {
                        if (number < 0.0) { foundNegative = true; }
                        else if (0.0 < number) { foundPositive = true; }
                        count++;

                        // Horner's rule: sum becomes v0·x^(n-1) + … + v(n-1), which is zero
                        // exactly when the NPV is zero (x nonzero), and over accumulates its
                        // derivative. Example: flows -100, 110 at x = 1.1 give sum 0 and over
                        // -100.
                        if (firstNumber) {
                            sum = number; over = 0.0;
                            firstNumber = false;
                        } else {
                            over = sum + over * initialGuess;
                            sum = number + sum * initialGuess;
                        }
                    }

                }

                // A root needs at least two numbers, including a negative and a positive one;
                // zeros are counted but set neither flag.
                if (count < 2 || !foundNegative || !foundPositive) {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                }

                // Newton step; in the example above the step is 0, so the result is 1.1 - 1 = 0.1.
                double dOldGuess = sum / over;
                initialGuess = initialGuess - dOldGuess;

                if (Math.Abs(dOldGuess) < CCLOSE) {
                    return new ExcelCalcValue(initialGuess - 1.0);
                }
                // An iterate near zero means a rate near -100 percent, which is reported as #NUM!.
                if (Math.Abs(initialGuess) < CCLOSE) {
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
                }
            }
            return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));


        }


        /// <summary>
        /// Only the first parameter, the values, may be an enumerable list.
        /// </summary>
        public override bool CanParameterBeEnumerable(int parameterIndex)
        {
            return parameterIndex == 0;
        }


        #endregion //Methods	



        #region Passed From IF implementaiton



        #region Function Properties

        /// <summary>
        /// Gets the Function Name for UltraCalcFunctionIRR 
        /// </summary>
        ///<value>'irr'</value>
        /// <seealso cref="UltraCalcFunctionIRR"></seealso>
        public override string Name
        { get { return "irr"; } }

        /// <summary>
        /// Returns the minimum number of arguments for the Function 
        /// </summary>
        ///<value>1</value>
        /// <seealso cref="UltraCalcFunctionIRR"></seealso>
        public override int MinArgs
        { get { return 1; } }

        /// <summary>
        /// Returns the maximum number of arguments for the Function 
        /// </summary>
        ///<value>2</value>
        /// <seealso cref="UltraCalcFunctionIRR"></seealso>
        public override int MaxArgs
        { get { return 2; } }

        #endregion //Function Properties	



        #endregion
    }
}
