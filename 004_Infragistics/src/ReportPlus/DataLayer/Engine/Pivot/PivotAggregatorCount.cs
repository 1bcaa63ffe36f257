/*
 * Counts values into one slot that starts at 0. Numeric input counts every call, including NaN.
 * Object input skips null and NaN doubles only when the aggregator was built with nonEmpty true.
 */
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotAggregatorCount : IPivotAggregator
	{
		private bool countNonEmpty;
		public PivotAggregatorCount() : this(false) { }
		public PivotAggregatorCount(bool nonEmpty)
		{
			this.countNonEmpty = nonEmpty;
		}

		public int GetRequiredSpace() { return 1; } // # of elements

		public void StartAggregation(double[] data, int position)
		{
			data[position] = 0.0;
		}

		public void Aggregate(double value, double[] data, int position)
		{
			data[position] =  data[position] + 1.0;
		}

		public void AggregateObject(object value, double[] data, int position)
		{
			if (countNonEmpty)
			{
				// A boxed double is empty only when it is NaN, and any other object only when it
				// is null, so an empty string still counts.
				if (value is double ? double.IsNaN(NativeDataLayerUtility.ToDouble(value)) : value == null)
					return;
			}
			
			data[position] = data[position] + 1.0;
		}

		public double EndAggregation(double[] data, int position)
		{
			return data[position];
		}
	}
}
