/*
 * Turns a chart's series collection into groups of series that share a chart-type group and an
 * axis group, then writes one plot-area chart element per group. GetSeriesGroups runs first: it
 * records each series' position in the full collection, skips series whose type maps to no group,
 * and buckets the rest by key. AddChartElement takes one such group and picks the element kind
 * from the group's type. It serializes every series using its recorded position as the order,
 * copies group-level settings from the chart's matching combo group, and stores the result in the
 * first free plot-area slot of that kind. ResolveChartType and ToSeriesType are standalone
 * mappings from chart types to simpler types.
 */
using System.Collections;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Holds no state; every member is static.
    /// </summary>
    internal class ComboChartSerializer
    {

        #region public static

        /// <summary>
        /// Returns one SeriesGroup per distinct key that ComboChartGroup.BuildKey produces from a
        /// series' chart type and axis group, with series inside a group kept in collection order.
        /// Example: series 0 column on the primary axes, series 1 line on the primary axes, series
        /// 2 column on the primary axes gives two groups, and the column group holds series 0 and 2
        /// with indexes 0 and 2. An empty collection yields an empty sequence.
        /// </summary>
        public static IEnumerable<SeriesGroup> GetSeriesGroups(SeriesCollection seriesCollection)
        {
            Dictionary<string, SeriesGroup> seriesGroups = new Dictionary<string, SeriesGroup>();
            // The first pass maps every series to its position in the whole collection, so the
            // order written later reflects that position even though a group holds only a subset.
            // Dictionary.Add throws ArgumentException if the same series object appears twice.
            Dictionary<Series, int> seriesIndexes = new Dictionary<Series, int>();
            for (int i = 0; i < seriesCollection.Count; i++)
            {
                seriesIndexes.Add(seriesCollection[i], i);
            }
            // The second pass assigns each series to a group in collection order.
            for (int i = 0; i < seriesCollection.Count ; i++)
            {
                Series series = seriesCollection[i];
                SeriesChartTypeGroup chartTypeGroup;
                // BuildKey also reports the chart-type group through the out parameter. Series
                // whose type maps to UnknownOrUnspecified join no group and are therefore never
                // written by AddChartElement.
                var key = ComboChartGroup.BuildKey(series.ChartType, series.AxisGroup, out chartTypeGroup);
                if (chartTypeGroup != SeriesChartTypeGroup.UnknownOrUnspecified)
                {
                    SeriesGroup group = null;
                    // The group is created the first time its key is met; later series with the
                    // same key are appended to that same group.
                    if (seriesGroups.TryGetValue(key, out group) == false)
                    {
                        group = new SeriesGroup(chartTypeGroup, series.AxisGroup);
                        seriesGroups.Add(key, group);
                    }

                    // Falls back to the loop position i when the collection resolves no plot order
                    // for this series.
                    uint? plotOrder = seriesCollection.GetResolvedPlotOrder(series);
                    group.AddSeries(series, seriesIndexes[series], 
                        plotOrder.HasValue ? (int)plotOrder.Value : i); 
                }
            }

            return seriesGroups.Values;
        }

        #region AddChartElement

        /// <summary>
        /// Builds one DrawingML chart element for seriesGroup and attaches it to plotArea. The
        /// combo group fetched from igChart may be absent, and then gap width, overlap, first slice
        /// angle and hole size are left unset. The plot area has two slots per element kind, or
        /// four for scatter and radar, filled in order. When every slot of the kind is taken, the
        /// built element is not attached. A group type not listed in the switch adds nothing.
        /// </summary>
        public static void AddChartElement(
            WorksheetChart igChart,
            Sheet sheet,
            List<Axis> sortedAxes,
            CT_PlotArea plotArea,
            SeriesGroup seriesGroup,
            WorkbookSaveManagerExcel2007 saveManager)
        {
            SeriesChartTypeGroup chartTypeGroup = seriesGroup.ChartTypeGroup;
            bool isPercentage = false;
            // isPercentage is set only for the Stacked100 variants, and those also report stacked,
            // so each grouping choice below tests percentage first. Example: BarStacked100 gives
            // isStacked true and isPercentage true, so percentStacked is chosen over stacked.
            var isStacked = IsStacked(chartTypeGroup, out isPercentage);

            // May be null; every read of it below is guarded.
            ComboChartGroup chartGroup = igChart.GetComboChartGroup(chartTypeGroup, seriesGroup.AxisGroup);

            switch (chartTypeGroup)
            {
                case SeriesChartTypeGroup.BarClustered:
                case SeriesChartTypeGroup.BarStacked:
                case SeriesChartTypeGroup.BarStacked100:
                case SeriesChartTypeGroup.ColClustered:
                case SeriesChartTypeGroup.ColStacked:
                case SeriesChartTypeGroup.ColStacked100:

                    // Bar and column groups share CT_BarChart, and only the bar direction differs.
                    // For example, ColStacked gives direction col with grouping stacked, and
                    // BarClustered gives bar with clustered.
                    bool isColumn = IsColumn(chartTypeGroup);
                    CT_BarChart barChart = new CT_BarChart();
                    ST_BarGrouping barGroupingVal = isPercentage
                            ? ST_BarGrouping.percentStacked : isStacked
                                ? ST_BarGrouping.stacked : ST_BarGrouping.clustered;
                    barChart.Group.VaryColors = CT_Boolean.True;
                    barChart.Group.Grouping = new CT_BarGrouping { Val = barGroupingVal };

                    ST_BarDir barDirVal = isColumn
                                ? ST_BarDir.col : ST_BarDir.bar;
                    barChart.Group.BarDir = new CT_BarDir { Val = barDirVal };
                    for (int i = 0; i < seriesGroup.Series.Count; i++)
                    {

                        var series = seriesGroup.Series[i];
                        // The order is the series' index in the full series collection captured by
                        // GetSeriesGroups, not its position i inside this group.
                        var order = seriesGroup.GetIndex(series);
                        CT_BarSer barSer = ChartSerializer.To_CT_BarSer(igChart, series, order, false, saveManager);
                        barChart.Group.Ser.Add(barSer);
                    }

                    // Axis ids come from the axes of this group's axis group, and passing true
                    // excludes the series axis.
                    barChart.AxId = ToAxIdList(sortedAxes, seriesGroup.AxisGroup, true);

                    if (chartGroup != null)
                    {
                        if (chartGroup.GapWidth.HasValue)
                        {
                            // Gap width and overlap are written only when the combo group sets
                            // them; otherwise the element omits them.
                            barChart.GapWidth = new CT_GapAmount() { Val = (ushort)chartGroup.GapWidth.Value };
                        }

                        if (chartGroup.SeriesOverlap.HasValue)
                        {
                            barChart.Overlap = new CT_Overlap() { Val = (sbyte)chartGroup.SeriesOverlap.Value };
                        }
                    }

                    // The first bar group lands in BarChart and the second in BarChart2; a third
                    // bar group is built but not attached.
                    if (plotArea.BarChart == null)
                    {
                        plotArea.BarChart = barChart;
                    }
                    else if (plotArea.BarChart2 == null)
                    {
                        plotArea.BarChart2 = barChart;
                    }

                    break;

                case SeriesChartTypeGroup.Line:
                case SeriesChartTypeGroup.LineStacked:
                case SeriesChartTypeGroup.LineStacked100:

                    CT_LineChart lineChart = new CT_LineChart();
                    // The unstacked line grouping is standard rather than clustered, and the same
                    // percentage-before-stacked precedence applies.
                    ST_Grouping lineGroupingVal = isPercentage
                            ? ST_Grouping.percentStacked : isStacked
                                ? ST_Grouping.stacked : ST_Grouping.standard;
                    lineChart.Group.VaryColors = CT_Boolean.True;
                    lineChart.Group.Grouping = new CT_Grouping { Val = lineGroupingVal };
                    // Smoothing is switched off for the chart element as a whole.
                    lineChart.Smooth = CT_Boolean.False;

                    for (int i = 0; i < seriesGroup.Series.Count; i++)
                    {
                        var series = seriesGroup.Series[i];
                        var order = seriesGroup.GetIndex(series);
                        CT_LineSer lineSer = ChartSerializer.To_CT_LineSer(igChart, series, order, saveManager);
                        lineChart.Group.Ser.Add(lineSer);
                    }

                    lineChart.AxId = ToAxIdList(sortedAxes, seriesGroup.AxisGroup, true);

                    // Two line slots are filled in order; a third line group is not attached.
                    if (plotArea.LineChart == null)
                    {
                        plotArea.LineChart = lineChart;
                    }
                    else if (plotArea.LineChart2 == null)
                    {
                        plotArea.LineChart2 = lineChart;
                    }

                    break;

                case SeriesChartTypeGroup.Area:
                case SeriesChartTypeGroup.AreaStacked:
                case SeriesChartTypeGroup.AreaStacked100:

                    CT_AreaChart areaChart = new CT_AreaChart();
                    ST_Grouping areaGroupingVal = isPercentage
                            ? ST_Grouping.percentStacked : isStacked
                                ? ST_Grouping.stacked : ST_Grouping.standard;
                    // Area uses the same grouping values and precedence as line.
                    areaChart.Group.Grouping = new CT_Grouping { Val = areaGroupingVal };
                    areaChart.Group.VaryColors = CT_Boolean.True;
                    for (int i = 0; i < seriesGroup.Series.Count; i++)
                    {
                        var series = seriesGroup.Series[i];

                        var order = seriesGroup.GetIndex(series);
                        CT_AreaSer areaSer = ChartSerializer.To_CT_AreaSer(igChart, series, order, saveManager);
                        areaChart.Group.Ser.Add(areaSer);
                    }
                    areaChart.AxId = ToAxIdList(sortedAxes, seriesGroup.AxisGroup, true);
                    if (plotArea.AreaChart == null)
                    {
                        plotArea.AreaChart = areaChart;
                    }
                    else if (plotArea.AreaChart2 == null)
                    {
                        plotArea.AreaChart2 = areaChart;
                    }

                    break;

                case SeriesChartTypeGroup.Pie:
                    //NOTE: no grouping element!
                    CT_PieChart pieChart = new CT_PieChart();
                    // Pie, doughnut and of-pie elements get no AxId list and no grouping.
                    pieChart.Group.VaryColors = CT_Boolean.True;
                    for (int i = 0; i < seriesGroup.Series.Count; i++)
                    {
                        var series = seriesGroup.Series[i];
                        var order = seriesGroup.GetIndex(series);
                        CT_PieSer pieSer = ChartSerializer.To_CT_PieSer(igChart, series, order, saveManager);
                        pieChart.Group.Ser.Add(pieSer);
                    }

                    if (chartGroup != null)
                    {
                        if (chartGroup.FirstSliceAngle.HasValue)
                        {
                            // The first slice angle is copied only when the combo group sets it.
                            pieChart.FirstSliceAng = new CT_FirstSliceAng() { Val = (ushort)chartGroup.FirstSliceAngle.Value };
                        }
                    }

                    if (plotArea.PieChart == null)
                    {
                        plotArea.PieChart = pieChart;
                    }
                    else if (plotArea.PieChart2 == null)
                    {
                        plotArea.PieChart2 = pieChart;
                    }

                    break;

                case SeriesChartTypeGroup.Doughnut:
                    //NOTE: no grouping element!
                    CT_DoughnutChart doughnutChart = new CT_DoughnutChart();
                    doughnutChart.Group.VaryColors = CT_Boolean.True;
                    for (int i = 0; i < seriesGroup.Series.Count; i++)
                    {
                        var series = seriesGroup.Series[i];
                        var order = seriesGroup.GetIndex(series);
                        // Doughnut series are written with the same pie-series routine as pies.
                        CT_PieSer doughnutSer = ChartSerializer.To_CT_PieSer(igChart, series, order, saveManager);
                        doughnutChart.Group.Ser.Add(doughnutSer);
                    }

                    if (chartGroup != null)
                    {
                        if (chartGroup.DoughnutHoleSize.HasValue)
                        {
                            // The hole size is copied only when the combo group sets it.
                            doughnutChart.HoleSize = new CT_HoleSize() { Val = (byte)chartGroup.DoughnutHoleSize.Value };
                        }
                    }

                    if (plotArea.DoughnutChart == null)
                    {
                        plotArea.DoughnutChart = doughnutChart;
                    }
                    else if (plotArea.DoughnutChart2 == null)
                    {
                        plotArea.DoughnutChart2 = doughnutChart;
                    }

                    break;

                case SeriesChartTypeGroup.PieOfPie:
                case SeriesChartTypeGroup.BarOfPie:
                    CT_OfPieChart ofPieChart = new CT_OfPieChart();
                    // BarOfPie selects a bar secondary plot; PieOfPie selects a pie one.
                    ST_OfPieType ofPieType = chartTypeGroup == SeriesChartTypeGroup.BarOfPie ? 
                        ST_OfPieType.bar : ST_OfPieType.pie;
                    ofPieChart.OfPieType = new CT_OfPieType { Val = ofPieType };
                    ofPieChart.Group.VaryColors = CT_Boolean.True;
                    for (int i = 0; i < seriesGroup.Series.Count; i++)
                    {
                        var series = seriesGroup.Series[i];
                        var order = seriesGroup.GetIndex(series);
                        CT_PieSer ofPieSer = ChartSerializer.To_CT_PieSer(igChart, series, order, saveManager);
                        ofPieChart.Group.Ser.Add(ofPieSer);
                    }

                    if (chartGroup != null)
                    {
                        if (chartGroup.GapWidth.HasValue)
                        {
                            // For of-pie charts the combo group's gap width is the only setting
                            // carried over.
                            ofPieChart.GapWidth = new CT_GapAmount() { Val = (ushort)chartGroup.GapWidth.Value };
                        }
                    }

                    if (plotArea.OfPieChart == null)
                    {
                        plotArea.OfPieChart = ofPieChart;
                    }
                    else if (plotArea.OfPieChart2 == null)
                    {
                        plotArea.OfPieChart2 = ofPieChart;
                    }

                    break;

                case SeriesChartTypeGroup.ScatterStraight:
                case SeriesChartTypeGroup.ScatterSmooth:

                    CT_ScatterChart scatterChart = new CT_ScatterChart();
                    scatterChart.VaryColors = CT_Boolean.True;
                    // The scatter style is derived from the group, which separates straight from
                    // smooth scatter lines.
                    scatterChart.ScatterStyle = DMLChartUtils.To_CT_ScatterStyle(chartTypeGroup);
                    // The group's first series is passed to every scatter-series call alongside
                    // the current series. It is null only when the group is empty, and then the
                    // loop does not run.
                    Series firstSeries =
                        seriesGroup.Series.Count > 0
                        ? seriesGroup.Series[0] : null;
                    // Scatter and radar elements hold their series list directly, so the list is
                    // created here instead of being reached through Group.Ser.
                    scatterChart.Ser = new List<CT_ScatterSer>();
                    for (int i = 0; i < seriesGroup.Series.Count; i++)
                    {
                        var series = seriesGroup.Series[i];
                        var order = seriesGroup.GetIndex(series);
                        CT_ScatterSer scatterSer =
                            ChartSerializer.To_CT_ScatterSer(igChart, series, firstSeries, order, saveManager, true);
                        scatterChart.Ser.Add(scatterSer);
                    }

                    scatterChart.AxId = ToAxIdList(sortedAxes, seriesGroup.AxisGroup, true);

                    // Scatter has four slots filled in order; a fifth scatter group is not
                    // attached.
                    if (plotArea.ScatterChart == null)
                    {
                        plotArea.ScatterChart = scatterChart;
                    }
                    else if (plotArea.ScatterChart2 == null)
                    {
                        plotArea.ScatterChart2 = scatterChart;
                    }
                    else if (plotArea.ScatterChart3 == null)
                    {
                        plotArea.ScatterChart3 = scatterChart;
                    }
                    else if (plotArea.ScatterChart4 == null)
                    {
                        plotArea.ScatterChart4 = scatterChart;
                    }

                    break;

                case SeriesChartTypeGroup.Radar:
                case SeriesChartTypeGroup.RadarFilled:

                    CT_RadarChart radarChart = new CT_RadarChart();
                    radarChart.VaryColors = CT_Boolean.True;
                    // The radar style is derived from the group, which separates filled radar from
                    // plain radar.
                    radarChart.RadarStyle = DMLChartUtils.To_CT_RadarStyle(chartTypeGroup);
                    radarChart.Ser = new List<CT_RadarSer>();
                    for (int i = 0; i < seriesGroup.Series.Count; i++)
                    {
                        var series = seriesGroup.Series[i];
                        var order = seriesGroup.GetIndex(series);
                        CT_RadarSer radarSer = ChartSerializer.To_CT_RadarSer(igChart, series, order, saveManager);
                        radarChart.Ser.Add(radarSer);
                    }

                    radarChart.AxId = ToAxIdList(sortedAxes, seriesGroup.AxisGroup, true);

                    // Radar also has four slots filled in order; a fifth radar group is not
                    // attached.
                    if (plotArea.RadarChart == null)
                    {
                        plotArea.RadarChart = radarChart;
                    }
                    else if (plotArea.RadarChart2 == null)
                    {
                        plotArea.RadarChart2 = radarChart;
                    }
                    else if (plotArea.RadarChart3 == null)
                    {
                        plotArea.RadarChart3 = radarChart;
                    }
                    else if (plotArea.RadarChart4 == null)
                    {
                        plotArea.RadarChart4 = radarChart;
                    }

                    break;

                // Any other group value produces no element.
                default:
                    break;
            }
        }

        #endregion AddChartElement

        #endregion public static

        #region private static

        #region IsStacked

        /// <summary>
        /// Example: LineStacked returns true with isPercentage false; AreaStacked100 returns true
        /// with isPercentage true; Line, Pie, scatter and every other group return false with
        /// isPercentage false.
        /// </summary>
        private static bool IsStacked(
            SeriesChartTypeGroup chartTypeGroup,
            out bool isPercentage)
        {
            isPercentage = false;

            bool isStacked = false;

            switch (chartTypeGroup)
            {
                case SeriesChartTypeGroup.AreaStacked:
                case SeriesChartTypeGroup.BarStacked:
                case SeriesChartTypeGroup.ColStacked:
                case SeriesChartTypeGroup.LineStacked:
                    isStacked = true;
                    break;

                case SeriesChartTypeGroup.AreaStacked100:
                case SeriesChartTypeGroup.BarStacked100:
                case SeriesChartTypeGroup.ColStacked100:
                case SeriesChartTypeGroup.LineStacked100:
                    isStacked = true;
                    isPercentage = true;
                    break;

                default:
                    return false;
            }

            return isStacked;

        }

        #endregion IsStacked

        #region IsColumn

        /// <summary>
        /// True only for the three column groups. Bar groups and all other groups return false,
        /// which gives the bar direction in AddChartElement.
        /// </summary>
        private static bool IsColumn(
           SeriesChartTypeGroup chartTypeGroup)
        {
            switch (chartTypeGroup)
            {
                case SeriesChartTypeGroup.ColClustered:
                case SeriesChartTypeGroup.ColStacked:
                case SeriesChartTypeGroup.ColStacked100:
                    return true;
                    
                default:
                    break;
            }

            return false;

        }

        #endregion IsColumn

        #region ResolveChartType

        /// <summary>
        /// Maps any ChartType to one the combo path can write. Types in the first list come back
        /// unchanged. Every other type is classified with WorksheetChart predicates and reduced to
        /// the type of the same family and stacking, with percentage taking precedence over
        /// stacked. Example: a type that IsBarChart reports as a column chart, and that IsStacked
        /// reports as stacked but not percentage, becomes ColumnStacked.
        /// </summary>
        public static ChartType ResolveChartType(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.XYScatter:
                case ChartType.Area:
                case ChartType.Line:
                case ChartType.Pie:
                case ChartType.Radar:
                case ChartType.Doughnut:
                case ChartType.ColumnClustered:
                case ChartType.ColumnStacked:
                case ChartType.ColumnStacked100:
                case ChartType.BarClustered:
                case ChartType.BarStacked:
                case ChartType.BarStacked100:
                case ChartType.LineStacked:
                case ChartType.LineStacked100:
                case ChartType.LineMarkers:
                case ChartType.LineMarkersStacked:
                case ChartType.LineMarkersStacked100:
                case ChartType.PieOfPie:
                case ChartType.BarOfPie:
                case ChartType.XYScatterSmooth:
                case ChartType.XYScatterSmoothNoMarkers:
                case ChartType.XYScatterLines:
                case ChartType.XYScatterLinesNoMarkers:
                case ChartType.AreaStacked:
                case ChartType.AreaStacked100:
                case ChartType.RadarMarkers:
                case ChartType.RadarFilled:
                    return chartType;

                default:
                    break;
            }

            bool isPercentage = false;
            // Stacking is evaluated once for every type that does not come back unchanged, and the
            // result is reused by the bar, line and area branches.
            var isStacked = WorksheetChart.IsStacked(chartType, out isPercentage);
            bool isColumnChart, isBarChart;
            // isColumnChart chooses the column family; otherwise the bar family is used.
            if (WorksheetChart.IsBarChart(chartType, out isColumnChart, out isBarChart))
            {
                if (isColumnChart)
                {
                    if (!isPercentage)
                    {
                        if (!isStacked)
                            return ChartType.ColumnClustered;
                        else
                            return ChartType.ColumnStacked;
                    }
                    else
                    {
                        return ChartType.ColumnStacked100;
                    }
                }
                else
                {
                    if (!isPercentage)
                    {
                        if (!isStacked)
                            return ChartType.BarClustered;
                        else
                            return ChartType.BarStacked;
                    }
                    else
                    {
                        return ChartType.BarStacked100;
                    }
                }
            }
            else if (WorksheetChart.IsLineChart(chartType, ChartTypeContext.Default))
            {
                // Same precedence as the bar branch: the percentage flag gives LineStacked100,
                // plain stacking gives LineStacked, and otherwise the result is Line.
                if (!isPercentage)
                {
                    if (!isStacked)
                        return ChartType.Line;
                    else
                        return ChartType.LineStacked;
                }
                else
                {
                    return ChartType.LineStacked100;
                }
            }
            else if (WorksheetChart.IsAreaChart(chartType))
            {
                if (!isPercentage)
                {
                    if (!isStacked)
                        return ChartType.Area;
                    else
                        return ChartType.AreaStacked;
                }
                else
                {
                    return ChartType.AreaStacked100;
                }
            }
            else if (WorksheetChart.IsPieOrDoughnutChart(chartType))
            {
                // Only Pie3D, Pie3DExploded and DoughnutExploded are handled here. Any other pie
                // or doughnut type falls through to the checks below and, matching none of them,
                // ends as BarClustered.
                switch (chartType)
                {
                    case ChartType.Pie3D:
                    case ChartType.Pie3DExploded:
                        return ChartType.Pie;

                    case ChartType.DoughnutExploded:
                        return ChartType.DoughnutExploded;
                }
            }

            // Stock types become Line, bubble types become XYScatter, and surface types become
            // Area.
            if (WorksheetChart.IsStockChart(chartType))
            {
                return  ChartType.Line;
            }
            else
            {
                switch (chartType)
                {
                    case ChartType.Bubble:
                    case ChartType.Bubble3DEffect:
                        return ChartType.XYScatter;

                    case ChartType.Surface:
                    case ChartType.SurfaceWireframe:
                    case ChartType.SurfaceTopView:
                    case ChartType.SurfaceTopViewWireframe:
                        return ChartType.Area;
                }
            }

            // Fallback for every type that no branch above matched.
            return ChartType.BarClustered;
        }

        #endregion // ResolveChartType

        #region ToAxIdList

        /// <summary>
        /// Forwards unchanged to ChartSerializer.ToAxIdList.
        /// </summary>
        private static List<CT_UnsignedInt> ToAxIdList(
            List<Axis> axes,
            AxisGroup axisGroup,
            bool excludeSeriesAxis)
        {
            return ChartSerializer.ToAxIdList(axes, axisGroup, excludeSeriesAxis);
        }

        #endregion ToAxIdList

        #region ToSeriesType

        /// <summary>
        /// Collapses a chart-type group to its series family, so clustered, stacked and percentage
        /// variants share one type. Doughnut and both of-pie groups count as Pie. Unlisted groups,
        /// including UnknownOrUnspecified, fall back to Bar.
        /// </summary>
        public static SeriesType ToSeriesType(SeriesChartTypeGroup chartTypeGroup)
        {
            switch (chartTypeGroup)
            {
                case SeriesChartTypeGroup.Area:
                case SeriesChartTypeGroup.AreaStacked:
                case SeriesChartTypeGroup.AreaStacked100:
                    return SeriesType.Area;

                case SeriesChartTypeGroup.BarClustered:
                case SeriesChartTypeGroup.BarStacked:
                case SeriesChartTypeGroup.BarStacked100:
                case SeriesChartTypeGroup.ColClustered:
                case SeriesChartTypeGroup.ColStacked:
                case SeriesChartTypeGroup.ColStacked100:
                    return SeriesType.Bar;

                case SeriesChartTypeGroup.Pie:
                case SeriesChartTypeGroup.PieOfPie:
                case SeriesChartTypeGroup.BarOfPie:
                case SeriesChartTypeGroup.Doughnut:
                    return SeriesType.Pie;

                case SeriesChartTypeGroup.Line:
                case SeriesChartTypeGroup.LineStacked:
                case SeriesChartTypeGroup.LineStacked100:
                    return SeriesType.Line;

                case SeriesChartTypeGroup.Radar:
                case SeriesChartTypeGroup.RadarFilled:
                    return SeriesType.Radar;

                case SeriesChartTypeGroup.ScatterStraight:
                case SeriesChartTypeGroup.ScatterSmooth:
                    return SeriesType.Scatter;

                default:
                    break;
            }

            return SeriesType.Bar;
        }

        #endregion ToSeriesType

        #endregion private static
    }
}
