/*
 * Computes CRITBINOM, the smallest number of successes whose cumulative binomial probability
 * reaches alpha. After popping and validating the three arguments, Evaluate sums exact probability
 * terms from zero upward. For 1030 trials or more it calls CriticalBinomAlg2 instead. That method
 * guesses a starting count from a normal-style formula and weighs it with mode-centred relative
 * probabilities, as BINOMDIST does for large trial counts. It then steps the count up or down
 * until the cumulative value straddles alpha.
 */
using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal class UltraCalcFunctionCritBinom : BuiltInFunctionBase
    {
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // Arguments come off the stack last-first: alpha, then probability, then trials, which
            // is truncated.
            ExcelCalcValue probabilityValue = numberStack.Pop();
            if (probabilityValue.IsError)
                return new ExcelCalcValue(probabilityValue.ToErrorValue());

            double alpha = probabilityValue.ToDouble();

            probabilityValue = numberStack.Pop();
            if (probabilityValue.IsError)
                return new ExcelCalcValue(probabilityValue.ToErrorValue());

            double probability = probabilityValue.ToDouble();

            probabilityValue = numberStack.Pop();
            if (probabilityValue.IsError)
                return new ExcelCalcValue(probabilityValue.ToErrorValue());

            int trials = (int)probabilityValue.ToDecimal();

            if (trials < 0 || probability <= 0 || probability >= 1 || alpha <= 0 || alpha >= 1)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Num));

            int critBinom = 0;

            // this is an arbitratry breaking point where critbinom becomes a problem
            // this appears to be the highest number of trials that runs trouble free and gives valid results
            if (trials >= 1030)
            {
                critBinom = CriticalBinomAlg2(trials, probability, alpha);
            }
            else
            {
                double cumulative;
                // Example: trials 2, probability 0.5, alpha 0.5. k=0 adds 0.25, then k=1 adds 0.5,
                // reaching 0.75 ≥ 0.5, so 1 is returned.
                for (cumulative = 0; critBinom <= trials; critBinom++)
                {
                    cumulative += UltraCalcFunctionBinomDist.BinomialProbabilityMass(critBinom, trials, probability);

                    if (cumulative >= alpha)
                        break;
                }
            }

            return new ExcelCalcValue(critBinom);
        }

        private static int CriticalBinomAlg2(int trials, double probability, double alpha)
        {
            double upperPDF, lowerCDF, lowerPDF;
            double epsilon = Math.Pow(10, -12);
            // min is trials · probability truncated, the starting point of both walks below.
            int min = (int)(trials * probability);

            // a = sqrt(ln(1/alpha²)) feeds a rational expression, and the result is used as the
            // offset z in np + z·sqrt(np(1−p)). The two branches mirror each other around alpha =
            // 0.5.
            if (alpha <= 0.5)
            {
                double a = Math.Sqrt(Math.Log(1 / (alpha * alpha)));
                upperPDF = -a + ((2.515517 + 0.802853 * a + 0.010328 * a * a) / (1 + 1.432788 * a + 0.189269 * a * a + 0.001308 * a * a * a));
            }
            else
            {
                double a = Math.Sqrt(Math.Log(1 / Math.Pow(1 - alpha, 2)));
                upperPDF = a - ((2.515517 + 0.802853 * a + 0.010328 * a * a) / (1 + 1.432788 * a + 0.189269 * a * a + 0.001308 * a * a * a));
            }

            // The starting guess is clamped to the range 0..trials.
            int upper = (int)Math.Floor(trials * probability + upperPDF * Math.Sqrt(trials * probability * (1 - probability)));
            upper = upper < 0 ? 0 : upper;
            upper = upper > trials ? trials : upper;

            // group sums every relative weight, groupLC the weight at exactly upper, and groupLE
            // the weight at or below upper. min itself starts with weight 1.
            double group = 0, groupLC = 0, groupLE = 0;
            double probOfK = 1.0;
            bool isOk = false;
            int currentNo = min + 1;

            group++;
            if (min == upper)
                groupLC++;
            if (min <= upper)
                groupLE++;

            // Walks upward from min, deriving each weight from the previous one by (trials − k +
            // 1)·p / (k·(1 − p)). It stops once a weight falls to 1e-12 or k passes trials.
            while (!isOk && currentNo <= trials)
            {
                double updateProb = probOfK * (trials - currentNo + 1) * probability / (currentNo * (1 - probability));
                group += updateProb;
                if (currentNo == upper)
                    groupLC += updateProb;
                if (currentNo <= upper)
                    groupLE += updateProb;
                if (updateProb <= epsilon)
                    isOk = true;
                probOfK = updateProb;
                currentNo++;
            }
            probOfK = 1.0;
            isOk = false;
            currentNo = min - 1;
            // Walks downward from min with the inverse ratio (k + 1)(1 − p) / ((trials − k)·p),
            // stopping at 1e-12 or below zero.
            while (!isOk && currentNo >= 0)
            {
                double updateProb = probOfK * (currentNo + 1) * (1 - probability) / ((trials - currentNo) * probability);
                group += updateProb;
                if (currentNo == upper)
                    groupLC += updateProb;
                if (currentNo <= upper)
                    groupLE += updateProb;
                if (updateProb <= epsilon)
                    isOk = true;
                probOfK = updateProb;
                currentNo--;
            }
            // Dividing by group normalizes the sums. lowerCDF then holds the probability at upper,
            // lowerPDF the cumulative probability up to upper, and cdfMinusPdf the cumulative
            // probability up to upper − 1.
            lowerCDF = groupLC / group;
            lowerPDF = groupLE / group;
            double cdfMinusPdf = lowerPDF - lowerCDF;
            // The search ends when the cumulative value up to upper − 1 is below alpha and the
            // value up to upper reaches it, so upper is the smallest qualifying count. Any other
            // combination, such as cdfMinusPdf exactly equal to alpha, returns 0.
            while (!(cdfMinusPdf < alpha && lowerPDF >= alpha))
            {
                // Both below alpha: upper moves up one, the cumulative values shift forward, and
                // the next single-value probability is derived from the current one by a ratio.
                if (cdfMinusPdf < alpha && lowerPDF < alpha)
                {
                    double newProb = lowerCDF * (trials - upper) * probability / upper / (1 - probability);
                    cdfMinusPdf = lowerPDF;
                    lowerPDF += newProb;
                    lowerCDF = newProb;
                    upper++;
                }
                else if (cdfMinusPdf > alpha && lowerPDF > alpha)
                {
                    // Both above alpha: upper moves down one, and the cumulative values shift
                    // back.
                    double newProb = lowerCDF * upper * (1 - probability) / (trials - upper + 1) / probability;
                    lowerPDF = cdfMinusPdf;
                    cdfMinusPdf -= lowerCDF;
                    lowerCDF = newProb;
                    upper--;
                }
                else
                    return 0;
            }
            return upper;
        }

        public override string Name
        {
            get { return "critbinom"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }
    }
}
