/*
 * Sums non-NaN values into one slot that starts as NaN, so a cell with no values ends as NaN
 * rather than 0. Object input is ignored.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotAggregatorSum : IPivotAggregator
	{
		public int GetRequiredSpace() { return 1; } // Sum to compute sum

		public void StartAggregation(double[] data, int position)
		{
			data[position] = double.NaN;
		}

		public void Aggregate(double value, double[] data, int position)
		{
			if (double.IsNaN(value))
				return;
			
			double sum = data[position];
			// NaN still in the slot means no value yet, so the first value replaces it instead of
			// being added to NaN.
			if (double.IsNaN(sum))
			{
				// first time, not treating NaNs as values
				data[position] = value;
			}
			else
			{
				data[position] = sum + value;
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
