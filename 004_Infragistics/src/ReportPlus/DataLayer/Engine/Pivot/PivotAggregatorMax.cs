/*
 * Tracks the largest non-NaN value in one slot. The slot starts as NaN, which is also the result
 * when no value arrives, and object input is ignored.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotAggregatorMax : IPivotAggregator
	{
		public int GetRequiredSpace() { return 1; } // max value

		public void StartAggregation(double[] data, int position)
		{
			data[position] = double.NaN;
		}

		public void Aggregate(double value, double[] data, int position)
		{
			if (double.IsNaN(value))
				return;  // nothing to do  
			
			double d = data[position];
			// NaN in the slot marks the first value, which is taken without comparing.
			if (double.IsNaN(d) || value > d)
			{
				data[position] = value;
			}
		}

		public void AggregateObject(object value, double[] data, int position)
		{
			// Nothing
		}

		public double EndAggregation(double[] data, int position)
		{
			return data[position];
		}
	}
}
