/*
 * Counts non-empty values into one slot that starts at 0. NaN numbers are skipped, and object
 * input skips null and boxed NaN doubles.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotAggregatorCountNonEmpty : IPivotAggregator
	{
		public int GetRequiredSpace() { return 1; } // # of elements

		public void StartAggregation(double[] data, int position)
		{
			data[position] = 0.0;
		}

		public void Aggregate(double value, double[] data, int position)
		{
			if (double.IsNaN(value))
				return; // nothing to do
			
			data[position] =  data[position] + 1.0;
		}

		public void AggregateObject(object value, double[] data, int position)
		{
			// A boxed double counts as empty only when it is NaN, and any other object only when
			// it is null.
			if (value is double ? double.IsNaN(NativeDataLayerUtility.ToDouble(value)) : value == null)
				return;
			
			data[position] = data[position] + 1.0;
		}

		public double EndAggregation(double[] data, int position)
		{
			return data[position];
		}
	}
}
