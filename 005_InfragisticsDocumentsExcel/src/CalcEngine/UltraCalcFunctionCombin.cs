/*
 * Computes COMBIN, the number of ways to choose numberChosen items from number. It also provides
 * the Combinations helper that COMBINA, BINOMDIST and CRITBINOM call. Evaluate pops both
 * arguments, truncates them to integers and rejects invalid pairs before calling Combinations.
 * Combinations divides factorials while number fits the factorial range of double. Otherwise it
 * calls LargeCombinations, which builds the result as a chain of ratios using two per-thread
 * scratch stacks.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionCombin : BuiltInFunctionBase
    {
        /// <summary>
        /// Scratch stack of k values for LargeCombinations, paired with the n stack below.
        /// ThreadStatic gives each thread its own instance, which is created on first use and
        /// cleared on each later call.
        /// </summary>
        [ThreadStatic]
        static Stack<int> _tempKs = null;
        [ThreadStatic]
        static Stack<int> _tempNs = null;

        /// <summary>
        /// Arguments come off the stack last-first, so numberChosen is popped before number.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue numberChosenValue = numberStack.Pop();

            if (numberChosenValue.IsError)
                return new ExcelCalcValue(numberChosenValue.ToErrorValue());

            decimal numberChosen = numberChosenValue.ToDecimal();

            ExcelCalcValue numberValue = numberStack.Pop();

            if (numberValue.IsError)
                return new ExcelCalcValue(numberValue.ToErrorValue());

            decimal number = numberValue.ToDecimal();

            // Casting truncates toward zero, so 5.9 and 2.7 act as 5 and 2. The negativity test
            // uses the decimal values, so -0.5 is rejected even though it would truncate to 0.
            int numberChosenCounter = (int)numberChosen;
            int numberCounter = (int)number;

            // NOTE: If the argument number is less than zero Microsoft Excel returns an error number.
            //       However if the numberChosen is zero Microsoft Excel returns 1, even if 
            //       the argument number is zero.
            if (number < 0 || numberChosen < 0 || numberCounter < numberChosenCounter)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            // Example: number 5 and numberChosen 2 give 120 / (2 · 6) = 10.
            double combinationsResult = Combinations(numberCounter, numberChosenCounter, false);

            if (double.IsNaN(combinationsResult))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            return new ExcelCalcValue(combinationsResult);
        }

        /// <summary>
        /// With withRepetitions the pool grows to number + numberChosen − 1, which lets COMBINA
        /// reuse the same formula. Factorial returns 1 for zero or negative input.
        /// </summary>
        internal static double Combinations(int number, int numberChosen, bool withRepetitions)
        {
            if (withRepetitions)
                number = number + numberChosen - 1;

            if (number <= 170) // fact(170) represents the boundary of double data type
            {
                double numerator = UltraCalcFunctionFact.Factorial(number, 1);
                double chosenFact = UltraCalcFunctionFact.Factorial(numberChosen, 1);
                int numberLessNumberChosen = number - numberChosen;
                double denominator = UltraCalcFunctionFact.Factorial(numberLessNumberChosen, 1);

                return numerator / (chosenFact * denominator);
            }
            else // when number is bigger than 170, calculate the number with another method to avoid the bondary problem
            {
                return LargeCombinations(number, numberChosen);
            }
        }

        /// <summary>
        /// Uses C(n,k) = n/k · C(n−1,k−1) and replaces k by n−k whenever k exceeds n/2, so fewer
        /// steps are needed. Each pair is pushed while descending, then multiplied back up from the
        /// smallest pair. Example n=5, k=2: it pushes (5,2) and (4,1); the pops give 4·1/1 = 4,
        /// then 5·4/2 = 10.
        /// </summary>
        private static double LargeCombinations(int n, int k)
        {
            if (k > n)
                return double.NaN;

            // Reusing the per-thread stacks avoids an allocation per call. Clear removes anything
            // left from an earlier call on the same thread.
            if (_tempKs == null)
                _tempKs = new Stack<int>();
            else
                _tempKs.Clear();

            if (_tempNs == null)
                _tempNs = new Stack<int>();
            else
                _tempNs.Clear();

            double combinations = 1;

            while (k > 0)
            {
                // The swap can fire again after decrements; for example n=4, k=3 becomes k=1.
                if (k > n / 2)
                    k = n - k;
                else
                {
                    _tempKs.Push(k);
                    _tempNs.Push(n);
                    n--;
                    k--;
                }
            }

            while (_tempNs.Count > 0)
            {
                int tempN = _tempNs.Pop();
                int tempK = _tempKs.Pop();

                combinations = ((double)tempN * combinations) / (double)tempK;
            }

            return combinations;
        }

        public override string Name
        {
            get { return "combin"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }
    }
}
