/*
 * Stores the running state of every aggregator for a set of pivot items in one flat double list.
 * Each item gets a cell of cellSize slots, laid out as consecutive blocks, one block per
 * aggregator. GetPositionForItem returns a cell's start. AddValue, AddValueObject and
 * EndAggregation offset that start by the aggregator's block start before calling the aggregator
 * on the backing array. A cell must be created through GetPositionForItem before values are added
 * to it.
 */
using System;
using System.Collections.Generic;
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotDataContainer
	{
		private List<object> aggregators;
		private int[] aggregatorStartingPos;
		private DoubleArrayBackedList data;
		/// <summary>
		/// Maps an item's number, as a string, to its order of creation.
		/// </summary>
		private NativeTypedDictionary itemToPosition;
		private int cellSize;

		public PivotDataContainer(List<object> aggregatorsList)
		{
			data = new DoubleArrayBackedList();
			itemToPosition = new NativeTypedDictionary();
			this.aggregators = aggregatorsList;

			this.cellSize = 0;

			int numAggregators = aggregators.Count;
			this.aggregatorStartingPos = new int[numAggregators];
			// Blocks are packed in aggregator order: Avg (2), Sum (1) and Variance (3) start at 0,
			// 2 and 3, giving cellSize 6.
			for (int i = 0; i < numAggregators; i++)
			{
				int sizeNeeded = ((IPivotAggregator) aggregators[i]).GetRequiredSpace();
				this.aggregatorStartingPos[i] = this.cellSize;
				this.cellSize += sizeNeeded;
			}
		}

		public void AddValue(int cellPosition, double value, int aggregatorIndex)
		{
			int startPos = cellPosition + this.aggregatorStartingPos[aggregatorIndex];
			((IPivotAggregator)aggregators[aggregatorIndex]).Aggregate(value, data.GetInternalBackingArray(), startPos);
		}

		public void AddValueObject(int cellPosition, object value, int aggregatorIndex)
		{
			int startPos = cellPosition + this.aggregatorStartingPos[aggregatorIndex];
			((IPivotAggregator)aggregators[aggregatorIndex]).AggregateObject(value, data.GetInternalBackingArray(), startPos);
		}

		public double EndAggregation(int cellPosition, int aggregatorIndex)
		{
			int startPos = cellPosition + this.aggregatorStartingPos[aggregatorIndex];
			return ((IPivotAggregator)aggregators[aggregatorIndex]).EndAggregation(data.GetInternalBackingArray(), startPos);
		}

		public int GetPositionForItem(int item)
		{
			return this.GetPositionForItem(item, true);
		}

		public int GetPositionForItemIfPresent(int item)
		{
			return this.GetPositionForItem(item, false);
		}

		private int GetPositionForItem(int item, bool add)
		{
			int defaultIfNoKeyFound = -1;
			String keyName = item.ToString();
			int index = itemToPosition.GetIntValue(keyName, defaultIfNoKeyFound);
			// Cells are numbered in creation order, so with the layout above the third item
			// created starts at 12.
			if (index != defaultIfNoKeyFound)
				return index * cellSize;
			// Lookup-only calls return -1 for a missing item instead of creating it.
			if (!add)
				return -1;
			int sizeBefore = itemToPosition.Count;
			itemToPosition.SetIntValue(keyName, sizeBefore);
			int newPos = sizeBefore * cellSize;
			for (int i = 0; i < this.cellSize; i++)
			{
				// The new cell is appended zero-filled, then each aggregator writes its own start
				// values. The backing array is read after the appends so that it includes the new
				// cell.
				data.Add(0.0);
			}

			double[] array = data.GetInternalBackingArray();

			int length = this.aggregators.Count;
			for (int i = 0; i < length; i++)
			{
				((IPivotAggregator) this.aggregators[i]).StartAggregation(array, newPos + this.aggregatorStartingPos[i]);
			}
			return newPos;
		}
	}
}
