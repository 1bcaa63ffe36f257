/*
 * Takes the square root of the base class's sample variance, returning NaN when that variance is
 * NaN or zero, which includes a single value.
 */
using System;
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotAggregatorStdDev : PivotAggregatorVariance
	{
		public override double EndAggregation(double[] data, int position)
		{
			double d = base.EndAggregation(data, position);
			if (Double.IsNaN(d) || d == 0.0)
				return Double.NaN;
			
			return Math.Sqrt(d);
		}
	}
}
