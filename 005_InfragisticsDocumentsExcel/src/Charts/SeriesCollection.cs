using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// The series of a <see cref="WorksheetChart"/>.
	/// </summary>
	public class SeriesCollection : ChartObject, IEnumerable<Series>
	{
		#region Fields

		private readonly List<Series> _series = new List<Series>();

		/// <summary>The plot order written for each series (see <see cref="ResolvePlotOrder"/>).</summary>
		private Dictionary<Series, uint> _resolvedPlotOrder;

		#endregion // Fields

		#region Constructor

		internal SeriesCollection(IChartObject owner)
			: base(owner)
		{
		}

		#endregion // Constructor

		#region Base class overrides

		internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
		{
			for (int i = 0; i < _series.Count; i++)
			{
				if (_series[i].IsReferencingAnythingInRegionImpl(ws, region))
					return true;
			}

			return false;
		}

		internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
		{
			foreach (Series series in _series)
				series.IterateFormulasImpl(callback);
		}

		internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			foreach (Series series in _series)
				series.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
		}

		internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
		{
			foreach (Series series in _series)
				series.VerifyFormulasImpl(removedWorksheet);
		}

		#endregion // Base class overrides

		#region Properties

		/// <summary>The number of series.</summary>
		public int Count
		{
			get { return _series.Count; }
		}

		/// <summary>The series at the index.</summary>
		public Series this[int index]
		{
			get { return _series[index]; }
		}

		/// <summary>Whether any series is on the primary axes.</summary>
		internal bool HasSeriesOnPrimaryAxis
		{
			get { return _series.Any(s => s.AxisGroup == AxisGroup.Primary); }
		}

		/// <summary>Whether any series is on the secondary axes.</summary>
		internal bool UsesSecondaryAxes
		{
			get { return _series.Any(s => s.AxisGroup == AxisGroup.Secondary); }
		}

		#endregion // Properties

		#region Methods

		/// <summary>Adds a series at the end; it takes the chart's chart type (the first series type of a combo chart).</summary>
		public Series Add()
		{
			return this.Insert(_series.Count);
		}

		/// <summary>Adds a loaded series (no mutability check or notification).</summary>
		internal void Add(Series series)
		{
			if (series.Owner == null)
				series.Initialize(this);
			else
				VerifyOwner(series.Owner, this);

			_series.Add(series);
		}

		/// <summary>Creates a series and inserts it at the index.</summary>
		public Series Insert(int index)
		{
			if (index < 0 || index > _series.Count)
				throw new ArgumentOutOfRangeException("index");

			this.VerifyIsMutable();

			Series series = new Series(this);

			WorksheetChart chart = this.Chart;
			if (chart != null)
			{
				ChartType chartType = chart.ChartType;
				if (chartType == ChartType.Combo)
					chartType = _series.Count > 0 ? _series[_series.Count - 1].ChartType : ChartType.ColumnClustered;

				series.SetChartType(chartType, false);
			}

			series.PlotOrder = _series.Count;
			_series.Insert(index, series);

			((IChartObject)this).OnPropertyChanged();
			return series;
		}

		/// <summary>Removes all the series.</summary>
		public void Clear()
		{
			this.VerifyIsMutable();

			for (int i = _series.Count - 1; i >= 0; i--)
				this.RemoveAt(i);
		}

		/// <summary>Whether the series is in the collection.</summary>
		public bool Contains(Series series)
		{
			return _series.Contains(series);
		}

		/// <summary>The index of the series, or -1.</summary>
		public int IndexOf(Series series)
		{
			return _series.IndexOf(series);
		}

		/// <summary>Removes the series; true if it was in the collection.</summary>
		public bool Remove(Series series)
		{
			int index = _series.IndexOf(series);
			if (index < 0)
				return false;

			this.RemoveAt(index);
			return true;
		}

		/// <summary>Removes the series at the index.</summary>
		public void RemoveAt(int index)
		{
			this.VerifyIsMutable();

			Series series = _series[index];
			_series.RemoveAt(index);
			series.Initialize(null);

			// A series that belonged to the removed one (the pareto line) goes with it.
			foreach (Series other in _series)
			{
				if (other.OwningSeries == series)
					other.OwningSeries = null;
			}

			((IChartObject)this).OnPropertyChanged();
		}

		/// <summary>Removes the series after the first <paramref name="maxCount"/>.</summary>
		internal void Trim(int maxCount)
		{
			for (int i = _series.Count - 1; i >= maxCount && i >= 0; i--)
				this.RemoveAt(i);
		}

		/// <summary>
		/// The series on the axis group with the series type (any type for null), leaving out
		/// <paramref name="exclude"/>.
		/// </summary>
		internal List<Series> Filter(SeriesType? seriesType, AxisGroup axisGroup, Series exclude)
		{
			List<Series> result = new List<Series>();
			foreach (Series series in _series)
			{
				if (series == exclude || series.AxisGroup != axisGroup)
					continue;

				if (seriesType.HasValue && series.Type != seriesType.Value)
					continue;

				result.Add(series);
			}
			return result;
		}

		/// <summary>
		/// Gives the chart's legend one entry per series (entries match series by position):
		/// missing entries are added, extra ones removed from the end.
		/// </summary>
		internal void SynchronizeLegendEntries()
		{
			WorksheetChart chart = this.Chart;
			Legend legend = chart == null ? null : chart.Legend;
			if (legend == null)
				return;

			LegendEntries entries = legend.LegendEntries;
			while (entries.Count < _series.Count)
				entries.Insert(entries.Count);

			while (entries.Count > _series.Count)
				entries.RemoveAt(entries.Count - 1);
		}

		/// <summary>Whether a series has the series type.</summary>
		internal bool HasSeriesOfType(SeriesType type)
		{
			return _series.Any(s => s.Type == type);
		}

		/// <summary>Whether the primary and the secondary axes are used by some series.</summary>
		internal void GetReferencedAxes(out bool primary, out bool secondary)
		{
			primary = this.HasSeriesOnPrimaryAxis;
			secondary = this.UsesSecondaryAxes;
		}

		/// <summary>
		/// Tells the series that the chart type of the chart changed: on a chart that is not a
		/// combo chart every series takes the chart's type; switching to a combo chart keeps the
		/// series' types.
		/// </summary>
		internal void SetChartType(ChartType oldValue, ChartType newValue)
		{
			if (newValue == ChartType.Combo)
				return;

			foreach (Series series in _series)
				series.SetChartType(newValue, false);
		}

		/// <summary>Sets the fill of the line of every series (creating the line where needed).</summary>
		internal void SetLineFill(ChartFillBase fill)
		{
			foreach (Series series in _series)
			{
				ChartLine line = series.Line;
				if (line == null)
				{
					line = new ChartLine();
					series.Line = line;
				}

				line.Fill = fill;
			}
		}

		/// <summary>Sets the marker style of every series.</summary>
		internal void SetMarkerStyle(MarkerStyle markerStyle)
		{
			foreach (Series series in _series)
				series.MarkerStyle = markerStyle;
		}

		/// <summary>
		/// Resets the explosion of every series to the default of the chart type (exploded pie
		/// and doughnut types resolve to 10, the others to none); with
		/// <paramref name="overrideExplicitValues"/> false, explicit values of an exploded type
		/// are kept.
		/// </summary>
		internal void SetPieExplosion(bool isExploded, bool overrideExplicitValues)
		{
			foreach (Series series in _series)
			{
				if (isExploded && overrideExplicitValues == false && series.Explosion > 0)
					continue;

				series.Explosion = -1;
			}
		}

		/// <summary>
		/// Numbers the series for saving: by their <see cref="Series.PlotOrder"/> and then by their
		/// position, from 0 without gaps.
		/// </summary>
		internal void ResolvePlotOrder()
		{
			List<Series> ordered = _series
				.Select((s, i) => new { Series = s, Index = i })
				.OrderBy(x => x.Series.PlotOrder)
				.ThenBy(x => x.Index)
				.Select(x => x.Series)
				.ToList();

			_resolvedPlotOrder = new Dictionary<Series, uint>();
			for (int i = 0; i < ordered.Count; i++)
				_resolvedPlotOrder[ordered[i]] = (uint)i;
		}

		/// <summary>The plot order found by <see cref="ResolvePlotOrder"/>, or null.</summary>
		internal uint? GetResolvedPlotOrder(Series series)
		{
			uint order;
			if (_resolvedPlotOrder != null && series != null && _resolvedPlotOrder.TryGetValue(series, out order))
				return order;

			return null;
		}

		/// <summary>Enumerates the series.</summary>
		public IEnumerator<Series> GetEnumerator()
		{
			return _series.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion // Methods
	}
}
