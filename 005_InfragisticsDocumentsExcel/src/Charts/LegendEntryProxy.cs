/*
 * Builds fixed snapshots of a legend entry's names, font, fills and border fill that implement
 * ILegendEntry. One factory matches a LegendEntry to the series at the same index, and the other
 * takes one data point of a series. Both factories resolve every value up front, so the interface
 * getters only return stored fields. Both return null when no series is found.
 */
namespace Infragistics.Documents.Excel.Charts
{
	internal class LegendEntryProxy : ILegendEntry
	{
		string[] _names;
		IWorkbookFont _font;
		ChartFillBase _fill;
		ChartFillBase _fontFill;
		ChartFillBase _borderFill;

		private LegendEntryProxy() { }

		public static LegendEntryProxy Create(LegendEntry legendEntry)
		{
			int index = -1;
			// GetSeries pairs the entry with the series at the entry's own position in its
			// collection. It returns null when there is no owner or chart, or the position is past
			// the last series.
			Series series = legendEntry.GetSeries(out index);

			if (series == null)
				return null;

			LegendEntryProxy proxy = new LegendEntryProxy();

			// An unnamed series gets its one-based position, so index 2 shows "3".
			if (series.Name != null)
				proxy._names = series.Name.GetNames();
			else
				proxy._names = new string[] { (index + 1).ToString() };

			proxy._font = legendEntry.FontResolved;
			proxy._fontFill = legendEntry.FontFillResolved;

			proxy._borderFill = series.Border != null ? series.Border.FillResolved : null;

			bool isLineChart = WorksheetChart.IsLineChart(series.ChartType, ChartTypeContext.Series);
			// Line-type series use the series' line fill for the swatch, and other types use the
			// series fill.
			proxy._fill = isLineChart ? series.GetResolvedLineFill(index) : series.GetResolvedFill(index);
			return proxy;
		}

		public static LegendEntryProxy Create(DataPoint dataPoint, int index)
		{
			Series series = dataPoint.Series;
			if (series == null)
				return null;

			WorksheetChart chart = series.Chart;

			LegendEntryProxy proxy = new LegendEntryProxy();

			// name:
			//
			// use the category value for the data point, or
			// index + 1 when there is none
			object[] category_values = series.XValues != null ? series.XValues.GetValues() : null;
			// When category values run out, the name falls back to index + 1, so with 3 categories
			// index 4 shows "5".
			object category_value = (category_values != null && index < category_values.Length) ? category_values[index] : null;
			string name = (category_value != null) ? category_value.ToString() : (index + 1).ToString();

			proxy._names = new string[] { name };

			// font and font fill
			proxy._font = chart.Legend.DefaultFont;
			proxy._fontFill = chart.Legend.DefaultFontFill;
			
			// border
			ChartBorder border =  dataPoint.BorderResolved;
			// A missing border falls back to the chart's empty fill instead of null, unlike the
			// LegendEntry overload.
			proxy._borderFill = border != null ? border.FillResolved : chart.EmptyFill;

			// fill
			proxy._fill = dataPoint.GetResolvedFill(index);

			return proxy;
		}

		ChartFillBase ILegendEntry.BorderFill
		{
			get { return _borderFill; }
		}

		ChartFillBase ILegendEntry.Fill
		{
			get { return _fill; }
		}

		ChartFillBase ILegendEntry.FontFill
		{
			get { return _fontFill; }
		}

		IWorkbookFont ILegendEntry.Font
		{
			get { return _font; }
		}

		string[] ILegendEntry.Names
		{
			get { return _names; }
		}
	}
}
