/*
 * Counts distinct non-null values for each pivot cell. A cell's single slot holds NaN until its
 * first value arrives, then an index into sets, which is this aggregator's own list of hash sets
 * shared by every cell it serves. EndAggregation returns the size of that cell's set.
 */
using System.Collections.Generic;
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotAggregatorCountDistinct : IPivotAggregator
	{
		/// <summary>
		/// Holds one HashSet for each cell that has received a value, in order of first use; a
		/// cell's slot stores its position in this list.
		/// </summary>
		private List<object> sets;
		public PivotAggregatorCountDistinct()
		{
			sets = new List<object>();
		}
		public int GetRequiredSpace() { return 1; } // number of set index

		public void StartAggregation(double[] data, int position)
		{
			data[position] =  double.NaN;
		}

		public void Aggregate(double value, double[] data, int position)
		{
			if (double.IsNaN(value))
				return;
			
			int setId;
			double setIndex = data[position];
			if (double.IsNaN(setIndex))
			{
				// The new set's index is the current list count, so the first cell to get a value
				// uses set 0 and the next uses set 1.
				setId = sets.Count;
				data[position] = setId;
				sets.Add(new HashSet<object>());
			}
			else
			{
				setId = (int) setIndex;
			}

			((HashSet<object>)sets[setId]).Add(NativeDataLayerUtility.ToObject(value));
		}

		public void AggregateObject(object value, double[] data, int position)
		{
			if (value == null)
				return;

			int setId;
			double setIndex = data[position];
			if (double.IsNaN(setIndex))
			{
				setId = sets.Count;
				data[position] = setId;
				sets.Add(new HashSet<object>());
			}
			else
			{
				setId = (int) setIndex;
			}

			((HashSet<object>)sets[setId]).Add(value);
		}

		public double EndAggregation(double[] data, int position)
		{
			double setId = data[position];
			// No value was ever added to this cell, so the result is NaN rather than 0.
			if (double.IsNaN(setId))
				return setId;

			var setIndex = (int) setId;
			return ((HashSet<object>)sets[setIndex]).Count;
		}
	}
}
