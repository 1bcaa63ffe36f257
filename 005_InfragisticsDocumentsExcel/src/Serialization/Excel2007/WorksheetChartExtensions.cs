/*
 * Converts parsed chart parts of an Excel package into the workbook chart model. It handles two
 * kinds of chart space: the classic one, whose plot area holds typed chart groups, and the
 * extended one used by histogram, pareto, box-and-whisker, waterfall, funnel, treemap, sunburst
 * and region-map charts. Each entry point wraps its work in BeginInitialize and a finally that
 * calls EndInitialize. It picks the chart type first, then builds axes, then series, and refines
 * the type and axis groups once the series are known. Smaller InitializeFrom extensions each copy
 * one element, usually a fill from spPr plus a ChartBorder from its line, with text routed through
 * InitializeChartTextArea.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Holds no fields. Every method works only on what it is passed, so the only ordering rules
    /// are those between the passes inside each entry point, such as axes being created before
    /// series are given axis groups.
    /// </summary>
    internal static class WorksheetChartExtensions
    {
        /// <summary>
        /// Entry point for a classic chart space. The order matters. The chart type is set before
        /// the axes so that InitializeAxes can test RequiresCategoryAxis. The axes are created
        /// before the series so that axisIDTable can later give each series an axis group. The
        /// chart type is refined after the series exist, because markers, fills and explosions are
        /// only known then.
        /// </summary>
        public static void InitializeFrom( this WorksheetChart igChart, CT_ChartSpace chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook wb = sheet.Workbook;

            // Paired with EndInitialize in the finally block, so every return inside the try ends
            // initialization, including the early one for a missing plot area and the one after
            // the combo groups.
            igChart.BeginInitialize(sheet);

            try
            {
                // get basic info about the chart
                CT_Chart chart = chartSpace.Chart;

                // auto title deleted
                bool hasChartTitle = chart.AutoTitleDeleted == null || chart.AutoTitleDeleted.ValResolved == false;
                // A chart without a plot area returns here, before the chart type, title, axes or
                // series are set, so it keeps only its begun and ended initialization.
                CT_PlotArea plotArea = chartSpace.Chart.PlotArea;
                if (plotArea == null)
                    return;

                // Returns Combo when several chart groups are present (unless the first group is
                // histogram, pareto, box-and-whisker or waterfall), otherwise the single group's
                // own type. It is assigned before axes and series because both InitializeAxes and
                // InitializeSeries read igChart.ChartType.
                ChartType chartType = GetChartType(chartSpace);
                igChart.ChartType = chartType;

                // The title object is created only when autoTitleDeleted is absent or false and a
                // title element exists. A file with autoTitleDeleted true loses its title even if
                // the element is present.
                if (hasChartTitle && chart.Title != null)
                {
                    igChart.ChartTitle = new ChartTitle();
                    // Initialize links the new title to the chart before its content is read from
                    // the file element.
                    igChart.ChartTitle.Initialize(igChart);
                    igChart.ChartTitle.InitializeFrom(chart.Title, chart, null, sheet, loadManager);
                }

                // axes
                Dictionary<uint, Tuple<Axis, IAxis>> axisIDTable = new Dictionary<uint, Tuple<Axis, IAxis>>();
                // Fills axisIDTable with every file axis id, mapped to the created Axis and its
                // source element. The axis-group pass and the combo group pass below use the table
                // to put series and groups on the primary or secondary axes.
                InitializeAxes(igChart, chartSpace, sheet, loadManager, axisIDTable);

                // get derived CT_Chart classes from object model
                List<IChart> igChartSpaceCharts = GetCharts(plotArea);

                // get all the series from chart children and sort ascending on the ChartType
                List<ISeries> igSeries = GetSeries(igChartSpaceCharts);

                // initialize the charts
                Dictionary<Series, ISeries> seriesTable = new Dictionary<Series, ISeries>();
                // The series come from GetSeries, merged from all chart groups and sorted by
                // ISeriesSortComparer. The SeriesCollection therefore follows that sorted order,
                // not the order of the groups in the file.
                foreach (ISeries ser in igSeries)
                {
                    Series igSer = igChart.SeriesCollection.Add();
                    InitializeSeries(igChart, igSer, ser, chartSpace, sheet, loadManager);

                    // seriesTable is keyed by the created Series, so each file series maps to
                    // exactly one chart series. The axis-group pass depends on that pairing.
                    seriesTable.Add(igSer, ser);
                }

                // these charts need some hints on whether or not to include markers that don't really have markers and to use a line
                //If the line isn't specified, then we need to treat the series as having a line, otherwise,
                //we don't know what to do.
                // - If the fill of the series is not empty, we need to treat the series as LineMarker or LineMarkerStacked
                // - If the fill is explicitly empty and a marker style of none is defined, the ChartType is for sure an XYScatter
                // - If the fill is explicitly empty and the marker style is not defined, the ChartType should either be XYScatterLines or XYScatter until
                //   we encounter a series with a fill or marker definition that lets us change the chart for sure

                if (igChart.ChartType == ChartType.XYScatterLines)
                {
                    // Three counts over all series: series with an explicit empty fill, series
                    // whose marker symbol is none, and series with any other marker symbol. A
                    // series without a marker symbol adds to neither marker count.
                    int noFillSeriesCount = 0;
                    int legacyXYScatterCount = 0;
                    int legacyXYScatterNoMarkersCount = 0;
                    foreach (ISeries ser in igSeries)
                    {
                        if (ser.IsExplicitlyNoFill)
                        {
                            ++noFillSeriesCount;
                        }

                        // GetMarkerStyle yields null when the series defines no marker symbol,
                        // which keeps such series out of both marker totals.
                        ST_MarkerStyle? markerStyle = DMLChartUtils.GetMarkerStyle(ser);
                        if (markerStyle != null)
                        {
                            switch (markerStyle.Value)
                            {
                                case ST_MarkerStyle.none:
                                    ++legacyXYScatterNoMarkersCount;
                                    break;
                                default:
                                    ++legacyXYScatterCount;
                                    break;
                            }
                        }
                    }

                    // Worked case: three series all with an explicit empty fill give
                    // noFillSeriesCount 3 == 3. The chart becomes XYScatter, and series still
                    // typed XYScatterLines are passed to SetChartType with the new type.
                    if (noFillSeriesCount == igSeries.Count)
                    {
                        // if all series have no shape properties at all, they must be XYScatter
                        igChart.ChartType = ChartType.XYScatter;
                        igChart.SeriesCollection.SetChartType(ChartType.XYScatterLines, igChart.ChartType);
                    }

                    // Runs after the fill test and can override it. Two series that both have an
                    // empty fill and marker none end as XYScatterLinesNoMarkers, not XYScatter.
                    // One series without a marker element leaves the count short, so that test
                    // does not fire.
                    if (legacyXYScatterNoMarkersCount == igSeries.Count)
                    {
                        // if all series have no markers, they must be XYScatterLinesNoMarkers
                        igChart.ChartType = ChartType.XYScatterLinesNoMarkers;
                        igChart.SeriesCollection.SetChartType(ChartType.XYScatterLines, igChart.ChartType);
                    }
                }

                // legend
                Legend legend = DMLChartUtils.ToLegend(chartSpace.Chart.Legend, igChart.SeriesCollection, sheet);
                // The legend is built from the already filled SeriesCollection. Trendline entries
                // are attached next, because their legend indices come after the series indices.
                igChart.Legend = legend;
                InitializeTrendlineLegendEntries(chartSpace.Chart.Legend, igChart.SeriesCollection, sheet);

                // 3d chart properties
                CT_View3D view3D = chart.View3D;
                // Perspective is halved and capped: a file value of 60 gives 30, and 250 gives
                // 125, capped to 120. RotX is capped at 359. RotY maps values above 180 to
                // negatives and then clamps to -90..90: 350 becomes -10, and 200 becomes -160 and
                // then -90.
                if (view3D != null)
                {
                    // The mere presence of hPercent turns AutoScaling on, whatever its value. The
                    // same value is copied to HeightPercent further down.
                    if (view3D.HPercent != null)
                        igChart.AutoScaling = true;

                    // rAngAx
                    if (view3D.RAngAx != null)
                        igChart.RightAngleAxes = view3D.RAngAx.ValResolved;

                    // perspective
                    if (view3D.Perspective != null)
                        igChart.Perspective = (int)System.Math.Min(view3D.Perspective.Val / 2, 120);

                    // depthPercent
                    if (view3D.DepthPercent != null)
                        igChart.DepthPercent = (int)view3D.DepthPercent.Val;

                    // hPercent
                    if (view3D.HPercent != null)
                        igChart.HeightPercent = (int)view3D.HPercent.Val;

                    // rotX
                    if (view3D.RotX != null)
                        igChart.RotationX = (int)System.Math.Min( (int)view3D.RotX.Val, 359);

                    // rotY: the file's 0 to 359 degrees, above 180 read back as the negative angle
                    if (view3D.RotY != null)
                        igChart.RotationY = (int)Math.Min( Math.Max(view3D.RotY.Val > 180 ? view3D.RotY.Val - 360 : view3D.RotY.Val, -90), 90);
                }

                // Each wall is read only when its element exists. Otherwise the chart's existing
                // wall objects are left untouched.
                if (chart.BackWall != null)
                    igChart.BackWall.InitializeFrom(chart.BackWall, WallType.Back, sheet);

                if (chart.SideWall != null)
                    igChart.SideWall.InitializeFrom(chart.SideWall, WallType.Side, sheet);

                if (chart.Floor != null)
                    igChart.Floor.InitializeFrom(chart.Floor, WallType.Floor, sheet);



                // displayBlanksAs
                if (chart.DispBlanksAs != null)
                {
                    // dispBlanksAs is converted only when present, so the chart keeps its own
                    // default when the file omits it.
                    igChart.DisplayBlanksAs = (chart.DispBlanksAs.Val).ToDisplayBlanksAs();
                }

                // get gap depth
                foreach (IChart igChartSpaceChart in igChartSpaceCharts)
                {
                    // When several chart groups define gaps, the loop keeps the last non-null
                    // value. Groups with gapWidth 150 and then 50 leave GapWidth at 50.
                    CT_GapAmount gap3D = null, gapWidth = null;
                    igChartSpaceChart.GetGap(out gap3D, out gapWidth);
                    if (gap3D != null)
                        igChart.GapDepth = (int)gap3D.Val;
                    if (gapWidth != null)
                        igChart.GapWidth = (int)gapWidth.Val;
                }

                // get pie first slice rotation
                foreach (IChart igChartSpaceChart in igChartSpaceCharts)
                {
                    // The same last-wins rule applies to first slice angle, hole size, overlap and
                    // varyColors. A group that leaves a value null does not reset what an earlier
                    // group set.
                    int? pieFirstSliceRotation = igChartSpaceChart.GetFirstSliceAngle();
                    int? holeSize = igChartSpaceChart.GetHoleSize();
                    if (pieFirstSliceRotation != null)
                        igChart.FirstSliceAngle = (int)pieFirstSliceRotation;
                    if (holeSize != null)
                        igChart.DoughnutHoleSize = (int)holeSize;
                    int? overlap = igChartSpaceChart.GetOverlap();
                    if (overlap != null)
                        igChart.SeriesOverlap = (int)overlap;
                    bool? logicalVaryColors = igChartSpaceChart.GetVaryColors();
                    if (logicalVaryColors != null)
                        igChart.VaryColors = (bool)logicalVaryColors;
                }

                // plotVisOnly
                if (chart.PlotVisOnly != null)
                    igChart.PlotVisibleOnly = chart.PlotVisOnly.ValResolved;

                // spPr and ln are reused, first for the chart space and then for the plot area.
                CT_ShapeProperties_DML spPr;
                CT_LineProperties_DML ln;
                spPr = chartSpace.SpPr;
                ln = spPr?.Ln;

                // The fill is converted whenever spPr exists, even without a fill group. The
                // border is created only when a line element is present.
                if (spPr != null)
                    igChart.ChartArea.Fill = spPr.Group2.ToFill();
                if (ln != null)
                {
                    ChartBorder border = new ChartBorder();
                    border.InitializeFrom(ln, sheet);
                    igChart.ChartArea.Border = border;
                }

                igChart.ChartArea.RoundedCorners = (bool)chartSpace.RoundedCorners;

                // Marks a pivot chart only when a pivotSource element exists and carries a
                // non-empty name.
                igChart.IsPivotChart = chartSpace.PivotSource != null && !string.IsNullOrEmpty(chartSpace.PivotSource.Name);

                // plot area
                spPr = plotArea.SpPr;
                ln = spPr?.Ln;

                if (spPr != null)
                    igChart.PlotArea.Fill = spPr.Group2.ToFill();
                if (ln != null)
                {
                    ChartBorder border = new ChartBorder();
                    border.InitializeFrom(ln, sheet);
                    igChart.PlotArea.Border = border;
                }

                // serLines
                CT_ChartLines serLines = null;
                // Only the first chart group that has series lines is used; the loop stops there.
                foreach (IChart igChartSpaceChart in igChartSpaceCharts)
                {
                    serLines = igChartSpaceChart.GetSerLines();
                    if (serLines != null)
                        break;
                }

                if (serLines != null)
                {
                    igChart.SeriesLines = new ChartSeriesLines();
                    igChart.SeriesLines.InitializeFrom(serLines, sheet, loadManager);
                }

                // These locals serve only as out targets for ParseLayout. The plot area's position
                // and extents are written only when a layout element exists, so without one the
                // plot area keeps its defaults.
                ElementPosition position = ElementPosition.Automatic;
                double left = 0;
                double top = 0;
                double width = 0;
                double height = 0;
                bool? manualLayoutInitialized = null;
                CT_Layout layout = plotArea.Layout;
                if (layout != null)
                {
                    DMLChartUtils.ParseLayout(layout, out position, out left, out top, out width, out height, out manualLayoutInitialized);

                    igChart.PlotArea.Position = position;
                    igChart.PlotArea.Height = height;
                    igChart.PlotArea.Left = left;
                    igChart.PlotArea.Top = top;
                    igChart.PlotArea.Width = width;
                }

                // Switches on the local chartType, the type chosen before the series were read. A
                // change made by the XY scatter step above is therefore not seen here.
                switch (chartType)
                {
                    case ChartType.Pie:
                    case ChartType.Doughnut:
                        // A pie or doughnut becomes its exploded variant as soon as one series has
                        // Explosion above zero. The break only leaves the foreach, not the outer
                        // switch.
                        foreach (Series series in igChart.SeriesCollection)
                        {
                            if (series.Explosion > 0)
                            {
                                igChart.ChartType = (chartType == ChartType.Doughnut ? ChartType.DoughnutExploded : ChartType.PieExploded);
                                break;
                            }
                        }
                        break;
                    case ChartType.Line:
                    case ChartType.LineStacked:
                    case ChartType.LineStacked100:
                    case ChartType.Radar:
                    case ChartType.XYScatterLinesNoMarkers:
                    case ChartType.XYScatterSmoothNoMarkers:
                        // Any series whose marker style is not None upgrades the chart to its
                        // marker variant; for example, a Line chart with one marked series becomes
                        // LineMarkers. The inner switch uses the unchanged local type, so each
                        // later marked series repeats the same assignment.
                        foreach (Series series in igChart.SeriesCollection)
                        {
                            if (series.MarkerStyle == MarkerStyle.None)
                                continue;
                            switch (chartType)
                            {
                                case ChartType.Line:
                                    igChart.ChartType = ChartType.LineMarkers;
                                    break;
                                case ChartType.LineStacked:
                                    igChart.ChartType = ChartType.LineMarkersStacked;
                                    break;
                                case ChartType.LineStacked100:
                                    igChart.ChartType = ChartType.LineMarkersStacked100;
                                    break;
                                case ChartType.Radar:
                                    igChart.ChartType = ChartType.RadarMarkers;
                                    break;
                                case ChartType.XYScatterLinesNoMarkers:
                                    igChart.ChartType = ChartType.XYScatterLines;
                                    break;
                                case ChartType.XYScatterSmoothNoMarkers:
                                    igChart.ChartType = ChartType.XYScatterSmooth;
                                    break;
                            }
                        }
                        break;
                }

                // Checked against the final chart type. If that type cannot carry a secondary
                // value axis, the axis is removed and axes that crossed it are rewired. Category
                // axes then cross the primary value axis, and value and series axes cross the
                // primary category axis. When no secondary value axis exists, the comparison
                // matches axes whose CrossAxis is null, and those get a primary cross axis too.
                bool supportsSecondaryValueAxis = WorksheetChart.SupportsSecondaryValueAxis(igChart.ChartType);
                if (supportsSecondaryValueAxis == false)
                {
                    Axis secondaryValueAxis = igChart.AxisCollection[AxisType.Value, AxisGroup.Secondary];
                    if (secondaryValueAxis != null)
                        igChart.AxisCollection.Remove(secondaryValueAxis);

                    foreach (Axis axis in igChart.AxisCollection)
                    {
                        if (axis.CrossAxis == secondaryValueAxis)
                        {
                            switch (axis.Type)
                            {
                                case AxisType.Category:
                                    axis.CrossAxis = igChart.AxisCollection[AxisType.Value, AxisGroup.Primary];
                                    break;
                                case AxisType.Value:
                                case AxisType.SeriesAxis:
                                    axis.CrossAxis = igChart.AxisCollection[AxisType.Category, AxisGroup.Primary];
                                    break;
                            }

                        }
                    }
                }

                 #region StockChart additionals

                // The extras are read only from the plot area's stock chart group. Drop lines,
                // high-low lines and up-down bars each get a new object only when their element
                // exists.
                CT_StockChart stockChart = plotArea.StockChart;
                if (stockChart != null)
                {
                    CT_ChartLines hiLoLines = stockChart.HiLowLines;
                    CT_ChartLines dropLines = stockChart.DropLines;
                    CT_UpDownBars upDownBars = stockChart.UpDownBars;
                    if (dropLines != null)
                    {
                        ChartDropLines igDropLines = new ChartDropLines();
                        igDropLines.InitializeFrom(dropLines, sheet, loadManager);
                        igChart.DropLines = igDropLines;
                    }

                    if (hiLoLines != null)
                    {
                        ChartHighLowLines igHiLoLines = new ChartHighLowLines();
                        igHiLoLines.InitializeFrom(hiLoLines, sheet, loadManager);
                        igChart.HighLowLines = igHiLoLines;
                    }

                    if (upDownBars != null)
                    {
                        UpDownBars igUpDownBars = new UpDownBars();
                        igUpDownBars.InitializeFrom(upDownBars, sheet, loadManager);
                        igChart.UpDownBars = igUpDownBars;
                    }
                }

                #endregion // StockChart additionals

                // series' axisGroup
                InitializeSeriesAxisGroup(igChart.AxisCollection, axisIDTable, seriesTable);

                #region Combo chart
                // In a combo chart, each chart group that sets a gap width, first slice angle,
                // hole size or overlap becomes a ComboChartGroup. Groups that set none of these
                // four add no group.
                if (igChart.ChartType == ChartType.Combo)
                {
                    // Becomes true as soon as any group references an axis whose AxisGroup is
                    // Primary. Once true, it sends every group without axis ids to the Secondary
                    // group below.
                    bool containsSecondaryAxis = false;

                    foreach (IChart igChartSpaceChart in igChartSpaceCharts)
                    {
                        if (igChartSpaceChart.AxisIds != null)
                        {
                            foreach (CT_UnsignedInt axisId in igChartSpaceChart.AxisIds)
                            {
                                foreach (KeyValuePair<uint, Tuple<Axis, IAxis>> item in axisIDTable)
                                {
                                    if (item.Key == axisId.Val)
                                    {
                                        if (item.Value.Item1.AxisGroup == AxisGroup.Primary)
                                        {
                                            containsSecondaryAxis = true;
                                            break;
                                        }
                                    }
                                }

                                if (containsSecondaryAxis)
                                    break;
                            }
                        }
                    }

                    // Only groups without axis ids are counted. With containsSecondaryAxis false,
                    // the first such group gets Primary and later ones Secondary. A group with
                    // axis ids takes the group of the first id found in axisIDTable, whatever that
                    // axis's type.
                    int primaryAxisCount = 0;
                    foreach (IChart igChartSpaceChart in igChartSpaceCharts)
                    {
                        CT_GapAmount gap3D = null, gapWidth = null;
                        igChartSpaceChart.GetGap(out gap3D, out gapWidth);
                        int? pieFirstSliceRotation = igChartSpaceChart.GetFirstSliceAngle();
                        int? holeSize = igChartSpaceChart.GetHoleSize();
                        int? overlap = igChartSpaceChart.GetOverlap();

                        if (gapWidth != null ||
                            pieFirstSliceRotation != null ||
                            holeSize != null ||
                            overlap != null)
                        {
                            AxisGroup? axisGroup = null;

                            if (igChartSpaceChart.AxisIds != null)
                            {
                                foreach (CT_UnsignedInt axisId in igChartSpaceChart.AxisIds)
                                {
                                    foreach (KeyValuePair<uint, Tuple<Axis, IAxis>> item in axisIDTable)
                                    {
                                        if (item.Key == axisId.Val)
                                        {
                                            axisGroup = item.Value.Item1.AxisGroup;
                                            break;
                                        }
                                    }

                                    if (axisGroup != null)
                                        break;
                                }
                            }
                            else
                            {
                                primaryAxisCount++;
                                axisGroup = containsSecondaryAxis ? AxisGroup.Secondary : primaryAxisCount == 1 ? AxisGroup.Primary : AxisGroup.Secondary;
                            }

                            // The group's chart type is read from its first series. No
                            // ComboChartGroup is added for a group with no series, for one whose
                            // ids matched nothing, or for a type that IsValidForComboChart
                            // rejects.
                            List<ISeries> chartsiYSeries = igChartSpaceChart.GetSeries();
                            ISeries firstSeries = chartsiYSeries.Count > 0 ? chartsiYSeries[0] : null;

                            if (axisGroup != null && firstSeries != null)
                            {
                                ChartType groupChartType = igChartSpaceChart.GetChartType(chartSpace, firstSeries);

                                if (WorksheetChart.IsValidForComboChart(groupChartType))
                                {
                                    // The four settings are copied onto the group only when
                                    // present, so a null leaves the group's own value.
                                    ComboChartGroup group = igChart.AddComboChartGroup(groupChartType, axisGroup.Value);
                                    if (gapWidth != null)
                                        group.GapWidth = (int)gapWidth.Val;
                                    if (pieFirstSliceRotation != null)
                                        group.FirstSliceAngle = (int)pieFirstSliceRotation;
                                    if (overlap != null)
                                        group.SeriesOverlap = (int)overlap;
                                    if (holeSize != null)
                                        group.DoughnutHoleSize = (int)holeSize;
                                }
                            }
                        }
                    }
                    // Returning here still runs the finally block, so EndInitialize follows the
                    // last combo group.
                    return;
                }
                #endregion // Combo chart
            }
            finally
            {
                // End the initialization in a finally block so if an exception is thrown, the chart doesn't remain in an initializing state.
                igChart.EndInitialize();
            }
        }

        /// <summary>
        /// Copies thickness, fill and border for one wall. A null surface leaves the wall as it
        /// was, and thickness is taken from the file value cast to int.
        /// </summary>
        public static void InitializeFrom(this Wall instance, CT_Surface surface, WallType wallType, Sheet sheet)
        {
            if (surface == null)
                return;

            if (surface.Thickness != null)
                instance.Thickness = (int)surface.Thickness.Val;

            CT_ShapeProperties_DML spPr = surface.SpPr;
            CT_LineProperties_DML ln = spPr?.Ln;

            if (spPr != null)
                instance.Fill = spPr.Group2.ToFill();
            if (ln != null)
            {
                ChartBorder border = new ChartBorder();
                border.InitializeFrom(ln, sheet);
                instance.Border = border;
            }
        }

        /// <summary>
        /// Shared by chart titles and axis titles. Text, border, fill, layout and font come through
        /// InitializeChartTextArea. Overlay is only ever set to true here, never cleared, so a
        /// title keeps its prior Overlay when the file says false.
        /// </summary>
        public static void InitializeFrom(this ChartTitle igTitle, CT_Title title, CT_Chart chart, IAxis axis, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            CT_ShapeProperties_DML spPr = title.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;
            InitializeChartTextArea(igTitle, spPr, ln, title.Tx, title.TxPr, title.Layout, sheet, loadManager);

            if (title.Overlay != null && title.Overlay.ValResolved == true)
            {
                igTitle.Overlay = true;
            }
        }

        /// <summary>
        /// A null label element does nothing, so the DisplayUnitLabel object keeps its defaults.
        /// </summary>
        public static void InitializeFrom(this DisplayUnitLabel igLabel, CT_DispUnitsLbl label, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (label == null)
                return;

            igLabel.InitializeFrom(label.SpPr, label.Tx, label.TxPr, label.Layout, sheet, loadManager);
        }

        /// <summary>
        /// Overload for callers whose pieces come from different element types, as with the
        /// extended axis units label, whose text is converted to CT_Tx first.
        /// </summary>
        public static void InitializeFrom(this DisplayUnitLabel igLabel, CT_ShapeProperties_DML spPr, CT_Tx tx, CT_TextBody_DML txPr, CT_Layout layout, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;
            InitializeChartTextArea(igLabel, spPr, ln, tx, txPr, layout, sheet, loadManager);
        }

        /// <summary>
        /// The cast makes the call bind to the ChartLineBase overload; without it the call would
        /// resolve to this same method and recurse. Drop lines and high-low lines use the same
        /// pattern.
        /// </summary>
        public static void InitializeFrom(this ChartSeriesLines igSerLines, CT_ChartLines chartLines, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            ChartLineBase igLine = igSerLines as ChartLineBase;
            igLine.InitializeFrom(chartLines, sheet, loadManager);
        }

        public static void InitializeFrom(this Trendline instance, CT_Trendline trendline, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            // Defaults when elements are absent: type Linear, backward and forward 0, intercept
            // null (unset), polynomial order 2 and period 2. Order is cast straight to
            // TrendlinePolynomialOrder, so a file order of 3 becomes the enum member with value 3.
            TrendlineType? trendlineType = trendline.TrendlineType != null ? (TrendlineType?)trendline.TrendlineType.Val.To_TrendlineType() : TrendlineType.Linear;
            instance.TrendlineType = trendlineType !=  null ? trendlineType.Value : TrendlineType.Linear;
            instance.Backward = trendline.Backward != null ? trendline.Backward.Val : 0;
            instance.Forward = trendline.Forward != null ? trendline.Forward.Val : 0;
            instance.Intercept = trendline.Intercept != null ? (double?)trendline.Intercept.Val : null;
            instance.Order = (TrendlinePolynomialOrder)(trendline.Order == null ? 2 : trendline.Order.Val);
            instance.Period = trendline.Period == null ? 2 : trendline.Period.Val;
            instance.Name = trendline.Name;

            CT_ShapeProperties_DML spPr = trendline.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;
            // A line object is created only when the shape has a line element; otherwise the
            // trendline's existing Line remains.
            if (ln != null)
            {
                instance.Line = new TrendlineLine();
                instance.Line.InitializeFrom(ln, sheet);
            }

            // Label is always assigned, so a trendline without a trendlineLbl element ends with
            // Label set to null.
            TrendlineLabel tLabel = null;
            CT_TrendlineLbl trendlineLabel = trendline.TrendlineLbl;
            if (trendlineLabel != null)
            {
                tLabel = new TrendlineLabel();
                tLabel.InitializeFrom(trendline, sheet, loadManager);
            }

            instance.Label = tLabel;
        }

        /// <summary>
        /// Takes the whole trendline rather than just its label, because DisplayEquation and
        /// DisplayRSquared are read from the trendline element itself.
        /// </summary>
        public static void InitializeFrom(this TrendlineLabel instance, CT_Trendline trendline, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            CT_TrendlineLbl trendlineLabel = trendline != null ? trendline.TrendlineLbl : null;

            if (trendlineLabel == null)
                return;

            CT_ShapeProperties_DML spPr = trendlineLabel.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;
            CT_Tx tx = trendlineLabel.Tx;
            CT_TextBody_DML txPr = trendlineLabel.TxPr;

            InitializeChartTextArea(instance, spPr, ln, trendlineLabel.Tx, trendlineLabel.TxPr, trendlineLabel.Layout, sheet, loadManager);

            string formatCode;
            bool isLinked;
            // The number format is copied only when numFmt exists. From_CT_NumFmt returns true for
            // any non-null element, so the second test always passes here.
            if (trendlineLabel.NumFmt != null && From_CT_NumFmt(trendlineLabel.NumFmt, out formatCode, out isLinked))
            {
                instance.NumberFormat = formatCode;
                instance.NumberFormatLinked = isLinked;
            }

            instance.DisplayEquation = (bool)trendline.DispEq;
            instance.DisplayRSquared = (bool)trendline.DispRSqr;
        }

        /// <summary>
        /// Single point label. The shared overload supplies show flags, number format and text. A
        /// layout in the main element supplies Left and Top, and switches the position to Custom
        /// only when it holds a manual layout. Width and height come only from the extension's
        /// layout.
        /// </summary>
        public static void InitializeFrom(this DataLabel instance, CT_DLbl label, CT_Extension_DataLabels extDL, Sheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            // label.Group.Group holds the shared show flags, position, separator and format;
            // label.Group.Tx is this label's own text.
            instance.InitializeFrom(label.Group.Group, label.Group.Tx, extDL, ws, loadManager);
            instance.IsDeleted = (bool)label.Delete;

            CT_Layout manual = label.Group.Layout;
            CT_Layout manualExt = extDL != null ? extDL.Layout : null;

            if (manual != null)
            {
                ElementPosition position = ElementPosition.Automatic;
                double left = 0;
                double top = 0;
                double width = 0;
                double height = 0;
                bool? manualLayoutInitialized = null;

                DMLChartUtils.ParseLayout(manual, out position, out left, out top, out width, out height, out manualLayoutInitialized);

                instance.Left = left;
                instance.Top = top;
                if (manual.ManualLayout != null)
                {
                    instance.LabelPosition = DataLabelPosition.Custom;
                }
            }

            //manualExt overrides manual
            if (manualExt != null)
            {
                ElementPosition position = ElementPosition.Automatic;
                double left = 0;
                double top = 0;
                double width = 0;
                double height = 0;
                bool? manualLayoutInitialized = null;

                DMLChartUtils.ParseLayout(manualExt, out position, out left, out top, out width, out height, out manualLayoutInitialized);

                instance.Width = width;
                instance.Height = height;
            }
        }

        /// <summary>
        /// A series-wide label has no text of its own, so null is passed for tx and the shared
        /// overload then clears any text it read from txPr.
        /// </summary>
        public static void InitializeFrom(this DataLabel instance, CT_DLbls label, CT_Extension_DataLabels extDL, Sheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            instance.InitializeFrom(label.Group.Group, null, extDL, ws, loadManager);
        }

        public static void InitializeFrom(this DataLabel instance, EG_DLblShared sharedProps, CT_Tx tx, CT_Extension_DataLabels extDL, Sheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            // ShowRange is taken from the extension's showDataLabelsRange rather than from the
            // shared properties, which is why the extension is threaded through every label
            // overload.
            CT_Boolean showDLabelsRange = extDL != null ? extDL.ShowDataLabelsRange : null;

            instance.ShowBubbleSize = sharedProps.ShowBubbleSize.ToExcelDefaultableBoolean();
            instance.ShowCategoryName = sharedProps.ShowCatName.ToExcelDefaultableBoolean();
            instance.ShowLegendKey = sharedProps.ShowLegendKey.ToExcelDefaultableBoolean();
            instance.ShowPercentage = sharedProps.ShowPercent.ToExcelDefaultableBoolean();
            instance.ShowRange = (bool)showDLabelsRange ? ExcelDefaultableBoolean.True : ExcelDefaultableBoolean.False;
            instance.ShowSeriesName = sharedProps.ShowSerName.ToExcelDefaultableBoolean();
            instance.ShowValue = sharedProps.ShowVal.ToExcelDefaultableBoolean();

            // The label position changes only when dLblPos is present; otherwise the label keeps
            // its current position.
            if (sharedProps.DLblPos != null)
            {
                instance.LabelPosition = sharedProps.DLblPos.Val.ToDataLabelPosition();
            }

            // Separator is assigned even when null, which clears any value set earlier.
            instance.Separator = sharedProps.Separator;

            string formatCode;
            bool isLinked;
            if (From_CT_NumFmt(sharedProps.NumFmt, out formatCode, out isLinked))
            {
                instance.NumberFormat = formatCode;
                instance.NumberFormatLinked = isLinked;
            }

            CT_ShapeProperties_DML spPr = sharedProps.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;
            InitializeChartTextArea(instance, spPr, ln, tx, sharedProps.TxPr, null, ws, loadManager);

            // Text read by InitializeChartTextArea is dropped unless ShouldDeserialize finds
            // literal rich text. A null tx, a string reference or a field run all clear it.
            if (ShouldDeserialize(tx) == false)
                instance.Text = null;
        }

        /// <summary>
        /// A null dPt leaves the point untouched. When dPt exists, InvertIfNegative is always set,
        /// and explosion is capped at 400, so a file value of 550 becomes 400.
        /// </summary>
        public static void InitializeFrom(this DataPoint instance, Series igSeries, CT_DPt dPt, Sheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (dPt != null)
            {
                CT_ShapeProperties_DML spPr = dPt.SpPr;
                CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;

                EG_FillProperties fill = spPr != null ? spPr.Group2 : null;
                if(fill != null)
                    instance.Fill = fill.ToFill();

                if (ln != null)
                {
                    ChartBorder border = new ChartBorder();
                    border.InitializeFrom(ln, ws);
                    instance.Border = border;
                }

                instance.InvertIfNegative = ((bool)dPt.InvertIfNegative).ToDefaultableBoolean();

                if (dPt.Explosion != null)
                {
                    int explosion = Math.Min(400, (int)dPt.Explosion.Val);
                    instance.Explosion = explosion;
                }
            }
        }

        /// <summary>
        /// The line fill comes from the line's own fill group, not from the shape fill. The width
        /// is converted from EMU to points, so 12700 EMU gives 1 point. A null element or a shape
        /// without a line changes nothing.
        /// </summary>
        public static void InitializeFrom(this ChartLineBase igLine, CT_ChartLines chartLines, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (chartLines == null)
                return;

            CT_ShapeProperties_DML spPr = chartLines.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;

            if (ln != null)
                igLine.Fill = ln.Group_Fill.ToFill();
            if (ln != null)
            {
                if (ln.W != null)
                    igLine.WidthInPoints = Utilities.EMUToPoints((int)(ln.W.Value));
            }
        }

        public static void InitializeFrom(this ChartDropLines igDropLines, CT_ChartLines chartLines, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            ChartLineBase igLine = igDropLines as ChartLineBase;
            igLine.InitializeFrom(chartLines, sheet, loadManager);
        }

        public static void InitializeFrom(this ChartHighLowLines igHiLoLines, CT_ChartLines chartLines, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            ChartLineBase igLine = igHiLoLines as ChartLineBase;
            igLine.InitializeFrom(chartLines, sheet, loadManager);
        }

        /// <summary>
        /// gapWidth defaults to 150 when absent. Each bar is read into the existing UpBar or
        /// DownBar object only when its element is present; the objects themselves are never
        /// replaced.
        /// </summary>
        public static void InitializeFrom(this UpDownBars igUpDownBars, CT_UpDownBars upDownBars, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (upDownBars == null)
                return;

            igUpDownBars.GapWidth = upDownBars.GapWidth == null ? 150 : upDownBars.GapWidth.Val;

            CT_UpDownBar upBar = upDownBars.UpBars;
            CT_UpDownBar downBar = upDownBars.DownBars;
            if (upBar != null)
                igUpDownBars.UpBar.InitializeFrom(upBar, sheet, loadManager);
            if (downBar != null)
                igUpDownBars.DownBar.InitializeFrom(downBar, sheet, loadManager);
        }

        public static void InitializeFrom(this UpDownBar igUpDownBar, CT_UpDownBar upDownBar, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (upDownBar == null)
                return;

            CT_ShapeProperties_DML spPr = upDownBar.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;
            if (spPr != null)
                igUpDownBar.Fill = spPr.Group2.ToFill();
            if (ln != null)
            {
                ChartBorder border = new ChartBorder();
                border.InitializeFrom(ln, sheet);
                igUpDownBar.Border = border;
            }
        }

        #region ct_chartspaceex
        /// <summary>
        /// Entry point for an extended chart space. It returns before BeginInitialize when chart
        /// data, the plot area region or its series list is missing or empty, leaving such charts
        /// as they were.
        /// </summary>
        public static void InitializeFrom(this WorksheetChart igChart, CT_ChartSpaceEx chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            CT_ChartEx chartEx = chartSpace.Chart;
            CT_PlotAreaEx plotArea = chartEx != null ? chartEx.PlotArea : null;
            CT_PlotAreaRegion plotAreaRegion = plotArea != null ? plotArea.PlotAreaRegion : null;
            CT_ChartData chartData = chartSpace.ChartData;

            if (chartData == null)
                return;

            if (plotAreaRegion == null)
                return;

            if (plotAreaRegion.Series == null || plotAreaRegion.Series.Count == 0)
                return;

            // BeginInitialize gets null here rather than the sheet. The passes that follow are:
            // chart type from the series layouts, chart and plot area formatting, title, a data
            // table by id, axes, series, owner links, and the legend.
            igChart.BeginInitialize(null);
            try
            {
                ChartBorder border = null;
                CT_ShapeProperties_DML spPr = null;
                CT_LineProperties_DML ln = null;

                // Decided only from the series layout ids, before any formatting is read; see
                // GetChartType below.
                ChartType chartType = GetChartType(chartSpace, plotAreaRegion.Series);
                igChart.ChartType = chartType;

                // chartarea
                spPr = chartSpace.SpPr;
                ln = spPr != null ? spPr.Ln : null;
                // Unlike the classic path, the chart area border is read only when spPr exists,
                // because ln comes from spPr.
                if (spPr != null)
                {
                    igChart.ChartArea.Fill = spPr.Group2.ToFill();

                    if (ln != null)
                    {
                        border = new ChartBorder();
                        border.InitializeFrom(ln, sheet);
                        igChart.ChartArea.Border = border;
                    }
                }

                // plotarea
                CT_PlotSurface plotSurface = plotAreaRegion.PlotSurface;
                // The plot area formatting comes from the region's plot surface. Without one, the
                // plot area keeps its defaults.
                if (plotSurface != null)
                {
                    spPr = plotSurface.SpPr;
                    ln = spPr != null ? spPr.Ln : null;
                    if (spPr != null)
                        igChart.PlotArea.Fill = spPr.Group2.ToFill();

                    if (ln != null)
                    {
                        border = new ChartBorder();
                        border.InitializeFrom(ln, sheet);
                        igChart.PlotArea.Border = border;
                    }
                }

                // chart title
                igChart.InitializeTitle(chartEx.Title, chartSpace, sheet, loadManager);

                // datatable
                Dictionary<uint, CT_Data> dataTable = new Dictionary<uint, CT_Data>();
                // Keyed by data id, which series refer to through dataId. A repeated id makes
                // Dictionary.Add throw, and the finally block still ends initialization.
                foreach (CT_Data item in chartData.Data)
                {
                    dataTable.Add(item.Id, item);
                }

                // axes
                Dictionary<uint /* id */, Axis> axisTable = new Dictionary<uint, Axis>();
                int igPrimaryAxisCount = 0;
                int igSecondaryAxisCount = 0;

                // first run through axes, calculate primary and secondary axis count
                for (int i = 0; i < plotArea.Axes.Count; ++i)
                {
                    // An axis with category scaling is a category axis; any other is a value axis.
                    // The first of each kind is Primary and later ones Secondary, so cat, val, val
                    // gives Category/Primary, Value/Primary, Value/Secondary. igPrimaryAxisCount
                    // counts category axes and igSecondaryAxisCount counts value axes.
                    CT_Axis axis = plotArea.Axes[i];
                    AxisType type = axis.CatScaling != null ? AxisType.Category : AxisType.Value;

                    AxisGroup group = AxisGroup.Primary;
                    switch (type)
                    {
                        case AxisType.Category:
                            igPrimaryAxisCount++;
                            group = igPrimaryAxisCount == 1 ? AxisGroup.Primary : AxisGroup.Secondary;
                            break;
                        case AxisType.Value:
                            igSecondaryAxisCount++;
                            group = igSecondaryAxisCount == 1 ? AxisGroup.Primary : AxisGroup.Secondary;
                            break;
                    }

                    // Axes are added in file order and filled from their element before being
                    // recorded by id, so axisTable is complete before any series looks up its axis
                    // group.
                    Axis igAxis = igChart.AxisCollection.Add(type, group);
                    igAxis.InitializeFrom(axis, chartSpace, sheet, loadManager);
                    axisTable.Add(axis.Id, igAxis);
                }

                // collect the indexes of the hidden series
                HashSet<uint> hiddenChartData = new HashSet<uint>();
                Dictionary<uint, CT_Series> chartExDataTable = new Dictionary<uint, CT_Series>();
                for (int i = 0; i < plotAreaRegion.Series.Count; i++)
                {
                    // Keyed by position in the series list, which is what ownerIdx refers to.
                    // Hidden positions are collected first, so that series owned by a hidden
                    // series can be skipped in the next pass.
                    CT_Series series = plotAreaRegion.Series[i];
                    chartExDataTable.Add((uint)i, series);

                    // if series is hidden, all series referencing him should also be hidden
                    if (series.Hidden != null && series.Hidden.Value == true)
                    {
                        hiddenChartData.Add((uint)i);
                    }
                }

                // second series
                Dictionary<CT_Series, Series> ctSeriesExTable = new Dictionary<CT_Series, Series>();
                // Series that are hidden, or whose owner is hidden, get no Series object. The
                // SeriesCollection can therefore be shorter than the file's list, and positions in
                // the two no longer line up.
                foreach (CT_Series series in plotAreaRegion.Series)
                {
                    // skip hidden series
                    if (series.Hidden != null && series.Hidden.Value == true)
                        continue;

                    // if series is not null and owner is hidden, we need not to create entry for this series, since
                    // creating one will generate two separate bars for one pareto series.
                    if (series.OwnerIdx != null)
                    {
                        if (hiddenChartData.Contains(series.OwnerIdx.Value))
                            continue;
                    }

                    // Each created series receives all three tables, so it can resolve its data by
                    // id, its axis group by axis id and its owner by position.
                    Series igSeries = igChart.SeriesCollection.Add();
                    igSeries.InitializeFrom(igChart, series, chartSpace, sheet, loadManager, dataTable, axisTable, chartExDataTable);

                    ctSeriesExTable.Add(series, igSeries);
                }

                // third run through series, connect chart data for those who are empty AND defined to inherit data from others
                for (int i = 0; i < plotAreaRegion.Series.Count; i++)
                {
                    // Owner links are resolved only after every Series exists. An out-of-range
                    // ownerIdx, or a series or owner that was skipped above, leaves OwningSeries
                    // unset.
                    CT_Series series = plotAreaRegion.Series[i];

                    if (series.OwnerIdx != null)
                    {
                        int ownerIndex = (int)series.OwnerIdx.Value;

                        if (ownerIndex >= 0 && ownerIndex < plotAreaRegion.Series.Count)
                        {
                            CT_Series ownerSeries = plotAreaRegion.Series[ownerIndex];
                            Series igSeries = null;
                            Series igOwnerSeries = null;

                            if (ctSeriesExTable.TryGetValue(series, out igSeries) &&
                                ctSeriesExTable.TryGetValue(ownerSeries, out igOwnerSeries))
                            {
                                igSeries.OwningSeries = igOwnerSeries;
                            }
                        }
                    }
                }

                // legend
                if (chartEx.Legend != null)
                {
                    // Built after the series, because the legend creates one blank entry per
                    // series in the collection.
                    Legend igLegend = new Legend();
                    igLegend.InitializeFrom(chartEx.Legend, igChart, sheet, loadManager);
                    igChart.Legend = igLegend;
                }
            }
            finally
            {
                igChart.EndInitialize();
            }
        }

        /// <summary>
        /// Fills one extended series. A dataId with no entry in dataTable returns at once, leaving
        /// only the chart type set, without name, format, axis group or labels.
        /// </summary>
        public static void InitializeFrom(this Series igSeries, WorksheetChart igChart, CT_Series series, CT_ChartSpaceEx chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager, Dictionary<uint, CT_Data> dataTable, Dictionary<uint, Axis> axisTable, Dictionary<uint, CT_Series> seriesTable)
        {
            // The series type comes from its own layout id rather than the chart type; for
            // example, the clustered column series of a pareto chart become ColumnClustered.
            igSeries.ChartType = series.LayoutId.ToChartType();

            // formula
            SingleTargetFormula formula = null;
            CT_DataId dataId = series.DataId;
            NamedReference namedReference = null;

            if (dataId != null)
            {
                CT_Data data;
                if (dataTable.TryGetValue(dataId.Val, out data) == false)
                    return;

                // categories
                if (data.StrDim != null)
                {
                    // Each formula is looked up by the dimension's f value in the chart space's
                    // named references. An unknown name leaves the formula null, but XValues are
                    // still created, as string data.
                    formula = null;
                    if (data.StrDim.F != null && chartSpace.NamedReferences.TryGetValue(data.StrDim.F.Value, out namedReference))
                    {
                        formula = ChartFormulaHelper.ToSingleTargetFormula(namedReference.FormulaInternal);
                    }

                    igSeries.XValues = new XValues(sheet, formula, XValuesDataType.String, (object[])null, null);
                }

                // values
                if (data.NumDim != null)
                {
                    formula = null;
                    if (data.NumDim.F != null && chartSpace.NamedReferences.TryGetValue(data.NumDim.F.Value, out namedReference))
                    {
                        formula = ChartFormulaHelper.ToSingleTargetFormula(namedReference.FormulaInternal);
                    }

                    // Numeric values take precedence over color strings. The color variant marks
                    // the values so that they color by secondary category.
                    igSeries.Values = new SeriesValues(sheet, formula, null, false);
                }
                else if (data.StrDimColor != null)
                {
                    formula = null;
                    if (data.StrDimColor.F != null && chartSpace.NamedReferences.TryGetValue(data.StrDimColor.F.Value, out namedReference))
                    {
                        formula = ChartFormulaHelper.ToSingleTargetFormula(namedReference.FormulaInternal);
                    }

                    igSeries.Values = new SeriesValues(sheet, formula, null, false);
                    igSeries.Values._colorBySecondaryCategoryValues = true;
                }
            }

            // name
            if (series.Tx != null && series.Tx.TxData != null)
            {
                formula = null;
                if (series.Tx.TxData.F != null && series.Tx.TxData.F.Value != null && chartSpace.NamedReferences.TryGetValue(series.Tx.TxData.F.Value, out namedReference))
                {
                    formula = ChartFormulaHelper.ToSingleTargetFormula(namedReference.FormulaInternal);
                }

                // The cached text is passed along with the formula, so the name still has text
                // when no named reference resolves.
                string name = series.Tx.TxData.V;
                igSeries.Name = SeriesName.DeSerialize(sheet, formula, name);
            }

            // Format
            CT_ShapeProperties_DML spPr = series.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;

            if (spPr != null)
            {
                igSeries.Fill = spPr.Group2.ToFill();
            }


            if( ln != null )
            {
                // Layouts that draw their series as lines get the line element as a ChartLine; all
                // other layouts get it as a border.
                bool usesLineFill = ChartExDeserializer.UsesLineFill(igSeries.ChartType);
                if (usesLineFill)
                {
                    ChartLine line = new ChartLine();
                    line.InitializeFrom(ln, sheet);
                    igSeries.Line = line;
                }
                else
                {
                    ChartBorder border = new ChartBorder();
                    border.InitializeFrom(ln, sheet);
                    igSeries.Border = border;
                }
            }

            // axisIds
            foreach (ST_AxisId axisId in series.AxisIds )
            {
                // The first axis id that maps to a value axis decides the series' axis group.
                // Category axes and unknown ids are passed over, so a series referencing only a
                // category axis keeps its default group.
                Axis axis = null;
                if (axisTable.TryGetValue(axisId.Value, out axis))
                {
                    if (axis.Type == AxisType.Value)
                    {
                        igSeries.AxisGroup = axis.AxisGroup;
                        break;
                    }
                }
            }

            //layoutPr
            CT_SeriesLayoutProperties layoutPr = series.LayoutPr;

            // binning
            CT_Binning binning = layoutPr != null ? layoutPr.Binning : null;
            if (binning != null)
            {
                // Binning is copied only from layout properties. Series without binning keep their
                // current AxisBinning.
                igSeries.AxisBinning = ChartExDeserializer.ToCategoryAxisBinning(binning);
            }

            // box and whisker
            if (igSeries.ChartType == ChartType.BoxAndWhisker)
            {
                // Built whenever the series type is BoxAndWhisker, even when layoutPr is null;
                // ToBoxAndWhiskerSettings receives layoutPr as is.
                igSeries.BoxAndWhiskerSettings = ChartExDeserializer.ToBoxAndWhiskerSettings(layoutPr);
            }

            // visibility
            if (layoutPr != null && layoutPr.Visibility != null)
            {
                // Waterfall connector lines change only when the visibility element gives an
                // explicit value.
                if (layoutPr.Visibility.ConnectorLines.HasValue)
                {
                    igSeries.ShowWaterfallConnectorLines = layoutPr.Visibility.ConnectorLines.Value;
                }
            }

            // regionmap
            if (layoutPr != null && layoutPr.Geography != null)
            {
                // Built only when a geography element exists, although the colors and color
                // positions come from the series itself.
                igSeries.GeographicMapSettings = To_GeographicMapSettings(layoutPr.Geography, series.ValueColors, series.ValueColorPositions, layoutPr.RegionLabelLayout, sheet);
            }

            // datapoints
            List<CT_DataPoint> ctDataPointTable = series.DataPoints;
            // Created only when data points exist. The subtotal and label sections create it on
            // demand, so that all three share one table keyed by point index.
            Dictionary<int, DataPoint> igDataPointTable = ctDataPointTable.Count > 0 ? new Dictionary<int, DataPoint> () : null;

            for (int i = 0; i < ctDataPointTable.Count; i++)
            {
                // create a default datapoint
                 CT_DataPoint ctDataPoint = ctDataPointTable[i];
                 spPr = ctDataPoint.SpPr;
                 ln = spPr != null ? spPr.Ln : null;

                ChartFillBase fill = spPr != null ? spPr.Group2.ToFill() : null;

                ChartBorder border = null;
                if (ln != null)
                {
                    border = new ChartBorder();
                    border.InitializeFrom(ln, sheet);
                }

                // Points built here get a null collection; they reach the series only through the
                // InitializeDataPoints call at the end.
                DataPoint igDataPoint = new DataPoint(null);
                igDataPoint.Fill = fill;
                igDataPoint.Border = border;

                // A repeated idx keeps the first definition, and later ones are ignored.
                int index = (int)ctDataPoint.Idx;
                DataPoint tmp = null;
                if (igDataPointTable.TryGetValue(index, out tmp) == false)
                    igDataPointTable.Add(index, igDataPoint);
            }

            // subtotals
            CT_Subtotals ctSubtotals = layoutPr != null ? layoutPr.Subtotals : null;
            // Subtotal indices reuse a formatted point at the same index when there is one, so idx
            // 4 with a fill becomes a filled point marked as a total. Other indices get a bare
            // point.
            if (ctSubtotals != null && ctSubtotals.Idx.Count > 0)
            {
                // Parent dictionary must contain items from the current point index dictionary
                if (igDataPointTable == null)
                    igDataPointTable = new Dictionary<int, DataPoint>();

                foreach (uint subTotal in ctSubtotals.Idx)
                {
                    int index = (int)subTotal;

                    DataPoint igDataPoint = null;
                    if (igDataPointTable.TryGetValue(index, out igDataPoint) == false)
                    {
                        igDataPoint = new DataPoint(null);
                        igDataPointTable.Add(index, igDataPoint);
                    }

                    igDataPoint.SetAsTotal = true;
                }
            }

            // datalabels
            CT_DataLabels ctDataLabels = series.DataLabels;
            // Any data labels element turns ShowDataLabels on. For sunburst charts, Center is
            // forced onto the series labels and every point label, overriding the positions read
            // from the file.
            if (ctDataLabels != null)
            {
                DataLabelPosition? position = null;

                //Set default position for sunburst
                if (igSeries.Chart.ChartType == ChartType.Sunburst)
                {
                    position = DataLabelPosition.Center;
                }

                igSeries.ShowDataLabels = true;
                igSeries.DataLabels.InitializeFrom(ctDataLabels, layoutPr, sheet, loadManager);

                if (position != null)
                {
                    igSeries.DataLabels.LabelPosition = position.Value;
                }

                if (ctDataLabels.DataLabels.Count > 0)
                {
                    // Parent dictionary must contain items from the current point index dictionary
                    if (igDataPointTable == null)
                        igDataPointTable = new Dictionary<int, DataPoint>();

                    for (int i = 0; i < ctDataLabels.DataLabels.Count; i++)
                    {
                        //Setup primitive datalabel
                        CT_DataLabel ctDataLabel = ctDataLabels.DataLabels[i];

                        // Point labels are merged into the shared table by index, so a label for a
                        // formatted point or a subtotal attaches to that same point.
                        int index = (int)ctDataLabel.Idx;
                        DataPoint igDataPoint = null;
                        if(igDataPointTable.TryGetValue(index, out igDataPoint) == false )
                        {
                            igDataPoint = new DataPoint(null);
                            igDataPointTable.Add(index, igDataPoint);
                        }

                        DataLabel igDataLabel = new DataLabel();
                        igDataLabel.InitializeFrom(ctDataLabel, sheet, loadManager);

                        if (position != null)
                        {
                            igDataLabel.LabelPosition = position.Value;
                        }

                        igDataPoint.DataLabel = igDataLabel;
                    }

                    // Hidden labels reuse the label just attached to the point when there is one,
                    // and mark it deleted; otherwise a new deleted label is created.
                    for (int i = 0; i < ctDataLabels.HiddenDataLabels.Count; i++)
                    {
                        //Setup primitive datalabel, hidden
                        CT_DataLabelHidden ctHiddenDataLabel = ctDataLabels.HiddenDataLabels[i];

                        int index = (int)ctHiddenDataLabel.Idx;
                        DataPoint igDataPoint = null;
                        if (igDataPointTable.TryGetValue(index, out igDataPoint) == false)
                        {
                            igDataPoint = new DataPoint(null);
                            igDataPointTable.Add(index, igDataPoint);
                        }

                        DataLabel igDataLabel = igDataPoint.DataLabel;
                        if (igDataLabel == null)
                        {
                            igDataLabel = new DataLabel();
                        }
                        igDataLabel.IsDeleted = true;

                        if (position != null)
                        {
                            igDataLabel.LabelPosition = position.Value;
                        }

                        igDataPoint.DataLabel = igDataLabel;
                    }
                }
            }

            // The table is handed over in one call, and only when points, subtotals or labels
            // produced at least one entry.
            if (igDataPointTable != null)
            {
                igSeries.DataPointCollection.InitializeDataPoints(igDataPointTable);
            }
        }

        public static void InitializeFrom(this Legend instance, CT_LegendEx legend, WorksheetChart igChart, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (legend == null)
                return;

            // Overlay is copied only when given explicitly.
            if (legend.Overlay.HasValue)
            {
                instance.Overlay = legend.Overlay.Value;
            }

            // legend position needs to be defined before initializing other properties
            if (legend.Pos.HasValue)
            {
                // Side and alignment combine into one position, and the alignment defaults to
                // center when absent.
                ST_PosAlign ctAlign = legend.Align.HasValue ? legend.Align.Value : ST_PosAlign.ctr;
                instance.Position = legend.Pos.Value.ToLegendPosition(ctAlign);
            }

            CT_ShapeProperties_DML spPr = legend.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;
            if (spPr != null)
                instance.Fill = spPr.Group2.ToFill();
            if (ln != null)
            {
                ChartBorder border = new ChartBorder();
                border.InitializeFrom(ln, sheet);
                instance.Border = border;
            }

            CT_TextBody_DML txPr = legend.TxPr;
            if (txPr != null)
            {
                // Font settings come only from txPr; without it the legend keeps its current text
                // properties.
                DMLChartUtils.InitializeLegendTextProps(instance, txPr, sheet);
            }

            //because we do not loaded legend entries from model we must creat some blank entries
            int igSeriesCount = igChart.SeriesCollection.Count;
            LegendEntry[] igLegendEntries = new LegendEntry[igSeriesCount];
            for (int i = 0; i < igSeriesCount; i++)
            {
                igLegendEntries[i] = new LegendEntry(instance);
            }
            instance.LegendEntries.ReplaceEntries(igLegendEntries);
        }

        /// <summary>
        /// The cast selects the DataLabel overload for the shared label settings. The parent label
        /// layout is set only when layoutPr provides it.
        /// </summary>
        public static void InitializeFrom(this SeriesDataLabels instance, ChartExDataLabelBase dLbls, CT_SeriesLayoutProperties layoutPr, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            ((DataLabel)instance).InitializeFrom(dLbls, sheet, loadManager);

            if (layoutPr != null && layoutPr.ParentLabelLayout != null)
            {
                instance.ParentLabelLayout = layoutPr.ParentLabelLayout.Val.ToParentLabelLayout();
            }
        }

        public static void InitializeFrom(this DataLabel instance, ChartExDataLabelBase dLbls, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (dLbls == null)
                return;

            if (dLbls.NumFmt != null)
            {
                instance.NumberFormat = dLbls.NumFmt.FormatCode;
                // Without sourceLinked, the format counts as linked only when its code is empty:
                // an empty code gives linked, and a code such as 0.00 gives not linked.
                instance.NumberFormatLinked = dLbls.NumFmt.SourceLinked.HasValue ? dLbls.NumFmt.SourceLinked.Value : String.IsNullOrEmpty( instance.NumberFormat);
            }

            CT_ShapeProperties_DML spPr = dLbls.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;
            CT_Tx tx = null;
            CT_TextBody_DML txPr = dLbls.TxPr;

            // tx is always null here, so InitializeChartTextArea takes the label text from txPr
            // when present.
            InitializeChartTextArea(instance, spPr, ln, tx, txPr, null, sheet, loadManager);

            instance.Separator = dLbls.Separator;

            // Visibility overwrites only category name, series name and value, and only when the
            // visibility element exists.
            instance.InitializeFromVisibility(dLbls.Visibility, sheet, loadManager);

            if (dLbls.Pos != null)
            {
                instance.LabelPosition = dLbls.Pos.Value.ToDataLabelPosition();
            }
        }

        public static void InitializeFromVisibility(this DataLabel igDataLabel, CT_DataLabelVisibilities visibilities, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (visibilities == null)
                return;

            igDataLabel.ShowCategoryName = visibilities.CategoryName.ToExcelDefaultableBoolean();
            igDataLabel.ShowSeriesName = visibilities.SeriesName.ToExcelDefaultableBoolean();
            igDataLabel.ShowValue = visibilities.Value.ToExcelDefaultableBoolean();
        }

        public static void InitializeFrom(this Axis igAxis, CT_Axis axis, CT_ChartSpaceEx chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook wb = sheet.Workbook;

            // Passes true, so rotation, text direction and anchor alignment are applied from txPr
            // here. The classic path passes false and reads those itself.
            igAxis.InitializeFromTxPr(axis.TxPr, wb, true);

            CT_ShapeProperties_DML spPr = axis.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;

            // The shape fill goes to the tick labels, and the shape line becomes the tick lines.
            if (spPr != null)
                igAxis.TickLabels.Fill = spPr.Group2.ToFill();

            // tickLines
            if (ln != null)
            {
                ChartTickLines igTickLines = new ChartTickLines();
                igTickLines.InitializeFrom(ln, sheet);
                igAxis.TickLines = igTickLines;
            }

            // parse axis scaling
            igAxis.InitializeFromAxisScaling(axis.CatScaling, axis.ValScaling, sheet, loadManager);

            // title
            igAxis.InitializeTitle(axis.Title, chartSpace, sheet, loadManager);

            // num format
            if (axis.NumFmt != null)
            {
                // The format code is always copied, but NumberFormatLinked changes only when
                // sourceLinked is given.
                igAxis.TickLabels.NumberFormat = axis.NumFmt.FormatCode;
                if (axis.NumFmt.SourceLinked.HasValue)
                    igAxis.TickLabels.NumberFormatLinked = axis.NumFmt.SourceLinked.Value;
            }

            // majorGridlines
            if (axis.MajorGridlines != null)
            {
                // Gridlines are built from the gridline element's own spPr, and true is passed as
                // the last argument, unlike the classic path.
                ChartGridLines igMajorGL = DMLChartUtils.CreateGridLine(axis.MajorGridlines.SpPr, GridLineType.Major, igAxis, true);

                igAxis.MajorGridLines = igMajorGL;
            }

            // MinorGridLines
            if (axis.MinorGridlines != null)
            {
                ChartGridLines igMinorGL = DMLChartUtils.CreateGridLine(axis.MinorGridlines.SpPr, GridLineType.Minor, igAxis, true);

                igAxis.MinorGridLines = igMinorGL;
            }

            // majorTickMarks
            if (axis.MajorTickMarks != null && axis.MajorTickMarks.Type.HasValue)
            {
                // Missing tick mark elements, or ones without a type, become None, whereas the
                // classic path defaults to cross.
                igAxis.MajorTickMark = axis.MajorTickMarks.Type.Value.ToTickMark();
            }
            else
            {
                igAxis.MajorTickMark = TickMark.None;
            }

            // minorTickMarks
            if (axis.MinorTickMarks != null && axis.MinorTickMarks.Type.HasValue)
            {
                igAxis.MinorTickMark = axis.MinorTickMarks.Type.Value.ToTickMark();
            }
            else
            {
                igAxis.MinorTickMark = TickMark.None;
            }

            // hidden
            if (axis.Hidden != null && axis.Hidden.Value == true)
            {
                // Hidden only ever turns visibility off; an absent or false value leaves Visible
                // unchanged.
                igAxis.Visible = false;
            }

            // units
            CT_AxisUnits units = axis.Units;
            // A units element without a unit means a custom unit. If the label text then parses as
            // a number with the current culture, it becomes DisplayUnitCustom and the label text
            // is cleared: a label reading 250 gives DisplayUnitCustom 250 and no label text.
            if (units != null)
            {
                // unit
                if(units.Unit != null)
                {
                    igAxis.DisplayUnit = units.Unit.Value.ToDisplayUnit();
                }
                else
                {
                    igAxis.DisplayUnit = DisplayUnit.Custom;
                }

                // unitLabel
                CT_AxisUnitsLabel ctDlb = units.UnitsLabel;
                if (ctDlb != null)
                {
                    DisplayUnitLabel dlb = new DisplayUnitLabel();
                    CT_Tx tx = null;
                    if(ctDlb.Tx != null)
                    {
                        tx = ctDlb.Tx.To_CT_Tx();
                    }

                    dlb.InitializeFrom(ctDlb.SpPr, tx, ctDlb.TxPr, null, sheet, loadManager);

                    igAxis.DisplayUnitLabel = dlb;

                    if (igAxis.DisplayUnit == DisplayUnit.Custom && dlb.Text != null)
                    {
                        string unformattedText = dlb.Text.UnformattedString;
                        double dispUnitsValue;
                        if (double.TryParse(unformattedText, out dispUnitsValue))
                        {
                            igAxis.DisplayUnit = DisplayUnit.Custom;
                            igAxis.DisplayUnitCustom = dispUnitsValue;

                            dlb.Text = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Category scaling and value scaling are exclusive; value scaling is read only when
        /// category scaling is absent. The gap width is multiplied by 100 and clamped to 0..500, so
        /// 0.6 gives 60 and 7 gives 500.
        /// </summary>
        public static void InitializeFromAxisScaling(this Axis igAxis, CT_CategoryAxisScaling catScaling, CT_ValueAxisScaling valScaling, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (catScaling != null)
            {
                if (catScaling.GapWidth != null)
                {
                    if (catScaling.GapWidth.Value.HasValue)
                    {
                        const double multiplier = 100.0;
                        double normalizedValue = catScaling.GapWidth.Value.Value * multiplier;

                        const double maximalValue = 500.0;
                        normalizedValue = Math.Min(normalizedValue, maximalValue);

                        const double minimalValue = 0.0;
                        normalizedValue = Math.Max(normalizedValue, minimalValue);

                        igAxis.GapWidth = normalizedValue;
                    }
                }
            }
            else if (valScaling != null)
            {
                // A missing max, min or unit element means automatic. A present one copies its
                // auto flag and, when given, its value, so a value can be stored while still
                // marked auto.
                if (valScaling.Max == null)
                {
                    igAxis.MaximumScaleIsAuto = true;
                }
                else
                {
                    igAxis.MaximumScaleIsAuto = valScaling.Max.Auto;

                    if (valScaling.Max.Value.HasValue)
                        igAxis.MaximumScale = valScaling.Max.Value.Value;
                }

                if (valScaling.Min == null)
                {
                    igAxis.MinimumScaleIsAuto = true;
                }
                else
                {
                    igAxis.MinimumScaleIsAuto = valScaling.Min.Auto;
                    if (valScaling.Min.Value.HasValue)
                        igAxis.MinimumScale = valScaling.Min.Value.Value;
                }

                if (valScaling.MajorUnit == null)
                {
                    igAxis.MajorUnitIsAuto = true;
                }
                else
                {
                    igAxis.MajorUnitIsAuto = valScaling.MajorUnit.Auto;
                    if (valScaling.MajorUnit.Value.HasValue)
                        igAxis.MajorUnit = valScaling.MajorUnit.Value.Value;
                }

                if (valScaling.MinorUnit == null)
                {
                    igAxis.MinorUnitIsAuto = true;
                }
                else
                {
                    igAxis.MinorUnitIsAuto = valScaling.MinorUnit.Auto;
                    if (valScaling.MinorUnit.Value.HasValue)
                        igAxis.MinorUnit = valScaling.MinorUnit.Value.Value;
                }
            }
        }

        /// <summary>
        /// Returns null for a null title. The rich text is wrapped in a new CT_Tx with an empty
        /// CT_Layout, so the position is whatever ParseLayout makes of an empty layout.
        /// </summary>
        public static ChartTitle ToTitle(this ChartExTitleBase title, CT_ChartSpaceEx chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (title == null)
                return null;

            ChartTitle igTitle = new ChartTitle();
            CT_ShapeProperties_DML spPr = title.SpPr;
            CT_LineProperties_DML ln = spPr != null ? spPr.Ln : null;
            CT_TextBody_DML rich = title.Tx != null ? title.Tx.Rich : null;
            CT_Tx tx = new CT_Tx() { Rich = rich };
            CT_Layout layout = new CT_Layout();
            InitializeChartTextArea(igTitle, spPr, ln, tx, title.TxPr, layout, sheet, loadManager);

            if (title.Tx != null && title.Tx.TxData != null)
            {
                CT_Formula ctFormula = title.Tx.TxData.F;
                NamedReference namedReference;
                // The formula is looked up by name in the chart space's named references; an
                // unknown name leaves FormulaInternal unset.
                if (ctFormula != null && chartSpace.NamedReferences.TryGetValue(ctFormula.Value, out namedReference))
                {
                    igTitle.FormulaInternal = ChartFormulaHelper.ToSingleTargetFormula(namedReference.FormulaInternal);
                }

                string text = title.Tx.TxData.V;
                // Cached text from txData is used only when the rich text produced no Text and the
                // cached value is non-empty.
                if (igTitle.Text == null && string.IsNullOrEmpty(text) == false)
                {
                    igTitle.Text = new FormattedString(text);
                }
            }

            return igTitle;
        }

        public static void InitializeTitle(this Axis igAxis, CT_AxisTitle title, CT_ChartSpaceEx chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (title == null)
                return;

            igAxis.AxisTitle = title.ToTitle(chartSpace, sheet, loadManager);
        }

        public static void InitializeTitle(this WorksheetChart igChart, CT_ChartTitle title, CT_ChartSpaceEx chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            if (title == null)
                return;

            ChartTitle igTitle = title.ToTitle(chartSpace, sheet, loadManager);

            if (title.Overlay.HasValue)
            {
                // Overlay is copied only when the element states it explicitly.
                igTitle.Overlay = title.Overlay.Value;
            }

            // Replaces whatever position the text area set, because the extended title stores side
            // and alignment instead of a layout.
            igTitle.Position = ToElementPosition(title.Pos, title.Align);

            igChart.ChartTitle = igTitle;
        }

        /// <summary>
        /// A missing side defaults to top, and a missing alignment to center. For example, side l
        /// with alignment min gives LeftTop, and side b with max gives BottomRight. Any combination
        /// not listed falls through to Top.
        /// </summary>
        private static ElementPosition ToElementPosition(ST_SidePos? pos, ST_PosAlign? align)
        {
            // pos default is t
            if (pos == null)
                pos = ST_SidePos.t;

            // align default is ctr
            if (align == null)
                align = ST_PosAlign.ctr;

            switch (pos)
            {
                case ST_SidePos.t:
                    switch (align)
                    {
                        case ST_PosAlign.ctr:
                            return ElementPosition.Top;
                        case ST_PosAlign.min:
                            return ElementPosition.TopLeft;
                        case ST_PosAlign.max:
                            return ElementPosition.TopRight;
                    }
                    break;

                case ST_SidePos.b:
                    switch (align)
                    {
                        case ST_PosAlign.ctr:
                            return ElementPosition.Bottom;
                        case ST_PosAlign.min:
                            return ElementPosition.BottomLeft;
                        case ST_PosAlign.max:
                            return ElementPosition.BottomRight;
                    }
                    break;

                case ST_SidePos.l:
                    switch (align)
                    {
                        case ST_PosAlign.ctr:
                            return ElementPosition.Left;
                        case ST_PosAlign.min:
                            return ElementPosition.LeftTop;
                        case ST_PosAlign.max:
                            return ElementPosition.LeftBottom;
                    }
                    break;

                case ST_SidePos.r:
                    switch (align)
                    {
                        case ST_PosAlign.ctr:
                            return ElementPosition.Right;
                        case ST_PosAlign.min:
                            return ElementPosition.RightTop;
                        case ST_PosAlign.max:
                            return ElementPosition.RightBottom;
                    }
                    break;
            }

            return ElementPosition.Top;
        }

        /// <summary>
        /// Returns at the first series whose layout names a distinctive chart; clustered columns
        /// only count toward Histogram. So [clusteredColumn, paretoLine] returns Pareto at the
        /// second series, [clusteredColumn] alone gives Histogram, and an empty list gives Unknown.
        /// </summary>
        public static ChartType GetChartType(this CT_ChartSpaceEx instance, List<CT_Series> seriesList)
        {
            int paretoSeriesCount = 0;
            foreach (CT_Series series in seriesList)
            {
                switch (series.LayoutId)
                {
                    case ST_SeriesLayout.clusteredColumn:
                        paretoSeriesCount++;
                        break;

                    case ST_SeriesLayout.paretoLine:
                        return ChartType.Pareto;

                    case ST_SeriesLayout.boxWhisker:
                        return ChartType.BoxAndWhisker;

                    case ST_SeriesLayout.funnel:
                        return ChartType.Funnel;

                    case ST_SeriesLayout.regionMap:
                        return ChartType.RegionMap;

                    case ST_SeriesLayout.sunburst:
                        return ChartType.Sunburst;

                    case ST_SeriesLayout.treemap:
                        return ChartType.Treemap;

                    case ST_SeriesLayout.waterfall:
                        return ChartType.Waterfall;
                }
            }

            if (paretoSeriesCount > 0)
            {
                return ChartType.Histogram;
            }

            return ChartType.Unknown;
        }

        /// <summary>
        /// Per-series mapping. Unlike the chart level, clusteredColumn maps to ColumnClustered, and
        /// any layout not listed gives Unknown.
        /// </summary>
        public static ChartType ToChartType(this ST_SeriesLayout instance)
        {
            switch (instance)
            {
                case ST_SeriesLayout.boxWhisker:
                    return ChartType.BoxAndWhisker;
                case ST_SeriesLayout.clusteredColumn:
                    return ChartType.ColumnClustered;
                case ST_SeriesLayout.paretoLine:
                    return ChartType.Pareto;
                case ST_SeriesLayout.sunburst:
                    return ChartType.Sunburst;
                case ST_SeriesLayout.treemap:
                    return ChartType.Treemap;
                case ST_SeriesLayout.waterfall:
                    return ChartType.Waterfall;
                case ST_SeriesLayout.funnel:
                    return ChartType.Funnel;
                case ST_SeriesLayout.regionMap:
                    return ChartType.RegionMap;
            }

            return ChartType.Unknown;
        }

        /// <summary>
        /// Returns null only when all four inputs are null. A color position count above two
        /// selects Constant mapping, while a missing count or one of two or fewer selects
        /// Automatic. A colors object is created when any color is given or the mapping is
        /// Constant.
        /// </summary>
        public static GeographicMapSettings To_GeographicMapSettings(CT_Geography geo, CT_ValueColors colors, CT_ValueColorPositions colorPositions, CT_RegionLabelLayout labels, Sheet sheet)
        {
            if (geo == null && colors == null && colorPositions == null && labels == null)
                return null;

            // colormappingtype
            GeographicMapSeriesColor mappingType = (colorPositions?.Count == null || colorPositions.Count.Value <= 2) ? GeographicMapSeriesColor.Automatic : GeographicMapSeriesColor.Constant;

            // color mapping
            WorkbookColorInfo minColor = null, midColor = null, maxColor = null;
            if (colors != null)
            {
                if (colors.MinColor != null)
                    minColor = colors.MinColor.ToWorkbookColorInfo();
                if (colors.MidColor != null)
                    midColor = colors.MidColor.ToWorkbookColorInfo();
                if (colors.MaxColor != null)
                    maxColor = colors.MaxColor.ToWorkbookColorInfo();
            }

            GeographicMapColors mapping = null;
            if (minColor != null || midColor != null || maxColor != null || mappingType != GeographicMapSeriesColor.Automatic )
            {
                mapping = new GeographicMapColors(mappingType, minColor, midColor, maxColor);
            }

            // labellayout
            string cultureLan = geo != null ? geo.CultureLanguage : "en-US";
            // Without a geography element, culture, region and attribution fall back to fixed
            // default strings. Projection and area stay null unless geography sets them.
            string cultureRegion = geo != null ? geo.CultureRegion : "US";
            string attribution = geo != null ? geo.Attribution : "Powered by Bing";//default val is Bing for "attribution" attribute

            // Labels default to All when no region label layout is given.
            GeographicMapLabels geoLabel = labels != null ? labels.Val.To_GeographicMapLabels() : GeographicMapLabels.All;

            // geography
            GeographicMapProjection? projection = null;
            if (geo != null)
            {
                if (geo.ProjectionType != null)
                {
                    projection = geo.ProjectionType.Value.To_GeographicMapProjection();
                }
            }

            GeographicMappingArea? area = null;
            if (geo != null)
            {
                if (geo.ViewedRegionType != null)
                {
                    area = geo.ViewedRegionType.Value.To_GeographicMappingArea();
                }
            }

            return new GeographicMapSettings(cultureLan, cultureRegion, attribution, projection, area, geoLabel, mapping);
        }

        #endregion // ct_chartspaceex

        private static void InitializeAxes( WorksheetChart igChart, CT_ChartSpace chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager, Dictionary<uint, Tuple<Axis, IAxis>> axisIDTable)
        {
            // initialized axes
            List<IAxis> openXmlAxes = chartSpace.Chart.PlotArea.Axes;
            // Creates one Axis per file axis in file order. The first category axis and the first
            // value axis are Primary and later ones Secondary, while series axes are always
            // Primary.
            List<Axis> initializedAxes = new List<Axis>();
            AxisGroup valueAxisGroup = AxisGroup.Primary;
            AxisGroup catAxisGroup = AxisGroup.Primary;

            Dictionary<uint, Axis> axesById = new Dictionary<uint, Axis>(4);
            List<Tuple<uint /*crossAxis*/, Axis /*axis*/>> axisCrossReferenceList = new List<Tuple<uint, Axis>>();
            int valueAxesCount = 0;

            for (int i = 0; i < openXmlAxes.Count; i++)
            {
                IAxis openXmlAxis = openXmlAxes[i];

                AxisGroup axisGroup = AxisGroup.Primary;
                switch (openXmlAxis.AxisType)
                {
                    case AxisType.Category:
                        axisGroup = catAxisGroup;
                        catAxisGroup = AxisGroup.Secondary;
                        break;

                    case AxisType.Value:
                        axisGroup = valueAxisGroup;
                        valueAxisGroup = AxisGroup.Secondary;
                        break;

                    case AxisType.SeriesAxis:
                        axisGroup = AxisGroup.Primary;
                        break;
                }

                // Starts from the file's axis type; the check below may turn it into Category.
                AxisType axisType = openXmlAxis.AxisType;

                // Throw out any extra value axes and replace them with category axes because
                // excel doesn't support anymore more than two value axes for combo charts
                // The second Value axis represents the third value axis because excel
                // currently deseralizes the charts in the wrong order and puts the
                // value axes into the "last axes" section with the secondary axes.
                // This causes all isues with deserializing Microsoft's combo charts.
                //
                // The axes in these charts are in the following order:
                // categoryAxis1
                // valueAxis1
                // valueAxis2
                // valueAxis3
                // categoryAxis2
                // valueAxis4
                // secondcategoryAxis1
                // secondvalueAxis1
                // secondvalueAxis2
                // secondvalueAxis3
                if (valueAxesCount > 1)
                    axisType = AxisType.Category;

                // Trace: cat, val, val, val gives Category, Value, Value and then Category for the
                // third value axis, because the count is tested before it is incremented. Every
                // axis that follows two value axes is added as Category, whatever its file type.
                Axis igAxis = igChart.AxisCollection.Add(axisType, axisGroup);

                if (openXmlAxis.AxisType == AxisType.Value)
                    valueAxesCount++;

                InitializeAxis(igAxis, openXmlAxis, chartSpace, sheet, loadManager );

                // Axis ids must be unique, since a repeat makes Dictionary.Add throw. Each axis
                // records its cross axis id for a second pass, because the target axis may come
                // later in the file.
                axesById.Add(openXmlAxis.Id, igAxis);
                axisCrossReferenceList.Add(new Tuple<uint,Axis>(openXmlAxis.CrossAxId, igAxis));
                axisIDTable.Add(openXmlAxis.Id, new Tuple<Axis,IAxis>(igAxis, openXmlAxis));
            }

            if (!WorksheetChart.RequiresCategoryAxis(igChart.ChartType))
            {
                Axis primaryAxis = igChart.AxisCollection[AxisType.Value, AxisGroup.Primary];
                Axis secondaryAxis = igChart.AxisCollection[AxisType.Value, AxisGroup.Secondary];

                if(primaryAxis != null && secondaryAxis != null)
                {
                    // We need to set the same crossAxis for chart that dont require categories, because
                    // these type of charts are deserialized differently from the others and their primary
                    // axis is the last value axis and not the first one.
                    primaryAxis.CrossAxis = secondaryAxis;
                    secondaryAxis.CrossAxis = primaryAxis;
                }
                // For these charts the method returns here, so the id-based cross links and the
                // crossing settings below are skipped.
                return;
            }

            // hook up cross axes
            foreach (Tuple<uint /*crossAxis*/, Axis /*axis*/> row in axisCrossReferenceList)
            {
                Axis igAxisCross = null;
                // An unknown cross id leaves CrossAxis as the collection set it.
                if (axesById.TryGetValue(row.Item1, out igAxisCross))
                    row.Item2.CrossAxis = igAxisCross;
            }

            Dictionary<Axis, AxisCrosses> axisCrosses = new Dictionary<Axis, AxisCrosses>();
            Dictionary<Axis, double> axisCrossesAt = new Dictionary<Axis, double>();
            Dictionary<Axis, bool> axisBetweenCategories = new Dictionary<Axis, bool>();

            foreach (var axisPair in axisIDTable.Values)
            {
                Axis axis = axisPair.Item1;
                Axis crossAxis = axis.CrossAxis;

                // We only need to track the settings for the axis that is set as the cross axis from some other axis,
                // because that is the axis that will need to make those changes. The first axis referencing it wins.
                if (crossAxis != null)
                {
                    // Crosses, CrossesAt and AxisBetweenCategories were read onto each axis but
                    // describe where it meets its cross axis, so they are moved onto that cross
                    // axis. TryGetValue serves only as a presence test, and its out values are
                    // discarded.
                    AxisCrosses existingAxisCrosses = AxisCrosses.Automatic;
                    if (axisCrosses.TryGetValue(crossAxis, out existingAxisCrosses) == false)
                        axisCrosses.Add(crossAxis, axis.Crosses);

                    double existingCrossesAt = Double.NaN;
                    if (axisCrossesAt.TryGetValue(crossAxis, out existingCrossesAt) == false)
                        axisCrossesAt.Add(crossAxis, axis.CrossesAt);

                    bool existingBetweenCategories = false;
                    if (axisBetweenCategories.TryGetValue(crossAxis, out existingBetweenCategories) == false)
                        axisBetweenCategories.Add(crossAxis, axis.AxisBetweenCategories);
                }
            }

            // Set the crosses and crossesAt properties after setting the Axis references.  Otherwise the debugger can crash
            // when trying to immediately break on the chart initialization due to the cross axis property pointing back to itself.
            foreach (KeyValuePair<Axis, AxisCrosses> keyValuePair in axisCrosses)
            {
                Axis axis = keyValuePair.Key;
                AxisCrosses crosses = keyValuePair.Value;
                axis.Crosses = crosses;
            }

            foreach (KeyValuePair<Axis, double> keyValuePair in axisCrossesAt)
            {
                Axis axis = keyValuePair.Key;
                double crossesAt = keyValuePair.Value;
                // Applied through SetCrossesAt with false rather than through the CrossesAt
                // property.
                axis.SetCrossesAt(crossesAt, false);
            }

            foreach (KeyValuePair<Axis, bool> keyValuePair in axisBetweenCategories)
            {
                Axis axis = keyValuePair.Key;
                bool betweenCategories = keyValuePair.Value;
                axis.AxisBetweenCategories = betweenCategories;
            }
        }

        /// <summary>
        /// Copies the classic axis settings from the shared properties and from the type-specific
        /// accessors of IAxis. Missing elements choose defaults: crosses autoZero, both tick marks
        /// cross, category type Automatic, display unit None.
        /// </summary>
        private static void InitializeAxis(Axis igAxis, IAxis axis, CT_ChartSpace chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook wb = sheet.Workbook;
            EG_AxShared sharedProps = axis.SharedProps;
            CT_Chart chart = chartSpace.Chart;
            WorksheetChart igChart = igAxis.Chart;

            if (sharedProps.AxPos != null)
            {
                igAxis.Position = sharedProps.AxPos.Val.ToAxisPosition();
            }

            // The axis title is initialized with the chart and the axis element, so
            // InitializeChartTextArea can read its text and layout.
            if (sharedProps.Title != null)
            {
                ChartTitle title = new ChartTitle();
                title.Initialize(igChart);
                title.InitializeFrom(sharedProps.Title, chart, axis, sheet, loadManager);
                igAxis.AxisTitle = title;
            }

            Tuple<ST_TimeUnit?, bool> baseUnitAndIsAuto = axis.BaseUnit;
            if (baseUnitAndIsAuto != null)
            {
                // A base unit that is present without a unit value falls back to Days, while its
                // auto flag is still copied.
                igAxis.BaseUnit = baseUnitAndIsAuto.Item1 != null ? baseUnitAndIsAuto.Item1.Value.ToTimeUnit() : TimeUnit.Days;
                igAxis.BaseUnitIsAuto = baseUnitAndIsAuto.Item2;
            }

            ST_TimeUnit? minorUnit = null;
            ST_TimeUnit? majorUnit = null;
            // Time units change only when the axis reports them. Then a missing major or minor
            // unit marks that unit automatic, and a present one fixes it.
            if (axis.TryGetMajorMinorTimeUnit(out majorUnit, out minorUnit))
            {
                if (majorUnit != null)
                {
                    igAxis.MajorUnitScale = majorUnit.Value.ToTimeUnit();
                    igAxis.MajorUnitIsAuto = false;
                }
                else
                {
                    igAxis.MajorUnitIsAuto = true;
                }

                if (minorUnit != null)
                {
                    igAxis.MinorUnitScale = minorUnit.Value.ToTimeUnit();
                    igAxis.MinorUnitIsAuto = false;
                }
                else
                {
                    igAxis.MinorUnitIsAuto = true;
                }
            }

            CT_ShapeProperties_DML spPr;
            CT_LineProperties_DML ln;
            spPr = sharedProps.SpPr;
            ln = spPr?.Ln;

            igAxis.CategoryType = axis.CategoryType != null ? axis.CategoryType.Value : CategoryType.Automatic;

            // A missing crosses element means autoZero.
            ST_Crosses crosses = sharedProps.Crosses != null ? sharedProps.Crosses.Val : ST_Crosses.autoZero;
            igAxis.Crosses = crosses.ToAxisCrosses();

            if (sharedProps.CrossesAt != null)
                igAxis.CrossesAt = sharedProps.CrossesAt.Val;

            // Read onto this axis for now; InitializeAxes later moves it onto the cross axis.
            igAxis.AxisBetweenCategories = axis.AxisCrossesBetween;

            // dispUnits
            CT_DispUnits dispUnits = axis.DispUnits;
            double? customDisplayUnit = null;
            // dispUnits supplies both the unit and, for a custom unit, its value through the out
            // parameter.
            igAxis.DisplayUnit = dispUnits != null ? dispUnits.ToDisplayUnit(out customDisplayUnit) : DisplayUnit.None;

            if (customDisplayUnit != null)
                igAxis.DisplayUnitCustom = customDisplayUnit.Value;

            // dispUnitsLabel
            CT_DispUnitsLbl dispUnitsLabel = dispUnits?.DispUnitsLbl;
            if (dispUnitsLabel != null)
            {
                DisplayUnitLabel label = new DisplayUnitLabel();
                label.InitializeFrom(dispUnitsLabel, sheet, loadManager);
                igAxis.DisplayUnitLabel = label;
            }

            // num format
            string numberFormat;
            bool isLinked;
            // The tick label format changes only when numFmt exists.
            if (From_CT_NumFmt(sharedProps.NumFmt, out numberFormat, out isLinked))
            {
                igAxis.TickLabels.NumberFormat = numberFormat;
                igAxis.TickLabels.NumberFormatLinked = isLinked;
            }

            // scaling
            CT_Scaling scaling = sharedProps.Scaling;
            if (scaling != null)
            {
                // orientation
                if (scaling.Orientation != null)
                {
                    // Orientation maxMin reverses the plot order; minMax sets it to false.
                    igAxis.ReversePlotOrder = scaling.Orientation.Val == Infragistics.Documents.OfficeOpenXml.Excel.ST_Orientation.maxMin;
                }

                // logBase
                CT_LogBase logBase = scaling.LogBase;

                if (logBase != null)
                {
                    igAxis.LogBase = logBase.Val;
                }
                // A logBase element switches the scale to logarithmic, and its absence resets it
                // to linear, but only when a scaling element exists.
                igAxis.ScaleType = logBase != null ? ScaleType.Logarithmic : ScaleType.Linear;

                //min, max
                igAxis.MinimumScaleIsAuto = true;
                igAxis.MaximumScaleIsAuto = true;
                // Both limits were reset to auto just above, so only the limits present in the
                // file become fixed.
                if (scaling.Min != null)
                {
                    igAxis.MinimumScaleIsAuto = false;
                    igAxis.MinimumScale = scaling.Min.Val;
                }
                if (scaling.Max != null)
                {
                    igAxis.MaximumScaleIsAuto = false;
                    igAxis.MaximumScale = scaling.Max.Val;
                }
            }

           
            // majorUnit, minorUnit
            double? majorUnitValue;
            double? minorUnitValue;
            // Worked case: major 10 with minor 20 turns the minor unit into 2, while minor 3 stays
            // 3. When either value is null the check is skipped and both go to
            // DeserializeMajorMinorUnit as read.
            if (axis.TryGetMajorMinorUnit(out majorUnitValue, out minorUnitValue))
            {
                if (minorUnitValue != null && majorUnitValue != null)
                {
                    // A minor unit of 5 actually means "5 per major unit". Check the
                    // minorUnit and if it is greater than the major unit, interpret
                    // it as Excels interpreters it, 5 times per major
                    if (minorUnitValue >= majorUnitValue)
                        minorUnitValue = (majorUnitValue / 5);
                }

                igAxis.DeserializeMajorMinorUnit(majorUnitValue, minorUnitValue);
            }

            // tickLblPos
            if (sharedProps.TickLblPos != null)
            {
                // The tick label position changes only when tickLblPos is present.
                igAxis.TickLabelPosition = sharedProps.TickLblPos.Val.ToTickLabelPosition();
            }

            // majorTickMark
            ST_TickMark majorTickMark = sharedProps.MajorTickMark != null ? sharedProps.MajorTickMark.Val : ST_TickMark.cross;
            // Missing tick mark elements default to cross for both major and minor marks.
            igAxis.MajorTickMark = majorTickMark.ToTickMark();

            // minorTickMark
            ST_TickMark minorTickMark = sharedProps.MinorTickMark != null ? sharedProps.MinorTickMark.Val : ST_TickMark.cross;
            igAxis.MinorTickMark = minorTickMark.ToTickMark();

            // TickLines
            if (ln != null)
            {
                // The shape's line becomes the tick lines, and the shape fill goes to the tick
                // labels below.
                ChartTickLines igTickLines = DMLChartUtils.CreateTickLine(ln);
                igAxis.TickLines = igTickLines;
            }

            if (spPr != null)
            {
                igAxis.TickLabels.Fill = DMLChartUtils.ToFill(spPr.Group2);
            }

            // txPr
            CT_TextBody_DML txPr = sharedProps.TxPr;
            // False keeps InitializeFromTxPr from applying body properties; the direction and
            // rotation are read by the code that follows instead.
            igAxis.InitializeFromTxPr(txPr, wb, false);

            ST_LblAlgn? tickLabelAlignment = axis.TickLabelAlignment;
            if (tickLabelAlignment != null)
            {
                igAxis.TickLabels.Alignment = tickLabelAlignment.Value.ToTickLabelAlignment();
            }

            // MultiLevel
            if (axis.TickLabelMultiLevel != null)
            {
                igAxis.TickLabels.MultiLevel = axis.TickLabelMultiLevel.Value;
            }

            int? tickMarkSkipValue = axis.TickMarkSkipValue;
            int? tickLabelSkipValue = axis.TickLabelSkip;

            if (tickMarkSkipValue != null)
            {
                igAxis.TickMarkSpacing = tickMarkSkipValue.Value;
            }

            // Label spacing is auto unless tickLblSkip is present. Tick mark spacing has no auto
            // flag and is set only when present.
            igAxis.TickLabelSpacingIsAuto = true;
            if (tickLabelSkipValue != null)
            {
                igAxis.TickLabelSpacing = tickLabelSkipValue.Value;
                igAxis.TickLabelSpacingIsAuto = false;
            }

            int? tickLabelOffsetValue = axis.TickLabelOffset;

            if (tickLabelOffsetValue != null)
            {
                igAxis.TickLabels.Offset = tickLabelOffsetValue.Value;
            }

            CT_TextBodyProperties_DML bodyPr = txPr?.BodyPr;
            if (bodyPr != null)
            {
                // vert sets the tick label direction independently of any rotation.
                if (bodyPr.Vert != null)
                {
                    igAxis.TickLabels.TextDirection = bodyPr.Vert.Value.ToTextDirection();
                }
            }

            // A rotation equal to -60000000 is not applied to the labels. Instead, when the axis
            // has a title whose body properties give neither direction nor rotation, the title
            // becomes Vertical270 with rotation 0. Other rotations are made positive coterminal,
            // so -45 becomes 315.
            if (bodyPr != null)
            {
                if (bodyPr.Rot != null)
                {

                    // Vertical axis labels are displayed in an inappropriate position
                    // when axis.TickLabels.Rotation is set to -90 (270).
                    // To figure out why, consider how the XPS is deserialized. The TextVerticalType specifies that the text should
                    // be vertical, so the -60000000 angle is ignored. Then the rotation -60000000 seems to be ignored as well.
                    // Essentially, the rotation ends up being the default. When it is serialized, the reverse of this happens so
                    // the rotation is correct once deserialized into WorksheetData again. However, it is not correct once
                    // deserialized on to a worksheet.
                    // To do correct the rotation, WorksheetData should read the axis title text direction when the axis labels
                    // text direction and rotation is unspecified in the XPS. To know if they are specified, we need to look
                    // it up and test it.
                    if (bodyPr.Rot.Value == -60000000)
                    {
                        int? axisLabelRot = null;
                        ST_TextVerticalType? axisLabelVertText = null;
                        CT_TextBody_DML titleTxPr = sharedProps.Title?.TxPr;
                        CT_TextBodyProperties_DML titleBodyPr = titleTxPr?.BodyPr;

                        if (titleBodyPr != null)
                        {
                            axisLabelVertText = titleBodyPr.Vert;
                            axisLabelRot = titleBodyPr.Rot;
                        }

                        if (igAxis.AxisTitle != null && axisLabelVertText == null && axisLabelRot == null)
                        {
                            igAxis.AxisTitle.TextDirection = TextDirection.Vertical270;
                            igAxis.AxisTitle.Rotation = 0;
                        }
                    }
                    else
                    {
                        double degrees = bodyPr.Rot.Value.ToDegrees();
                        igAxis.TickLabels.Rotation = degrees.MakeAnglePositiveCoterminal();
                    }
                }
            }

            // majorGridLines
            if (sharedProps.MajorGridlines != null)
            {
                // Classic gridlines are built from the gridline element itself, without the extra
                // argument used for extended axes.
                ChartGridLines igMajorGL = DMLChartUtils.CreateGridLine(sharedProps.MajorGridlines, GridLineType.Major, igAxis);

                igAxis.MajorGridLines = igMajorGL;
            }

            // MinorGridLines
            if (sharedProps.MinorGridlines != null)
            {
                ChartGridLines igMinorGL = DMLChartUtils.CreateGridLine(sharedProps.MinorGridlines, GridLineType.Minor, igAxis);

                igAxis.MinorGridLines = igMinorGL;
            }

            // delete
            igAxis.Visible = sharedProps.Delete == null || sharedProps.Delete.ValResolved == false;

        }

        /// <summary>
        /// Initializes formatting-related settings on the axis from txPr in the given axis
        /// </summary>
        public static void InitializeFromTxPr(this Axis igAxis, CT_TextBody_DML txPr, Workbook wb, bool deserializeBodyPr)
        {
            // Only the first paragraph is read. Its default run properties, or failing them its
            // end-of-paragraph run properties, become the tick label font, and its rtl flag sets
            // the reading order, where an absent flag means Context.
            if (txPr != null && txPr.P != null && txPr.P.Count > 0)
            {
                CT_TextParagraph_DML firstParagraph = txPr.P[0];

                CT_TextParagraphProperties_DML pPr = firstParagraph?.PPr;
                CT_TextCharacterProperties_DML defRPr = pPr != null ? (object)pPr.DefRPr as CT_TextCharacterProperties_DML : null;

                CT_TextCharacterProperties_DML endParaRPr = firstParagraph?.EndParaRPr;

                if (defRPr == null)
                    defRPr = endParaRPr;

                if (defRPr != null)
                {
                    // The font is created only when run properties were found, so an axis without
                    // them keeps its default tick label font.
                    IWorkbookFont tickLabelFont = igAxis.TickLabels.CreateFont(wb);
                    DMLChartUtils.InitializeFont(tickLabelFont, defRPr);
                }

                if (pPr != null)
                {
                    igAxis.TickLabels.ReadingOrder = pPr.Rtl == null ? ReadingOrder.Context : (bool)pPr.Rtl ? ReadingOrder.RightToLeft : ReadingOrder.LeftToRight;
                }
            }

            CT_TextBodyProperties_DML bodyPr = txPr?.BodyPr;
            // Applied only when the caller asks. Center alignment comes from anchor ctr or,
            // failing that, from anchorCtr true; nothing resets the alignment otherwise.
            if (deserializeBodyPr && bodyPr != null)
            {
                TickLabels igTickLabels = igAxis.TickLabels;
                double rotation;
                TextDirection textDirection;
                GetTickLabelsRotation(bodyPr, out rotation, out textDirection);
                igTickLabels.Rotation = rotation;
                igTickLabels.TextDirection = textDirection;

                if (bodyPr.Anchor != null && bodyPr.Anchor.Value == ST_TextAnchoringType.ctr)
                {
                    igTickLabels.Alignment = TickLabelAlignment.Center;
                }
                else if (bodyPr.AnchorCtr != null)
                {
                    // The spec doc says that the bodyPr.Anchor attribute can be specified indirectly by
                    // setting the bodyPr.AnchorCtr attribute to true.
                    if (bodyPr.AnchorCtr.Value != false)
                    {
                        igTickLabels.Alignment = TickLabelAlignment.Center;
                    }
                }
            }
        }

        /// <summary>
        /// Fills one classic series in a fixed order that later steps rely on. The per-series type
        /// is computed before the line element is used, and data points are read last so that they
        /// can refer to the series' labels.
        /// </summary>
        private static void InitializeSeries(WorksheetChart igChart, Series igSeries, ISeries series, CT_ChartSpace chartSpace, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook wb = sheet.Workbook;

            IChart chart = series.Chart;
            EG_SerShared sharedProps = series.SharedProps;

            // get shape properties
            CT_ShapeProperties_DML spPr = sharedProps.SpPr;
            EG_FillProperties fill = spPr?.Group2;

            CT_SerTx serTx = sharedProps.Tx;

            // name
            igSeries.Name = DMLChartUtils.ToSeriesName(serTx, sheet, loadManager);

            // The bar shape comes from the series' chart group, so every series of a group gets
            // the same shape.
            ST_Shape? barShape = chart.ST_Shape;
            if (barShape != null)
            {
                igSeries.BarShape = barShape.Value.ToBarShape();
            }

            // chartType
            ChartType chartType = series.GetSeriesChartType(igChart.ChartType, series.SeriesType);
            // The line element becomes a ChartLine for line series, copying the border's fill,
            // width and style. For all other series it becomes the border.
            if (spPr?.Ln != null)
            {
                ChartBorder border = new ChartBorder();
                border.InitializeFrom(spPr.Ln, sheet);

                if (WorksheetChart.IsLineChart(chartType, ChartTypeContext.Series))
                {
                    ChartLine line = new ChartLine();
                    line.Fill = border.Fill;
                    line.WidthInPoints = border.WidthInPoints;
                    line.LineStyle = border.LineStyle.ToLineStyle();
                    igSeries.Line = line;
                }
                else
                {
                    igSeries.Border = border;
                }
            }

            // Assigned after the line or border decision, and may still be changed below by
            // explosion or a 3D bubble.
            igSeries.ChartType = chartType;

            igSeries.Type = chart.SeriesType;

            if (fill != null)
            {
                ChartFillBase chartFill = fill.ToFill();
                igSeries.Fill = chartFill;
            }

            // bubbleSize
            igSeries.BubbleSizes = series.GetBubbleSizes(sheet, loadManager);

            // errBars
            CT_ErrBars openxmlErrors = series.CT_ErrBars;
            if (openxmlErrors != null)
            {
                igSeries.ErrorBars = openxmlErrors.ToErrorBars(sheet);
            }

            // invertIfNegative
            igSeries.InvertIfNegative = series.InvertIfNegativeValue;

            // values
            // numerical
            CT_NumDataSource chartSpaceNumDataSource = series.CT_NumDataSource;
            if (chartSpaceNumDataSource != null)
            {
                // A reference takes precedence over literal data. The as cast leaves Values null
                // if the parser returns another type.
                if (chartSpaceNumDataSource.NumRef != null)
                    igSeries.Values = chartSpaceNumDataSource.NumRef.ParseNumRef(sheet, loadManager, false) as SeriesValues;
                else if (chartSpaceNumDataSource.NumLit != null)
                    igSeries.Values = chartSpaceNumDataSource.NumLit.ParseNumData(sheet, loadManager, false) as SeriesValues;
            }

            // xvalues
            CT_AxDataSource xValues = series.CT_AxDataSource;
            if (xValues != null)
            {
                // X values try a string reference, a multi-level string reference, a number
                // reference, a string literal and a number literal, in that order, and only the
                // first present is used.
                if (xValues.StrRef != null)
                    igSeries.XValues = xValues.StrRef.ParseStrRef(sheet, loadManager);
                else if (xValues.MultiLvlStrRef != null)
                    igSeries.XValues = xValues.MultiLvlStrRef.ParseMultiLvlStrRef(sheet, loadManager);
                else if (xValues.NumRef != null)
                    igSeries.XValues = xValues.NumRef.ParseNumRef(sheet, loadManager, true ) as XValues;
                else if (xValues.StrLit != null)
                    igSeries.XValues = xValues.StrLit.ParseStrData(sheet, loadManager);
                else if (xValues.NumLit != null)
                    igSeries.XValues = xValues.NumLit.ParseNumData(sheet, loadManager, true) as XValues;
            }

            // marker
            CT_Marker_Chart chartSpaceMarker = series.CT_Marker;

            // Without a marker element, chart types that have markers give the series Automatic
            // markers; other types keep the series default.
            if (chartSpaceMarker != null)
            {
                ChartFillBase igMarkerFill = null;
                ChartBorder igMarkerBorder = null;
                int? igMarkerSize = null;
                MarkerStyle? igMarkerStyle = null;
                GetMarkerProps( chartSpaceMarker, sheet, out igMarkerFill, out igMarkerBorder, out igMarkerSize, out igMarkerStyle);
                igSeries.MarkerFill = igMarkerFill;
                igSeries.MarkerBorder = igMarkerBorder;
                if (igMarkerSize != null)
                    igSeries.MarkerSize = igMarkerSize.Value;
                if (igMarkerStyle != null)
                    igSeries.MarkerStyle = igMarkerStyle.Value;
            }
            else if (WorksheetChart.HasMarkers(igChart.ChartType))
            {
                igSeries.MarkerStyle = MarkerStyle.Automatic;
            }

            // order
            uint order;
            if (sharedProps.Order != null)
            {
                order = sharedProps.Order.Val;
                igSeries.PlotOrder = (int)order;
            }

            // pictureOptions
            CT_PictureOptions chartSpacePictureOptions = series.CT_PictureOptions;
            if (chartSpacePictureOptions != null)
            {
                // Each picture flag defaults to false when its element is absent.
                igSeries.ApplyPicToEnd = chartSpacePictureOptions.ApplyToEnd != null ? chartSpacePictureOptions.ApplyToEnd.ValResolved : false;
                igSeries.ApplyPicToFront = chartSpacePictureOptions.ApplyToFront != null ? chartSpacePictureOptions.ApplyToFront.ValResolved : false;
                igSeries.ApplyPicToSides = chartSpacePictureOptions.ApplyToSides != null ? chartSpacePictureOptions.ApplyToSides.ValResolved : false;

                if (chartSpacePictureOptions.PictureFormat != null)
                    igSeries.PictureType = chartSpacePictureOptions.PictureFormat.Val.ToPictureType();
                if (chartSpacePictureOptions.PictureStackUnit != null)
                    igSeries.PictureUnit = chartSpacePictureOptions.PictureStackUnit.Val;

            }

            // explosion
            CT_UnsignedInt explosion = series.GetExplosion();
            if (explosion != null)
            {
                // Explosion is capped at 400, and any positive value switches Doughnut, Pie and
                // Pie3D series to their exploded types; 25 on a Pie series gives PieExploded.
                igSeries.Explosion = Math.Min(400, (int)explosion.Val);

                if (igSeries.Explosion > 0)
                {
                    switch (chartType)
                    {
                        case ChartType.Doughnut:
                            igSeries.ChartType = ChartType.DoughnutExploded;
                            break;
                        case ChartType.Pie:
                            igSeries.ChartType = ChartType.PieExploded;
                            break;
                        case ChartType.Pie3D:
                            igSeries.ChartType = ChartType.Pie3DExploded;
                            break;
                    }
                }
            }

            CT_Boolean smoothVal = series.GetSmooth();
            if (smoothVal != null)
                igSeries.Smooth = smoothVal.ValResolved;

            // trendlines
            List<CT_Trendline> openXmltrendlines = series.GetTrendlines();
            // Each trendline is created against the series' collection, filled from the file and
            // then added, so its Label and Line are set before it joins the collection.
            if (openXmltrendlines != null)
            {
                Infragistics.Documents.Excel.Charts.TrendlineCollection trendlines = igSeries.TrendlineCollection;
                foreach( CT_Trendline openXmltrendline in openXmltrendlines )
                {
                    Trendline trendline = new Trendline(trendlines);
                    trendline.InitializeFrom(openXmltrendline, sheet, loadManager);
                    trendlines.Add(trendline);
                }
            }

            // dLbls
            CT_Extension_DataLabels dLblsExt = null;
            CT_Extension_DataLabelsRange dLblsRangeExt = null;
            // The range extension comes back through the out parameter, while the label extension
            // is read from the dLbls extension list.
            CT_DLbls dLbls = series.GetDLbls(out dLblsRangeExt);
            if (dLbls != null)
                dLblsExt = CT_DLbls.GetExtension(dLbls.ExtLst);

            // dPt
            List<CT_DPt> dPts = series.GetDataPoints();

            InitializeDataPoints(igChart, igSeries, series,  dLbls, dLblsExt, dLblsRangeExt, dPts, sheet, loadManager);

            // A single 3D bubble series changes both that series and the whole chart to
            // Bubble3DEffect.
            if( series.IsBubble3D )
            {
                igChart.ChartType = ChartType.Bubble3DEffect;
                igSeries.ChartType = ChartType.Bubble3DEffect;
            }
        }

        /// <summary>
        /// Merges point formats and point labels by idx into one table: formatted points first,
        /// each paired with its label, then labels whose idx has no format. Entries without idx are
        /// dropped, and a repeated idx makes Dictionary.Add throw.
        /// </summary>
        private static void InitializeDataPoints(WorksheetChart igChart, Series igSeries, ISeries series, CT_DLbls dLbls, CT_Extension_DataLabels extDL, CT_Extension_DataLabelsRange extDLR, List<CT_DPt> dPts, Sheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook wb = ws.Workbook;

            DataPointCollection igDataPointCollection = igSeries.DataPointCollection;

            CT_ShapeProperties_DML spPr = null;
            CT_LineProperties_DML ln = null;

            Dictionary<int, CT_DPt> dPtTable = new Dictionary<int, CT_DPt>();
            Dictionary<int, CT_DLbl> dLblTable = new Dictionary<int, CT_DLbl>();
            Dictionary<int, DataPoint> igDataPointTable = new Dictionary<int,DataPoint>();

            // Cleared first, so a series without dLbls shows no labels.
            igSeries.ShowDataLabels = false;
            // dLbls
            if (dLbls != null)
            {
                igSeries.ShowDataLabels = true;
                CT_ChartLines leaderLines = dLbls.Group.LeaderLines;
                bool showLeaderLines = (bool)dLbls.Group.ShowLeaderLines;
                bool showDataLabelsRange = false;

                EG_DLblShared sharedProps = dLbls.Group.Group;
                // Extension values override the main leader line settings when they are present.
                if (extDL != null)
                {
                    if (extDL.LeaderLines != null)
                        leaderLines = extDL.LeaderLines;

                    if (extDL.ShowLeaderLines != null)
                        showLeaderLines = extDL.ShowLeaderLines.ValResolved;

                    if (extDL.ShowDataLabelsRange != null)
                        showDataLabelsRange = (bool)extDL.ShowDataLabelsRange;
                }

                // serieslabels
                SeriesDataLabels igSeriesDataLabel = igSeries.DataLabels;
                ((DataLabel)igSeriesDataLabel).InitializeFrom(sharedProps, null, extDL, ws, loadManager);

                // leaderLines
                igSeries.DataLabels.ShowLeaderLines = showLeaderLines;
                // Leader line formatting comes from the line of whichever leader lines element was
                // chosen above.
                if (leaderLines != null)
                {
                    spPr = leaderLines.SpPr;
                    ln = spPr?.Ln;
                    LeaderLines igLeaderLines = new LeaderLines();
                    igLeaderLines.InitializeFrom(ln, ws);
                    igSeries.LeaderLines = igLeaderLines;
                }

                // dLbl
                if (dLbls.DLbl != null && dLbls.DLbl.Count > 0)
                {
                    foreach (CT_DLbl openXmlDLbl in dLbls.DLbl)
                    {
                        CT_UnsignedInt idx = openXmlDLbl.Idx;
                        if(idx != null)
                            dLblTable.Add( (int)idx.Val, openXmlDLbl);
                    }
                }
            }

            // dPts
            if (dPts != null && dPts.Count > 0)
            {
                foreach( CT_DPt dPt in dPts )
                {
                    CT_UnsignedInt idx = dPt.Idx;
                    if(idx != null)
                        dPtTable.Add( (int)idx.Val, dPt);
                }

                // Example: formats for points 1 and 3 with labels for 3 and 5 give entries 1
                // (format only), 3 (format and label) and 5, added in the next loop (label only).
                foreach (var row in dPtTable)
                {
                    CT_DPt dPt = row.Value;

                    // find the corresponding dLbl
                    CT_DLbl dLbl = null;
                    dLblTable.TryGetValue(row.Key, out dLbl);

                    DataPoint igDataPoint = CreateDataPoint(dPt, dLbl, igSeries, igDataPointCollection, ws, loadManager);

                    igDataPointTable.Add(row.Key, igDataPoint);
                }
            }

            // continue with initialization, we now have the option to add label
            // outside of the dPts.
            foreach (var row in dLblTable)
            {
                CT_DPt dPt = null;

                // we might not have found the corresponding dPt
                if (dPtTable.TryGetValue(row.Key, out dPt) == false)
                {
                    // dPt is null here, so this point gets only its label.
                    DataPoint igDataPoint = CreateDataPoint(dPt, row.Value, igSeries, igDataPointCollection, ws, loadManager);

                    igDataPointTable.Add(row.Key, igDataPoint);
                }
            }

            // The whole table is handed to the collection in one call after every entry exists.
            igDataPointCollection.InitializeDataPoints(igDataPointTable);

            if (extDLR != null && extDLR.DataLabelsRange != null)
            {
                string formulaXml = extDLR.DataLabelsRange.F;

                if (!string.IsNullOrEmpty(formulaXml))
                {
                    // The range formula is preprocessed as other loaded formulas are, then parsed
                    // in A1 mode with invariant culture and the load manager's external
                    // references.
                    WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref formulaXml);

                    SingleTargetFormula formula = Formula.Parse(formulaXml, CellReferenceMode.A1, FormulaType.Cell, wb.CurrentFormat,
                        System.Globalization.CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences) as SingleTargetFormula;
                    igSeries.DataLabels.SetDataLabelsRange(ws, formula);
                }
            }
        }

        /// <summary>
        /// Builds a point owned by the collection. Format, marker, explosion and picture options
        /// come from dPt, and the label from dLbl together with its own extension list.
        /// </summary>
        private static DataPoint CreateDataPoint(CT_DPt dPt, CT_DLbl dLbl, Series igSeries, DataPointCollection collection, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            DataPoint datapoint = new DataPoint(collection);
            if (dPt != null)
            {
                datapoint.InitializeFrom(igSeries, dPt, sheet, loadManager);
            }

            if (dLbl != null)
            {
                DataLabel dlbl = new DataLabel();
                CT_Extension_DataLabels dataLabelsExtension = CT_DLbls.GetExtension(dLbl.ExtLst);
                dlbl.InitializeFrom(dLbl, dataLabelsExtension, sheet, loadManager);
                datapoint.DataLabel = dlbl;
            }

            CT_Marker_Chart marker = dPt != null ? dPt.Marker : null;
            if (marker != null)
            {
                ChartFillBase fill = null;
                ChartBorder border = null;
                int? size = null;
                MarkerStyle? style = null;
                // Only the marker parts present in the file are assigned; a missing size or style
                // keeps the point's default.
                GetMarkerProps(marker, sheet, out fill, out border, out size, out style);

                datapoint.MarkerFill = fill;
                datapoint.MarkerBorder = border;
                if (size != null)
                    datapoint.MarkerSize = size;
                if (style != null)
                    datapoint.MarkerStyle = style;
            }

            if (dPt != null && dPt.Explosion != null)
                datapoint.Explosion = (int)dPt.Explosion.Val;

            // picOptions
            CT_PictureOptions picOptions = dPt != null ? dPt.PictureOptions : null;
            if (picOptions != null)
            {
                // applyToEnd
                if (picOptions.ApplyToEnd != null)
                    datapoint.ApplyPicToEnd = picOptions.ApplyToEnd.ValResolved.ToDefaultableBoolean();

                // applyToFront
                if (picOptions.ApplyToFront != null)
                    datapoint.ApplyPicToFront = picOptions.ApplyToFront.ValResolved.ToDefaultableBoolean();

                // applyToSides
                if (picOptions.ApplyToSides != null)
                    datapoint.ApplyPicToSides = picOptions.ApplyToSides.ValResolved.ToDefaultableBoolean();
            }

            return datapoint;
        }

        /// <summary>
        /// All outputs start null, and each is filled only when its part exists, so callers can
        /// tell which marker settings the file gave.
        /// </summary>
        internal static void GetMarkerProps(CT_Marker_Chart marker, Sheet sheet, out ChartFillBase markerFill, out ChartBorder markerBorder, out int? markerSize, out MarkerStyle? markerStyle)
        {
            markerFill = null;
            markerBorder = null;
            markerSize = null;
            markerStyle = null;
           

            if (marker != null)
            {
                CT_ShapeProperties_DML spPr = marker.SpPr;
                CT_LineProperties_DML ln = spPr?.Ln;

                if (spPr != null)
                {
                    markerFill = spPr.Group2.ToFill();
                }
                if (ln != null)
                {
                    markerBorder = new ChartBorder();
                    markerBorder.InitializeFrom(ln, sheet);
                }

                // size
                if (marker.Size != null)
                {
                    markerSize = (int)marker.Size.Val;
                }

                // style
                if (marker.Symbol != null)
                {
                    markerStyle = marker.Symbol.Val.ToMarkerStyle();
                }
            }
        }


        /// <summary>
        /// With more than one chart group, the first group's type decides: histogram, pareto,
        /// box-and-whisker and waterfall keep that type, and anything else gives Combo. With one
        /// group or none, GetChart picks the group and asks it for its type.
        /// </summary>
        private static ChartType GetChartType(CT_ChartSpace chartSpace)
        {
            ChartType[] chartTypes = GetChartTypes(chartSpace);

            if (chartTypes.Length > 1)
            {
                switch (chartTypes[0])
                {
                    case ChartType.Histogram:
                    case ChartType.Pareto:
                    case ChartType.BoxAndWhisker:
                    case ChartType.Waterfall:
                        return chartTypes[0];
                    default:
                        return ChartType.Combo;
                }
            }

            IChart chart = GetChart(chartSpace);

            if (chart == null)
                return ChartType.Unknown;

            return chart.GetChartType(chartSpace, null);
        }

        /// <summary>
        /// Follows the fixed list in GetCharts(CT_ChartSpace), which starts with Area3DChart, not
        /// the order of the groups in the file.
        /// </summary>
        private static ChartType[] GetChartTypes(CT_ChartSpace chartSpace)
        {
            IChart[] charts = GetCharts(chartSpace);
            List<ChartType> types = new List<ChartType>();

            foreach (IChart chart in charts)
            {
                types.Add(chart.GetChartType(chartSpace, null));
            }

            return types.ToArray();

        }

        /// <summary>
        /// plotArea is dereferenced without a null test, so the caller must pass a chart space with
        /// a plot area. The classic entry point returns before calling this when the plot area is
        /// missing.
        /// </summary>
        private static IChart[] GetCharts(CT_ChartSpace chartSpace)
        {
            CT_Chart chart = chartSpace != null ? chartSpace.Chart : null;
            CT_PlotArea plotArea = chart != null ? chart.PlotArea : null;

            IChart[] openXIChartSpaceCharts = new IChart[]
            {
                plotArea.Area3DChart,
                plotArea.AreaChart,
                plotArea.AreaChart2,
                plotArea.Bar3DChart,
                plotArea.BarChart,
                plotArea.BarChart2,
                plotArea.BubbleChart,
                plotArea.DoughnutChart,
                plotArea.DoughnutChart2,
                plotArea.Line3DChart,
                plotArea.LineChart,
                plotArea.LineChart2,
                plotArea.OfPieChart,
                plotArea.OfPieChart2,
                plotArea.Pie3DChart,
                plotArea.PieChart,
                plotArea.PieChart2,
                plotArea.RadarChart,
                plotArea.RadarChart2,
                plotArea.RadarChart3,
                plotArea.RadarChart4,
                plotArea.ScatterChart,
                plotArea.ScatterChart2,
                plotArea.ScatterChart3,
                plotArea.ScatterChart4,
                plotArea.StockChart,
                plotArea.Surface3DChart,
                plotArea.SurfaceChart
            };

            List<IChart> openXmlCharts = new List<IChart>();

            foreach (IChart chartPtr in openXIChartSpaceCharts)
            {
                if (chartPtr != null)
                {
                    openXmlCharts.Add(chartPtr);
                }
            }
            return openXmlCharts.ToArray();
        }

        /// <summary>
        /// Returns null for a null plot area; otherwise it lists the present groups in a fixed
        /// order starting with AreaChart, which differs from the array order used when reading
        /// chart types.
        /// </summary>
        public static List<IChart> GetCharts(CT_PlotArea plotArea)
        {
            if (plotArea == null)
                return null;

            List<IChart> charts = new List<IChart>();

            if (plotArea.AreaChart != null)
                charts.Add(plotArea.AreaChart);
            if (plotArea.AreaChart2 != null)
                charts.Add(plotArea.AreaChart2);
            if (plotArea.Area3DChart != null)
                charts.Add(plotArea.Area3DChart);
            if (plotArea.Bar3DChart != null)
                charts.Add(plotArea.Bar3DChart);
            if (plotArea.BarChart != null)
                charts.Add(plotArea.BarChart);
            if (plotArea.BarChart2 != null)
                charts.Add(plotArea.BarChart2);
            if (plotArea.BubbleChart != null)
                charts.Add(plotArea.BubbleChart);
            if (plotArea.DoughnutChart != null)
                charts.Add(plotArea.DoughnutChart);
            if (plotArea.DoughnutChart2 != null)
                charts.Add(plotArea.DoughnutChart2);
            if (plotArea.Line3DChart != null)
                charts.Add(plotArea.Line3DChart);
            if (plotArea.LineChart != null)
                charts.Add(plotArea.LineChart);
            if (plotArea.LineChart2 != null)
                charts.Add(plotArea.LineChart2);
            if (plotArea.OfPieChart != null)
                charts.Add(plotArea.OfPieChart);
            if (plotArea.OfPieChart2 != null)
                charts.Add(plotArea.OfPieChart2);
            if (plotArea.Pie3DChart != null)
                charts.Add(plotArea.Pie3DChart);
            if (plotArea.PieChart != null)
                charts.Add(plotArea.PieChart);
            if (plotArea.PieChart2 != null)
                charts.Add(plotArea.PieChart2);
            if (plotArea.RadarChart != null)
                charts.Add(plotArea.RadarChart);
            if (plotArea.RadarChart2 != null)
                charts.Add(plotArea.RadarChart2);
            if (plotArea.RadarChart3 != null)
                charts.Add(plotArea.RadarChart3);
            if (plotArea.RadarChart4 != null)
                charts.Add(plotArea.RadarChart4);
            if (plotArea.ScatterChart != null)
                charts.Add(plotArea.ScatterChart);
            if (plotArea.ScatterChart2 != null)
                charts.Add(plotArea.ScatterChart2);
            if (plotArea.ScatterChart3 != null)
                charts.Add(plotArea.ScatterChart3);
            if (plotArea.ScatterChart4 != null)
                charts.Add(plotArea.ScatterChart4);
            if (plotArea.StockChart != null)
                charts.Add(plotArea.StockChart);
            if (plotArea.Surface3DChart != null)
                charts.Add(plotArea.Surface3DChart);
            if (plotArea.SurfaceChart != null)
                charts.Add(plotArea.SurfaceChart);

            return charts;
        }

        /// <summary>
        /// Concatenates the groups' series in group order and, by default, merge-sorts them with
        /// ISeriesSortComparer. Passing false keeps the group order.
        /// </summary>
        public static List<ISeries> GetSeries(List<IChart> charts, bool sort = true)
        {
            List<ISeries> allSeries = new List<ISeries>();

            foreach (IChart chart in charts)
            {
                List<ISeries> chartSeries = chart.GetSeries();
                allSeries.AddRange(chartSeries);
            }

            if (sort)
                Infragistics.Documents.Core.Utilities.SortMergeGeneric<ISeries>(allSeries, new ISeriesSortComparer());

            return allSeries;
        }

        /// <summary>
        /// Fixed priority used for a chart with a single group: the first non-null group in this
        /// order is returned.
        /// </summary>
        private static IChart GetChart(CT_ChartSpace chartSpace)
        {
            CT_PlotArea plotArea = chartSpace.Chart != null ? chartSpace.Chart.PlotArea : null;

            if (plotArea == null)
                return null;

            if (plotArea.Area3DChart != null)
                return plotArea.Area3DChart;

            if (plotArea.AreaChart != null)
                return plotArea.AreaChart;

            if (plotArea.StockChart != null)
                return plotArea.StockChart;

            if (plotArea.Bar3DChart != null)
                return plotArea.Bar3DChart;

            if (plotArea.BarChart != null)
                return plotArea.BarChart;

            if (plotArea.BubbleChart != null)
                return plotArea.BubbleChart;

            if (plotArea.DoughnutChart != null)
                return plotArea.DoughnutChart;

            if (plotArea.LineChart != null)
                return plotArea.LineChart;

            if (plotArea.Line3DChart != null)
                return plotArea.Line3DChart;

            if (plotArea.OfPieChart != null)
                return plotArea.OfPieChart;

            if (plotArea.OfPieChart != null)
                return plotArea.OfPieChart;

            if (plotArea.PieChart != null)
                return plotArea.PieChart;

            if (plotArea.Pie3DChart != null)
                return plotArea.Pie3DChart;

            if (plotArea.RadarChart != null)
                return plotArea.RadarChart;

            if (plotArea.ScatterChart != null)
                return plotArea.ScatterChart;

            if (plotArea.SurfaceChart != null)
                return plotArea.SurfaceChart;

            if (plotArea.Surface3DChart != null)
                return plotArea.Surface3DChart;

            return null;
        }

        private static bool AssertChart<T>(T chart)
        {
            return chart != null;
        }

        public static void GetTickLabelsRotation(CT_TextBodyProperties_DML bodyPr, out double rotation, out TextDirection textDirection)
        {
            // An absent rotation counts as 0, which gives rotation 0 and the direction from vert,
            // or horizontal when vert is absent.
            int rot = 0;
            if (bodyPr.Rot.HasValue)
                rot = bodyPr.Rot.Value;

            // See the comments about the -60000000 rotation in InitializeAxis.
            if (rot == -60000000)
            {
                // The -60000000 value yields Vertical270 with rotation 0, regardless of vert.
                textDirection = TextDirection.Vertical270;
                rotation = 0;
            }
            else
            {
                double degrees = rot.ToDegrees();
                rotation = degrees.MakeAnglePositiveCoterminal();

                if (bodyPr.Vert != null)
                    textDirection = bodyPr.Vert.Value.ToTextDirection();
                else
                    textDirection = TextDirection.Horizontal;
            }
        }

        /// <summary>
        /// First pass: a series whose group lists axis ids takes the group of the first id that
        /// maps to a value axis. Series whose group has no axis ids are counted and handled in the
        /// second pass.
        /// </summary>
        private static void InitializeSeriesAxisGroup(AxisCollection igAxes, Dictionary<uint /*axisID*/, Tuple<Axis, IAxis>> axisTable, Dictionary<Series, ISeries> seriesTable)
        {
            bool containsSecondaryAxis = false;
            int seriesWithoutAxisCount = 0;

            foreach (KeyValuePair<Series, ISeries> item in seriesTable)
            {
                Series igSeries = item.Key;
                IChart chartSpaceChart = item.Value.Chart;

                if (chartSpaceChart.AxisIds == null)
                {
                    seriesWithoutAxisCount++;
                }
                else
                {
                    foreach (CT_UnsignedInt axisId in chartSpaceChart.AxisIds)
                    {
                        Tuple<Axis, IAxis> validatedAxes = null;

                        // The axis may be missing from the table when it is shared between the chart space charts.
                        if (axisTable.TryGetValue(axisId.Val, out validatedAxes) == true && validatedAxes.Item1.Type == AxisType.Value)
                        {
                            igSeries.AxisGroup = validatedAxes.Item1.AxisGroup;

                            // The flag becomes true when any series took the Primary group in the
                            // first pass. It then decides how the series without axis ids are
                            // placed.
                            if (igSeries.AxisGroup == AxisGroup.Primary)
                                containsSecondaryAxis = true;

                            // The first referenced value axis decides the axis group of the series.
                            break;
                        }
                    }
                }
            }

            // When every series has axis ids, the first pass is final.
            if (seriesWithoutAxisCount == 0)
                return;

            int primaryAxisCount = 0;

            foreach (KeyValuePair<Series, ISeries> item in seriesTable)
            {
                Series igSeries = item.Key;
                IChart chartSpaceChart = item.Value.Chart;

                // With the flag false, the first series without axis ids gets Primary and the rest
                // get Secondary. With the flag true, all of them get Secondary.
                if (chartSpaceChart.AxisIds == null)
                {
                    primaryAxisCount++;

                    if (containsSecondaryAxis == false)
                        igSeries.AxisGroup = primaryAxisCount == 1 ? AxisGroup.Primary : AxisGroup.Secondary;
                    else
                        igSeries.AxisGroup = AxisGroup.Secondary;

                }
            }
        }

        /// <summary>
        /// On a null element, returns false with a null code and an unlinked format. Otherwise the
        /// code is XML-unescaped, sourceLinked is copied, and the result is true.
        /// </summary>
        public static bool From_CT_NumFmt(CT_NumFmt_Chart numFmt, out string formatCode, out bool isLinked)
        {
            formatCode = null;
            isLinked = false;

            if (numFmt == null)
                return false;

            formatCode = SerializationUtils.UnescapeXml(numFmt.FormatCode);
            isLinked = numFmt.SourceLinked;
            return true;
        }

        /// <summary>
        /// Trendline entries are matched by position: trendline i, counted across all series in
        /// series order, takes legend index series count + i. With 3 series and 2 trendlines,
        /// entries 3 and 4 are looked for. An index with no entry leaves that trendline's
        /// LegendEntry unchanged.
        /// </summary>
        private static void InitializeTrendlineLegendEntries(CT_Legend legend, SeriesCollection collection, Sheet sheet)
        {
            if (legend == null || legend.LegendEntry == null || legend.LegendEntry.Count == 0)
                return;

            List<Trendline> trendlines = new List<Trendline>();
            foreach (Series series in collection)
            {
                foreach (Trendline trendline in series.TrendlineCollection)
                {
                    trendlines.Add(trendline);
                }
            }

            if (trendlines.Count == 0)
                return;

            // the legend entries of the trendlines follow the entries of the series
            Dictionary<int, CT_LegendEntry> trendlineEntries = new Dictionary<int, CT_LegendEntry>();
            int lastSeriesIndex = collection.Count - 1;
            foreach (CT_LegendEntry legendEntry in legend.LegendEntry)
            {
                // Entries whose index lies within the series range belong to series and are
                // skipped; with 3 series, indices 0 to 2 are ignored here.
                int index = (int)legendEntry.Idx.Val;
                if (index > lastSeriesIndex)
                    trendlineEntries.Add(index, legendEntry);
            }

            for (int i = 0; i < trendlines.Count; i++)
            {
                int index = collection.Count + i;
                CT_LegendEntry legendEntry = null;
                if (trendlineEntries.TryGetValue(index, out legendEntry))
                {
                    Trendline trendline = trendlines[i];
                    trendline.LegendEntry = DMLChartUtils.ToLegendEntry(legendEntry, sheet);
                }
            }
        }

        /// <summary>
        /// Returns true only when tx has rich text in which some run holds non-empty text, every
        /// paragraph has a runs list, and no run is a field. A null tx or a string reference
        /// without rich text returns false.
        /// </summary>
        private static bool ShouldDeserialize(CT_Tx tx)
        {
            if (tx == null)
                return false;

            CT_TextBody_DML rich = tx.Rich;
            List<CT_TextParagraph_DML> paragraphs = rich != null ? rich.P : null;
            bool hasText = false;

            if (paragraphs != null)
            {
                foreach (CT_TextParagraph_DML paragraph in paragraphs)
                {
                    if (paragraph.Runs == null)
                        return false;

                    foreach (EG_TextRun run in paragraph.Runs)
                    {
                        // A field run anywhere rejects the whole text, even after text has been
                        // found.
                        if (run.Fld != null)
                            return false;

                        if (run.R != null && !string.IsNullOrEmpty(run.R.T))
                            hasText = true;
                    }
                }
            }

            return hasText;
        }

        /// <summary>
        /// Shared by titles, unit labels, trendline labels and data labels. Text comes from a
        /// string reference formula, from rich text, or, when tx is absent, from txPr. Body and
        /// first-paragraph properties fall back to the rich text's own when txPr lacks them.
        /// </summary>
        private static void InitializeChartTextArea( ChartTextAreaBase igTextArea, CT_ShapeProperties_DML spPr, CT_LineProperties_DML ln, CT_Tx tx, CT_TextBody_DML txPr, CT_Layout layout, Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
        {
            Workbook wb = sheet.Workbook;

            // ln
            if (ln != null)
            {
                // The border is created with the text area's owner, unlike the other borders built
                // in this class.
                ChartBorder igBorder = new ChartBorder(igTextArea.Owner);
                igBorder.InitializeFrom(ln, sheet);
                igTextArea.Border = igBorder;
            }

            // spPr
            if (spPr != null)
                igTextArea.Fill = spPr.Group2.ToFill();

            // tx
            if (tx != null)
            {
                // strRef
                if (tx.StrRef != null)
                {
                    string formulaXmlData = tx.StrRef.F;
                    // The formula text is preprocessed and then parsed in A1 mode with invariant
                    // culture. The explicit cast throws if the parse returns a formula that is not
                    // single-target.
                    WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref formulaXmlData);

                    SingleTargetFormula formula = (SingleTargetFormula)Formula.Parse(formulaXmlData, CellReferenceMode.A1, FormulaType.Cell, wb.CurrentFormat,
                        System.Globalization.CultureInfo.InvariantCulture, loadManager.OrderedExternalReferences);
                    igTextArea.SetFormula(sheet, formula);
                }
                // rich
                else
                {
                    //New ct_text with no formula
                    igTextArea.Text = tx.ToFormattedString(igTextArea);
                }
            }
            else if( txPr != null )
            {
                igTextArea.Text = txPr.ToFormattedString(igTextArea);
            }

            // txPr's body properties take precedence over those inside the rich text.
            CT_TextBodyProperties_DML bodyPr = txPr != null ? txPr.BodyPr : null;
            // If the textarea does not have a TextBody properties, try get one from the 'a:rich' node. [3]
            if (bodyPr == null && tx != null && tx.Rich != null)
                bodyPr = tx.Rich.BodyPr;

            if (bodyPr != null)
            {
                if (bodyPr.HorzOverflow != null)
                    igTextArea.HorizontalOverflow = bodyPr.HorzOverflow.Value.ToTextHorizontalOverflow();

                if (bodyPr.VertOverflow != null)
                    igTextArea.VerticalOverflow = bodyPr.VertOverflow.Value.ToTextVerticalOverflow();

                if (bodyPr.Vert != null)
                    igTextArea.TextDirection = bodyPr.Vert.Value.ToTextDirection();

                if (bodyPr.Rot != null)
                {
                    // We need to make sure that the angles read from the file are normalized.
                    double angle = bodyPr.Rot.Value.ToDegrees();
                    // The rotation is converted to degrees and made positive coterminal, so -90
                    // becomes 270.
                    igTextArea.Rotation = angle.MakeAnglePositiveCoterminal();
                }

                // Wrapping is on only for square wrapping; any other wrap value turns it off.
                if (bodyPr.Wrap != null)
                    igTextArea.WrapText = (bodyPr.Wrap != null ? (int)bodyPr.Wrap.Value : 0) == (int)ST_TextWrappingType.square;

                if (bodyPr.Anchor != null)
                    igTextArea.VerticalAlignment = bodyPr.Anchor.Value.ToVerticalTitleAlignment();
            }

            // paraPr
            CT_TextParagraph_DML firstParagraph = txPr != null && txPr.P != null && txPr.P.Count > 0 ? txPr.P[0] : null;
            // Only the first paragraph's properties are read, from txPr first and otherwise from
            // the rich text.
            CT_TextParagraphProperties_DML pPr = firstParagraph?.PPr;

            // If the textarea does not have a TextParagraphProperties, try and get one from the 'a:rich' node.
            // Ex.
            // <a:rich>
            //   <a:bodyPr rot="-5400000" spcFirstLastPara="1" vertOverflow="ellipsis" vert="horz" wrap="square" lIns="50800" tIns="38100" rIns="50800" bIns="38100" anchor="t" anchorCtr="1">
            //    <a:spAutoFit />
            //   </a:bodyPr>
            //   <a:lstStyle />
            //   <a:p>
            //    <a:pPr defTabSz="914400" rtl="0">
            //     <a:defRPr lang="en-US" sz="900" b="0" i="0" u="none" strike="noStrike" kern="1200" baseline="0">
            //      <a:solidFill>
            //       <a:srgbClr val="FF0000" />
            //      </a:solidFill>
            //      <a:latin typeface="+mn-lt" />
            //      <a:ea typeface="+mn-ea" />
            //      <a:cs typeface="+mn-cs" />
            //     </a:defRPr>
            //    </a:pPr>
            //    <a:r>
            //     <a:rPr lang="en-US" />
            //     <a:t>Chart Title</a:t>
            //    </a:r>
            //    <a:endParaRPr lang="en-US" />
            //   </a:p>
            //  </a:rich>
            if (pPr == null && tx != null && tx.Rich != null && tx.Rich.P != null && tx.Rich.P.Count > 0)
                pPr = tx.Rich.P[0].PPr;

            // An absent rtl gives Context, true gives RightToLeft and false gives LeftToRight.
            if (pPr != null)
            {
                // rtl
                igTextArea.ReadingOrder = pPr.Rtl == null ? ReadingOrder.Context : (bool)pPr.Rtl ? ReadingOrder.RightToLeft : ReadingOrder.LeftToRight;

                // defRPr
                if (pPr.DefRPr != null)
                {
                    // A font is created only when default run properties exist, so text areas
                    // without them keep their default font.
                    IWorkbookFont font = igTextArea.CreateFont(wb);
                    DMLChartUtils.InitializeFont(font, (object)pPr.DefRPr as CT_TextCharacterProperties_DML);

                    if (pPr.DefRPr.Sz == null)
                    {
                        double heightInPoints = font.Height;
                    }
                }
            }

            // layout
            ElementPosition position = ElementPosition.Automatic;

            double left = 0;
            double top = 0;
            double width = 0;
            double height = 0;
            bool? manualLayoutInitialized = null;

            // ParseLayout is called even when the layout is null, as it is for data labels.
            // Position, Left and Top are always assigned from its outputs, while width and height
            // are not applied to text areas.
            DMLChartUtils.ParseLayout(layout, out position, out left, out top, out width, out height, out manualLayoutInitialized);

            igTextArea.Position = position;
            igTextArea.Left = left;
            igTextArea.Top = top;
        }
    }
}
