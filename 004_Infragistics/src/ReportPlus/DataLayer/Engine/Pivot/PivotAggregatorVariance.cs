/*
 * Computes sample variance online using three slots: count, running mean, and the sum of squared
 * deviations from the mean. Each value updates all three without the values being kept, and
 * EndAggregation divides that sum by count minus one.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotAggregatorVariance : IPivotAggregator
	{
		public int GetRequiredSpace() { return 3; } // # of elements, mean, var * (#-1)

		public void StartAggregation(double[] data, int position)
		{
			data[position] = double.NaN;
			data[position + 1] = double.NaN;
			data[position + 2] = double.NaN;
		}

		public void Aggregate(double value, double[] data, int position)
		{
			if (double.IsNaN(value))
				return;
			
			double N = data[position];
			if (double.IsNaN(N))
			{
				data[position] = 1.0; // first elem
				data[position + 1] = value;
				data[position + 2] = 0.0;
			}
			else
			{
				// http://en.wikipedia.org/wiki/Algorithms_for_calculating_variance#Online_algorithm
				double oldMean = data[position + 1];
				data[position] = N + 1.0;
				// The order of these lines matters: the new count is used for the mean, and the
				// next line uses both the old and the new mean. For example, values 2 then 4 move
				// the mean from 2 to 3, and the sum grows by (4-2)*(4-3) = 2.
				data[position + 1] = oldMean + (value - oldMean)/data[position];
				data[position + 2] = data[position + 2] + (value - oldMean)*(value - data[position + 1]);
			}
		}

		public void AggregateObject(object value, double[] data, int position)
		{
			// Nothing
		}

		public virtual double EndAggregation(double[] data, int position)
		{
			double N = data[position];
			// Fewer than two values, including none at all (count still NaN), gives 0.
			if (N > 1.0)
				return data[position + 2] / (N - 1.0);

			return 0.0;
		}
	}
}
