/*
 * Computes a running mean for one pivot cell from two slots in a shared double array: a count and
 * a sum. Both start as NaN. The first non-NaN value sets them to 1 and that value, later values
 * add to them, and EndAggregation divides the sum by the count.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotAggregatorAvg : IPivotAggregator
	{
		public int GetRequiredSpace() { return 2; } // # of elements, sum

		public void StartAggregation(double[] data, int position)
		{
			data[position] = double.NaN;
			data[position + 1] = double.NaN;
		}

		public void Aggregate(double value, double[] data, int position)
		{
			if (double.IsNaN(value))
				return; //nothing to do
			
			double count = data[position];
			if (double.IsNaN(count))
			{
				data[position] = 1.0; // first elem
				data[position + 1] = value;
			}
			else
			{
				data[position] = count + 1.0;
				data[position + 1] = data[position + 1] + value; // sum
			}
		}

		public void AggregateObject(object value, double[] data, int position)
		{
			// Nothing
		}

		public double EndAggregation(double[] data, int position)
		{
			double count = data[position];
			// With no values added the count is still NaN, so the division below yields NaN. For
			// example, 2, 4 and 9 give count 3 and sum 15, so the result is 5.
			if (count == 0.0)
				return 0.0;

			return data[position + 1] / count;
		}
	}
}
