using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// This function returns the individual term binomial distribution probability i.e. the probability that there will be a specific number of successes computed from the number of trials. 
    /// For problems involving this function, each trial is assumed to have two possible outcomes (success or failure), and each trial is a success is assumed to be the same. 
    /// The trials are also assumed to be independent. 
    /// </summary>
    internal class UltraCalcFunctionBinomDist : BuiltInFunctionBase
    {
        /// <summary>
        /// Arguments come off the stack in reverse order, so the last spreadsheet argument (the
        /// cumulative flag) is popped first and the first (number of successes) is popped last.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue returnValue = numberStack.Pop();
            if (returnValue.IsError)
                return new ExcelCalcValue(returnValue.ToErrorValue());
            bool resultType = returnValue.ToBoolean();

            returnValue = numberStack.Pop();
            if (returnValue.IsError)
                return new ExcelCalcValue(returnValue.ToErrorValue());
            double probability = returnValue.ToDouble();

            returnValue = numberStack.Pop();
            if (returnValue.IsError)
                return new ExcelCalcValue(returnValue.ToErrorValue());
            // Trial and success counts are truncated toward zero by the cast, so 10.9 trials
            // counts as 10.
            int trials = (int)returnValue.ToDecimal();

            returnValue = numberStack.Pop();
            if (returnValue.IsError)
                return new ExcelCalcValue(returnValue.ToErrorValue());
            int numberSuccess = (int)returnValue.ToDecimal();

            // A cumulative request sums every term from 0 up to the success count; otherwise the
            // range collapses to that single count.
            return BinomDist(trials, probability, resultType ? 0 : numberSuccess, numberSuccess);
        }

        /// <summary>
        /// Sums the mass function over numberLower through numberUpper inclusive; out-of-range
        /// bounds or a probability outside 0 to 1 give #NUM.
        /// </summary>
        internal static ExcelCalcValue BinomDist(int trials, double probability, int numberLower, int numberUpper)
        {
            if (numberLower < 0 || numberLower > trials || probability < 0 || probability > 1 || numberLower > numberUpper || numberUpper > trials)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            double result = 0;

            // this is an arbitratry breaking point where using the binomial cumulative distribution function becomes a problem
            // (specifically, using the binomial probability mass function)
            // by the limits of tests (in comparison to Excel), this appears to be highest value to run troublefree and give valid results
            if (trials >= 1030)
                result = CalculateBinomDist(trials, numberLower, numberUpper, probability);
            else
                for (int index = numberLower; index <= numberUpper && !double.IsNaN(result); result += BinomialProbabilityMass(index, trials, probability), index++)
                {
                }

            // NaN can come from an overflowing term in the direct sum, and it ends the loop early,
            // so it is reported as #NUM rather than returned.
            if (double.IsNaN(result))
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));
            return new ExcelCalcValue(result);
        }

        /// <summary>
        /// Computes C(trials, number) * p^number * (1-p)^(trials-number); for example 3 trials, 1
        /// success, p 0.5 gives 3 * 0.5 * 0.25 = 0.375.
        /// </summary>
        internal static double BinomialProbabilityMass(int number, int trials, double probability)
        {
            double returnValue = UltraCalcFunctionCombin.Combinations(trials, number, false);

            return returnValue * Math.Pow(probability, number) * Math.Pow(1 - probability, trials - number);
        }

        /// <summary>
        /// Works with relative weights anchored at 1.0 for the mode k, so no large factorial or
        /// tiny power is ever formed, and divides by the total weight at the end to normalize.
        /// </summary>
        private static double CalculateBinomDist(int trials, int numberLower, int numberUpper, double probability)
        {
            double result = 0;

            //This algorithm starts to find the maximum k  where it is the number of true with the trials and probablity 
            //and update the group counter and the size of wanted values in the low and upper values.
            //Then compute the binomial pdf for the value smaller than it in decreasing order from k which is maximum and update the group counter. 
            //if it is in the range of low and upper than update the size of wanted range.
            //Computer the binomial pdf for the value larger than it in increasing order from k which is maximum and update the group counter. 
            //if it is in the range of low and upper than update the size of wanted range
            double epsilon = Math.Pow(10, -12);
            double group = 0, groupOfWanted = 0;
            int lowValue = numberLower, upperValue = numberUpper;
            int trueNum = trials;
            double probValue = probability;
            // k is trials * p truncated, for example 1500 trials at 0.3 gives 450, the point where
            // the mass is largest.
            int k = (int)(trueNum * probValue);

            group++;
            if ((lowValue <= k) && (k <= upperValue))
                groupOfWanted++;

            double probOfK = 1.0;
            bool isOk = false;
            int countOne = k + 1;
            while (!isOk && countOne <= trueNum)
            {
                // Ratio P(i)/P(i-1) = (n-i+1)p / (i(1-p)) turns each previous weight into the next
                // one without factorials.
                double updateProb = probOfK * (trueNum - countOne + 1) * probValue / (countOne * (1 - probValue));
                group += updateProb;
                if (lowValue <= countOne && countOne <= upperValue)
                    groupOfWanted += updateProb;
                // The walk stops once a weight falls to 1e-12 of the mode's, since later terms
                // only get smaller.
                if (updateProb <= epsilon)
                    isOk = true;
                probOfK = updateProb;
                countOne++;
            }
            probOfK = 1.0;
            isOk = false;
            countOne = k - 1;
            while (!isOk && countOne >= 0)
            {
                // The inverse ratio P(i)/P(i+1) = (i+1)(1-p) / ((n-i)p) steps down from the mode.
                double updateProb = probOfK * (countOne + 1) * (1 - probValue) / ((trueNum - countOne) * probValue);
                group += updateProb;
                if (lowValue <= countOne && countOne <= upperValue)
                    groupOfWanted += updateProb;
                if (updateProb <= epsilon)
                    isOk = true;
                probOfK = updateProb;
                countOne--;
            }
            // group approximates the total of all relative weights, so this ratio is the
            // probability of the wanted range.
            result = groupOfWanted / group;
            return result;
        }

        public override string Name
        {
            get { return "binomdist"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 4; }
        }
    }
}
