/*
 * Computes per-value outlier flags with the interquartile-range rule. GetDataOutliers drops NaN
 * values and sorts the rest, then takes the 25th and 75th percentiles from
 * GetPercentileOnSortedData. GetOutliers then marks every value outside the range from Q1 -
 * 1.5*IQR to Q3 + 1.5*IQR.
 */
using System;


using Double = System.Double;

namespace Infragistics.ReportPlus.DataLayer.Engine.Analytics
{
	/*for use in OutliersProcessor*/

	public class PercentilesSupport
	{

		/// <summary>
		/// Reads the first length values, drops NaN entries and sorts what is left, so the
		/// percentile code sees only real numbers.
		/// </summary>
		public static double[] SortAndCleanData(double[] data, int length)
		{
			DoubleArrayBackedList array = new DoubleArrayBackedList(length);
			for (int i = 0; i < length; i++)
			{
				double value = data[i];
				if (!double.IsNaN(value))
					array.Add(value);
			}
			double[] validData = array.GetBackingArray();
			return NativeDataLayerUtility.SortDoubleArray(validData, true, validData.Length);
		}

		public static double[] GetDataOutliers(double[] data, int length)
		{
			double[] sorted = SortAndCleanData(data, length);
			// With zero or one real value there is no spread, so NaN bounds make GetOutliers flag
			// nothing.
			if (sorted.Length <= 1) return GetOutliers(data, length, double.NaN, double.NaN);
				
			double quartile1 = GetPercentileOnSortedData(sorted, 25.0);
			double quartile3 = GetPercentileOnSortedData(sorted, 75.0);
			double IQR = quartile3 - quartile1;
			double lowerBound = quartile1 - 1.5 * IQR;
			double upperBound = quartile3 + 1.5 * IQR;
			return GetOutliers(data, length, lowerBound, upperBound);
		}


		private static double[] GetOutliers(double[] data, int length, double lowerBound, double upperBound)
		{
			double[] outliers = new double[length];
			for (int i = 0; i < length; i++)
			{
				double value = data[i];
				// A value is reported only when it is a real number lying strictly outside the
				// bounds; NaN values and in-range values become NaN.
				if (double.IsNaN(value) || double.IsNaN(lowerBound) || (value >= lowerBound && value <= upperBound))
				{
					outliers[i] = double.NaN;
				}
				else
				{
					outliers[i] = data[i];
				}
			}
			return outliers;
		}

		/// <summary>
		/// Interpolates linearly between neighbouring sorted values at the 1-based position
		/// p/100*(count-1)+1. Example for 1,2,3,4,5: the 25th percentile sits at position 2 and
		/// gives 2, the 75th sits at position 4 and gives 4, so IQR is 2 and the bounds are -1 and
		/// 7.
		/// </summary>
		public static double GetPercentileOnSortedData(double[] sorted, double percentile)
		{
			int count = sorted.Length;
			if (percentile >= 100f)
			{
				return sorted[sorted.Length - 1];
			}
			double value = (count + 1) * percentile / 100;
			double first = 0d;
			double second = 0d;
			double valueAccurate = percentile / 100 * (count - 1) + 1;
			// When (count+1)*p/100 is below 1, the first two values are used with the same
			// interpolation portion; for 2 values and p = 25 that gives s0 + 0.25*(s1 - s0).
			if (value < 1.0)
			{
				first = sorted[0];
				second = sorted.Length > 1 ? sorted[1] : first;
			}
			else
			{
				int fullValue = (int)Math.Floor(valueAccurate);
				first = sorted[fullValue - 1];
				second = sorted.Length > fullValue ? sorted[fullValue] : first;
			}

			if (first == second)
			{
				return first;
			}

			double portion = valueAccurate - Math.Floor(valueAccurate);
			return first + portion * (second - first);
		}
	}
}
