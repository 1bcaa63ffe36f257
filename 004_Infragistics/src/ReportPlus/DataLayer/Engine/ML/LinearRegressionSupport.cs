/*
 * Fits a least-squares line to paired x and y values and evaluates it at each observed position
 * and at forecastCount further x positions. Pairs in which either value is NaN are dropped before
 * the sums are taken. The fitted values, intercept, slope and R squared are returned in a
 * LinearRegressionResult whose lower and upper bands are null.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine.ML
{
    // ----------------------------------------------------------------------
    //  LinearRegressionSupport
    //
    //  Least-squares linear regression used to extend a forecast trend.
    // ----------------------------------------------------------------------
    public class LinearRegressionSupport
    {
        private static ILogger logger = LoggerFactory.Instance.GetLogger("LinearRegressionSupport");

        /// <summary>
        /// With null xValues, x defaults to 0, 1, 2, ... across all valueCount + forecastCount
        /// positions; a supplied xValues needs that many entries, because every position is
        /// evaluated. For x 0, 1, 2 and y 1, 3, 5: n = 3, sxy = 13, sx = 3, sy = 9 and sxx = 5, so
        /// slope = (39 - 27) / (15 - 9) = 2 and the intercept is 3 - 2 * 1 = 1.
        /// </summary>
        public static LinearRegressionResult LinearRegression(double[] xValues, double[] yValues, int valueCount, int forecastCount)
        {
            int predictionCount = valueCount + forecastCount;
            
            if (xValues == null)
            {
                xValues = GetIncrementalValues(predictionCount, 0);
            }

            int n = 0;
            double[] fx = new double[valueCount], fy = new double[valueCount];
            // fx and fy keep the valid pairs packed at the front and n counts them, so the sums
            // below read only indices below n.
            for (int i = 0; i < valueCount; i++)
            {
                if (!double.IsNaN(xValues[i]) && !double.IsNaN(yValues[i]))
                {
                    fx[n] = xValues[i];
                    fy[n] = yValues[i];
                    n++;
                }
            }

            double sxy = SumXY(fx, fy, n);
            double sx = Sum(fx, n);
            double sy = Sum(fy, n);

            double sxx = SumSq(fx, n);

            double xmean = Sum(fx, n) / n; // avg x
            double ymean = Sum(fy, n) / n; // avg y
            // With no valid pairs n is 0, so the means and the slope are 0/0 and the intercept and
            // every fitted value become NaN.
            double slope = ((n * sxy) - (sx * sy)) / (n * sxx - sx * sx); //#coValues for beta
            double yInt = ymean - (slope * xmean); //#coValues for alpha

            //generate data using the co-values found above
            int length = predictionCount;
            double[] yyValues = new double[length];
            for (int i = 0; i < length; i++)
            {
                double xx = xValues[i];
                yyValues[i] = yInt + (slope * xx);
            }
            
            // R squared is measured over the first valueCount positions against the unfiltered
            // yValues, using the mean of only the valid y values.
            double rSquare = GetSquareR(yValues, yyValues, ymean, valueCount);
            
            return new LinearRegressionResult(yyValues, null, null, yInt, slope, rSquare);
        }

        /// <summary>
        /// Ratio of the fitted values' variation around the mean to the observed values' variation;
        /// for the exact fit above both sums are 8, giving 1.
        /// </summary>
        private static double GetSquareR(double[] yValues, double[] yyValues, double yMean, int n)
        {
            double total = 0, total2 = 0;

            for (int i = 0; i < n; i++)
            {
                double y = yValues[i];
                double yy = yyValues[i];
                total += Math.Pow(y - yMean, 2);
                total2 += Math.Pow(yy - yMean, 2);
            }

            return total2 / total;
        }

        /// <summary>
        /// Returns start, start + 1, ..., start + length - 1.
        /// </summary>
        private static double[] GetIncrementalValues(int length, int start)
        {
            double[] result = new double[length];
            for (int i = 0; i < length; i++)
            {
                result[i] = start+i;
            }
            return result;
        }

        private static double Sum(double[] values, int length)
        {
            double sum = 0;
            for (int i = 0; i < length; i++)
            {
                double val = values[i];
                
                // Sums skip NaN; LinearRegression passes only the pairs where neither value is NaN.
                if(!double.IsNaN(val)) {
                    sum += values[i];
                }
            }
            return sum;
        }

        private static double SumSq(double[] values, int length)
        {
            double sum = 0;
            for (int i = 0; i < length; i++)
            {
                double val = values[i];

                if (!double.IsNaN(val))
                {
                    sum += val * val;
                }
            }
            return sum;
        }

        /// <summary>
        /// Adds x * y over the first length positions, skipping any position where either value is
        /// NaN.
        /// </summary>
        private static double SumXY(double[] xValues, double[] yValues, int length)
        {
            double sum = 0;
            
            for (int i = 0; i < length; i++)
            {
                double xVal = xValues[i], yVal = yValues[i];

                if (!double.IsNaN(xVal) && !double.IsNaN(yVal))
                {
                    sum += xVal * yVal;
                }
            }
            
            return sum;
        }
    }

    /// <summary>
    /// Holds the regression output: values is the fitted line at every position, alpha the
    /// intercept, beta the slope and r2 the R squared. LinearRegression leaves lowerValues and
    /// upperValues null.
    /// </summary>
    public class LinearRegressionResult
    {
        public double[] values;
        public double[] lowerValues;
        public double[] upperValues;
        public double alpha;
        public double beta;
        public double r2;


        internal LinearRegressionResult(double[] v, double[] l, double[] u, double a, double b, double r)
        {
            values = v;
            lowerValues = l;
            upperValues = u;
            alpha = a;
            beta = b;
            r2 = r;
        }
    }
}
