/*
 * Converts a worksheet chart's object model into the DrawingML chart part of an XLSX package, the
 * chartSpace element and everything under it. Save is the entry point. It verifies the chart, then
 * builds the chart space, the plot area, and the 3D view and walls. Next come the axes, then one
 * or more chart-type groups whose series are built by the To_CT_*Ser methods, then the title and
 * legend, and finally the chart space writes itself. The axis list returned by AddAxisElements
 * goes into every chart-type builder, which turns it into the axis id references that link series
 * groups to axis elements. Smaller static helpers map fills, borders, fonts, text bodies, layouts,
 * labels, markers and data caches into serialization types. Plot order must be resolved on the
 * series collection before series are built, because each series reads its resolved order.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using ChartNamespace = Infragistics.Documents.Excel.Charts;
using ChartSerializationNS = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Chart = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using System.Linq;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Apart from the constructor, the Sheet property and Save, every method here is static and
    /// receives the sheet or chart as a parameter; Save is the only member that reads the stored
    /// Sheet.
    /// </summary>
    internal class ChartSerializer
    {
        /// <summary>
        /// The sheet is stored as given and is not checked for null here; it is later passed to
        /// helpers that read sheet colors, and to To_CT_TextBody_DML, which reads sheet.Workbook
        /// for formatted run fonts.
        /// </summary>
        public ChartSerializer( Sheet sheet )
        {
            this.Sheet = sheet;
        }

        public Sheet Sheet { get; private set; }

        #region Methods

        #region Save

        #region Public

        /// <summary>
        /// Writes the complete chart part for igChart; a null chart writes nothing, not even an
        /// empty root. The steps depend on each other. Verification comes first, then the chart
        /// space and plot area, then the axes whose list feeds every chart-type builder. Plot order
        /// resolution follows, then the chart-type groups, title and legend. Only the final call
        /// touches the writer. partManager and writer are used only by that write, while
        /// saveManager is also handed to the series builders for series names.
        /// </summary>
        public void Save( WorksheetChart igChart,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer )
        {
            if ( igChart == null )
                return;

            #region Verification

            // Verification runs on the chart object before any serialization element exists, so
            // whatever it adjusts or rejects in the series or axes is settled before
            // AddAxisElements and the series builders read them.
            igChart.VerifySeries();
            igChart.VerifyAxisRequirements();

            #endregion // Verification

            // create the essential bits of the document
            Sheet sheet = this.Sheet;
            ChartNamespace.ChartArea igChartArea = igChart.ChartArea;
            ChartNamespace.PlotArea igPlotArea = igChart.PlotArea;

            #region Create/Initialize elements

            // Date1904 false selects the 1900 date system and the text language is fixed to en-US,
            // whatever the workbook's own settings are; RoundedCorners is the only chart-area flag
            // copied onto the chart space itself.
            ChartSerializationNS.CT_ChartSpace chartSpace = 
                new ChartSerializationNS.CT_ChartSpace()
            {
                // Initialize elements we don't support currently to what Excel writes out.
                // 
                Date1904 = false,
                Lang = new Chart.CT_TextLanguageID { Val = "en-US" },
                RoundedCorners = igChartArea.RoundedCorners
            };

            // The chart area's fill and border become the chart-space shape properties; passing
            // null for the line style lets To_CT_ShapeProperties_DML take it from the border's
            // LineStyleInternal when that is set.
            chartSpace.SpPr = To_CT_ShapeProperties_DML( sheet, igChartArea.Fill, igChartArea.Border, null );
            // AutoTitleDeleted is true exactly when ChartTitle is null, which tells the reader not
            // to invent an automatic title for a chart that has none. Blank-cell handling is
            // mapped through the DMLChartExtensions helper, and PlotVisOnly is copied straight
            // from the chart.
            chartSpace.Chart = new Chart.CT_Chart()
            {
                PlotVisOnly = igChart.PlotVisibleOnly,
                DispBlanksAs = new Chart.CT_DispBlanksAs() { Val = Chart.DMLChartExtensions.To_ST_DispBlanksAs( igChart.DisplayBlanksAs ) },
                AutoTitleDeleted = igChart.ChartTitle == null,
            };

            // Chart types that Is3D accepts get a view built from the chart's depth, height,
            // rotation and perspective settings, plus back wall, side wall and floor. Surface
            // types that are not 3D still get a fixed top-down view from To_CT_View3D_For2D. Every
            // other chart type gets no view element at all.
            if ( WorksheetChart.Is3D( igChart.ChartType ) )
            {
                // Initalize values from the chart object
                chartSpace.Chart.View3D = To_CT_View3D( igChart.DepthPercent, igChart.HeightPercent, igChart.RotationX, igChart.RotationY, igChart.Perspective, igChart.RightAngleAxes );

                // Populate the 3D surfaces with the information in the object
                chartSpace.Chart.BackWall = To_CT_Surface( sheet, igChart, igChart.BackWall );
                // To_CT_Surface returns null for a missing wall, so a chart without a side wall or
                // floor simply leaves that element out of the chart.
                chartSpace.Chart.SideWall = To_CT_Surface( sheet, igChart, igChart.SideWall );
                chartSpace.Chart.Floor = To_CT_Surface( sheet, igChart, igChart.Floor );
            }
            else if ( WorksheetChart.IsSurfaceChart( igChart.ChartType ) )
                chartSpace.Chart.View3D = To_CT_View3D_For2D();

            // The plot area layout is built with inside: true, so a custom plot-area position
            // carries an inner layout target. That means its coordinates describe the plotting
            // rectangle without tick labels. Edge mode makes the X and Y values positions rather
            // than adjustments to the default placement. A non-custom position yields an empty
            // layout.
            chartSpace.Chart.PlotArea = new Chart.CT_PlotArea()
            {
                SpPr = To_CT_ShapeProperties_DML( sheet, igPlotArea.Fill, igPlotArea.Border, null ),
                Layout = To_CT_Layout( sheet, igPlotArea.Position, igPlotArea.Left, igPlotArea.Top, igPlotArea.Width, igPlotArea.Height, inside: true, edgeMode: true ),
            };

            #endregion // Create/Initialize elements

            #region Axes

            // Axes are built before any series group, because each group's AxId list is taken from
            // this ordered list. Each axis element is also added to the plot area's Axes
            // collection while the list is built.
            List<ChartNamespace.Axis> sortedAxes = AddAxisElements( igChart, chartSpace.Chart.PlotArea );

            // Since we will be using SeriesCollection.PlotOrder, we need to initialize it.
            // 
            igChart.SeriesCollection.ResolvePlotOrder( );

            #endregion // Axes

            #region Chart type

            // The group element is chosen from igChart.ChartType. It has to follow
            // ResolvePlotOrder, because each series element asks the collection for its resolved
            // plot order while it is built.
            AddChartElement( igChart, chartSpace.Chart.PlotArea, sortedAxes, saveManager );

            #endregion // Chart type

            #region Title

            // This block builds the same title that To_CT_Title builds, but assigns it to the
            // chart space directly. One body-properties value is passed to both Tx and TxPr, so
            // rotation, overflow, wrapping and alignment agree between the text and its
            // formatting.
            ChartNamespace.ChartTitle igTitle = igChart.ChartTitle;
            if ( igTitle != null )
            {
                chartSpace.Chart.Title = new Chart.CT_Title()
                {
                    Layout = To_CT_Layout( sheet, igTitle.Position, igTitle.Left, igTitle.Top, null, null, inside: false, edgeMode: true ),
                    Overlay = igTitle.Overlay,
                    SpPr = To_CT_ShapeProperties_DML( sheet, igTitle.Fill, igTitle.Border, null ),
                };

                // Title text honours the title's own overflow, wrap and vertical alignment
                // settings, unlike tick labels and legends, which use fixed clip, ellipsis and
                // wrap values.
                CT_TextBodyProperties_DML bodyPr = To_CT_TextBodyProperties_DML(sheet, igTitle.Rotation,
                    igTitle.HorizontalOverflow, igTitle.VerticalOverflow, igTitle.TextDirection, igTitle.WrapText, igTitle.VerticalAlignment);

                // To_CT_Tx returns null when the title has neither text nor a formula, and TxPr
                // then alone carries the title's default font.
                chartSpace.Chart.Title.Tx = To_CT_Tx( sheet, bodyPr, igTitle.DefaultFont, null, igTitle.Text, igTitle.ReadingOrder, igTitle.FormulaInternal );
                chartSpace.Chart.Title.TxPr = To_CT_TxPr(sheet, bodyPr, igTitle.DefaultFont, null, igTitle.ReadingOrder);
            }

            #endregion // Title

            #region Legend

            // To_CT_Legend returns null when the chart has no Legend, which leaves the legend
            // element out of the written chart.
            chartSpace.Chart.Legend = To_CT_Legend( sheet, igChart );

            #endregion // Legend

            #region Save

            // Everything above only builds objects in memory. Nothing reaches the writer until
            // this call, which emits the chartSpace root under the strict OOXML chart namespace.
            chartSpace.Save( partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/chartSpace", true );

            #endregion // Save
        }

        // Static method to initialize Chart.CT_Layout from data label / legend etc...
        // 
        public static void SaveLayout( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, Sheet sheet
            , string elementName, ChartNamespace.ElementPosition position, double left, double top, double width, double height, bool inside = false
            )
        {
            // Builds a layout through To_CT_Layout in edge mode from the position, coordinates and
            // size given, and writes it under elementName. The layout is built with inside: false,
            // so this path writes no inner layout target. A position other than Custom produces a
            // layout element with no manual layout child.
            Chart.CT_Layout layoutElem = To_CT_Layout( sheet, position, left, top, width, height, inside: false, edgeMode: true );

            if ( null != layoutElem )
                layoutElem.Save( partManager, saveManager, writer, elementName );
        }

        /// <summary>
        /// Writes an empty noFill element in the strict DrawingML main namespace under the "a"
        /// prefix, directly to the writer, without building a serialization object first.
        /// </summary>
        private static void SaveNoFill( XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer )
        {
            writer.WriteStartElement( "http://purl.oclc.org/ooxml/drawingml/main/noFill", "a" );
            writer.WriteEndElement();
        }

        #endregion // Public

        #endregion // Save

        /// <summary>
        /// Chooses the plot-area group element that matches the chart type and builds it from the
        /// chart's series and the sorted axes. Chart types missing from the switch add no group,
        /// which leaves the plot area with axes only. The volume stock types add two groups, a
        /// stock group and a column group. Combo hands off to AddChartElements_Combo.
        /// </summary>
        private static void AddChartElement( WorksheetChart igChart,
            ChartSerializationNS.CT_PlotArea plotArea,
            List<ChartNamespace.Axis> sortedAxes, 
            WorkbookSaveManagerExcel2007 saveManager )
        {
            ChartNamespace.ChartType type = igChart.ChartType;

            switch ( type )
            {
                // All 3D column, bar, cylinder, cone and pyramid variants share one bar3DChart
                // group. The group's shape comes from the chart's BarShapeResolved, and
                // To_CT_BarSer also writes each series' own shape for these types.
                case ChartNamespace.ChartType.Column3D:
                case ChartNamespace.ChartType.Column3DClustered:
                case ChartNamespace.ChartType.Column3DStacked:
                case ChartNamespace.ChartType.Column3DStacked100:
                case ChartNamespace.ChartType.Bar3DClustered:
                case ChartNamespace.ChartType.Bar3DStacked:
                case ChartNamespace.ChartType.Bar3DStacked100:
                case ChartNamespace.ChartType.CylinderColClustered:
                case ChartNamespace.ChartType.CylinderColStacked:
                case ChartNamespace.ChartType.CylinderColStacked100:
                case ChartNamespace.ChartType.CylinderBarClustered:
                case ChartNamespace.ChartType.CylinderBarStacked:
                case ChartNamespace.ChartType.CylinderBarStacked100:
                case ChartNamespace.ChartType.CylinderCol:
                case ChartNamespace.ChartType.ConeColClustered:
                case ChartNamespace.ChartType.ConeColStacked:
                case ChartNamespace.ChartType.ConeColStacked100:
                case ChartNamespace.ChartType.ConeBarClustered:
                case ChartNamespace.ChartType.ConeBarStacked:
                case ChartNamespace.ChartType.ConeBarStacked100:
                case ChartNamespace.ChartType.ConeCol:
                case ChartNamespace.ChartType.PyramidColClustered:
                case ChartNamespace.ChartType.PyramidColStacked:
                case ChartNamespace.ChartType.PyramidColStacked100:
                case ChartNamespace.ChartType.PyramidBarClustered:
                case ChartNamespace.ChartType.PyramidBarStacked:
                case ChartNamespace.ChartType.PyramidBarStacked100:
                case ChartNamespace.ChartType.PyramidCol:
                    // Return follows each assignment so that exactly one group kind is built per
                    // call; only the volume stock case assigns two group properties.
                    plotArea.Bar3DChart = To_CT_Bar3DChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Bubble:
                case ChartNamespace.ChartType.Bubble3DEffect:
                    plotArea.BubbleChart = To_CT_BubbleChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Line3D:
                    plotArea.Line3DChart = To_CT_Line3DChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.BarOfPie:
                case ChartNamespace.ChartType.PieOfPie:
                    plotArea.OfPieChart = To_CT_OfPieChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Pie3D:
                case ChartNamespace.ChartType.Pie3DExploded:
                    plotArea.Pie3DChart = To_CT_Pie3DChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.SurfaceTopView:
                case ChartNamespace.ChartType.SurfaceTopViewWireframe:
                    plotArea.Surface3DChart = To_CT_Surface3DChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Surface:
                case ChartNamespace.ChartType.SurfaceWireframe:
                    plotArea.SurfaceChart = To_CT_SurfaceChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Pie:
                case ChartNamespace.ChartType.PieExploded:
                    plotArea.PieChart = To_CT_PieChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Doughnut:
                case ChartNamespace.ChartType.DoughnutExploded:
                    plotArea.DoughnutChart = To_CT_DoughnutChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Area:
                case ChartNamespace.ChartType.AreaStacked:
                case ChartNamespace.ChartType.AreaStacked100:
                    plotArea.AreaChart = To_CT_AreaChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Area3D:
                case ChartNamespace.ChartType.Area3DStacked:
                case ChartNamespace.ChartType.Area3DStacked100:
                    plotArea.Area3DChart = To_CT_Area3DChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.ColumnClustered:
                case ChartNamespace.ChartType.ColumnStacked:
                case ChartNamespace.ChartType.ColumnStacked100:
                case ChartNamespace.ChartType.BarClustered:
                case ChartNamespace.ChartType.BarStacked:
                case ChartNamespace.ChartType.BarStacked100:
                    plotArea.BarChart = To_CT_BarChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Line:
                case ChartNamespace.ChartType.LineStacked:
                case ChartNamespace.ChartType.LineStacked100:
                case ChartNamespace.ChartType.LineMarkers:
                case ChartNamespace.ChartType.LineMarkersStacked:
                case ChartNamespace.ChartType.LineMarkersStacked100:
                    plotArea.LineChart = To_CT_LineChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.StockHLC:
                case ChartNamespace.ChartType.StockOHLC:
                    // The plain stock types pass isCombo false. The stock group then references
                    // every axis in sortedAxes and takes the first GetMinRequiredSeriesCount
                    // series, or all of them when that is null, whatever their series type.
                    plotArea.StockChart = To_CT_StockChart( igChart, sortedAxes, saveManager, false );
                    return;

                case ChartNamespace.ChartType.StockVHLC:
                case ChartNamespace.ChartType.StockVOHLC:
                    // Volume stock types split the series into two groups in one plot area. The
                    // stock group takes Line series on axes outside the primary group. The column
                    // group takes Bar series on axes outside the secondary group. Both keep each
                    // series' collection position as idx, so the two groups never repeat an index.
                    plotArea.StockChart = To_CT_StockChart( igChart, sortedAxes, saveManager, true );
                    plotArea.BarChart = To_CT_BarChart_StockChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.XYScatter:
                case ChartNamespace.ChartType.XYScatterSmooth:
                case ChartNamespace.ChartType.XYScatterSmoothNoMarkers:
                case ChartNamespace.ChartType.XYScatterLines:
                case ChartNamespace.ChartType.XYScatterLinesNoMarkers:
                    plotArea.ScatterChart = To_CT_ScatterChart( igChart, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Combo:
                    AddChartElements_Combo( igChart, plotArea, sortedAxes, saveManager );
                    return;

                case ChartNamespace.ChartType.Radar:
                case ChartNamespace.ChartType.RadarMarkers:
                case ChartNamespace.ChartType.RadarFilled:
                    plotArea.RadarChart = To_CT_RadarChart( igChart, sortedAxes, saveManager );
                    return;
            }
        }

        // Serializes each consecutive group of series that share the same chart type.
        private static void AddChartElements_Combo( WorksheetChart igChart, Chart.CT_PlotArea plotArea, 
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            // The sheet passed on is the chart's own Sheet property rather than this serializer's
            // stored Sheet, and the same sortedAxes list goes to every group that is added.
            IEnumerable<SeriesGroup> data = ComboChartSerializer.GetSeriesGroups( igChart.SeriesCollection );
            foreach (SeriesGroup group in data)
                ComboChartSerializer.AddChartElement(igChart, igChart.Sheet, sortedAxes, plotArea, group, saveManager);
        }

        /// <summary>
        /// Builds axis elements into plotArea and returns them in a fixed order: primary category,
        /// primary value, secondary category, secondary value, then the series axis. That order is
        /// later copied into the groups' AxId lists. An axis dropped here gets neither an element
        /// nor an id reference. Chart types without axes return an empty list, which gives empty
        /// AxId lists downstream.
        /// </summary>
        private static List<ChartNamespace.Axis> AddAxisElements( WorksheetChart igChart, Chart.CT_PlotArea plotArea )
        {
            List<ChartNamespace.Axis> sortedAxes = new List<ChartNamespace.Axis>( );
            if ( !WorksheetChart.HasAxes( igChart.ChartType ) )
                return sortedAxes;

            ChartNamespace.AxisCollection axes = igChart.AxisCollection;
            // The collection is indexed by axis type and group; a null result means the chart has
            // no such axis, and null entries are skipped when elements are added below.
            ChartNamespace.Axis categoryAxis = axes[ChartNamespace.AxisType.Category, ChartNamespace.AxisGroup.Primary];
            ChartNamespace.Axis valueAxis = axes[ChartNamespace.AxisType.Value, ChartNamespace.AxisGroup.Primary];
            ChartNamespace.Axis categorySecondary = axes[ChartNamespace.AxisType.Category, ChartNamespace.AxisGroup.Secondary];
            ChartNamespace.Axis valueSecondary = axes[ChartNamespace.AxisType.Value, ChartNamespace.AxisGroup.Secondary];
            ChartNamespace.Axis seriesAxis = axes[ChartNamespace.AxisType.SeriesAxis, ChartNamespace.AxisGroup.Primary];

            // Chart types that do not support a secondary value axis drop both secondary axes
            // here, even if the collection holds them.
            if ( !WorksheetChart.SupportsSecondaryValueAxis( igChart.ChartType ) )
            {
                categorySecondary = null;
                valueSecondary = null;
            }

            // Get rid of unused axes for Combo charts.
            // 
            if ( igChart.ChartType == ChartNamespace.ChartType.Combo
                && !igChart.SeriesCollection.UsesSecondaryAxes
                )
            {
                categorySecondary = valueSecondary = null;
            }

            // If a combo chart only used secondary axes, Excel still serializes primary axes
            // but does not give it an id. When Excel encounters an axis with 0 id, it doesn't 
            // display anything in the chart. So make sure we don't serialize unused primary axes.
            // 
            bool isCombo = igChart.ChartType == ChartNamespace.ChartType.Combo;
            // Example: a combo chart whose series all plot on the secondary group gets useds
            // false. Only the two secondary axes are then written, and the primary pair is left
            // out of both the plot area and the returned list.
            if ( isCombo )
            {
                bool useds, usedsSecondary;
                igChart.SeriesCollection.GetReferencedAxes(out useds, out usedsSecondary);

                if ( !useds )
                    categoryAxis = valueAxis = null;
                if ( !usedsSecondary )
                    categorySecondary = valueSecondary = null;
            }

            // Example: a chart with only the two primary axes yields a list holding category then
            // value; the nulls for the secondary slots are skipped by the check inside the loop.
            ChartNamespace.Axis[] otherAxes = new ChartNamespace.Axis[] { categoryAxis, valueAxis, categorySecondary, valueSecondary };
            foreach ( ChartNamespace.Axis axis in otherAxes )
            {
                if (axis != null)
                {
                    AddAxisElement(igChart, plotArea, axis, axes);
                    sortedAxes.Add(axis);
                }
            }

            // The four surface types need a depth (series) axis. When the collection has none, a
            // primary series axis object is constructed here so the surface group has a series
            // axis id to reference.
            if ( RequiresSeriesAxis( igChart.ChartType ) )
            {
                if ( seriesAxis == null )
                    seriesAxis = new ChartNamespace.Axis( axes, ChartNamespace.AxisType.SeriesAxis, ChartNamespace.AxisGroup.Primary );

                AddAxisElement( igChart, plotArea, seriesAxis, axes );
                sortedAxes.Add( seriesAxis );
            }

            return sortedAxes;
        }

        /// <summary>
        /// Reports whether a combo chart holds any series of the Scatter series type; any chart
        /// that is not a combo returns false without looking at its series.
        /// </summary>
        private static bool IsComboWithScatterChart( WorksheetChart chart )
        {
            if ( chart.ChartType != ChartNamespace.ChartType.Combo )
                return false;

            return chart.SeriesCollection.HasSeriesOfType( ChartNamespace.SeriesType.Scatter );
        }

        /// <summary>
        /// Builds one axis element of the matching DrawingML kind, adds it to plotArea.Axes, fills
        /// the settings every axis kind shares, then hands off to the kind-specific initializer.
        /// Axis types other than category, value and series axis return before anything is added.
        /// Crossing settings are read from the crossing axis, CrossAxisResolved, rather than from
        /// igAxis itself.
        /// </summary>
        private static void AddAxisElement( WorksheetChart igChart, 
            Chart.CT_PlotArea plotArea,
            ChartNamespace.Axis igAxis,
            ChartNamespace.AxisCollection axes )
        {
            Sheet sheet = igChart.Sheet;
            ChartNamespace.AxisType igType = igAxis.Type;
            Chart.EG_AxShared axShared = null;
            Chart.CT_CatAx catAx = null;
            Chart.CT_DateAx dateAx = null;
            Chart.CT_ValAx valAx = null;
            Chart.CT_SerAx serAx = null;

            ChartNamespace.Axis crossAxis = igAxis.CrossAxisResolved;

            switch ( igType )
            {
                case ChartNamespace.AxisType.Category: // catAx
                    ChartNamespace.CategoryType categoryType = igAxis.CategoryType;
                    // A category axis whose CategoryType is TimeScale is written as a date axis
                    // with time units; every other category type becomes a plain category axis.
                    if( categoryType == ChartNamespace.CategoryType.TimeScale )
                    {
                        dateAx = new Chart.CT_DateAx( );
                        plotArea.Axes.Add( dateAx );
                        axShared = dateAx.Group;
                    }
                    else {
                        catAx = new Chart.CT_CatAx( );
                        plotArea.Axes.Add( catAx );
                        axShared = catAx.Group;
                    }
                    break;
                case ChartNamespace.AxisType.Value: // valAx
                    valAx = new Chart.CT_ValAx( );
                    // CrossBetween is decided by the crossing axis: between when that axis sets
                    // AxisBetweenCategories, so the value axis meets the category axis between
                    // tick marks, and midCat otherwise or when there is no crossing axis.
                    valAx.CrossBetween = new Chart.CT_CrossBetween { Val = ( crossAxis != null && crossAxis.AxisBetweenCategories ) ? Chart.ST_CrossBetween.between : Chart.ST_CrossBetween.midCat };
                    plotArea.Axes.Add( valAx );
                    axShared = valAx.Group;
                    break;

                case ChartNamespace.AxisType.SeriesAxis: // serAx
                    serAx = new Chart.CT_SerAx( );
                    plotArea.Axes.Add( serAx );
                    axShared = serAx.Group;
                    break;

                default:
                    return;
            }

            // This id is the same AxisID that ToAxIdList and the stock builders write into the
            // groups' AxId lists, which is how the reader links a series group to its axes; a
            // crossing axis is referenced by its AxisID the same way.
            axShared.AxId = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt { Val = (uint)igAxis.AxisID };
            // Don't add a CT_AxPos element if the type is SeriesAxis... Excel will not
            // accept it written with this element, and it ignores it when it's not there
            if ( igAxis.Type != ChartNamespace.AxisType.SeriesAxis )
            {
                // The position is resolved by the chart for this axis and then mapped; when the
                // mapping yields null, no axPos element is written for the axis.
                ChartNamespace.AxisPosition position = igChart.GetResolvedAxisPosition( igAxis, true );
                Chart.ST_AxPos? axPos = Chart.DMLChartExtensions.To_ST_AxPos( position, igAxis );
                if( axPos != null )
                {
                    axShared.AxPos = new Chart.CT_AxPos { Val = axPos.Value };
                }
            }
            if ( crossAxis != null )
            {
                axShared.CrossAx = new CT_UnsignedInt { Val = (uint)crossAxis.AxisID };
                // When the crossing axis's Crosses setting maps to one of the named crossing
                // values, that name is written. Otherwise the numeric CrossesAtResolved is
                // written. When that is also null, neither element appears.
                Chart.ST_Crosses? crosses = Chart.DMLChartExtensions.To_ST_Crosses( crossAxis.Crosses );
                if( crosses != null )
                {
                    axShared.Crosses = new Chart.CT_Crosses { Val = crosses.Value };
                }
                else
                {
                    double? crossesAt = crossAxis.CrossesAtResolved;
                    if( crossesAt != null )
                        axShared.CrossesAt = new CT_Double { Val = crossesAt.Value };
                }

            }
            // Delete is the inverse of Visible. A hidden axis is still written with its id and all
            // its settings, only marked deleted, so the groups' AxId references to it still find
            // an element.
            axShared.Delete = !igAxis.Visible;    
            // To_CT_ChartLines returns null for gridlines left at their default of 0.75 pt with no
            // fill, so those gridlines are omitted from the axis.
            axShared.MajorGridlines = To_CT_ChartLines( sheet, igChart, igAxis.MajorGridLines );
            axShared.MinorGridlines = To_CT_ChartLines( sheet, igChart, igAxis.MinorGridLines );
            axShared.MajorTickMark = new Chart.CT_TickMark { Val = Chart.DMLChartExtensions.ToTickMark( igAxis.MajorTickMark ) };
            axShared.MinorTickMark = new Chart.CT_TickMark { Val = Chart.DMLChartExtensions.ToTickMark( igAxis.MinorTickMark ) };
            // The number format starts as General and unlinked. When tick labels exist, their
            // format replaces General only if it is non-empty, and their NumberFormatLinked flag
            // is copied in either case.
            Chart.CT_NumFmt_Chart numFmt = new Chart.CT_NumFmt_Chart { FormatCode = "General", SourceLinked = false };
            if ( igAxis.TickLabels != null )
            {
                if ( !string.IsNullOrEmpty( igAxis.TickLabels.NumberFormat ) )
                    numFmt.FormatCode = igAxis.TickLabels.NumberFormat;
                numFmt.SourceLinked = igAxis.TickLabels.NumberFormatLinked;
            }
            axShared.NumFmt = numFmt;

            // The default axis shape has no fill and a 0.75 pt line, with W set to null and
            // WidthInEMUs carrying the width. If TickLabels exist, the whole shape is replaced by
            // one built from the tick-label fill alone, which has no line. TickLines then supplies
            // the line when it is set.
            axShared.SpPr = new CT_ShapeProperties_DML( );
            axShared.SpPr.Group2.NoFill = new Documents.OfficeOpenXml.Core.CT_NoFillProperties( );
            axShared.SpPr.Ln = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML( )
            {
                W = null,
                WidthInEMUs = Utilities.PointsToEMU( 0.75 )
            };
            if ( null != igAxis.TickLabels )
            {
                axShared.SpPr = To_CT_ShapeProperties_DML( sheet, igAxis.TickLabels.Fill, null, null );

                // Tick label text is built with clipping, ellipsis and no wrapping fixed; only
                // rotation, text direction, font and reading order come from the tick labels.
                CT_TextBodyProperties_DML bodyPr = To_CT_TextBodyProperties_DML( sheet, igAxis.TickLabels.Rotation,
                    ChartNamespace.TextHorizontalOverflow.Clip, ChartNamespace.TextVerticalOverflow.Ellipsis, igAxis.TickLabels.TextDirection, false, null );

                axShared.TxPr = To_CT_TxPr( sheet, bodyPr, igAxis.TickLabels.Font, null, igAxis.TickLabels.ReadingOrder );
            }

            if ( igAxis.TickLines != null )
                axShared.SpPr.Ln = To_CT_LineProperties_DML( sheet, igAxis.TickLines, null );

            // The tick label position is written for every axis, while an axis title is written
            // only when AxisTitle is set, through To_CT_Title.
            axShared.TickLblPos = new Chart.CT_TickLblPos { Val = Chart.DMLChartExtensions.To_ST_TickLblPos( igAxis.TickLabelPosition ) };
            if ( igAxis.AxisTitle != null )
                axShared.Title = To_CT_Title( sheet, igAxis.AxisTitle );
            axShared.Scaling = new Chart.CT_Scaling();

            // set logarithmic scaling
            // ScaleType should be checked for instead of whether the Logarithmic was set on the chart object.
            // 
            if (igAxis.ScaleType == ChartNamespace.ScaleType.Logarithmic)
                axShared.Scaling.LogBase = new Chart.CT_LogBase { Val = igAxis.LogBase };

            // If ReversePlotOrder is true, the Orientation needs to be set to maxMin
            ST_Orientation orientation = igAxis.ReversePlotOrder ?
                ST_Orientation.maxMin :
                ST_Orientation.minMax;
            axShared.Scaling.Orientation = new Chart.CT_Orientation { Val = orientation };

            // Maximum and minimum are written only when they are not automatic, using the resolved
            // values; automatic bounds are left for the reader to compute from the data.
            if (!igAxis.MaximumScaleIsAuto)
                axShared.Scaling.Max = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Double { Val = igAxis.MaximumScaleResolved };
            if (!igAxis.MinimumScaleIsAuto)
                axShared.Scaling.Min = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Double { Val = igAxis.MinimumScaleResolved };

            // Object specific settings
            if (catAx != null)
                InitializeCategoryAxisElement(igChart, plotArea, igAxis, catAx);
            else if (dateAx != null)
                InitializeDateAxisElement(igChart, plotArea, igAxis, dateAx);
            else if (valAx != null)
                InitializeValueAxisElement(igChart, plotArea, igAxis, valAx);
            else if (serAx != null)
                InitializeSeriesAxisElement(igChart, plotArea, igAxis, serAx);
        }

        /// <summary>
        /// Adds the settings specific to a category axis: label alignment and offset taken from the
        /// tick labels, the auto flag in the chart namespace, and the label and tick-mark skips.
        /// </summary>
        private static void InitializeCategoryAxisElement(WorksheetChart igChart,
            Chart.CT_PlotArea plotArea,
            ChartNamespace.Axis igAxis,
            Chart.CT_CatAx catAx)
        {
            catAx.Auto = igAxis.BaseUnitIsAuto;
            ChartNamespace.TickLabels tickLabels = igAxis.TickLabels;
            if( tickLabels != null )
            {
                catAx.LblAlgn = new Chart.CT_LblAlgn { Val = Chart.DMLChartExtensions.To_ST_LblAlgn( tickLabels.Alignment ) };
                // The offset is narrowed to ushort; the DrawingML lblOffset value is a percentage
                // from 0 to 1000 that sets the distance between labels and the axis line.
                catAx.LblOffset = new Chart.CT_LblOffset { Val = (ushort)tickLabels.Offset };
            }
            // The Auto element is written in the chart namespace context based on the category type
            catAx.Auto = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean(ElementNamespaceContext.Chart) { Val = igAxis.CategoryType == ChartNamespace.CategoryType.AutomaticScale };

            // Example: a TickLabelSpacing of 3 writes a tickLblSkip of 3, so every third category
            // label is drawn, while automatic spacing writes no element. The tick-mark skip
            // follows the same pattern but depends on a positive TickMarkSpacing instead of an
            // auto flag.
            if( !igAxis.TickLabelSpacingIsAuto )
                catAx.TickLblSkip = new Chart.CT_Skip( ) { Val = (ushort)igAxis.TickLabelSpacing };
            if( igAxis.TickMarkSpacing > 0 )
                catAx.TickMarkSkip = new Chart.CT_Skip( ) { Val = (ushort)igAxis.TickMarkSpacing };
        }

        /// <summary>
        /// A series axis carries only the label and tick-mark skips; the conditions that decide
        /// whether each skip is written match those of the category axis.
        /// </summary>
        private static void InitializeSeriesAxisElement(WorksheetChart igChart,
            Chart.CT_PlotArea plotArea,
            ChartNamespace.Axis igAxis,
            Chart.CT_SerAx serAx)
        {
            if( !igAxis.TickLabelSpacingIsAuto )
                serAx.TickLblSkip = new Chart.CT_Skip( ) { Val = (ushort)igAxis.TickLabelSpacing };
            if( igAxis.TickMarkSpacing > 0 )
                serAx.TickMarkSkip = new Chart.CT_Skip( ) { Val = (ushort)igAxis.TickMarkSpacing };
        }

        /// <summary>
        /// Writes major and minor units when GetMinorMajorUnit returns them, then the display units
        /// and their label. A dispUnits element is created for every value axis, even when
        /// DisplayUnit is None and both of its unit children stay null.
        /// </summary>
        private static void InitializeValueAxisElement(WorksheetChart igChart,
            Chart.CT_PlotArea plotArea,
            ChartNamespace.Axis igAxis,
            Chart.CT_ValAx valAx)
        {
            Sheet sheet = igChart.Sheet;
            double? majorUnit, minorUnit;
            majorUnit = minorUnit = null;
            igAxis.GetMinorMajorUnit( out majorUnit, out minorUnit );
            if( majorUnit != null )
                valAx.MajorUnit = new Chart.CT_AxisUnit { Val = majorUnit.Value };
            if( minorUnit != null )
                valAx.MinorUnit = new Chart.CT_AxisUnit { Val = minorUnit.Value };

            valAx.DispUnits = new Chart.CT_DispUnits( );

            // DisplayUnit None clears both children so the element holds no divisor; in effect
            // values are shown unscaled.
            if ( ChartNamespace.DisplayUnit.None == igAxis.DisplayUnit )
            {
                valAx.DispUnits.BuiltInUnit = null;
                valAx.DispUnits.CustUnit = null;
            }
            else
            {
                // A display unit with a built-in DrawingML name is written as builtInUnit; one
                // with no mapping falls back to the custom divisor from DisplayUnitCustom.
                Chart.ST_BuiltInUnit? builtInUnit = Chart.DMLChartUtils.To_ST_BuiltInUnit(igAxis.DisplayUnit);
                if (builtInUnit != null)
                {
                    valAx.DispUnits.BuiltInUnit = new Chart.CT_BuiltInUnit { Val = builtInUnit.Value };
                }
                else {
                    valAx.DispUnits.CustUnit = igAxis.DisplayUnitCustom;
                }
            }

            ChartNamespace.DisplayUnitLabel dispUnitLabel = igAxis.DisplayUnitLabel;
            // The display-unit label is built the way titles are built: a manual layout only for a
            // custom position, shape properties from its fill and border, and one body-properties
            // value shared by Tx and TxPr.
            if( dispUnitLabel != null )
            {
                valAx.DispUnits.DispUnitsLbl = new Chart.CT_DispUnitsLbl
                {
                    Layout = To_CT_Layout( sheet, dispUnitLabel.Position, dispUnitLabel.Left, dispUnitLabel.Top, null, null, inside: false, edgeMode: true ),
                    SpPr = To_CT_ShapeProperties_DML( sheet, dispUnitLabel.Fill, dispUnitLabel.Border, null ),

                };

                CT_TextBodyProperties_DML bodyPr = To_CT_TextBodyProperties_DML(sheet, dispUnitLabel.Rotation,
                    dispUnitLabel.HorizontalOverflow, dispUnitLabel.VerticalOverflow, dispUnitLabel.TextDirection, dispUnitLabel.WrapText, null);

                valAx.DispUnits.DispUnitsLbl.Tx = To_CT_Tx( sheet, bodyPr, dispUnitLabel.DefaultFont, null, dispUnitLabel.Text, dispUnitLabel.ReadingOrder, dispUnitLabel.FormulaInternal );
                valAx.DispUnits.DispUnitsLbl.TxPr = To_CT_TxPr(sheet, bodyPr, dispUnitLabel.DefaultFont, null, dispUnitLabel.ReadingOrder);
            }
        }

        /// <summary>
        /// Adds the settings specific to a date axis: numeric units, the base time unit with its
        /// auto flag, and the major and minor time units. Auto is true exactly when the base unit
        /// is automatic.
        /// </summary>
        private static void InitializeDateAxisElement(WorksheetChart igChart,
            Chart.CT_PlotArea plotArea,
            ChartNamespace.Axis igAxis,
            Chart.CT_DateAx dateAx)
        {
            Sheet sheet = igChart.Sheet;
            double? majorUnit, minorUnit;
            majorUnit = minorUnit = null;
            igAxis.GetMinorMajorUnit( out majorUnit, out minorUnit );
            if( majorUnit != null )
                dateAx.MajorUnit = new Chart.CT_AxisUnit { Val = majorUnit.Value };
            if( minorUnit != null )
                dateAx.MinorUnit = new Chart.CT_AxisUnit { Val = minorUnit.Value };

            if( !igAxis.BaseUnitIsAuto )
            {
                // A fixed base unit writes baseTimeUnit with auto false, so the reader groups
                // dates by that unit instead of detecting one from the data.
                dateAx.BaseTimeUnit = new Chart.CT_TimeUnit { Val = Chart.DMLChartExtensions.To_ST_TimeUnit( igAxis.BaseUnit ) };
                dateAx.Auto = false;
            }
            else {
                dateAx.Auto = true;
            }
            // The major and minor time units are written only when those units are not automatic,
            // while the numeric MajorUnit and MinorUnit above are written whenever
            // GetMinorMajorUnit returns a value, independent of these flags.
            if( !igAxis.MajorUnitIsAuto )
                dateAx.MajorTimeUnit = new Chart.CT_TimeUnit { Val = Chart.DMLChartExtensions.To_ST_TimeUnit( igAxis.MajorUnitScale ) };
            if( !igAxis.MinorUnitIsAuto )
                dateAx.MinorTimeUnit = new Chart.CT_TimeUnit { Val = Chart.DMLChartExtensions.To_ST_TimeUnit( igAxis.MinorUnitScale ) };
        }

        /// <summary>
        /// Turns a back wall, side wall or floor into a surface element, or returns null when the
        /// wall is missing. Thickness is narrowed to uint, and a new 3D shape element is attached
        /// to the surface's shape properties.
        /// </summary>
        private static Chart.CT_Surface To_CT_Surface( Sheet sheet, WorksheetChart igChart, ChartNamespace.Wall wall )
        {
            if ( wall == null )
                return null;

            var surface = new Chart.CT_Surface
            {
                SpPr = To_CT_ShapeProperties_DML( sheet, wall.Fill, wall.Border, null ),
                Thickness = (uint)wall.Thickness,

            };

            surface.SpPr.Sp3d = new CT_Shape3D( );

            return surface;
        }

        /// <summary>
        /// Builds the legend: layout, shape, overlay, text properties, position and per-entry
        /// overrides. Returns null for a null chart or a chart with no legend. Entry overrides are
        /// written only when LegendEntries is set, and only for entries whose ShouldSerialize
        /// returns true.
        /// </summary>
        private static Chart.CT_Legend To_CT_Legend( Sheet sheet, WorksheetChart igChart )
        {
            ChartNamespace.Legend igLegend = igChart == null ? null : igChart.Legend;
            if ( igLegend == null )
                return null;

            // The layout is only custom when the legend itself is custom positioned
            ChartNamespace.ElementPosition layoutPosition = igLegend.Position == ChartNamespace.LegendPosition.Custom ?
                ChartNamespace.ElementPosition.Custom :
                ChartNamespace.ElementPosition.Automatic;

            // Legend text uses fixed clipping, ellipsis and wrapping, with rotation and direction
            // from the legend. Reading order is fixed to Context for the legend and for its
            // entries.
            CT_TextBodyProperties_DML bodyPr = To_CT_TextBodyProperties_DML(sheet, igLegend.Rotation,
                ChartNamespace.TextHorizontalOverflow.Clip, ChartNamespace.TextVerticalOverflow.Ellipsis, igLegend.TextDirection, true, null);

            Chart.CT_Legend legend = new Chart.CT_Legend
            {
                Layout = To_CT_Layout( sheet, layoutPosition, igLegend.Left, igLegend.Top, igLegend.Width, igLegend.Height, inside: false, edgeMode: true ),
                SpPr = To_CT_ShapeProperties_DML( sheet, igLegend.Fill, igLegend.Border, null ),
                Overlay = igLegend.Overlay,

                TxPr = To_CT_TxPr(sheet, bodyPr, igLegend.DefaultFont, null, ChartNamespace.ReadingOrder.Context),


            };

            // When the mapping yields null for the legend's position, no legendPos is written and
            // the layout built above is the only placement information.
            Chart.ST_LegendPos? legendPos = Chart.DMLChartExtensions.To_ST_LegendPos(igLegend.Position);
            if (legendPos != null)
            {
                legend.LegendPos = new Chart.CT_LegendPos { Val = legendPos.Value };
            }

            if ( igLegend.LegendEntries != null )
            {
                legend.LegendEntry = new List<Chart.CT_LegendEntry>( );
                List<ChartNamespace.LegendEntry> legendEntries = igChart.GetLegendEntries( );
                // Idx is the entry's position in GetLegendEntries, not a count of written entries.
                // Example: with three entries where only the first and third serialize, the
                // written entries carry idx 0 and 2.
                for ( int i = 0; i < legendEntries.Count; i++ )
                {
                    ChartNamespace.LegendEntry entry = legendEntries[i];
                    if( entry.ShouldSerialize())
                    { 
                        Chart.CT_LegendEntry legendEntry = new Chart.CT_LegendEntry
                        {
                            Delete = entry.IsDeleted,
                            Idx = (uint)i
                        };

                        // Each entry gets new body properties with no rotation, horizontal text
                        // and wrapping, plus its own font and font fill. A second paragraph
                        // holding the entry font's paragraph properties is appended after the one
                        // To_CT_TxPr already created.
                        bodyPr = To_CT_TextBodyProperties_DML(sheet, 0, ChartNamespace.TextHorizontalOverflow.Clip,
                            ChartNamespace.TextVerticalOverflow.Ellipsis, ChartNamespace.TextDirection.Horizontal, true, null);

                        legendEntry.Group.TxPr = To_CT_TxPr(sheet, bodyPr, entry.Font, entry.FontFill, ChartNamespace.ReadingOrder.Context);
                        CT_TextParagraph_DML paraDML = new CT_TextParagraph_DML
                        {
                            PPr = To_CT_TextParagraphProperties_DML( sheet, entry.Font, ChartNamespace.ReadingOrder.Context )
                        };
                        legendEntry.Group.TxPr.P.Add( paraDML );
                        legend.LegendEntry.Add( legendEntry );
                    }
                }
            }

            return legend;
        }

        /// <summary>
        /// These typed overloads accept gridlines, series lines, leader lines, high-low lines or
        /// drop lines, and all of them forward to the one helper below.
        /// </summary>
        private static Chart.CT_ChartLines To_CT_ChartLines( Sheet sheet, WorksheetChart igChart, ChartNamespace.ChartGridLines igGridLines )
        {
            return To_CT_ChartLines_Helper( sheet, igChart, igGridLines );
        }

        private static Chart.CT_ChartLines To_CT_ChartLines( Sheet sheet, WorksheetChart igChart, ChartNamespace.ChartSeriesLines igSerLines )
        {
            return To_CT_ChartLines_Helper( sheet, igChart, igSerLines );
        }

        private static Chart.CT_ChartLines To_CT_ChartLines( Sheet sheet, WorksheetChart igChart, ChartNamespace.LeaderLines igSerLines )
        {
            return To_CT_ChartLines_Helper( sheet, igChart, igSerLines );
        }

        private static Chart.CT_ChartLines To_CT_ChartLines( Sheet sheet, WorksheetChart igChart, ChartNamespace.ChartHighLowLines igHighLowLines )
        {
            return To_CT_ChartLines_Helper( sheet, igChart, igHighLowLines );
        }

        private static Chart.CT_ChartLines To_CT_ChartLines( Sheet sheet, WorksheetChart igChart, ChartNamespace.ChartDropLines igDropLines )
        {
            return To_CT_ChartLines_Helper( sheet, igChart, igDropLines );
        }

        /// <summary>
        /// Returns null for a missing line, and for a line at the default 0.75 pt width with no
        /// fill, so default lines are not written. Otherwise the element holds shape properties
        /// with only a line. No style is passed, so the line gets no dash preset.
        /// </summary>
        private static Chart.CT_ChartLines To_CT_ChartLines_Helper( Sheet sheet, WorksheetChart igChart, ChartNamespace.ChartLineBase igLine )
        {
            if ( igLine == null )
                return null;

            // Exclude default values
            if ( igLine.WidthInPoints == 0.75 && null == igLine.Fill )
                return null;

            Chart.CT_ChartLines lines = new Chart.CT_ChartLines
            {
                SpPr = new CT_ShapeProperties_DML( )
            };
            lines.SpPr.Ln = To_CT_LineProperties_DML( sheet, igLine, null );
            return lines;
        }

        /// <summary>
        /// A fixed view for 2D surface charts: rotX 90 with rotY 0 looks straight down on the
        /// surface, with right-angle axes off and no perspective.
        /// </summary>
        private static Chart.CT_View3D To_CT_View3D_For2D()
        {
            Chart.CT_View3D new3D = new Chart.CT_View3D
            {
                RotX = new Chart.CT_RotX { Val = 90 },
                RotY = new Chart.CT_RotY { Val = 0 },
                RAngAx = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Boolean( global::Infragistics.Documents.Excel.Serialization.XLSX.ElementNamespaceContext.Chart ) { Val = false },
                Perspective = new Chart.CT_Perspective { Val = 0 }
            };

            return new3D;
        }

        /// <summary>
        /// Values are narrowed with casts: depth and height to ushort, rotX to sbyte and rotY to
        /// ushort. Perspective is doubled before its byte cast, so a Perspective of 30 is written
        /// as 60.
        /// </summary>
        private static Chart.CT_View3D To_CT_View3D( int depthPercent, int heightPercent, int rotationX, int rotationY, int perspective, bool rightAngleAxes )
        {
            // The Y angle is normalised to its positive coterminal value, so -20 becomes 340,
            // before the narrow cast below. rotX takes -90 to 90 as it is.
            rotationY = (int)Utilities.MakeAnglePositiveCoterminal( rotationY );
            Chart.CT_View3D view3D = new Chart.CT_View3D
            {
                DepthPercent = new Chart.CT_DepthPercent { Val = (ushort)depthPercent },
                HPercent = new Chart.CT_HPercent { Val = (ushort)heightPercent },

                Perspective = new Chart.CT_Perspective { Val = (byte)( perspective * 2 ) },
                RAngAx = rightAngleAxes,
                RotX = new Chart.CT_RotX { Val = (sbyte)rotationX },
                RotY = new Chart.CT_RotY { Val = (ushort)rotationY },

            };

            return view3D;
        }

        /// <summary>
        /// Fills a bar group: direction and grouping come from the chart type, then one bar series
        /// per series in the collection, with the series' position in the collection as its idx.
        /// is3D is passed on so each series writes its own bar shape in 3D charts.
        /// </summary>
        private static void InitializeGroup( Chart.EG_BarChartShared group, Sheet sheet, WorksheetChart igChart, bool is3D,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            group.VaryColors = igChart.VaryColors;

            group.BarDir = new Chart.CT_BarDir { Val = Chart.DMLChartExtensions.To_ST_BarDir( igChart.ChartType ) };
            group.Grouping = new Chart.CT_BarGrouping { Val = Chart.DMLChartExtensions.To_ST_BarGrouping( igChart.ChartType ) };

            group.VaryColors = false;

            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                Chart.CT_BarSer serBar = To_CT_BarSer( igChart, igSeries, (uint)i, is3D, saveManager );
                group.Ser.Add( serBar );
            }
        }

        /// <summary>
        /// Fills a line group and adds one line series per series, using the collection position as
        /// idx.
        /// </summary>
        private static void InitializeGroup( Chart.EG_LineChartShared group, Sheet sheet, WorksheetChart igChart, bool is3D, 
            WorkbookSaveManagerExcel2007 saveManager )
        {
            // 3D line charts are written with standard grouping whatever their stacked variant,
            // while 2D line charts map standard, stacked or percent stacked from the chart type.
            group.Grouping = new Chart.CT_Grouping 
            {
                Val = is3D ? Chart.ST_Grouping.standard : Chart.DMLChartUtils.To_ST_Grouping( igChart.ChartType ),
            };

            group.VaryColors = igChart.VaryColors;

            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                Chart.CT_LineSer serLine = To_CT_LineSer( igChart, igSeries, (uint)i, saveManager );
                group.Ser.Add( serLine );
            }

            group.VaryColors = false;
        }

        /// <summary>
        /// Builds the column part of a volume stock chart as a column, clustered group with its own
        /// axis ids and only the Bar-typed series.
        /// </summary>
        private static Chart.CT_BarChart To_CT_BarChart_StockChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            Chart.CT_BarChart barChart = new Chart.CT_BarChart( );
            barChart.Group.BarDir = new Chart.CT_BarDir { Val = Chart.ST_BarDir.col };
            barChart.Group.Grouping = new Chart.CT_BarGrouping { Val = Chart.ST_BarGrouping.clustered }; // col bar charts cannot be stacked

            barChart.AxId = new List<global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt>( );
            for ( int i = 0; i < sortedAxes.Count; i++ )
            {
                ChartNamespace.Axis axis = sortedAxes[i];
                // Only axes outside the secondary group are referenced, so the volume columns plot
                // against the primary axes.
                if ( axis.AxisGroup != ChartNamespace.AxisGroup.Secondary )
                    barChart.AxId.Add( new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt( ) { Val = (uint)axis.AxisID } );
            }

            // Use the series' type to determine whether the series is a bar series.
            // 
            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                // Example: series typed Bar, Line, Line, Line give one bar series with idx 0, and
                // the three Line series go to the stock group with idx 1 to 3.
                if ( igSeries.Type == ChartNamespace.SeriesType.Bar )
                {
                    Chart.CT_BarSer serBar = To_CT_BarSer( igChart, igSeries, (uint)i, false, saveManager );
                    barChart.Group.Ser.Add( serBar );
                }
            }

            return barChart;
        }

        /// <summary>
        /// Builds a 2D column or bar group, clustered, stacked or percent stacked. Series lines
        /// appear only when To_CT_ChartLines returns a line that is not the default. Gap width is
        /// written whenever GapWidthResolved has a value.
        /// </summary>
        private static Chart.CT_BarChart To_CT_BarChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_BarChart barChart = new Chart.CT_BarChart( );
            Chart.EG_BarChartShared group = barChart.Group;
            InitializeGroup( group, sheet, igChart, false, saveManager );

            barChart.AxId = ToAxIdList( sortedAxes );

            int? gapWidth;
            if( igChart.SeriesLines != null )
            {
                Chart.CT_ChartLines lines = To_CT_ChartLines( sheet, igChart, igChart.SeriesLines );
                if( lines != null )
                {
                    barChart.SerLines = new List<Chart.CT_ChartLines>( );
                    barChart.SerLines.Add( lines );
                }
            }
            // An overlap of 0 is left out; any other value is narrowed to sbyte, and negative
            // values space the bars apart rather than overlapping them.
            if( igChart.SeriesOverlap != 0 )
            {
                barChart.Overlap = new Chart.CT_Overlap { Val = (sbyte)igChart.SeriesOverlap };
            }
            gapWidth = igChart.GapWidthResolved;
            if (gapWidth != null)
            {
                barChart.GapWidth = new Chart.CT_GapAmount { Val = (ushort)gapWidth };
            }
            return barChart;
        }


        /// <summary>
        /// Builds the 3D bar group with the chart's bar shape, gap width and gap depth. Each gap is
        /// written only when its resolved value is non-null, narrowed to ushort.
        /// </summary>
        private static Chart.CT_Bar3DChart To_CT_Bar3DChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_Bar3DChart barChart = new Chart.CT_Bar3DChart( );
            Chart.EG_BarChartShared group = barChart.Group;
            InitializeGroup( group, sheet, igChart, true, saveManager );

            barChart.AxId = ToAxIdList( sortedAxes );

            barChart.Shape = new Chart.CT_Shape_Chart { Val = Chart.DMLChartExtensions.To_ST_Shape( igChart.BarShapeResolved ) };

            int? gapWidth = igChart.GapWidthResolved;
            if (gapWidth != null)
            {
                barChart.GapWidth = new Chart.CT_GapAmount { Val = (ushort)gapWidth };
            }

            int? gapDepth = igChart.GapDepthResolved;
            if (gapDepth != null)
            {
                barChart.GapDepth = new Chart.CT_GapAmount { Val = (ushort)gapDepth };
            }
            return barChart;
        }

        /// <summary>
        /// Builds a 3D line group whose series use fill and border, through the shared line
        /// InitializeGroup with is3D true.
        /// </summary>
        private static Chart.CT_Line3DChart To_CT_Line3DChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_Line3DChart lineChart = new Chart.CT_Line3DChart( );
            Chart.EG_LineChartShared group = lineChart.Group;
            InitializeGroup( group, sheet, igChart, true, saveManager );

            lineChart.AxId = ToAxIdList( sortedAxes );

            // A gap depth of 150 is left out and any other value is written narrowed to ushort;
            // the 3D area builder instead writes its gap depth on every call.
            if( igChart.GapDepth != 150 )
                lineChart.GapDepth = new Chart.CT_GapAmount { Val = (ushort)igChart.GapDepth };
            return lineChart;
        }


        /// <summary>
        /// A 3D pie group holds only vary-colors and the series; no first slice angle is written
        /// for this type here.
        /// </summary>
        private static Chart.CT_Pie3DChart To_CT_Pie3DChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_Pie3DChart pieChart = new Chart.CT_Pie3DChart( );
            Chart.EG_PieChartShared group = pieChart.Group;
            InitializeGroup( group, igChart, sheet, saveManager );

            return pieChart;
        }

        /// <summary>
        /// Line groups set the marker flag when the chart type has markers; the marker settings of
        /// each series come from To_CT_LineSer.
        /// </summary>
        private static Chart.CT_LineChart To_CT_LineChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_LineChart lineChart = new Chart.CT_LineChart( );
            Chart.EG_LineChartShared group = lineChart.Group;
            InitializeGroup( group, sheet, igChart, false, saveManager );

            lineChart.AxId = ToAxIdList( sortedAxes );

            if ( WorksheetChart.HasMarkers( igChart.ChartType ) )
                lineChart.Marker = new Chart.CT_Marker_Chart { Val = true };

            return lineChart;
        }

        /// <summary>
        /// Area series are built inline rather than through an InitializeGroup overload. The
        /// grouping is mapped to standard, stacked or percent stacked from the chart type, and
        /// VaryColors is copied from the chart.
        /// </summary>
        private static Chart.CT_AreaChart To_CT_AreaChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_AreaChart lineChart = new Chart.CT_AreaChart( );
            Chart.EG_AreaChartShared group = lineChart.Group;

            Chart.ST_Grouping grouping = Chart.DMLChartUtils.To_ST_Grouping( igChart.ChartType );
            group.Grouping = new Chart.CT_Grouping
            {
                Val = grouping
            };

            group.VaryColors = igChart.VaryColors;

            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                Chart.CT_AreaSer serArea = To_CT_AreaSer( igChart, igSeries, (uint)i, saveManager );
                group.Ser.Add( serArea );
            }

            lineChart.AxId = ToAxIdList( sortedAxes );

            return lineChart;
        }

        /// <summary>
        /// Builds the 3D area group the same way as the 2D area group, then adds a gap depth.
        /// </summary>
        private static Chart.CT_Area3DChart To_CT_Area3DChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_Area3DChart lineChart = new Chart.CT_Area3DChart( );
            Chart.EG_AreaChartShared group = lineChart.Group;

            Chart.ST_Grouping grouping = Chart.DMLChartUtils.To_ST_Grouping( igChart.ChartType );
            group.Grouping = new Chart.CT_Grouping
            {
                Val = grouping
            };

            group.VaryColors = igChart.VaryColors;

            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                Chart.CT_AreaSer serArea = To_CT_AreaSer( igChart, igSeries, (uint)i, saveManager );
                group.Ser.Add( serArea );
            }

            lineChart.AxId = ToAxIdList( sortedAxes );

            // The gap depth is written on every call, narrowed to ushort, with no default value
            // left out.
            lineChart.GapDepth = new Chart.CT_GapAmount { Val = (ushort)igChart.GapDepth };

            return lineChart;
        }

        /// <summary>
        /// Builds the scatter group with its style mapped from the chart type, then one scatter
        /// series per series. X values come from the first series unless a later series was given
        /// its own.
        /// </summary>
        private static Chart.CT_ScatterChart To_CT_ScatterChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_ScatterChart scatterChart = new Chart.CT_ScatterChart( );
            scatterChart.ScatterStyle = Chart.DMLChartUtils.To_CT_ScatterStyle( igChart.ChartType );

            scatterChart.VaryColors = igChart.VaryColors;
            scatterChart.Ser = new List<Chart.CT_ScatterSer>( );
            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series firstSeries = igChart.SeriesCollection[0];
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                // A null result is not added, so Ser can hold fewer entries than the collection
                // while the written idx values still follow collection positions.
                Chart.CT_ScatterSer serScatter = To_CT_ScatterSer(igChart, igSeries, firstSeries, (uint)i, saveManager);
                if (serScatter != null)
                {
                    scatterChart.Ser.Add(serScatter);
                }
            }


            scatterChart.AxId = ToAxIdList( sortedAxes );

            return scatterChart;
        }

        /// <summary>
        /// Builds a 2D pie group through the shared pie InitializeGroup, then the first slice angle
        /// when it is positive; an angle of 0 is left out.
        /// </summary>
        private static Chart.CT_PieChart To_CT_PieChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_PieChart pieChart = new Chart.CT_PieChart( );
            Chart.EG_PieChartShared group = pieChart.Group;
            InitializeGroup( group, igChart, sheet, saveManager );
         
            // Unlike DoughnutChart, the first slice angle goes in the PieChart element
            if( igChart.FirstSliceAngle > 0 )
                pieChart.FirstSliceAng = new Chart.CT_FirstSliceAng { Val = (ushort)igChart.FirstSliceAngle };

            return pieChart;
        }

        /// <summary>
        /// Builds a bar-of-pie or pie-of-pie group: the shared pie series, the secondary plot type,
        /// gap width, connecting series lines and second plot size.
        /// </summary>
        private static Chart.CT_OfPieChart To_CT_OfPieChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_OfPieChart pieChart = new Chart.CT_OfPieChart( );
            Chart.EG_PieChartShared group = pieChart.Group;
            InitializeGroup( group, igChart, sheet, saveManager );

            // Only PieOfPie gets a pie as its secondary plot; BarOfPie, the other type routed
            // here, gets a bar.
            Chart.ST_OfPieType ofPieType = igChart.ChartType == ChartNamespace.ChartType.PieOfPie ? Chart.ST_OfPieType.pie : Chart.ST_OfPieType.bar;
            pieChart.OfPieType = new Chart.CT_OfPieType { Val = ofPieType };

            int? gapWidth = igChart.GapWidthResolved;
            if (gapWidth != null)
                pieChart.GapWidth = new Chart.CT_GapAmount { Val = (ushort)gapWidth };

            // This will get serialized whenever it has been established in the code
            if( igChart.SeriesLines != null )
            {
                // The series lines join the main pie to the secondary plot. Their shape is built
                // with SeriesLines as the line and no fill, so default lines are still written
                // here, unlike in the column builder.
                pieChart.SerLines = new List<Chart.CT_ChartLines>( );
                pieChart.SerLines.Add( new Chart.CT_ChartLines 
                { 
                    SpPr = To_CT_ShapeProperties_DML( sheet, null, igChart.SeriesLines, null )
                } );
            }

            // The second plot size is written on every call, narrowed to ushort, with no default
            // value left out.
            pieChart.SecondPieSize = new Chart.CT_SecondPieSize { Val = (ushort)igChart.SecondPlotSize };

            return pieChart;
        }

        /// <summary>
        /// Builds a doughnut group: the series, the first slice angle when positive, and the hole
        /// size.
        /// </summary>
        private static Chart.CT_DoughnutChart To_CT_DoughnutChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_DoughnutChart doughChart = new Chart.CT_DoughnutChart( );
            Chart.EG_PieChartShared group = doughChart.Group;

            // Vary-colors is fixed to true here, while the other group builders copy
            // igChart.VaryColors.
            group.VaryColors = true;

            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                Chart.CT_PieSer serPie = To_CT_PieSer( igChart, igSeries, (uint)i, saveManager );
                group.Ser.Add( serPie );
            }

            // The first slice angle goes in the DoughnutChart element
            if( igChart.FirstSliceAngle > 0 )
                doughChart.FirstSliceAng = new Chart.CT_FirstSliceAng { Val = (ushort)igChart.FirstSliceAngle };

            // The hole size is narrowed to byte; DrawingML allows 10 to 90 percent for it.
            doughChart.HoleSize = new Chart.CT_HoleSize { Val = (byte)igChart.DoughnutHoleSize };

            return doughChart;
        }

        /// <summary>
        /// The radar style is mapped from the chart type, then one radar series per series in the
        /// collection and the axis ids follow.
        /// </summary>
        private static Chart.CT_RadarChart To_CT_RadarChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_RadarChart radarChart = new Chart.CT_RadarChart( );

            radarChart.VaryColors = igChart.VaryColors;
            radarChart.RadarStyle = Chart.DMLChartUtils.To_CT_RadarStyle( igChart.ChartType );

            radarChart.Ser = new List<Chart.CT_RadarSer>( );
            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                Chart.CT_RadarSer serRadar = To_CT_RadarSer( igChart, igSeries, (uint)i, saveManager );
                radarChart.Ser.Add( serRadar );
            }

            radarChart.AxId = ToAxIdList( sortedAxes );

            return radarChart;
        }

        /// <summary>
        /// Builds the bubble group with one bubble series per series and the axis ids; ExtLst
        /// starts as an empty extension list.
        /// </summary>
        private static Chart.CT_BubbleChart To_CT_BubbleChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes, WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            // is3D is true only for Bubble3DEffect charts and marks each bubble series as 3D;
            // To_CT_BubbleSer also sets bubble3D for a series whose own type is Bubble3DEffect.
            bool is3D = igChart.ChartType == ChartNamespace.ChartType.Bubble3DEffect;
            Chart.CT_BubbleChart bubbleChart = new Chart.CT_BubbleChart
            {
                AxId = new List<CT_UnsignedInt>( ),
                Ser = new List<Chart.CT_BubbleSer>( ),
                ExtLst = new List<CT_Extension>( )
            };
            bubbleChart.VaryColors = igChart.VaryColors;

            // bubble sizes are present inside each series
            bubbleChart.Ser = new List<Chart.CT_BubbleSer>( );
            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                Chart.CT_BubbleSer serBubble = To_CT_BubbleSer( igChart, igSeries, (uint)i, is3D, saveManager );
                bubbleChart.Ser.Add( serBubble );
            }

            bubbleChart.AxId = ToAxIdList( sortedAxes );

            return bubbleChart;
        }

        /// <summary>
        /// Builds a 2D surface group whose series and band formats come from the surface
        /// InitializeGroup.
        /// </summary>
        private static Chart.CT_SurfaceChart To_CT_SurfaceChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_SurfaceChart surfChart = new Chart.CT_SurfaceChart( );
            Chart.EG_SurfaceChartShared group = surfChart.Group;
            InitializeGroup( group, sheet, igChart, false, saveManager );

            // Surface groups keep the series axis in their AxId list, giving category, value and
            // series axis ids, because RequiresSeriesAxis put a series axis into sortedAxes.
            surfChart.AxId = ToAxIdList( sortedAxes, null, excludeSeriesAxis: false );

            return surfChart;
        }

        private static Chart.CT_Surface3DChart To_CT_Surface3DChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_Surface3DChart surfChart = new Chart.CT_Surface3DChart( );
            Chart.EG_SurfaceChartShared group = surfChart.Group;
            InitializeGroup( group, sheet, igChart, true, saveManager );

            surfChart.AxId = ToAxIdList( sortedAxes, null, excludeSeriesAxis: false );

            return surfChart;
        }

        /// <summary>
        /// Builds the stock group: axis ids, line series, and any up/down bars, high-low lines and
        /// drop lines. isCombo is true for the volume stock types and decides which axes and series
        /// belong here.
        /// </summary>
        private static Chart.CT_StockChart To_CT_StockChart( WorksheetChart igChart,
            List<ChartNamespace.Axis> sortedAxes,
            WorkbookSaveManagerExcel2007 saveManager, bool isCombo )
        {
            Sheet sheet = igChart.Sheet;
            int? minSeriesCount = WorksheetChart.GetMinRequiredSeriesCount( igChart.ChartType );
            Chart.CT_StockChart stockChart = new Chart.CT_StockChart( );

            stockChart.AxId = new List<CT_UnsignedInt>( );
            for( int i = 0; i < sortedAxes.Count; i++ )
            {
                ChartNamespace.Axis axis = sortedAxes[i];
                if ( !isCombo || axis.AxisGroup != ChartNamespace.AxisGroup.Primary )
                {
                    stockChart.AxId.Add( new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt( ) { Val = (uint)axis.AxisID } );
                }
            }

            // Example: with a minimum required count of 4 and six series, only indices 0 to 3 are
            // considered; with no minimum, every series is considered.
            int end = minSeriesCount.HasValue ? minSeriesCount.Value - 1 : ( igChart.SeriesCollection.Count - 1 );
            stockChart.Ser = new List<Chart.CT_LineSer>( );
            for ( int i = 0; i <= end; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];

                // In volume charts series that are not Line-typed are skipped, but their index is
                // still consumed, so idx keeps matching the collection position used by the column
                // group.
                if (isCombo && igSeries.Type != ChartNamespace.SeriesType.Line)
                    continue;

                Chart.CT_LineSer serScatter = To_CT_LineSer( igChart, igSeries, (uint)i, saveManager );

                stockChart.Ser.Add( serScatter );
            }

            // Up/down bars, high-low lines and drop lines are each written only when set on the
            // chart. High-low and drop lines also drop out when left at the default width with no
            // fill.
            ChartNamespace.UpDownBars upDownBars = igChart.UpDownBars;
            ChartNamespace.ChartHighLowLines hlLines = igChart.HighLowLines;
            ChartNamespace.ChartDropLines dropLines = igChart.DropLines;

            if ( upDownBars != null )
                stockChart.UpDownBars = To_CT_UpDownBars( upDownBars, sheet );
            if ( hlLines != null )
                stockChart.HiLowLines = To_CT_ChartLines( sheet, igChart, hlLines );
            if( dropLines != null )
                stockChart.DropLines = To_CT_ChartLines( sheet, igChart, dropLines );

            return stockChart;
        }

        /// <summary>
        /// Fills a surface group. It is marked wireframe for the two wireframe types, and one
        /// surface series is added per series with its collection position as idx.
        /// </summary>
        private static void InitializeGroup( Chart.EG_SurfaceChartShared group, Sheet sheet, WorksheetChart igChart, bool is3D, 
            WorkbookSaveManagerExcel2007 saveManager )
        {
            bool isWireframe = igChart.ChartType == ChartNamespace.ChartType.SurfaceWireframe ||
                 igChart.ChartType == ChartNamespace.ChartType.SurfaceTopViewWireframe;
            group.Wireframe = isWireframe;

            ChartNamespace.Series firstIGSeries = null;
            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                if ( firstIGSeries == null )
                    firstIGSeries = igSeries;

                Chart.CT_SurfaceSer serSurface = To_CT_SurfaceSer( igChart, igSeries, (uint)i, is3D, saveManager );
                group.Ser.Add( serSurface );
            }

            // Band formats are written only when the chart has at least one series; with none,
            // BandFmts is left unset.
            if ( firstIGSeries != null )
                group.BandFmts = To_CT_BandFmts( sheet, igChart );
        }

        /// <summary>
        /// Throws an exception when a required primary category or value axis is missing, with a
        /// message looked up by key and filled with the chart type. With checkHasAxes true, chart
        /// types that have no axes return before any check.
        /// </summary>
        private static void VerifyAxes( ChartNamespace.AxisCollection axes,
            ChartNamespace.ChartType chartType,
            bool requiresCatAx,
            bool requiresValAx,
            bool checkHasAxes = true )
        {
            if ( checkHasAxes && !WorksheetChart.HasAxes( chartType ) )
                return;

            ChartNamespace.Axis categoryAxis =
                axes[ChartNamespace.AxisType.Category, ChartNamespace.AxisGroup.Primary];
            ChartNamespace.Axis valueAxis =
                axes[ChartNamespace.AxisType.Value, ChartNamespace.AxisGroup.Primary];

            if ( requiresCatAx && categoryAxis == null )
                throw new Exception( Utilities.GetString( "LE_Serialization_NoPrimaryCategoryAxis", new object[] { chartType } ) );
            if ( requiresValAx && valueAxis == null )
                throw new Exception( Utilities.GetString( "LE_Serialization_NoPrimaryValueAxis", new object[] { chartType } ) );
        }

        /// <summary>
        /// Only the four surface types need a series axis; AddAxisElements uses this to add one,
        /// constructing it when the collection has none.
        /// </summary>
        private static bool RequiresSeriesAxis( ChartNamespace.ChartType chartType )
        {
            switch ( chartType )
            {
                case ChartNamespace.ChartType.Surface:
                case ChartNamespace.ChartType.SurfaceWireframe:
                case ChartNamespace.ChartType.SurfaceTopView:
                case ChartNamespace.ChartType.SurfaceTopViewWireframe:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Appends the data-labels-range extension when the series' labels have a range string.
        /// Otherwise existing is returned unchanged, which may be null. When an extension is added
        /// and existing is null, a new list is created to hold it.
        /// </summary>
        private static List<global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension> To_CT_Extension_List( Sheet sheet, ChartNamespace.Series igSeries, List<global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension> existing )
        {
            string formulaString = igSeries.DataLabels.DataLabelsRangeString;
            if ( igSeries == null || string.IsNullOrEmpty( formulaString ) )
                return existing;

            // There is no equals sign in the XLSX dataLabelsRange/f element, as opposed to nearly all the other upper-level formulas
            formulaString = global::Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.RemoveEqualsSign( formulaString );

            // The existing list is extended in place when given, so extensions already attached to
            // the series element are kept ahead of this one.
            List<global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension> list = existing != null ? existing : new List<global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>();
            var extension = new Chart.CT_Extension_DataLabelsRange( )
            {
                Uri = "{02D57815-91ED-43cb-92C2-25804820EDAC}",
                DataLabelsRange = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart2012.CT_SeriesDataLabelsRange( )
                {
                    F = formulaString
                }
            };
            list.Add( extension );

            return list;
        }

        #region Series

        /// <summary>
        /// Builds one bar series with: shared fields, categories and values, error bars, picture
        /// options, the 3D shape when is3D, trendlines, labels, point overrides and the
        /// labels-range extension. index becomes idx and is expected to be the series' position in
        /// its collection.
        /// </summary>
        public static Chart.CT_BarSer To_CT_BarSer( WorksheetChart igChart, ChartNamespace.Series igSeries, uint index,
            bool is3D,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_BarSer barSer = new Chart.CT_BarSer( );

            Chart.EG_SerShared group = barSer.Group;
            // Bar series pass true so their shape takes the series fill and border rather than the
            // series line.
            InitializeGroup( group, sheet, igSeries, saveManager, index, true );

            barSer.InvertIfNegative = igSeries.InvertIfNegative;
            Chart.CT_AxDataSource cat = To_CT_AxDataSource( igChart, igSeries );
            barSer.Cat = cat;

            Chart.CT_NumDataSource val = To_CT_NumDataSource( igChart, igSeries );
            barSer.Val = val;

            barSer.ErrBars = To_CT_ErrorBars( igChart, igSeries );


            barSer.PictureOptions = new Chart.CT_PictureOptions( ) { };
            barSer.PictureOptions.SetPicOptions( igSeries );

            // Each 3D bar series writes its own resolved shape, so one series can differ from the
            // group shape set in To_CT_Bar3DChart.
            if ( is3D )
            {
                var shape = Chart.DMLChartExtensions.To_ST_Shape( igSeries.BarShapeResolved );
                barSer.Shape = new Chart.CT_Shape_Chart { Val = shape };
            }

            barSer.Trendline = To_CT_Trendline_List( sheet, igSeries );

            barSer.DLbls = To_CT_DLbls( sheet, igSeries );
            barSer.DPt = To_CT_DPt_List( sheet, igSeries );

            barSer.ExtLst = To_CT_Extension_List( sheet, igSeries, barSer.ExtLst );

            return barSer;
        }

        /// <summary>
        /// Builds one line series with: shared fields, categories, values, error bars, smoothing,
        /// marker, trendlines, labels, points and the labels-range extension.
        /// </summary>
        public static Chart.CT_LineSer To_CT_LineSer( WorksheetChart igChart, ChartNamespace.Series igSeries, uint index,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_LineSer lineSer = new Chart.CT_LineSer( );

            Chart.EG_SerShared group = lineSer.Group;
            bool is3D = WorksheetChart.Is3D( igChart.ChartType );
            // 3D line series take the series fill and border, while 2D line series take the series
            // line with no shape fill.
            InitializeGroup(group, sheet, igSeries, saveManager, index, useFillAndBorder: is3D, useNoFillForLineIfNull: false);

            Chart.CT_AxDataSource cat = To_CT_AxDataSource( igChart, igSeries );
            lineSer.Cat = cat;
            Chart.CT_NumDataSource val = To_CT_NumDataSource( igChart, igSeries );
            lineSer.Val = val;

            lineSer.ErrBars = To_CT_ErrorBars( igChart, igSeries );

            lineSer.Smooth = igSeries.Smooth;

            lineSer.Marker = To_CT_Marker_Chart( sheet, igSeries.MarkerStyle, igSeries.MarkerSizeResolved, 
                igSeries.MarkerFill, igSeries.MarkerBorder, igSeries.ChartType );

            lineSer.Trendline = To_CT_Trendline_List( sheet, igSeries );
            lineSer.DLbls = To_CT_DLbls( sheet, igSeries );
            lineSer.DPt = To_CT_DPt_List( sheet, igSeries );

            lineSer.ExtLst = To_CT_Extension_List( sheet, igSeries, lineSer.ExtLst );


            return lineSer;
        }

        /// <summary>
        /// Builds one area series using the series fill and border, plus categories, values,
        /// picture options, trendlines, labels and points.
        /// </summary>
        public static Chart.CT_AreaSer To_CT_AreaSer( WorksheetChart igChart, ChartNamespace.Series igSeries, uint index,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_AreaSer areaSer = new Chart.CT_AreaSer( );

            Chart.EG_SerShared group = areaSer.Group;
            InitializeGroup( group, sheet, igSeries, saveManager, index, true );



            Chart.CT_AxDataSource cat = To_CT_AxDataSource( igChart, igSeries );
            areaSer.Cat = cat;

            Chart.CT_NumDataSource val = To_CT_NumDataSource( igChart, igSeries );
            areaSer.Val = val;

            // Error bars are wrapped in a list only when present, so an area series without them
            // writes no errBars element.
            var errBar = To_CT_ErrorBars( igChart, igSeries );
            if( errBar != null )
            { 
                areaSer.ErrBars = new List<Chart.CT_ErrBars>();
                areaSer.ErrBars.Add( errBar );
            }

            areaSer.PictureOptions = new Chart.CT_PictureOptions( ) { };
            areaSer.PictureOptions.SetPicOptions( igSeries );

            areaSer.Trendline = To_CT_Trendline_List( sheet, igSeries );
            areaSer.DLbls = To_CT_DLbls( sheet, igSeries );
            areaSer.DPt = To_CT_DPt_List( sheet, igSeries );

            areaSer.ExtLst = To_CT_Extension_List( sheet, igSeries, areaSer.ExtLst );

            return areaSer;
        }

        /// <summary>
        /// Builds one pie series: fill and border, point overrides, categories, values, explosion,
        /// labels and the labels-range extension.
        /// </summary>
        public static Chart.CT_PieSer To_CT_PieSer( WorksheetChart igChart, ChartNamespace.Series igSeries, uint index,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_PieSer pieSer = new Chart.CT_PieSer( );

            Chart.EG_SerShared group = pieSer.Group;
            InitializeGroup(group, sheet, igSeries, saveManager, index, useFillAndBorder: true, useNoFillForLineIfNull: false);

            pieSer.DPt = To_CT_DPt_List( sheet, igSeries );

            Chart.CT_AxDataSource cat = To_CT_AxDataSource( igChart, igSeries );
            pieSer.Cat = cat;
            Chart.CT_NumDataSource val = To_CT_NumDataSource( igChart, igSeries );
            pieSer.Val = val;

            // Only includes these elements as required.
            int? explosion = igSeries.ExplosionResolved;
            // Explosion is written only when ExplosionResolved has a value, narrowed to uint.
            if (explosion != null)
                pieSer.Explosion = new CT_UnsignedInt { Val = (uint)explosion };

            pieSer.DLbls = To_CT_DLbls( sheet, igSeries );
            pieSer.DPt = To_CT_DPt_List( sheet, igSeries );

            pieSer.ExtLst = To_CT_Extension_List( sheet, igSeries, pieSer.ExtLst );

            return pieSer;
        }

        /// <summary>
        /// Builds one scatter series. isCombo decides whether X values may be left out when the
        /// first series has none.
        /// </summary>
        public static Chart.CT_ScatterSer To_CT_ScatterSer( WorksheetChart igChart, ChartNamespace.Series igSeries, ChartNamespace.Series firstSeries,
            uint index, WorkbookSaveManagerExcel2007 saveManager, bool isCombo = false )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_ScatterSer scatterSer = new Chart.CT_ScatterSer( );

            Chart.EG_SerShared group = scatterSer.Group;
            bool useNoFillForLineIfNull = igChart.ChartType == ChartNamespace.ChartType.XYScatter;
            InitializeGroup( group, sheet, igSeries, saveManager, index, false, useNoFillForLineIfNull );

            // It is not required for there to be an X-Values in the document, but to do so, an X-Value for all
            // future data series must be present. Therefore, it is simplest and most efficient to use the same
            // reference for all values.
            // 
            if ( !isCombo || ( firstSeries.XValues != null ) )
            {
                // The first series' X values are used, or its Y values when it has no X values. A
                // later series that was given its own X values, ones not created internally, uses
                // those instead. Example: the first series has X values and the second has none;
                // both then write the first series' X values.
                ChartNamespace.SeriesValuesBase axisValues = firstSeries.XValues;
                if ( axisValues == null )
                    axisValues = firstSeries.Values;
                // Series after the first one use their own X values when those were explicitly provided.
                if( index > 0 && igSeries.XValues != null && !igSeries.XValues.CreatedInternally )
                {
                    axisValues = igSeries.XValues;
                }
                Chart.CT_AxDataSource xVal = To_CT_AxDataSource( igChart, axisValues );
                scatterSer.XVal = xVal;
            }

            Chart.CT_NumDataSource yVal = To_CT_NumDataSource( igChart, igSeries );
            scatterSer.YVal = yVal;

            scatterSer.ErrBars = new List<Chart.CT_ErrBars>();
            scatterSer.ErrBars.Add( To_CT_ErrorBars( igChart, igSeries ) );

            // This is a non-nullable boolean, as Excel will not recognize a null for a
            // non-nullable boolean
            scatterSer.Smooth = igSeries.SmoothResolved;

            // The Marker element is required for the scatter chart in order for XValues and YValues to display
            Chart.CT_Marker_Chart marker = null;
            // isLinesOnly is true when the series type is neither of the two no-marker scatter
            // types; those series get a marker built from their settings, and the no-marker types
            // get an explicit none symbol.
            bool isLinesOnly = igSeries.ChartType != ChartNamespace.ChartType.XYScatterLinesNoMarkers &&
                igSeries.ChartType != ChartNamespace.ChartType.XYScatterSmoothNoMarkers;
            if (isLinesOnly)
            {
                // The marker fill falls back from MarkerFill to the line's fill, then to a
                // contrasting fill chosen by the series index.
                ChartNamespace.ChartFillBase fillToUse = igSeries.MarkerFill != null ?
                        igSeries.MarkerFill :
                        igSeries.Line != null ? igSeries.Line.Fill :
                        GetContrastingFill( igSeries, (int)index );

                // A MarkerStyle of None becomes Automatic here, so for these types a marker is
                // still written and To_CT_Marker_Chart can apply the explicit style for the chart
                // type.
                ChartNamespace.MarkerStyle markerStyle = igSeries.MarkerStyle;
                if ( ChartNamespace.MarkerStyle.None == markerStyle )
                    markerStyle = ChartNamespace.MarkerStyle.Automatic;

                marker = To_CT_Marker_Chart( sheet, markerStyle, igSeries.MarkerSizeResolved,
                    fillToUse, igSeries.MarkerBorder, igSeries.ChartType );
            }
            else {
                marker = new Chart.CT_Marker_Chart { Symbol = new Chart.CT_MarkerStyle { Val = global::Infragistics.Documents.Excel.Serialization.XLSX.ST_MarkerStyle.none } };
            }

            // If there are no markers, Excel sets the line cap to square and uses no fill for the line.
            // 
            if ( igChart.ChartType == ChartNamespace.ChartType.XYScatter
                && ChartNamespace.MarkerStyle.None == igSeries.MarkerStyle )
            {
                // Example: a series line of 1.5 pt gives the width of that line, and a series
                // without a Line object uses 2.25 pt. The shape fill is cleared and the line made
                // no-fill, replacing the shape properties InitializeGroup built.
                int emuWidth = null != igSeries.Line ? Utilities.PointsToEMU( igSeries.Line.WidthInPoints ) : Utilities.PointsToEMU( 2.25 );
                group.SpPr = new CT_ShapeProperties_DML( );
                group.SpPr.Group2.ClearAllFills( );
                group.SpPr.Ln = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML( )
                {
                    Cap = Documents.OfficeOpenXml.Core.ST_LineCap.sq,
                    WidthInEMUs = emuWidth
                };
                group.SpPr.Ln.Group_Fill.NoFill = new Documents.OfficeOpenXml.Core.CT_NoFillProperties( );
            }

            scatterSer.Marker = marker;

            scatterSer.Trendline = To_CT_Trendline_List( sheet, igSeries );
            scatterSer.DLbls = To_CT_DLbls( sheet, igSeries );
            scatterSer.DPt = To_CT_DPt_List( sheet, igSeries );

            scatterSer.ExtLst = To_CT_Extension_List( sheet, igSeries, scatterSer.ExtLst );

            return scatterSer;
        }

        /// <summary>
        /// Builds one radar series. Filled radar series use the series fill and border, while the
        /// other radar types use the series line. The explicit marker style is taken from the chart
        /// type rather than the series type.
        /// </summary>
        public static Chart.CT_RadarSer To_CT_RadarSer( WorksheetChart igChart, ChartNamespace.Series igSeries, uint index,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_RadarSer radarSer = new Chart.CT_RadarSer( );

            Chart.EG_SerShared group = radarSer.Group;
            InitializeGroup( group, sheet, igSeries, saveManager, index, igChart.ChartType == ChartNamespace.ChartType.RadarFilled );

            radarSer.Marker = To_CT_Marker_Chart (sheet, igSeries.MarkerStyle, igSeries.MarkerSizeResolved,
                igSeries.MarkerFill, igSeries.MarkerBorder, igChart.ChartType);

            Chart.CT_AxDataSource cat = To_CT_AxDataSource( igChart, igSeries );
            radarSer.Cat = cat;
            Chart.CT_NumDataSource val = To_CT_NumDataSource( igChart, igSeries );
            radarSer.Val = val;

            radarSer.DLbls = To_CT_DLbls( sheet, igSeries );
            radarSer.DPt = To_CT_DPt_List( sheet, igSeries );

            radarSer.ExtLst = To_CT_Extension_List( sheet, igSeries, radarSer.ExtLst );

            return radarSer;
        }

        /// <summary>
        /// Builds one bubble series with sizes, X and Y values, error bars, the 3D flag,
        /// trendlines, labels and points.
        /// </summary>
        private static Chart.CT_BubbleSer To_CT_BubbleSer( WorksheetChart igChart, ChartNamespace.Series igSeries, uint index, bool is3D,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_BubbleSer bubbleSer = new Chart.CT_BubbleSer( );

            Chart.EG_SerShared group = bubbleSer.Group;
            InitializeGroup( group, sheet, igSeries, saveManager, index, true );

            // Sizes come from BubbleSizes when set; otherwise To_CT_NumDataSource_BubbleSizes
            // writes a literal size for each value.
            bubbleSer.BubbleSize = igSeries.BubbleSizes != null ? To_CT_NumDataSource( igChart, igSeries.BubbleSizes, igSeries ) : To_CT_NumDataSource_BubbleSizes( igChart, igSeries );
            bubbleSer.XVal = To_CT_AxDataSource( igChart, igSeries );

            bubbleSer.YVal = To_CT_NumDataSource( igChart, igSeries );

            // Error bars are stored in the Series.ErrorBars.
            //
            if ( igSeries.ErrorBars != null )
            {
                bubbleSer.ErrBars = new List<Chart.CT_ErrBars>();
                Chart.CT_ErrBars errBars = To_CT_ErrorBars( igChart, igSeries );
                if (errBars != null)
                {
                    bubbleSer.ErrBars = new List<Chart.CT_ErrBars>( );
                    bubbleSer.ErrBars.Add( errBars );
                }
            }
            if ( is3D )
            {
                bubbleSer.Bubble3D = true;
            }

            bubbleSer.Trendline = To_CT_Trendline_List( sheet, igSeries );

            bubbleSer.DLbls = To_CT_DLbls( sheet, igSeries );
            bubbleSer.DPt = To_CT_DPt_List( sheet, igSeries );

            bubbleSer.ExtLst = To_CT_Extension_List( sheet, igSeries, bubbleSer.ExtLst );


            // If the ChartType of the series is Bubble3DEffect then serialize Bubble3D.
            // 
            if ( igSeries.ChartType == ChartNamespace.ChartType.Bubble3DEffect )
                bubbleSer.Bubble3D = true;


            return bubbleSer;
        }

        private static Chart.CT_SurfaceSer To_CT_SurfaceSer( WorksheetChart igChart, ChartNamespace.Series igSeries,
            uint index, bool is3D,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            Sheet sheet = igChart.Sheet;
            Chart.CT_SurfaceSer surfSer = new Chart.CT_SurfaceSer( );

            Chart.EG_SerShared group = surfSer.Group;
            InitializeGroup( group, sheet, igSeries, saveManager, index, true );

            Chart.CT_AxDataSource cat = To_CT_AxDataSource( igChart, igSeries );
            surfSer.Cat = cat;

            Chart.CT_NumDataSource val = To_CT_NumDataSource( igChart, igSeries );
            surfSer.Val = val;

            return surfSer;
        }

        #endregion // Series

        #region DPt

        /// <summary>
        /// Builds point overrides only for points whose ShouldSerialize(false) is true, each keyed
        /// by its index in the point collection. A point without a fill gets a contrasting fill by
        /// index when the chart varies colors, or when the series has no chart.
        /// </summary>
        private static List<Chart.CT_DPt> To_CT_DPt_List( Sheet sheet, ChartNamespace.Series igSeries )
        {
            if ( igSeries == null )
                return null;

            WorksheetChart chart = igSeries.Chart;
            bool is3D = igSeries.ChartType == ChartNamespace.ChartType.Bubble3DEffect;
            bool varyColors = chart != null ? chart.VaryColors : true;

            ChartNamespace.DataPointCollection points = igSeries.DataPointCollection;
            List<Chart.CT_DPt> specialPointList = new List<Chart.CT_DPt>( points.Count );

            for ( int i = 0; i < points.Count; i++ )
            {
                ChartNamespace.DataPoint igPoint = points[i];
                if ( igPoint.ShouldSerialize(false) )
                {
                    ChartNamespace.ChartFillBase fillToUse = igPoint.FillResolved;
                    if ( fillToUse == null && varyColors )
                        fillToUse = GetContrastingFill( igSeries, i );

                    ChartNamespace.ChartBorder borderToUse = igPoint.BorderResolved;

                    var specialPoint = new Chart.CT_DPt
                    {
                        Idx = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt { Val = (uint)i },
                        SpPr = To_CT_ShapeProperties_DML( sheet, fillToUse, borderToUse, null ),
                    };

                    // Explosion, bubble3D and invert-if-negative are written on every override
                    // point; bubble3D is true only for points of Bubble3DEffect series.
                    specialPoint.Explosion = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt { Val = (uint)igPoint.ExplosionResolved };
                    specialPoint.Bubble3D = is3D;
                    specialPoint.InvertIfNegative = igPoint.InvertIfNegativeResolved;

                    // Markers are added only for series types that support point markers. No chart
                    // type is passed, so Automatic stays Automatic for points.
                    bool addMarker = WorksheetChart.SupportsDataPointMarkers( igSeries.ChartType );

                    // Excel will not accept nil/null for these elements
                    specialPoint.Marker = addMarker ? To_CT_Marker_Chart( sheet, igPoint.MarkerStyleResolved, igPoint.MarkerSizeResolved,  
                        igPoint.MarkerFillResolved, igPoint.MarkerBorderResolved, null ) : null;

                    specialPoint.PictureOptions.SetPicOptions( igPoint );

                    specialPointList.Add( specialPoint );
                }
            }

            return specialPointList;
        }

        // Excel includes a band format with shape properties for each data index in its serialization
        private static Chart.CT_BandFmts To_CT_BandFmts( Sheet sheet, WorksheetChart igChart )
        {
            // The band count is the length of the longest Values array. Example: series with 5 and
            // 8 values give band formats idx 0 to 7, each with a solid contrasting fill chosen by
            // index from the chart.
            int maxSeriesDataCount = 0;
            foreach ( ChartNamespace.Series igSeries in igChart.SeriesCollection )
            {
                ChartNamespace.SeriesValues xValues = igSeries.Values;
                object[] thisArray = xValues != null ? xValues.GetValues() : null;
                if ( thisArray != null && thisArray.Length > maxSeriesDataCount )
                    maxSeriesDataCount = thisArray.Length;
            }

            Chart.CT_BandFmts newBand = new Chart.CT_BandFmts
            {

                BandFmt = new List<Chart.CT_BandFmt>(),
            };

            for ( int i = 0; i < maxSeriesDataCount; i++ )
            {
                ChartNamespace.ChartSolidFill fill = GetContrastingFill( igChart, i );
                Chart.CT_BandFmt newBandFormat = new Chart.CT_BandFmt
                {
                    Idx = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt { Val = (uint)i },
                    SpPr = To_CT_ShapeProperties_DML(sheet, fill, null, null)
                };
                newBand.BandFmt.Add( newBandFormat );
            }

            return newBand;
        }

        #endregion // DPt

        #region InitializeGroup

        #region InitializeGroup (EG_SerShared)

        /// <summary>
        /// Sets the fields every series kind shares: idx, plot order, name and shape properties.
        /// With useFillAndBorder the shape takes the series fill and border. Without it the shape
        /// gets no fill, and a line from the series Line, or from a new default ChartLine when none
        /// is set.
        /// </summary>
        private static void InitializeGroup( Chart.EG_SerShared group, Sheet sheet, ChartNamespace.Series igSeries, WorkbookSaveManagerExcel2007 saveManager, 
            uint index, bool useFillAndBorder, bool useNoFillForLineIfNull = false )
        {
            group.Idx = index;
            
            WorksheetChart worksheetChart = igSeries.Chart;
            ChartNamespace.SeriesCollection serCollection = worksheetChart != null ? worksheetChart.SeriesCollection : null;
            // Order is written only when the series belongs to a chart and the collection resolves
            // an order for it, which relies on ResolvePlotOrder having run in Save.
            uint? order = null;
            if ( serCollection != null )
            {
                order = serCollection.GetResolvedPlotOrder(igSeries);
            }
            if( order != null )
            {
                group.Order = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt { Val = order.Value };
            }

            if ( igSeries.Name != null )
            {
                group.Tx = Chart.DMLChartUtils.To_CT_SerTx( igSeries.Name, sheet, saveManager );
            }

            // The choice decides whether the series reads as an area (fill plus border) or as a
            // line; the callers pass true for bars, areas, pies, bubbles, surfaces, filled radar
            // and 3D lines.
            ChartNamespace.ChartFillBase fill = useFillAndBorder ? igSeries.Fill : null;
            ChartNamespace.ChartLineBase line = useFillAndBorder ? igSeries.Border : igSeries.Line;
            if ( !useFillAndBorder )
            {
                if ( line == null )
                    line = new ChartNamespace.ChartLine();
                if ( line.Fill == null )
                    line.Fill = fill;
                fill = null;
            }

            group.SpPr = To_CT_ShapeProperties_DML( sheet, fill, line, null );

            // For plain XY scatter a line with no fill is written as an explicit noFill, so no
            // connecting line is drawn between markers.
            if ( !useFillAndBorder && useNoFillForLineIfNull )
            {
                if ( line == null || line.Fill == null )
                {
                    if ( group.SpPr.Ln == null )
                        group.SpPr.Ln = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML( );
                    group.SpPr.Ln.Group_Fill.SetNoFill( );
                }
            }
        }

        #endregion // InitializeGroup (EG_SerShared)

        #region InitializeGroup (EG_PieChartShared)

        /// <summary>
        /// Pie-type groups copy VaryColors from the chart and add one pie series per series, idx
        /// being its collection position.
        /// </summary>
        private static void InitializeGroup( Chart.EG_PieChartShared group, WorksheetChart igChart, Sheet sheet,
            WorkbookSaveManagerExcel2007 saveManager )
        {
            group.VaryColors = igChart.VaryColors;

            for ( int i = 0; i < igChart.SeriesCollection.Count; i++ )
            {
                ChartNamespace.Series igSeries = igChart.SeriesCollection[i];
                Chart.CT_PieSer serPie = To_CT_PieSer( igChart, igSeries, (uint)i, saveManager );
                group.Ser.Add( serPie );
            }
        }
        #endregion // InitializeGroup (EG_PieChartShared)

        #endregion // InitializeGroup

        #region GetContrastingFill
        /// <summary>
        /// Returns null when the utility's fill is not a solid fill, because the result is taken
        /// with an as cast.
        /// </summary>
        public static ChartNamespace.ChartSolidFill GetContrastingFill( ChartNamespace.IChartObject owner, int index )
        {
            return Utilities.GetContrastingFill( owner, index ) as ChartNamespace.ChartSolidFill;
        }
        #endregion //GetContrastingFill

        #region To_CT_ErrBars

        /// <summary>
        /// Returns null when the series has no error bars. Otherwise the direction and value type
        /// are mapped, the value is copied, and a line is built with the bars' width and optional
        /// fill. NoEndCap is true only for the NoCap end style.
        /// </summary>
        private static Chart.CT_ErrBars To_CT_ErrorBars( WorksheetChart igChart, ChartNamespace.Series igSeries )
        {
            Sheet sheet = igChart.Sheet;
            ChartNamespace.ErrorBars igErrorBars = igSeries.ErrorBars;
            if ( igErrorBars == null )
                return null;

            var errBars = new Chart.CT_ErrBars
            {
                ErrBarType = new Chart.CT_ErrBarType { Val = Chart.DMLChartExtensions.To_ST_ErrBarType( igErrorBars.Direction ) },
                ErrValType = new Chart.CT_ErrValType { Val = Chart.DMLChartExtensions.To_ST_ErrValType( igErrorBars.ErrorValueType ) },
            };
            errBars.Val = igErrorBars.Value;

            if( errBars.SpPr == null )
                errBars.SpPr = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ShapeProperties_DML( );
            if( errBars.SpPr.Ln == null )
                errBars.SpPr.Ln = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML( );

            if ( igErrorBars.Fill != null )
                errBars.SpPr.Ln.Group_Fill.SetFill( igErrorBars.Fill,   sheet );

            // The width is written even when no fill is set, so the line keeps the error bars'
            // width with the reader's default color.
            errBars.SpPr.Ln.WidthInEMUs = Utilities.PointsToEMU( igErrorBars.WidthInPoints );
            errBars.NoEndCap = igErrorBars.EndStyle == ChartNamespace.EndStyleCap.NoCap;

            return errBars;
        }

        #endregion // To_CT_ErrBars

        #region To_CT_AxDataSource

        // Use this where the concept of XValuesDataType applies
        private static Chart.CT_AxDataSource To_CT_AxDataSource( WorksheetChart igChart, ChartNamespace.Series igSeries )
        {
            Sheet sheet = igChart.Sheet;
            ChartNamespace.XValues xValues = igSeries.XValues;
            // Returns null when the series has no X values or they flatten to an empty array,
            // which leaves the category element out.
            if( xValues == null )
                return null;

            object[] axisValues = xValues.GetValuesFlat();
            if ( axisValues == null || axisValues.Length == 0 )
                return null;

            Chart.CT_AxDataSource cat = new Chart.CT_AxDataSource( );
            // Areas wider than one column are split into levels by position modulo the width.
            // Example: 6 values over a width of 2 give ptCount 3. Values 0, 2 and 4 form the first
            // level, values 1, 3 and 5 the second, and each level is indexed 0 to 2.
            bool isMultilevelCategory = xValues._areaWidth > 1;
            if ( isMultilevelCategory )
            {
                int splitInterval = axisValues.Length / xValues._areaWidth; // eg. 20 entries in an arraysize
                cat.MultiLvlStrRef = new Chart.CT_MultiLvlStrRef( );
                cat.MultiLvlStrRef.MultiLvlStrCache = new Chart.CT_MultiLvlStrData { PtCount = (uint)splitInterval };
                Chart.CT_Lvl thisLevel = null;

                List<List<string>> list = new List<List<string>>( xValues._areaWidth );
                for ( int k = 0; k < xValues._areaWidth; k++ )
                {
                    list.Add( new List<string>( splitInterval ) );
                }

                for ( int i = 0; i < axisValues.Length; i++ )
                {
                    int listIndex = i % xValues._areaWidth;

                    object o = axisValues[i];
                    string s = o == null ? String.Empty : o.ToString();

                    list[listIndex].Add( s );
                }

                // o.) Generate a sublist of text categories for each level of categories .. this is done using modulus
                // o.) Add a new Lvl wrapper for each sublist
                // o.) Iterate over sublist and add elements for each
                for( int i = 0; i < list.Count; i++ )
                {
                    List<string> listLvl = list[i];
                    thisLevel = new Chart.CT_Lvl
                    { 
                        Pt = new List<Chart.CT_StrVal>()
                    };
                    cat.MultiLvlStrRef.MultiLvlStrCache.Lvl.Add( thisLevel );

                    for ( int j = 0; j < listLvl.Count; j++ )
                    {
                        thisLevel.Pt.Add( new Chart.CT_StrVal { Idx = (uint)j, V = listLvl[j] } );
                    }
                }
            }
            else {
                cat.StrRef = new Chart.CT_StrRef( )
                {
                    // We need to set this property, otherwise Excel displays
                    // a "Loading data..." message for the chart
                    StrCache = new Chart.CT_StrData(),
                };
                // ptCount equals the number of values, and null values are written as empty
                // strings so every index from 0 to the count minus one has a point.
                cat.StrRef.StrCache.PtCount = (uint)axisValues.Length;
                if( axisValues.Length > 0 )
                    cat.StrRef.StrCache.Pt = new List<Chart.CT_StrVal>();
                for( int i = 0; i < axisValues.Length; i++ )
                {
                    object o = axisValues[i];
                    string s = o != null ? o.ToString() : string.Empty;
                    cat.StrRef.StrCache.Pt.Add( new Chart.CT_StrVal { Idx = (uint)i, V = s } );
                }
            }

            // The reference is written in A1 form without its equals sign, on the same reference
            // kind that holds the cache above.
            if( xValues._formula != null )
            {
                string formula = xValues._formula.ToString( CellReferenceMode.A1 );
                formula = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.RemoveEqualsSign(formula);
                if ( isMultilevelCategory )
                {
                    if ( cat.MultiLvlStrRef == null )
                        cat.MultiLvlStrRef = new Chart.CT_MultiLvlStrRef( );
                    cat.MultiLvlStrRef.F = formula;
                }
                else {
                    if ( cat.StrRef == null )
                        cat.StrRef = new Chart.CT_StrRef( );
                    cat.StrRef.F = formula;
                }
            }

            return cat;
        }

        // X values can be present for some of these, but can never be a multi-level category
        private static Chart.CT_AxDataSource To_CT_AxDataSource( WorksheetChart igChart, ChartNamespace.SeriesValuesBase yValues )
        {
            // Builds X values for scatter and bubble series from any values object. Numeric
            // XValues become a numRef with a cleaned number cache. Anything else, including plain
            // Values used as X values, becomes a string reference with a cache. Null or empty
            // values return null.
            Sheet sheet = igChart.Sheet;
            if ( yValues == null )
                return null;

            // Multi-level categories don't exist for any of these charts
            string formula = null;

            object[] axisValues = yValues.GetValues();
            if ( axisValues == null || axisValues.Length == 0 )
                return null;

            Chart.CT_AxDataSource cat = new Chart.CT_AxDataSource( );
            ChartNamespace.XValues igXValues = yValues as ChartNamespace.XValues;
            // Only XValues whose data type is Number are written as numbers; text-typed X values
            // and Y values standing in for X stay strings.
            if ( igXValues != null && igXValues._dataType == ChartNamespace.XValuesDataType.Number )
            {        
                cat.NumRef = To_CT_NumRef( axisValues );

                if( yValues._formula != null )
                {
                    formula = yValues._formula.ToString( CellReferenceMode.A1 );
                    formula = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.RemoveEqualsSign(formula);
                    cat.NumRef.F = formula;
                }
            }
            else {
                cat.StrRef = new Chart.CT_StrRef( )
                {
                    // We need to set this property, otherwise Excel displays
                    // a "Loading data..." message for the chart
                    StrCache = new Chart.CT_StrData()
                };
                cat.StrRef.StrCache.PtCount = (uint)axisValues.Length;
                if( axisValues.Length > 0 )
                    cat.StrRef.StrCache.Pt = new List<Chart.CT_StrVal>();
                for( int i = 0; i < axisValues.Length; i++ )
                {
                    object o = axisValues[i];
                    string s = o != null ? o.ToString() : string.Empty;
                    cat.StrRef.StrCache.Pt.Add( new Chart.CT_StrVal { Idx = (uint)i, V = s } );
                }

                if( yValues._formula != null )
                {
                    formula = yValues._formula.ToString( CellReferenceMode.A1 );
                    formula = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.RemoveEqualsSign(formula);
                    if( cat.StrRef == null )
                        cat.StrRef = new Chart.CT_StrRef( );
                    cat.StrRef.F = formula;
                }
            }

            return cat;
        }

        #endregion // To_CT_AxDataSource

        #region To_CT_NumDataSource

        /// <summary>
        /// Wraps the series' own Values, with the series passed along for the overload below.
        /// </summary>
        private static Chart.CT_NumDataSource To_CT_NumDataSource( WorksheetChart igChart, ChartNamespace.Series igSeries )
        {
            return To_CT_NumDataSource( igChart, igSeries.Values, igSeries );
        }

        // This overload takes values that are not necessarily the series' own values, which allows
        // it to be used for the BubbleSizes as well
        private static Chart.CT_NumDataSource To_CT_NumDataSource( WorksheetChart igChart,
            ChartNamespace.SeriesValues yValues, ChartNamespace.Series igSeries )
        {
            Sheet sheet = igChart.Sheet;
            // Returns null for missing values. The number cache comes from To_CT_NumRef, which is
            // null for an empty array. A formula then still gets a bare numRef holding only the
            // reference.
            if ( yValues == null )
                return null;

            Chart.CT_NumDataSource yObject = new Chart.CT_NumDataSource( );

            object[] yArray = yValues.GetValues();
            yObject.NumRef = To_CT_NumRef( yArray );

            if ( yValues._formula != null )
            {
                string formula = yValues._formula.ToString( CellReferenceMode.A1 );
                formula = Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.RemoveEqualsSign(formula);
                if ( yObject.NumRef == null )
                    yObject.NumRef = new Chart.CT_NumRef( );
                yObject.NumRef.F = formula;
            }

            return yObject;
        }

        /// <summary>
        /// Writes a literal number block with one point per value, each with the value "1" and idx
        /// counting up from 0. Only the number of values is used, so three Y values give three
        /// bubbles of equal size. Returns null when the series has no values.
        /// </summary>
        private static Chart.CT_NumDataSource To_CT_NumDataSource_BubbleSizes( WorksheetChart igChart, ChartNamespace.Series igSeries )
        {
            ChartNamespace.SeriesValues yValues = igSeries.Values;
            if( yValues == null )
                return null;

            Sheet sheet = igChart.Sheet;

            Chart.CT_NumDataSource yObject = new Chart.CT_NumDataSource
            {
                NumLit = new Chart.CT_NumData
                {
                    Pt = new List<Chart.CT_NumVal>(),
                    FormatCode = "General",
                }
            };
            List<Chart.CT_NumVal> yPoints = yObject.NumLit.Pt;

            foreach( object vals in yValues.GetValues() )
            {
                Chart.CT_NumVal val = new Chart.CT_NumVal 
                {
                    Idx = (uint)yPoints.Count,
                    V = 1 + "",
                };
                yPoints.Add( val );
            }

            return yObject;
        }

        /// <summary>
        /// Returns null for a null or empty array. Values are formatted with the invariant culture,
        /// so 1.5 is written as "1.5" whatever the machine locale. Null values become empty strings
        /// before the number check.
        /// </summary>
        public static Chart.CT_NumRef To_CT_NumRef( object[] values )
        {
            Chart.CT_NumRef numRef = null;

            if ( values != null && values.Length > 0 )
            {
                numRef = new Chart.CT_NumRef( );
                numRef.NumCache = new Chart.CT_NumData { PtCount = (uint)values.Length };

                numRef.NumCache.PtCount = (uint)values.Length;
                numRef.NumCache.Pt = new List<Chart.CT_NumVal>( );

                for ( int i = 0; i < values.Length; i++ )
                {
                    object o = values[i];
                    // A string that IsNumber rejects is written as "0", so text such as "n/a" in a
                    // data cell becomes 0 in the cache while the reference still points at the
                    // original cells.
                    string s = o != null ? Convert.ToString( o, System.Globalization.CultureInfo.InvariantCulture ) : String.Empty;

                    // This prevents non-numeric values from being entered into the numCache
                    if ( !global::Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.IsNumber(s) )
                        s = "0";

                    numRef.NumCache.Pt.Add( new Chart.CT_NumVal { Idx = (uint)i, V = s } );
                }
            }

            return numRef;
        }
        #endregion // To_CT_NumDataSource

        #region To_CT_SolidColorFillProperties
        /// <summary>
        /// Returns null when the fill has no color, so callers assign the result directly and no
        /// solid fill is written. The fill passed in is read without a check and must not be null.
        /// </summary>
        public static CT_SolidColorFillProperties To_CT_SolidColorFillProperties( Sheet sheet, ChartNamespace.ChartSolidFill igFill )
        {
            CT_SolidColorFillProperties scFill = new CT_SolidColorFillProperties( );
            WorkbookColorInfo igColor = igFill.Color;

            // It's ok for color info to be null. Return null in that case.
            // 
            if ( null == igColor )
                return null;

            Chart.DMLChartExtensions.InitializeFrom( scFill.Group, igColor, sheet );

            return scFill;
        }
        #endregion //To_CT_SolidColorFillProperties

        #region To_CT_GradientFillProperties
        /// <summary>
        /// Each stop's Position goes through ToPercent before becoming the stop position, and each
        /// stop's color is set from the sheet's palette.
        /// </summary>
        public static CT_GradientFillProperties To_CT_GradientFillProperties( Sheet sheet, ChartNamespace.ChartGradientFill igFill )
        {
            CT_GradientFillProperties gFill = new CT_GradientFillProperties
            {
                GsLst = new List<CT_GradientStop>( )
            };

            IEnumerable<ChartNamespace.GradientStop> stops = igFill.GetStops();
            foreach (ChartNamespace.GradientStop stop in stops)
            {
                // The percentage is wrapped as a positive fixed percentage, the DrawingML type
                // that limits a stop position to the range 0 to 100 percent.
                double percentage = ST_PositiveFixedPercentage.ToPercent((double)stop.Position);
                CT_GradientStop gStop = new CT_GradientStop
                {
                    Pos = new ST_PositiveFixedPercentage( (ST_Percentage)percentage )
                };
                Chart.DMLChartExtensions.InitializeFrom( gStop.Group, stop.Color, sheet );

                gFill.GsLst.Add( gStop );
            }

            // An angle of 0 writes no linear shade element, and a path shade is added only when
            // the gradient type maps to one; a gradient can carry both.
            if ( igFill.Angle != 0 )
                gFill.Group.Lin = new CT_LinearShadeProperties 
                { 
                    Ang = Documents.OfficeOpenXml.Core.ST_Angle.DegreesToUnits( igFill.Angle ),
                    Scaled = true
                };

            ST_PathShadeType? pathShadeType = Chart.DMLChartExtensions.To_ST_PathShadeType( igFill.GradientType );
            if( pathShadeType != null )
            { 
                gFill.Group.Path = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PathShadeProperties 
                {
                    Path = pathShadeType,
                };
            }

            return gFill;
        }
        #endregion //To_CT_GradientFillProperties

        #region To_CT_NoFillProperties_DML
        /// <summary>
        /// Empty fills become a bare noFill element; the sheet and the fill object are not
        /// consulted.
        /// </summary>
        public static Documents.OfficeOpenXml.Core.CT_NoFillProperties To_CT_NoFillProperties( Sheet sheet, ChartNamespace.ChartEmptyFill igFill )
        {
            return new Documents.OfficeOpenXml.Core.CT_NoFillProperties();
        }

        #endregion // To_CT_NoFillProperties_DML

        #region To_CT_Layout
        /// <summary>
        /// Non-custom positions produce an empty layout, which leaves placement automatic. Custom
        /// positions get a manual layout with X and Y, with W and H only when given, edge modes
        /// when edgeMode is set, and an inner target when inside is set. Example: a custom title
        /// with left 0.1 and top 0.05 writes x 0.1 and y 0.05 in edge mode.
        /// </summary>
        public static Chart.CT_Layout To_CT_Layout( Sheet sheet,
            ChartNamespace.ElementPosition position, double left, double top, double? width, double? height,
            bool inside = false, bool edgeMode = true )
        {

            Chart.CT_Layout layout = new Chart.CT_Layout();

            if ( position == ChartNamespace.ElementPosition.Custom )
            {
                Chart.CT_ManualLayout manual = new Chart.CT_ManualLayout()
                {
                    X = left,
                    Y = top
                };
                if ( width != null )
                    manual.W = width.Value;
                if ( height != null )
                    manual.H = height.Value;
                if ( edgeMode )
                {
                    manual.XMode = new Chart.CT_LayoutMode { Val = Chart.ST_LayoutMode.edge };
                    manual.YMode = new Chart.CT_LayoutMode { Val = Chart.ST_LayoutMode.edge };
                }

                if ( inside )
                    manual.LayoutTarget = new Chart.CT_LayoutTarget { Val = Chart.ST_LayoutTarget.inner };

                layout.ManualLayout = manual;
            }

            return layout;
        }

        #endregion // To_CT_Layout

        #region Text

        /// <summary>
        /// Font attributes left at Default are not written, so the reader's theme or text default
        /// applies. A height of zero or less writes no size.
        /// </summary>
        private static global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextCharacterProperties_DML To_CT_TextCharacterProperties_DML( Sheet sheet, IWorkbookFont igFont, ChartNamespace.ChartFillBase fontFill = null )
        {
            global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextCharacterProperties_DML rPr = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextCharacterProperties_DML();

            if ( igFont.Height > 0 )
                rPr.Sz = global::Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.TwipsToHundredthPoints( igFont.Height );

            if ( igFont.Bold != ExcelDefaultableBoolean.Default )
                rPr.B = igFont.Bold == ExcelDefaultableBoolean.True;

            if ( igFont.Italic != ExcelDefaultableBoolean.Default )
                rPr.I = igFont.Italic == ExcelDefaultableBoolean.True;

            if ( igFont.Strikeout != ExcelDefaultableBoolean.Default )
                rPr.Strike = igFont.Strikeout == ExcelDefaultableBoolean.True ?
                    Documents.OfficeOpenXml.Core.ST_TextStrikeType.sngStrike :
                    Documents.OfficeOpenXml.Core.ST_TextStrikeType.noStrike;

            if ( igFont.UnderlineStyle != FontUnderlineStyle.Default )
                rPr.U = Chart.DMLChartExtensions.To_ST_TextUnderlineType( igFont.UnderlineStyle );

            // Baselines are in thousandths of a percent: subscript is written as -25000, a drop of
            // 25 percent, and superscript as 30000, a rise of 30 percent. None resets it to 0.
            if ( igFont.SuperscriptSubscriptStyle != FontSuperscriptSubscriptStyle.Default )
            {
                switch ( igFont.SuperscriptSubscriptStyle )
                {
                    case FontSuperscriptSubscriptStyle.None:
                        rPr.Baseline = (Documents.OfficeOpenXml.Core.ST_Percentage)0d;
                        break;
                    case FontSuperscriptSubscriptStyle.Subscript:
                        rPr.Baseline = (Documents.OfficeOpenXml.Core.ST_Percentage)( -25000d );
                        break;
                    case FontSuperscriptSubscriptStyle.Superscript:
                        rPr.Baseline = (Documents.OfficeOpenXml.Core.ST_Percentage)30000d;
                        break;
                }
            }

            // "+mn-lt", "+mn-ea" and "+mn-cs" are theme minor-font references for Latin, East
            // Asian and complex scripts. Only the Latin face is replaced, by the font's name when
            // it has one.
            Documents.OfficeOpenXml.Core.CT_TextFont latin = new Documents.OfficeOpenXml.Core.CT_TextFont { Typeface = !string.IsNullOrEmpty( igFont.Name ) ? igFont.Name : "+mn-lt" };
            Documents.OfficeOpenXml.Core.CT_TextFont eastAsian = new Documents.OfficeOpenXml.Core.CT_TextFont { Typeface = "+mn-ea" };
            Documents.OfficeOpenXml.Core.CT_TextFont complexScript = new Documents.OfficeOpenXml.Core.CT_TextFont { Typeface = "+mn-cs" };
            rPr.Latin = latin;
            rPr.Ea = eastAsian;
            rPr.Cs = complexScript;

            // An explicit fontFill wins over the font's own color, which is used only when no fill
            // is given and the font has ColorInfo.
            bool useFontColor = true;
            if ( fontFill != null )
            {
                rPr.Group_Fill.SetFill( fontFill, sheet );
                useFontColor = false;
            }

            if ( useFontColor && igFont.ColorInfo != null )
                rPr.Group_Fill.SolidFill = Chart.DMLChartExtensions.To_CT_SolidColorFillProperties( igFont.ColorInfo, sheet );

            return rPr;
        }

        /// <summary>
        /// Builds body properties for chart text. Rotation, vertical text and overflow are written
        /// only when non-default or given, while wrapping is written on every call.
        /// </summary>
        public static CT_TextBodyProperties_DML To_CT_TextBodyProperties_DML( Sheet sheet, double rotation,
            ChartNamespace.TextHorizontalOverflow? horizontalOverflow, ChartNamespace.TextVerticalOverflow? verticalOverflow,
            ChartNamespace.TextDirection textDirection, bool wrapText, ChartNamespace.VerticalTitleAlignment? vAlign )
        {
            CT_TextBodyProperties_DML bodyPr = new CT_TextBodyProperties_DML();

            if ( rotation != 0 )
                bodyPr.Rot = Documents.OfficeOpenXml.Core.ST_Angle.DegreesToUnits( rotation );

            if ( textDirection != ChartNamespace.TextDirection.Horizontal )
                bodyPr.Vert = Chart.DMLChartExtensions.To_ST_TextVerticalType( textDirection );

            if ( verticalOverflow != null )
                bodyPr.VertOverflow = Chart.DMLChartExtensions.To_ST_TextVertOverflowType( verticalOverflow.Value );

            // wrapText true writes square wrapping, which lets text flow onto more lines; false
            // writes none, which keeps it on one line.
            bodyPr.Wrap = wrapText ?
                Documents.OfficeOpenXml.Core.ST_TextWrappingType.square :
                Documents.OfficeOpenXml.Core.ST_TextWrappingType.none;

            if ( horizontalOverflow != null )
                bodyPr.HorzOverflow = Chart.DMLChartExtensions.To_ST_TextHorzOverflowType( horizontalOverflow.Value );

            if ( vAlign != null )
            {
                bodyPr.Anchor = Chart.DMLChartExtensions.To_ST_TextAnchoringType( vAlign.Value );
                if ( bodyPr.Anchor == Documents.OfficeOpenXml.Core.ST_TextAnchoringType.ctr )
                    bodyPr.AnchorCtr = true;
            }

            return bodyPr;
        }

        /// <summary>
        /// Returns null when there is neither text nor a formula, which leaves the tx element out
        /// of the title or label.
        /// </summary>
        public static Chart.CT_Tx To_CT_Tx( Sheet sheet, CT_TextBodyProperties_DML bodyPr, IWorkbookFont defaultFont,
            ChartNamespace.ChartFillBase defaultFontFill, FormattedString fs, ChartNamespace.ReadingOrder readingOrder, SingleTargetFormula formula )
        {
            if ( fs == null && formula == null )
                return null;

            Chart.CT_Tx tx = new Chart.CT_Tx();

            // A formula and rich text may both be written. The formula text is written without its
            // leading equals sign, like the series references.
            if ( formula != null )
                tx.StrRef = new Chart.CT_StrRef { F = global::Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.RemoveEqualsSign( formula.ToString( CellReferenceMode.A1 ) ) };

            if ( fs != null )
                tx.Rich = To_CT_TextBody_DML( bodyPr, defaultFont, fs, readingOrder, sheet, null, false );

            return tx;
        }

        /// <summary>
        /// Builds a body with one paragraph whose default run properties come from defaultFont and
        /// defaultFontFill. With fs set, its runs become text runs. With fs null the paragraph
        /// carries properties only, which is how To_CT_TxPr uses it.
        /// </summary>
        public static global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBody_DML To_CT_TextBody_DML( CT_TextBodyProperties_DML bodyPr, IWorkbookFont defaultFont, FormattedString fs,
            ChartNamespace.ReadingOrder readingOrder, Sheet sheet, ChartNamespace.ChartFillBase defaultFontFill = null, bool setEndParaRpr = false )
        {
            global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBody_DML textBody = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBody_DML { BodyPr = bodyPr };

            global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextParagraph_DML paragraph = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextParagraph_DML
            {
                PPr = To_CT_TextParagraphProperties_DML( sheet, defaultFont, readingOrder )
            };
            // To_CT_TextParagraphProperties_DML already set default run properties without a fill;
            // this replaces them with a version that includes defaultFontFill.
            paragraph.PPr.DefRPr = To_CT_TextCharacterProperties_DML( sheet, defaultFont, defaultFontFill );

            // When requested, endParaRPr is set to the same default run properties object as the
            // paragraph.
            if ( setEndParaRpr )
                paragraph.EndParaRPr = paragraph.PPr.DefRPr as global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextCharacterProperties_DML;

            textBody.P.Add( paragraph );

            if ( fs != null )
            {
                // Each formatting run becomes its own text run, with run properties only when the
                // run has a font. A string without runs becomes one run holding its unformatted
                // text.
                FormattingRunBase[] runs = fs.GetFormattingRunsInternal();
                if ( runs.Length != 0 )
                {
                    foreach ( FormattingRunBase run in runs )
                    {
                        IWorkbookFont runFont = null;
                        if ( run.HasFont )
                            runFont = run.GetFont( sheet.Workbook );

                        global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_RegularTextRun_DML textRun = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_RegularTextRun_DML
                        {
                            RPr = runFont != null ? To_CT_TextCharacterProperties_DML( sheet, runFont, null ) : null,
                            T = run.UnformattedString
                        };
                        paragraph.Runs.Add( new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.EG_TextRun { R = textRun } );
                    }
                }
                else
                {
                    global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_RegularTextRun_DML textRun = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_RegularTextRun_DML { T = fs.UnformattedString };
                    paragraph.Runs.Add( new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.EG_TextRun { R = textRun } );
                }
            }

            return textBody;
        }

        /// <summary>
        /// Text properties without any text: a body whose single paragraph carries only default run
        /// properties. It formats titles, labels, legends and axis text.
        /// </summary>
        public static global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBody_DML To_CT_TxPr( Sheet sheet, CT_TextBodyProperties_DML bodyPr, IWorkbookFont defaultFont,
            ChartNamespace.ChartFillBase defaultFontFill, ChartNamespace.ReadingOrder readingOrder )
        {
            return To_CT_TextBody_DML( bodyPr, defaultFont, null, readingOrder, sheet, defaultFontFill, false );
        }

        /// <summary>
        /// Paragraph properties with default run properties built from the font, and right-to-left
        /// set from the reading order mapping.
        /// </summary>
        public static global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextParagraphProperties_DML To_CT_TextParagraphProperties_DML( Sheet sheet, IWorkbookFont defaultFont, ChartNamespace.ReadingOrder readingOrder )
        {
            global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextParagraphProperties_DML pPr = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextParagraphProperties_DML
            {
                DefRPr = To_CT_TextCharacterProperties_DML( sheet, defaultFont, null ),
                Rtl = Chart.DMLChartExtensions.ToBoolean( readingOrder )
            };

            return pPr;
        }

        #endregion // Text

        #region Shape properties

        /// <summary>
        /// Passes the border's own LineStyle, so border must not be null on this overload.
        /// </summary>
        public static global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML To_CT_LineProperties_DML( Sheet sheet, ChartNamespace.ChartBorder border )
        {
            return To_CT_LineProperties_DML( sheet, border, border.LineStyle );
        }

        /// <summary>
        /// The width falls back to 0.75 pt when line is null, and a dash preset is written only
        /// when a style is given. The line's fill is tested as solid, then gradient, then empty.
        /// Any other fill kind writes no fill child, which leaves the reader's default.
        /// </summary>
        public static global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML To_CT_LineProperties_DML( Sheet sheet, ChartNamespace.ChartLineBase line, ChartNamespace.BorderLineStyle? lineStyle )
        {
            double widthInPoints = line != null ? line.WidthInPoints : 0.75;
            int widthInEMUs = Utilities.PointsToEMU( widthInPoints );

            global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML ln = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_LineProperties_DML
            {
                W = null,
                WidthInEMUs = widthInEMUs
            };

            if ( lineStyle != null )
                ln.Group_Dash.PrstDash = new Documents.OfficeOpenXml.Core.CT_PresetLineDashProperties { Val = Chart.DMLChartExtensions.To_ST_LineWidth( lineStyle.Value ) };

            if ( line != null )
            {
                ChartNamespace.ChartSolidFill solidFill = line.Fill as ChartNamespace.ChartSolidFill;
                ChartNamespace.ChartGradientFill gradientFill = solidFill == null ? line.Fill as ChartNamespace.ChartGradientFill : null;
                ChartNamespace.ChartEmptyFill emptyFill = solidFill == null && gradientFill == null ? line.Fill as ChartNamespace.ChartEmptyFill : null;

                if ( solidFill != null )
                    ln.Group_Fill.SolidFill = To_CT_SolidColorFillProperties( sheet, solidFill );
                else if ( gradientFill != null )
                    ln.Group_Fill.GradFill = To_CT_GradientFillProperties( sheet, gradientFill );
                else if ( emptyFill != null )
                    ln.Group_Fill.NoFill = To_CT_NoFillProperties( sheet, emptyFill );
            }

            return ln;
        }

        /// <summary>
        /// When no style is given, the line's LineStyleInternal is mapped instead, if set. The fill
        /// follows the same solid, gradient, empty order as lines, and a null fill writes none. The
        /// line is written only when igLine is set, and an effect list is attached on every call.
        /// </summary>
        public static CT_ShapeProperties_DML To_CT_ShapeProperties_DML( Sheet sheet, ChartNamespace.ChartFillBase igFill,
            ChartNamespace.ChartLineBase igLine, ChartNamespace.BorderLineStyle? igLineStyle = null )
        {
            if ( igLineStyle == null && igLine != null )
            {
                if ( igLine.LineStyleInternal != null )
                    igLineStyle = Chart.DMLChartExtensions.ToBorderLineStyle( igLine.LineStyleInternal.Value );
            }

            CT_ShapeProperties_DML spPr = new CT_ShapeProperties_DML();

            ChartNamespace.ChartSolidFill solidFill = igFill as ChartNamespace.ChartSolidFill;
            ChartNamespace.ChartGradientFill gradientFill = solidFill == null ? igFill as ChartNamespace.ChartGradientFill : null;
            ChartNamespace.ChartEmptyFill emptyFill = gradientFill == null && solidFill == null ? igFill as ChartNamespace.ChartEmptyFill : null;

            if ( solidFill != null )
                spPr.Group2.SolidFill = To_CT_SolidColorFillProperties( sheet, solidFill );
            else if ( gradientFill != null )
                spPr.Group2.GradFill = To_CT_GradientFillProperties( sheet, gradientFill );
            else if ( emptyFill != null )
                spPr.Group2.NoFill = To_CT_NoFillProperties( sheet, emptyFill );

            if ( igLine != null )
                spPr.Ln = To_CT_LineProperties_DML( sheet, igLine, igLineStyle );

            spPr.Group3.EffectLst = new global::Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList();

            return spPr;
        }

        #endregion // Shape properties

        #region Title, trendlines, labels and markers

        /// <summary>
        /// Returns null for a missing title; otherwise builds the same layout, shape, text and
        /// text-property pieces that Save builds for the chart title. Axis titles go through here.
        /// </summary>
        public static Chart.CT_Title To_CT_Title( Sheet sheet, ChartNamespace.ChartTitle igTitle )
        {
            if ( igTitle == null )
                return null;

            CT_TextBodyProperties_DML bodyPr = To_CT_TextBodyProperties_DML( sheet, igTitle.Rotation,
                igTitle.HorizontalOverflow, igTitle.VerticalOverflow, igTitle.TextDirection, igTitle.WrapText, igTitle.VerticalAlignment );

            Chart.CT_Title title = new Chart.CT_Title
            {
                Overlay = igTitle.Overlay,
                Layout = To_CT_Layout( sheet, igTitle.Position, igTitle.Left, igTitle.Top, null, null, inside: false, edgeMode: true ),
                SpPr = To_CT_ShapeProperties_DML( sheet, igTitle.Fill, igTitle.Border, null ),
                Tx = To_CT_Tx( sheet, bodyPr, igTitle.DefaultFont, null, igTitle.Text, igTitle.ReadingOrder, igTitle.FormulaInternal ),
                TxPr = To_CT_TxPr( sheet, bodyPr, igTitle.DefaultFont, null, igTitle.ReadingOrder )
            };

            return title;
        }

        /// <summary>
        /// Backward and forward values of 0 are left out, and the intercept only when set. The
        /// label's layout is built with edgeMode false, unlike other labels, and its shape
        /// properties only when it has a fill or border.
        /// </summary>
        public static Chart.CT_Trendline To_CT_Trendline( Sheet sheet, ChartNamespace.Trendline igTrendline )
        {
            if ( igTrendline == null )
                return null;

            Chart.CT_Trendline trendline = new Chart.CT_Trendline
            {
                TrendlineType = new Chart.CT_TrendlineType { Val = Chart.DMLChartExtensions.To_ST_TrendlineType( igTrendline.TrendlineType ) }
            };

            trendline.Backward = igTrendline.Backward == 0 ? null : new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Double { Val = igTrendline.Backward };
            trendline.Forward = igTrendline.Forward == 0 ? null : new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Double { Val = igTrendline.Forward };
            trendline.Name = igTrendline.Name;

            if ( igTrendline.Intercept != null )
                trendline.Intercept = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Double { Val = igTrendline.Intercept.Value };

            ChartNamespace.TrendlineLabel label = igTrendline.Label;
            if ( label != null )
            {
                Chart.CT_TrendlineLbl trendlineLbl = new Chart.CT_TrendlineLbl();
                // With edgeMode false, a custom label position writes X and Y without edge modes,
                // so the coordinates are not marked as edge positions.
                trendlineLbl.Layout = To_CT_Layout( sheet, label.Position, label.Left, label.Top, null, null, inside: false, edgeMode: false );

                if ( !string.IsNullOrEmpty( label.NumberFormat ) )
                    trendlineLbl.NumFmt = To_CT_NumFmt( label );

                CT_TextBodyProperties_DML bodyPr = To_CT_TextBodyProperties_DML( sheet, label.Rotation,
                    label.HorizontalOverflow, label.VerticalOverflow, label.TextDirection, label.WrapText, label.VerticalAlignment );

                trendlineLbl.Tx = To_CT_Tx( sheet, bodyPr, label.DefaultFont, null, label.Text, label.ReadingOrder, label.FormulaInternal );
                trendlineLbl.TxPr = To_CT_TxPr( sheet, bodyPr, label.DefaultFont, null, label.ReadingOrder );

                if ( label.Fill != null || label.Border != null )
                    trendlineLbl.SpPr = To_CT_ShapeProperties_DML( sheet, label.Fill, label.Border, null );

                trendline.TrendlineLbl = trendlineLbl;
            }

            // Both flags are false when there is no label, so the equation and R-squared can only
            // be shown through a trendline label.
            trendline.DispEq = label != null && label.DisplayEquation;
            trendline.DispRSqr = label != null && label.DisplayRSquared;

            // The period is written only for moving averages and the order only for polynomials,
            // each narrowed to byte; other trendline types write neither.
            switch ( igTrendline.TrendlineType )
            {
                case ChartNamespace.TrendlineType.MovingAverage:
                    trendline.Period = new Chart.CT_Period { Val = (byte)igTrendline.Period };
                    break;

                case ChartNamespace.TrendlineType.Polynomial:
                    trendline.Order = new Chart.CT_Order { Val = (byte)igTrendline.Order };
                    break;
            }

            if ( igTrendline.Line != null )
            {
                trendline.SpPr = new CT_ShapeProperties_DML();
                ChartNamespace.BorderLineStyle lineStyle = Chart.DMLChartExtensions.ToBorderLineStyle( igTrendline.Line.LineStyle );
                trendline.SpPr.Ln = To_CT_LineProperties_DML( sheet, igTrendline.Line, lineStyle );
            }

            return trendline;
        }

        public static List<Chart.CT_Trendline> To_CT_Trendline_List( Sheet sheet, ChartNamespace.Series igSeries )
        {
            // Returns null, not an empty list, when the series has no trendlines; entries that
            // come back null from To_CT_Trendline are not added.
            if ( igSeries == null || !igSeries.HasTrendlines )
                return null;

            // Trendlines are not serialized for 3D charts
            WorksheetChart chart = igSeries.Chart;
            if ( chart != null && WorksheetChart.Is3D( chart.ChartType ) )
                return null;

            List<Chart.CT_Trendline> trendlines = new List<Chart.CT_Trendline>( igSeries.TrendlineCollection.Count );
            foreach ( ChartNamespace.Trendline igTrendline in igSeries.TrendlineCollection )
            {
                Chart.CT_Trendline trendline = To_CT_Trendline( sheet, igTrendline );
                if ( trendline != null )
                    trendlines.Add( trendline );
            }

            return trendlines;
        }

        /// <summary>
        /// Returns null when labels are hidden. Point labels come first, keyed by point index, then
        /// series-level settings and the leader-line flag. Last comes an extension with leader-line
        /// visibility, whether a labels range is used, and leader line formatting when set.
        /// </summary>
        public static Chart.CT_DLbls To_CT_DLbls( Sheet sheet, ChartNamespace.Series igSeries )
        {
            if ( igSeries == null || !igSeries.ShowDataLabels )
                return null;

            Chart.CT_DLbls dLbls = new Chart.CT_DLbls { ExtLst = new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_ExtensionList() };

            ChartNamespace.DataPointCollection points = igSeries.DataPointCollection;
            for ( int i = 0; i < points.Count; i++ )
            {
                ChartNamespace.DataPoint igPoint = points[i];
                if ( igPoint.DataLabel != null )
                {
                    Chart.CT_DLbl dLbl = To_CT_DLbl( igPoint.DataLabel, igSeries, i, sheet );
                    dLbls.DLbl.Add( dLbl );
                }
            }

            ChartNamespace.SeriesDataLabels dataLabels = igSeries.DataLabels;
            if ( dataLabels != null )
                ChartSerializerExtensions.InitializeFrom( dLbls.Group.Group, dataLabels, igSeries, sheet );

            dLbls.Group.ShowLeaderLines = dataLabels.ShowLeaderLines;

            Chart.CT_Extension_DataLabels extension = new Chart.CT_Extension_DataLabels
            {
                Uri = "{CE6537A1-D6FC-4f65-9D91-7224C49458BB}",
                ShowLeaderLines = igSeries.DataLabels.ShowLeaderLines,
                ShowDataLabelsRange = !string.IsNullOrEmpty( dataLabels.DataLabelsRangeString )
            };

            if ( igSeries.LeaderLines != null )
                extension.LeaderLines = To_CT_ChartLines( sheet, igSeries.Chart, igSeries.LeaderLines );

            dLbls.ExtLst.List.Add( extension );

            return dLbls;
        }

        /// <summary>
        /// Idx is the data point index. Custom text is written only when the label has Text, using
        /// the resolved default font and the label's own rotation, overflow, direction and wrap
        /// settings.
        /// </summary>
        public static Chart.CT_DLbl To_CT_DLbl( ChartNamespace.DataLabel igLabel, ChartNamespace.Series igSeries, int index, Sheet sheet )
        {
            Chart.CT_DLbl dLbl = new Chart.CT_DLbl();
            dLbl.Idx = (uint)index;

            ChartSerializerExtensions.InitializeFrom( dLbl.Group.Group, igLabel, igSeries, sheet );

            // Position is written as a manual layout only when Left or Top is positive, so a label
            // at 0, 0 keeps automatic placement.
            if ( igLabel.Left > 0 || igLabel.Top > 0 )
            {
                dLbl.Group.Layout = new Chart.CT_Layout
                {
                    ManualLayout = new Chart.CT_ManualLayout { X = igLabel.Left, Y = igLabel.Top }
                };
            }

            Chart.CT_Layout extensionLayout = null;
            if ( igLabel.Width > 0 || igLabel.Height > 0 )
            {
                extensionLayout = new Chart.CT_Layout
                {
                    ManualLayout = new Chart.CT_ManualLayout { W = igLabel.Width, H = igLabel.Height }
                };
            }

            bool showDataLabelsRange = !string.IsNullOrEmpty( igSeries.DataLabels.DataLabelsRangeString );
            if ( extensionLayout != null || showDataLabelsRange )
            {
                dLbl.ExtLst = new List<global::Infragistics.Documents.Excel.Serialization.XLSX.CT_Extension>();
                Chart.CT_Extension_DataLabels extension = new Chart.CT_Extension_DataLabels
                {
                    Layout = extensionLayout,
                    ShowDataLabelsRange = showDataLabelsRange
                };
                dLbl.ExtLst.Add( extension );
            }

            if ( igLabel.Text != null )
            {
                CT_TextBodyProperties_DML bodyPr = To_CT_TextBodyProperties_DML( sheet, igLabel.Rotation,
                    igLabel.HorizontalOverflow, igLabel.VerticalOverflow, igLabel.TextDirection, igLabel.WrapText, null );

                dLbl.Group.Tx = To_CT_Tx( sheet, bodyPr, igLabel.DefaultFontResolved, null, igLabel.Text, igLabel.ReadingOrder, igLabel.FormulaInternal );
            }

            return dLbl;
        }

        /// <summary>
        /// Returns null when nothing about the marker differs from automatic: the style is still
        /// Automatic after substitution and there is no size, fill or border. Example: a chart type
        /// with an explicit marker style turns Automatic into that style, so a marker element is
        /// written with no other settings. Size is narrowed to byte.
        /// </summary>
        public static Chart.CT_Marker_Chart To_CT_Marker_Chart( Sheet sheet, ChartNamespace.MarkerStyle markerStyle, int? markerSize,
            ChartNamespace.ChartFillBase markerFill, ChartNamespace.ChartBorder markerBorder, ChartNamespace.ChartType? chartType )
        {
            Chart.CT_Marker_Chart marker = null;

            ChartNamespace.MarkerStyle? explicitMarkerStyle = null;
            if ( chartType != null )
                explicitMarkerStyle = WorksheetChart.GetExplicitMarkerStyle( chartType.Value );

            if ( markerStyle == ChartNamespace.MarkerStyle.Automatic && explicitMarkerStyle != null )
                markerStyle = explicitMarkerStyle.Value;

            bool hasMarkerSettings = markerStyle != ChartNamespace.MarkerStyle.Automatic
                || markerSize != null
                || markerFill != null
                || markerBorder != null;

            if ( hasMarkerSettings )
            {
                marker = new Chart.CT_Marker_Chart
                {
                    SpPr = To_CT_ShapeProperties_DML( sheet, markerFill, markerBorder, null )
                };

                if ( markerSize != null )
                    marker.Size = new Chart.CT_MarkerSize { Val = (byte)markerSize.Value };

                if ( markerStyle != ChartNamespace.MarkerStyle.Automatic )
                    marker.Symbol = new Chart.CT_MarkerStyle { Val = Chart.DMLChartExtensions.To_ST_MarkerStyle( markerStyle ) };
            }

            return marker;
        }

        /// <summary>
        /// Returns null for a missing label; otherwise the label's format is written, with General
        /// standing in for an empty code.
        /// </summary>
        public static Chart.CT_NumFmt_Chart To_CT_NumFmt( ChartNamespace.ChartLabelBase label )
        {
            if ( label == null )
                return null;

            return To_CT_NumFmt( label.NumberFormat, label.NumberFormatLinked, false );
        }

        /// <summary>
        /// Empty format codes become General, unless allowNull is set; in that case null is
        /// returned and the caller writes no numFmt element.
        /// </summary>
        public static Chart.CT_NumFmt_Chart To_CT_NumFmt( string formatCode, bool sourceLinked, bool allowNull = false )
        {
            if ( string.IsNullOrEmpty( formatCode ) )
            {
                if ( allowNull )
                    return null;

                formatCode = "General";
            }

            return new Chart.CT_NumFmt_Chart { FormatCode = formatCode, SourceLinked = sourceLinked };
        }

        /// <summary>
        /// Returns null when there are no up/down bars. The gap width is narrowed to ushort, and
        /// the up and down bar elements are both written from the fill and border of UpBar and
        /// DownBar.
        /// </summary>
        public static Chart.CT_UpDownBars To_CT_UpDownBars( ChartNamespace.UpDownBars igUpDownBars, Sheet sheet )
        {
            if ( igUpDownBars == null )
                return null;

            Chart.CT_UpDownBars upDownBars = new Chart.CT_UpDownBars
            {
                GapWidth = new Chart.CT_GapAmount { Val = (ushort)igUpDownBars.GapWidth }
            };

            ChartNamespace.UpDownBar upBar = igUpDownBars.UpBar;
            ChartNamespace.UpDownBar downBar = igUpDownBars.DownBar;

            upDownBars.UpBars = new Chart.CT_UpDownBar { SpPr = To_CT_ShapeProperties_DML( sheet, upBar.Fill, upBar.Border, null ) };
            upDownBars.DownBars = new Chart.CT_UpDownBar { SpPr = To_CT_ShapeProperties_DML( sheet, downBar.Fill, downBar.Border, null ) };

            return upDownBars;
        }

        #endregion // Title, trendlines, labels and markers

        /// <summary>
        /// Example: axes with ids category 1, value 2 and series 3 give [1, 2] by default and [1,
        /// 2, 3] with excludeSeriesAxis false. Passing axisGroup keeps only axes in that group, in
        /// list order.
        /// </summary>
        internal static List<global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt> ToAxIdList( List<ChartNamespace.Axis> axes, 
            ChartNamespace.AxisGroup? axisGroup = null, bool excludeSeriesAxis = true )
        {
            List<global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt> list = new List<global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt>();
            for ( int i = 0; i < axes.Count; i++ )
            {
                ChartNamespace.Axis axis = axes[i];

                if ( excludeSeriesAxis && axis.Type == ChartNamespace.AxisType.SeriesAxis )
                    continue;

                if ( axisGroup == null || axis.AxisGroup == axisGroup.Value )
                {
                    list.Add( new global::Infragistics.Documents.Excel.Serialization.XLSX.CT_UnsignedInt { Val = (uint)axis.AxisID } );
                }
            }

            return list;
        }

        #endregion // Methods
    }
}
