/*
 * Solves for the per-period rate by Newton's method on the annuity equation fv + pmt(1 +
 * r·type)((1+r)^n - 1)/r + pv(1+r)^n = 0. Arguments are popped in reverse order: the guess first,
 * then type, fv, pv, pmt and term last. At most 40 steps are taken before #NUM! is returned.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Implementation of RATE function.
    /// </summary>
	internal class UltraCalcFunctionRate : BuiltInFunctionBase
    {
        // 1. Constants

        private const int ITMAX = 110;
        private const double CEPS = 1E-10;


        // 2. Methods

        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {

            // 1. Initialize

            double fv = 0.0;
            double pv = 0.0;
            double pmt = 0.0;
            double term = 0.0;
            int iType = 0;
            double dblGuess = 0.1;


            // 2. Check 

            if (argumentCount < 3 || argumentCount > 6) {
                // Argument counts outside 3 to 6 give #VALUE!.
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }


            // 3. Compute guess

            if (argumentCount == 6) {
                // The optional guess keeps its default of 0.1 when fewer than six arguments are
                // given.
                ExcelCalcValue guessValue = numberStack.Pop();
                if (!guessValue.ToDouble(out dblGuess))
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            }


            // 4. Parse type

            if (argumentCount >= 5) {
                iType = numberStack.Pop().ToInt();

                // Type selects the payment timing, and only 0 or 1 is accepted; anything else is
                // #VALUE!.
                if (iType < 0 || iType > 1)
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));
            }


            // 5. Parse future value

            if (argumentCount >= 4 && !numberStack.Pop().ToDouble(out fv))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));


            // 6. Check and parse arguments

            if (argumentCount >= 3) {

                // Parse arguments
                if (!numberStack.Pop().ToDouble(out pv) ||
                    !numberStack.Pop().ToDouble(out pmt) ||
                    !numberStack.Pop().ToDouble(out term))
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

                // Check duration
                if (term <= 0)
                    return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            }


            // 7. Compute using the Newton-Raphson method

            Func<double, double> funcGuessf = delegate(double guess) {
                // Residual of the annuity equation at guess, zero at the sought rate. Example:
                // term 1, pmt 0, pv -100, fv 110 gives 110 - 100(1 + r), which is zero at r = 0.1.
                return (fv + pmt * (1.0 + guess * iType) *
                       (Math.Pow(1.0 + guess, term) - 1.0) / guess + pv * Math.Pow(1.0 + guess, term));
            };

            Func<double, double> funcDerivative = delegate (double guess) {
                // Derivative of the residual with respect to the rate; the exponent term - 1 +
                // type accounts for the (1 + r·type) factor for both allowed types.
                return (pmt * (term * guess * Math.Pow(1.0 + guess, (term - 1.0 + iType)) - Math.Pow(1.0 + guess, term) + 1.0) / (guess * guess) + term * pv * Math.Pow(1.0 + guess, (term - 1.0)));
            };


            double newGuess = dblGuess;

            for (int i = 0; i < 40; i++) {

                double funcResult = funcGuessf(newGuess);
                double derivative = funcDerivative(newGuess);

                // A vanishing slope ends the search, which then falls through to #NUM!.
                if (Math.Abs(derivative) <= Double.Epsilon)
                    break;
                

                // Newton step; in the example above, starting at 0.1 the residual is 0, so
                // nextGuess stays 0.1.
                double nextGuess = newGuess - funcResult / derivative;

                // Converged when successive iterates differ by at most 1e-8; the newer iterate is
                // returned as the rate.
                if ((Math.Abs(nextGuess - newGuess)) <= 0.00000001) {
                    return new ExcelCalcValue(nextGuess);
                }

                newGuess = nextGuess;
            }

            // Reached after 40 steps without convergence or after a zero derivative.
            return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
        }



		#region Passed From IF implementaiton

		#region Function Properties

		/// <summary>
		/// Gets the Function Name for UltraCalcFunctionRATE 
		/// </summary>
		///<value>'rate'</value>
		/// <seealso cref="UltraCalcFunctionRate"></seealso>
		public override string Name
		{ get { return "rate"; } }

		/// <summary>
		/// Returns the minimum number of arguments for the Function 
		/// </summary>
		///<value>3</value>
		/// <seealso cref="UltraCalcFunctionRate"></seealso>
		public override int MinArgs
		{ get { return 3; } }

		/// <summary>
		/// Returns the maximum number of arguments for the Function 
		/// </summary>
		///<value>6</value>
		/// <seealso cref="UltraCalcFunctionRate"></seealso>
		public override int MaxArgs
		{ get { return 6; } }

        #endregion //Function Properties	

		#endregion
    }
}
