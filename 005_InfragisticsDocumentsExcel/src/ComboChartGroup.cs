/*
 * Represents one chart-type group in a combination chart by pairing a ChartType with an AxisGroup,
 * and holds four optional formatting values. Each setter checks the value's range and then passes
 * it to the inherited SetProperty with a per-property ID. Static helpers map a ChartType to a
 * coarser SeriesChartTypeGroup, in which marker, exploded and similar variants collapse together.
 * Other helpers map a group back to its member chart types and build a string key from a group and
 * an axis group. Chart types rejected by WorksheetChart.IsValidForComboChart yield Unsupported, a
 * null key, or an exception from VerifyChartType.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Documents.Excel.Charts;



#pragma warning disable 1591

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An object which representing one of the groups in a combination type chart, i.e. a group of series which use a distinct
	/// chart type.
	/// </summary>
	public class ComboChartGroup : ChartObject
	{
		#region Private Variables

		/// <summary>
		/// Identifiers passed to SetProperty together with each property's backing field, one for
		/// each of the four settable properties.
		/// </summary>
		private const int DoughnutHoleSizeID = 0;
		private const int FirstSliceAngleID = 1;
		private const int GapWidthID = 2;
		private const int SeriesOverlapID = 3;
		/// <summary>
		/// Hides the inherited NextID with the first value after this class's four IDs.
		/// </summary>
		private new const int NextID = 4;

		/// <summary>
		/// Backing fields in which null means unset; every setter accepts null without a range
		/// check.
		/// </summary>
		private int? _doughnutHoleSize;
		private int? _firstSliceAngle;
		private int? _gapWidth;
		private int? _seriesOverlap;
		#endregion 
		#region Constructor

		static ComboChartGroup()
		{
		}

		/// <summary>
		/// When validate is false the chart type is stored unchecked, so the caller must already
		/// have screened it; when true, an unsupported type throws NotSupportedException before
		/// either property is assigned.
		/// </summary>
		internal ComboChartGroup(ComboChartGroupCollection collection, ChartType chartType, AxisGroup axisGroup, bool validate)
			: base(collection)
		{
			if (validate)
			{
				VerifyChartType(chartType);
			}

			this.ChartType = chartType;
			this.AxisGroup = axisGroup;
		}

		/// <summary>
		/// Returns null instead of throwing for a type that fails IsValidForComboChart, then passes
		/// validate as false because that same check has just been made.
		/// </summary>
		internal ComboChartGroup TryCreateComboChartGroup(ComboChartGroupCollection collection, ChartType chartType, AxisGroup axisGroup)
		{
			if (WorksheetChart.IsValidForComboChart(chartType) == false)
				return null;

			return new ComboChartGroup(collection, chartType, axisGroup, false);
		}
		#endregion 
		#region Public Properties

		/// <summary>
		/// Returns which <see cref="AxisGroup"/> the chart group uses.
		/// </summary>
        public AxisGroup AxisGroup { get; private set; }

		/// <summary>
		/// Returns the type of chart which is produced by the group.
		/// </summary>
        public ChartType ChartType { get; private set; }

		/// <summary>
		/// Gets or sets the size of the hole in the middle of a doughnut chart as a percentage of the chart size. (0 to 90)
		/// </summary>
		/// <remarks>
		/// This is only valid for doughnut charts.
		/// </remarks>
		public int? DoughnutHoleSize
		{
			get { return _doughnutHoleSize; }
			set
			{
				// SetProperty is skipped when the value is unchanged, including null to null; the
				// delegate checks non-null values against the bounds 0 and 90, and null skips the
				// check.
				if (_doughnutHoleSize != value)
				{
					this.SetProperty(this, ComboChartGroup.DoughnutHoleSizeID, ref _doughnutHoleSize, value, delegate(int? v)
					{
						if (v.HasValue)
							Infragistics.Documents.Core.Utilities.VerifyValueInRange<int>(v.Value, "DoughnutHoleSize", 0, 90);
					});
				}
			}
		}

		/// <summary>
		/// Gets or sets the angle of the first slice of a doughnut or pie chart in degrees. (0 to 360)
		/// </summary>
		/// <remarks>
		/// This is only valid for doughnut and pie charts.
		/// </remarks>
		public int? FirstSliceAngle
		{
			get { return _firstSliceAngle; }
			set
			{
				// Same pattern as DoughnutHoleSize, with non-null values checked against 0 and 360
				// degrees.
				if (_firstSliceAngle != value)
				{
					this.SetProperty(this, ComboChartGroup.FirstSliceAngleID, ref _firstSliceAngle, value, delegate(int? v)
					{
						if (v.HasValue)
							Infragistics.Documents.Core.Utilities.VerifyValueInRange<int>(v.Value, "FirstSliceAngle", 0, 360);
					});
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of bars in a bar/column chart as a percentage of the distance between the data points. (0 to 500)
		/// </summary>
		/// <remarks>
		/// This is only valid for bar/column charts.
		/// </remarks>
		public int? GapWidth
		{
			get { return _gapWidth; }
			set
			{
				// Same pattern, with non-null values checked against 0 and 500.
				if (_gapWidth != value)
				{
					this.SetProperty(this, ComboChartGroup.GapWidthID, ref _gapWidth, value, delegate(int? v)
					{
						if (v.HasValue)
							Infragistics.Documents.Core.Utilities.VerifyValueInRange<int>(v.Value, "GapWidth", 0, 500);
					});
				}
			}
		}

		/// <summary>
		/// Gets or sets the distance between the bars in a bar/column chart as a percentage of the bar width. (-100 to 100)
		/// </summary>
		/// <remarks>
		/// This is only valid for bar/column charts.
		/// </remarks>
		public int? SeriesOverlap
		{
			get { return _seriesOverlap; }
			set
			{
				// The only one of the four properties whose lower bound is negative, so values
				// from -100 to 100 are passed to the range check.
				if (_seriesOverlap != value)
				{
					this.SetProperty(this,
						ComboChartGroup.SeriesOverlapID, ref _seriesOverlap, value, delegate(int? v)
					{
						if (v.HasValue)
							Infragistics.Documents.Core.Utilities.VerifyValueInRange<int>(v.Value, "SeriesOverlap", -100, 100);
					});
				}
			}
		}
		#endregion 
		#region Internal Methods


		/// <summary>
		/// Convenience overload that discards the mapped group.
		/// </summary>
		internal static string BuildKey(ChartType chartType, AxisGroup axisGroup)
		{
			SeriesChartTypeGroup castedType;
			return BuildKey(chartType, axisGroup, out castedType);
		}

		/// <summary>
		/// Also returns the mapped group through the out parameter, so a caller that needs both
		/// gets them from one mapping.
		/// </summary>
		internal static string BuildKey(ChartType chartType, AxisGroup axisGroup, out SeriesChartTypeGroup chartTypeGroup)
		{
			chartTypeGroup = ComboChartGroup.ToSeriesChartTypeGroup(chartType);
			return BuildKey(chartTypeGroup, axisGroup);
		}

		/// <summary>
		/// The key is the group name and the axis group joined by a dot, using each enum's ToString
		/// output; for example, LineMarkers maps to Line, so it produces the same key as Line on
		/// the same axis group. Unsupported yields null instead of a key.
		/// </summary>
		internal static string BuildKey(SeriesChartTypeGroup chartTypeGroup, AxisGroup axisGroup)
		{
			if (chartTypeGroup == SeriesChartTypeGroup.Unsupported)
				return null;

			return string.Format("{0}.{1}", chartTypeGroup, axisGroup);
		}

		internal static SeriesChartTypeGroup ToSeriesChartTypeGroup(ChartType chartType)
		{
			// Types that WorksheetChart.IsValidForComboChart rejects are Unsupported even if a
			// case below would match them.
			if (WorksheetChart.IsValidForComboChart(chartType) == false)
				return SeriesChartTypeGroup.Unsupported;

			// Variants that differ only by markers, explosion or line style share a group; a valid
			// type with no case here falls through to Unsupported.
			switch (chartType)
			{
				case ChartType.Doughnut:
				case ChartType.DoughnutExploded:
					return SeriesChartTypeGroup.Doughnut;

				case ChartType.Area: return SeriesChartTypeGroup.Area;
				case ChartType.AreaStacked: return SeriesChartTypeGroup.AreaStacked;
				case ChartType.AreaStacked100: return SeriesChartTypeGroup.AreaStacked100;

				case ChartType.ColumnClustered:
					return SeriesChartTypeGroup.ColClustered;

				case ChartType.ColumnStacked:
					return SeriesChartTypeGroup.ColStacked;

				case ChartType.ColumnStacked100:
					return SeriesChartTypeGroup.ColStacked100;

				case ChartType.BarClustered:
					return SeriesChartTypeGroup.BarClustered;

				case ChartType.BarStacked:
					return SeriesChartTypeGroup.BarStacked;

				case ChartType.BarStacked100:
					return SeriesChartTypeGroup.BarStacked100;

				case ChartType.BarOfPie:
					return SeriesChartTypeGroup.BarOfPie;

				case ChartType.Line:
				case ChartType.LineMarkers:
					return SeriesChartTypeGroup.Line;

				case ChartType.LineStacked:
				case ChartType.LineMarkersStacked:
					return SeriesChartTypeGroup.LineStacked;

				case ChartType.LineStacked100:
				case ChartType.LineMarkersStacked100:
					return SeriesChartTypeGroup.LineStacked100;

				case ChartType.Pie:
				case ChartType.PieExploded:
					return SeriesChartTypeGroup.Pie;

				case ChartType.PieOfPie:
					return SeriesChartTypeGroup.PieOfPie;

				case ChartType.Radar:
				case ChartType.RadarMarkers:
					return SeriesChartTypeGroup.Radar;

				case ChartType.RadarFilled:
					return SeriesChartTypeGroup.RadarFilled;

				case ChartType.XYScatterSmooth:
				case ChartType.XYScatterSmoothNoMarkers:
					return SeriesChartTypeGroup.ScatterSmooth;

				case ChartType.XYScatter:
				case ChartType.XYScatterLines:
				case ChartType.XYScatterLinesNoMarkers:
					return SeriesChartTypeGroup.ScatterStraight;
			}

			return SeriesChartTypeGroup.Unsupported;
		}

		/// <summary>
		/// Inverse of ToSeriesChartTypeGroup: it returns each ChartType that maps to the group in
		/// that switch, so ToChartTypes(ToSeriesChartTypeGroup(t)) contains t for every type listed
		/// there. Unsupported gives null, and a group value with no case gives an empty array.
		/// </summary>
		internal static ChartType[] ToChartTypes(SeriesChartTypeGroup group)
		{
			if (group == SeriesChartTypeGroup.Unsupported)
				return null;

			List<ChartType> types = new List<ChartType>();

			switch (group)
			{
				case SeriesChartTypeGroup.Area:
					types.Add(ChartType.Area);
					break;

				case SeriesChartTypeGroup.AreaStacked:
					types.Add(ChartType.AreaStacked);
					break;

				case SeriesChartTypeGroup.AreaStacked100:
					types.Add(ChartType.AreaStacked100);
					break;

				case SeriesChartTypeGroup.BarClustered:
					types.Add(ChartType.BarClustered);
					break;

				case SeriesChartTypeGroup.BarStacked:
					types.Add(ChartType.BarStacked);
					break;

				case SeriesChartTypeGroup.BarStacked100:
					types.Add(ChartType.BarStacked100);
					break;

				case SeriesChartTypeGroup.BarOfPie:
					types.Add(ChartType.BarOfPie);
					break;

				case SeriesChartTypeGroup.ColClustered:
					types.Add(ChartType.ColumnClustered);
					break;

				case SeriesChartTypeGroup.ColStacked:
					types.Add(ChartType.ColumnStacked);
					break;

				case SeriesChartTypeGroup.ColStacked100:
					types.Add(ChartType.ColumnStacked100);
					break;

				case SeriesChartTypeGroup.Doughnut:
					types.Add(ChartType.Doughnut);
					types.Add(ChartType.DoughnutExploded);
					break;

				case SeriesChartTypeGroup.Line:
					types.Add(ChartType.Line);
					types.Add(ChartType.LineMarkers);
					break;

				case SeriesChartTypeGroup.LineStacked:
					types.Add(ChartType.LineStacked);
					types.Add(ChartType.LineMarkersStacked);
					break;

				case SeriesChartTypeGroup.LineStacked100:
					types.Add(ChartType.LineStacked100);
					types.Add(ChartType.LineMarkersStacked100);
					break;

				case SeriesChartTypeGroup.Pie:
					types.Add(ChartType.Pie);
					types.Add(ChartType.PieExploded);
					break;

				case SeriesChartTypeGroup.PieOfPie:
					types.Add(ChartType.PieOfPie);
					break;

				case SeriesChartTypeGroup.Radar:
					types.Add(ChartType.Radar);
					types.Add(ChartType.RadarMarkers);
					break;

				case SeriesChartTypeGroup.RadarFilled:
					types.Add(ChartType.RadarFilled);
					break;

				case SeriesChartTypeGroup.ScatterSmooth:
					types.Add(ChartType.XYScatterSmooth);
					types.Add(ChartType.XYScatterSmoothNoMarkers);
					break;

				case SeriesChartTypeGroup.ScatterStraight:
					types.Add(ChartType.XYScatter);
					types.Add(ChartType.XYScatterLines);
					types.Add(ChartType.XYScatterLinesNoMarkers);
					break;
			}

			return types.ToArray();
		}
		#endregion 
		#region Internal Methods

		/// <summary>
		/// Throws NotSupportedException with a message looked up by resource key and naming the
		/// chart type; the constructor calls this when validate is true.
		/// </summary>
		internal static void VerifyChartType(ChartType chartType)
		{
			if (WorksheetChart.IsValidForComboChart(chartType) == false)
				throw new NotSupportedException(Utilities.GetString("LE_Series_ChartType_InvalidForComboChart", chartType));
		}

		#endregion 
	}
}
#pragma warning restore 1591
