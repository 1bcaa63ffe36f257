/*
 * Fits additive Holt-Winters triple exponential smoothing to a series and extends it by a number
 * of forecast points. The public TripleExponentialSmoothing wraps the private fitting routine in
 * an objective that scores a given alpha, beta and gamma by the residual standard deviation.
 * NelderMeadOptimize searches that three-parameter space from four fixed starting points, and the
 * best point is used for one final fit that includes the forecasts. The fitting routine seeds its
 * level, trend and seasonal state from GetInitialTrend and GetInitialSeasonalComponents, and the
 * remaining private methods supply the vector arithmetic and statistics that the optimizer and the
 * fit need.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine.ML
{
    // ----------------------------------------------------------------------
    //  ForecastingETS
    //
    //  Triple exponential smoothing whose parameters are obtained with
    //  Nelder-Mead optimization. The HW result's `dev` array is never
    //  populated and is always null; only residualsStdDev is computed.
    // ----------------------------------------------------------------------
    public class ForecastingETS
    {
        private static ILogger logger = LoggerFactory.Instance.GetLogger("ForecastingETS");

        // Find the parameters of triple exponential smoothing
        // that will result in the smallest residuals.
        public static HWResult TripleExponentialSmoothing(double[] series, int seriesCount, int seasonLength, int predictionCount)
        {
            int seriesLen = seriesCount;
            // Objective for the optimizer. Any parameter outside the open interval (0, 1) scores
            // double.MaxValue, so such a point always ranks as worse than any real fit. Otherwise
            // the score is the residual standard deviation of a fit on a fresh copy of the first
            // seriesLen values.
            DoubleForObjectBlock f = delegate(object p) {
                double[] arr = (double[])p;
                double alpha = arr[0], beta = arr[1], gamma = arr[2];

                if (alpha <= 0 || alpha >= 1 ||
                   beta <= 0 || beta >= 1 ||
                   gamma <= 0 || gamma >= 1)
                {
                    return double.MaxValue;
                }

                double[] subArr = new double[seriesLen];
                for (int i = 0; i < seriesLen; i++)
                {
                    subArr[i] = series[i];
                }

                HWResult fit = TripleExponentialSmoothing(subArr, seriesLen, seasonLength, predictionCount, alpha, beta, gamma, true);
                return fit.residualsStdDev;
            };

            // Four starting vertices for three parameters form the M = N + 1 simplex that
            // NelderMeadOptimize requires, so its null return for other shapes does not arise
            // here.
            CPList start = new CPList();
            start.Add(GetDoubleArray(.1, .01, .9));
            start.Add(GetDoubleArray(.9, .1, .1));
            start.Add(GetDoubleArray(.5, .2, .5));
            start.Add(GetDoubleArray(.1, .9, .1));


            NelderMeadResult res = NelderMeadOptimize(f, start);

            double[] xmin = res.parameters;
            double alpha = xmin[0], beta = xmin[1], gamma = xmin[2];

            // Refits with the chosen parameters to produce the returned fitted values, forecasts
            // and statistics.
            return TripleExponentialSmoothing(series, seriesCount, seasonLength, predictionCount, alpha, beta, gamma, true);
        }

        private static double[] GetDoubleArray(double a, double b, double c)
        {
            return new double[] { a, b, c };
        }

        // Triple exponential smoothing generates a "prediction" based on prior values in a time series data.
        private static HWResult TripleExponentialSmoothing(double[] series, int seriesCount, int seasonLength, int predictionCount, double alpha, double beta, double gamma, bool includeResiduals)
        {
            // yA holds one fitted value per input point, followed by predictionCount forecasts. s
            // is the seasonal state for each season position, indexed by i % seasonLength and
            // updated in place as the fit moves forward.
            int n = seriesCount;
            int valueCount = n + predictionCount;
            double[] yA = new double[valueCount];
            double a0 = 0, b = 0;

            //The seasonal tweaks of beginning
            double[] s = GetInitialSeasonalComponents(series, seriesCount, seasonLength);

            //residuals - the difference between the expected and actual values
            double SSE = 0;
            double[] residuals = new double[n];

            for (int i = 0; i < valueCount; i++)
            {
                if (i == 0)
                { // components initialization
                    // Point 0 only seeds the state: the level starts at the first value, the trend
                    // comes from GetInitialTrend, and yA[0] copies the input, so no smoothing
                    // update or residual is recorded for it.
                    a0 = series[0];
                    b = GetInitialTrend(series, seasonLength);
                    yA[0] = series[0];
                    continue;
                }

                if (i >= n)
                {  // future values
                    // m counts steps past the last observed point, so the first forecast at i = n
                    // uses m = 1. For example, with n = 12, seasonLength = 4 and i = 13, m = 2 and
                    // the seasonal term is s[1], the last value learned for that season position.
                    double m = i - n + 1;
                    yA[i] = a0 + m * b + s[i % seasonLength];
                }
                else
                {
                    double val = series[i];

                    if (double.IsNaN(val))
                    {
                        // A NaN observation after the first point is treated as 0, so it does not
                        // carry NaN into the level, trend or seasonal state.
                        val = 0;
                    }

                    // The previous level and this position's previous seasonal value are kept
                    // because the trend update needs the change in level, and both the level and
                    // seasonal updates need the old seasonal value.
                    double last_a0 = a0;
                    double last_s = s[i % seasonLength];

                    //a basic smoothing equation
                    a0 = alpha * (val - last_s) + (1 - alpha) * (a0 + b);

                    //exponential smoothing equation/trend factor
                    b = beta * (a0 - last_a0) + (1 - beta) * b;

                    //seasonality component
                    last_s = gamma * (val - a0) + (1 - gamma) * last_s;

                    // The fitted value is the sum of the components just updated with val, so the
                    // residual below compares the observation with a value that already
                    // incorporates it.
                    yA[i] = a0 + b + last_s;

                    //store seasonal component back
                    s[i % seasonLength] = last_s;

                    // the first few residuals are skipped, due to the lack of data in a
                    // small training set of statistics.
                    if (i > 2)
                    {
                        // residuals has length n. Entries 0 to 2 stay 0 yet still count toward
                        // StdDev, while SSE sums squares only from i = 3 onward.
                        double e = yA[i] - val;
                        SSE += e * e;
                        residuals[i] = e;
                    }
                }
            }

            // Both shown calls pass true, so the standard deviation is computed in each of them.
            double residualsStdDev = includeResiduals ? StdDev(residuals) : 0;
            double[] newDataA = yA;
            double[] devA = null;

            return new HWResult(newDataA, devA, SSE, residualsStdDev);
        }

        /// <summary>
        /// Averages, over one season, the change from each point to the point one season later
        /// divided by seasonLength, then divides by seasonLength again. For seasonLength 2 and
        /// series 1, 2, 3, 4 this gives ((3 - 1) / 2 + (4 - 2) / 2) / 2 = 1, a per-step slope of 1.
        /// </summary>
        private static double GetInitialTrend(double[] series, int seasonLength)
        {
            double sum = 0;
            for (int i = 0; i < seasonLength; i++)
            {
                sum += (series[i + seasonLength] - series[i]) / seasonLength;
            }
            return sum / seasonLength;
        }

        // Initialize the time series seasonal peaks and lows
        private static double[] GetInitialSeasonalComponents(double[] series, int seriesCount, int seasonLength)
        {
            double[] d = new double[seasonLength];
            int n = seriesCount;
            int seasons = n / seasonLength;
            if (seasons == 0)
            {
                return null;
            }
            double[] seasonSums = new double[seasons];
            for (int i = 0; i < seasons; i++)
            {
                // Sum skips NaN but the division is always by seasonLength, so a NaN affects that
                // season's mean as if it were 0.
                seasonSums[i] = Sum(series, seasonLength * i, seasonLength * i + seasonLength) / seasonLength;
            }

            // compute initial values
            for (int i = 0; i < seasonLength; i++)
            {
                double sum = 0;
                for (int j = 0; j < seasons; j++)
                {
                    sum += series[seasonLength * j + i] - seasonSums[j];
                }
                d[i] = sum / seasons;
            }

            return d;
        }

        /// <summary>
        /// Sums data from start inclusive to end exclusive, skipping NaN values.
        /// </summary>
        private static double Sum(double[] data, int start, int end)
        {
            double result = 0;
            for (int i = start; i < end; i++)
            {
                double val = data[i];

                if (!double.IsNaN(val))
                {
                    result += data[i];
                }
            }
            return result;
        }

        /// <summary>
        /// The element-wise helpers Add, Sub and Scale size their result by the first argument, so
        /// for Add and Sub y must be at least as long as x.
        /// </summary>
        private static double[] Add(double[] x, double[] y)
        {
            int length = x.Length;

            double[] z = new double[length];
            for (int i = 0; i < length; i++)
            {
                z[i] = x[i] + y[i];
            }
            return z;
        }

        private static double[] Sub(double[] x, double[] y)
        {
            int length = x.Length;
            double[] z = new double[length];
            for (int i = 0; i < length; i++)
            {
                z[i] = x[i] - y[i];
            }
            return z;
        }

        private static double[] Scale(double[] p, double scalar)
        {
            int n = p.Length;
            double[] result = new double[n];
            for (int i = 0; i < n; i++)
            {
                result[i] = scalar * p[i];
            }
            return result;
        }

        /// <summary>
        /// Averages every vertex except the one at index omit, dividing by M - 1 because exactly
        /// one vertex is left out; the optimizer reflects the worst vertex through this point.
        /// </summary>
        private static double[] Centroid(CPList s, int omit)
        {
            int M = s.Count;
            int N = ((double[])s[0]).Length;// # n-dimentional space where our triangle lives

            double[] sum = new double[N];
            for (int j = 0; j < N; j++)
            {
                // for each dimension, calculate the centroid    
                double obsv = 0;
                for (int i = 0; i < M; i++)
                {
                    if (i != omit)
                    {
                        // omit the required vertex
                        obsv += ((double[])s[i])[j];
                    }
                }
                sum[j] = obsv / (M - 1);

            }
            return sum;

        }

        /// <summary>
        /// Sample standard deviation with an n - 1 divisor, in which NaN entries are skipped in
        /// both sums but still counted in n. For values 1, 2, 3 the mean is 2, the squared
        /// differences sum to 2, and sqrt(2 / 2) = 1.
        /// </summary>
        private static double StdDev(double[] values)
        {
            int n = values.Length;
            double mean = Sum(values, 0, n) / n;
            double squaredDifferences = 0;

            for (int i = 0; i < n; i++)
            {
                double value = values[i];
                if (!double.IsNaN(value))
                {
                    squaredDifferences += Math.Pow(value - mean, 2);
                }
            }

            return Math.Sqrt(squaredDifferences / (n - 1));
        }

        /// <summary>
        /// Minimizes f over a simplex of M vertices in N dimensions. Each iteration ranks the
        /// vertices into highest score (hi), lowest (lo) and second highest (i2), and reflects hi
        /// through the centroid of the others. It then keeps the reflection, expands it, or
        /// contracts and possibly shrinks the whole simplex. It stops after 100 iterations or once
        /// the spread of the scores falls below 1e-6, and returns the lowest-scoring vertex.
        /// </summary>
        private static NelderMeadResult NelderMeadOptimize(DoubleForObjectBlock f, CPList start)
        {
            int evaluations = 0;

            int M = start.Count;
            int N = ((double[])start[0]).Length;// # n-dimentional space where our triangle lives
            
            // The caller's start arrays are copied into s, so every later vertex replacement works
            // on copies.
            CPList s = new CPList();
            double[] Fv = new double[M];
            for (int i = 0; i < M; i++)
            {
                double[] values = (double[])start[i];
                int length = values.Length;
                double[] subArr = new double[length];
                for (int j = 0; j < length; j++)
                {
                    subArr[j] = values[j];
                }
                s.Add(subArr);
            }

            if (M != N + 1)
            {
                return null;
            }

            for (int i = 0; i < M; i++)
            {
                //for each point next to target, evaluate the functon
                //while maintaining cache of solutions
                evaluations++;
                // Fv caches each vertex's score, and from here on a cached score is replaced only
                // together with its vertex.
                Fv[i] = f((double[])s[i]);
            }

            double sd = 0;
            int lo = 0, i2 = 0;
            const double tolerance = .000001;
            const int maxIter = 100;
            int k = 0;
            for (; k < maxIter; k++)
            {
                int hi = 0;

                for (int i = 0; i < M; i++)
                {
                    if (Fv[i] > Fv[hi])
                    {
                        hi = i;
                    }
                }

                lo = 0;
                for (int i = 0; i < M; i++)
                {
                    if (Fv[i] < Fv[lo])
                    {
                        lo = i;
                    }
                }

                // i2 starts at lo and takes the largest score strictly below Fv[hi]; when every
                // score ties, hi, lo and i2 are all 0.
                i2 = lo;
                for (int i = 0; i < M; i++)
                {
                    if (Fv[i] > Fv[i2] && Fv[i] < Fv[hi])
                    {
                        i2 = i;
                    }
                }

                double[] mid = Centroid(s, hi);
                double[] hiPoint = (double[])s[hi];

                // Reflection of the worst vertex through the centroid: mid + (mid - hi).
                double[] expanded = Add(mid, Scale(Sub(mid, hiPoint), 1));

                evaluations++;
                double fR = f(expanded); // # test expand of the target
                // The reflection is kept as it is when it scores at least as well as the second
                // highest vertex's score but no better than the best one.
                if (fR < Fv[i2] &&
                   fR >= Fv[lo])
                {
                    // #if fR between worst (i2) and lowest (lo)
                    Fv[hi] = fR;
                    s[hi] = expanded;
                }

                if (fR < Fv[lo])
                {
                    // reflection is the new best point, try expanding further
                    double[] e2 = Add(mid, Scale(Sub(expanded, mid), 2));
                    evaluations++;
                    double fEE = f(e2);

                    if (fEE < fR)
                    {
                        s[hi] = e2;
                        Fv[hi] = fEE;
                    }
                    else
                    {
                        s[hi] = expanded;
                        Fv[hi] = fR;
                    }
                }

                if (fR >= Fv[i2])
                {
                    //indicates a need to contract (reflection didn't help)
                    double[] contract;
                    // When the reflection beats only hi, the contraction lies halfway between mid
                    // and the reflected point; otherwise it lies halfway between mid and the worst
                    // vertex.
                    if (fR < Fv[hi] && fR >= Fv[i2])
                    {
                        contract = Add(mid, Scale(Sub(expanded, mid), 0.5)); // # test reflection was nonexistent or didn't help
                    }
                    else
                    {
                        contract = Sub(mid, Scale(Sub(mid, (double[])s[hi]), 0.5)); //    # reflect the other side
                    }

                    evaluations++;
                    double fC = f(contract);

                    if (fC < Fv[hi])
                    { // any improvement?
                        s[hi] = contract;
                        Fv[hi] = fC;
                    }
                    else
                    {
                        //# still stuck, must try to get out of local minimum
                        for (int i = 0; i < M; i++)
                        {
                            //# shrink all the values towards the best point, keep best
                            if (i != lo)
                            {
                                // Shrinks toward the best vertex and re-evaluates every moved
                                // vertex so that its cached value stays current.
                                s[i] = Add((double[])s[lo], Scale(Sub((double[])s[i], (double[])s[lo]), .5));
                                evaluations++;
                                Fv[i] = f(s[i]);
                            }
                        }

                    }
                }

                //# find the spread of the values
                double fMean = 0;
                for (int i = 0; i < M; i++)
                {
                    fMean += Fv[i];
                }

                double fAvg = fMean / Fv.Length;

                double sumOfSquareInterval = 0, count = Fv.Length;
                for (int i = 0; i < M; i++)
                {
                    sumOfSquareInterval += Math.Pow(Fv[i] - fAvg, 2);
                }
                sumOfSquareInterval = sumOfSquareInterval * (1 / (count + 1));

                sd = Math.Sqrt(sumOfSquareInterval);

                if (sd < tolerance)
                {
                    break;
                }

            }
            // lo is recomputed because the last iteration may have replaced or moved vertices
            // after lo was chosen.
            lo = 0;
            for (int i = 0; i < M; i++)
            {
                if (Fv[i] < Fv[lo])
                {
                    lo = i; //take lowest value
                }
            }


            double[] smallestParameters = (double[])s[lo];
            // k is the loop index at exit, which is the iteration that met the tolerance or 100 if
            // none did, and evaluations counts every call to f.
            return new NelderMeadResult(smallestParameters, k, evaluations, sd);
        }
    }

    // Simple struct like class to store the Nelder-Mead optimization result.

    internal class NelderMeadResult
    {
        public double[] parameters;
        public int k;
        public int evaluations;
        /// <summary>
        /// s holds the final score spread that was tested against the tolerance.
        /// </summary>
        public double s;

        public NelderMeadResult(double[] pValue, int kValue, int eValue, double sValue)
        {
            parameters = pValue;
            k = kValue;
            evaluations = eValue;
            s = sValue;
        }
    }

    /// <summary>
    /// data holds the fitted values followed by the forecasts, seriesCount + predictionCount
    /// entries in all, and sse is the sum of squared residuals from the fourth point on.
    /// </summary>
    public class HWResult
    {
        public double[] data;
        public double sse;
        public double[] dev;
        public double residualsStdDev;

        public HWResult(double[] dataValue, double[] devValue, double sseValue, double residualsStdDevValue)
        {
            data = dataValue;
            dev = devValue;
            sse = sseValue;
            residualsStdDev = residualsStdDevValue;
        }
    }
}
