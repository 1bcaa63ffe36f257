/*
 * Builds the chartex XML object tree for a worksheet chart and passes it to a part manager to be
 * written out. The chart kinds handled are box and whisker, histogram, pareto, waterfall, funnel,
 * treemap, sunburst and region map. Save first checks that the chart's series match its chart
 * type. It then builds the data section, giving each series with explicit values a numbered entry
 * that holds reference names looked up in the save manager's ChartExNamedReferenceMap. The series
 * elements built afterwards point back at those entries by id. The order matters: chart data must
 * exist before series are converted, and every series must exist before owner indices are linked.
 */
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Serializes the various Chart Ex Charts
    /// </summary>
    internal class ChartExSerializer
    {
        /// <summary>
        /// Constructor for this serialized
        /// </summary>
        /// <param name="sheet"></param>
        public ChartExSerializer( Sheet sheet )
        {
            // The sheet supplies the workbook that Save needs, and it is passed to every shape and
            // text conversion so that colors and fonts resolve against it.
            this.Sheet = sheet;
        }

        /// <summary>
        /// The sheet that will have the chart
        /// </summary>
        public Sheet Sheet { get; private set; }

        /// <summary>
        /// Saves the Chart to the Chart Part Manager
        /// </summary>
        /// <param name="igChart">
        /// The workbook object model chart
        /// </param>
        /// <param name="partManager">
        /// The part Manager that will serialize the Chart xml
        /// </param>
        /// <param name="saveManager">
        /// The save manager to use
        /// </param>
        /// <param name="writer">
        /// The xml writer being used
        /// </param>
        public void Save( WorksheetChart igChart, XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer )
        {
            // A null chart writes nothing, so the part stays empty rather than raising an error.
            if( igChart == null )
                return;

            // The check runs before any object is built, so a chart whose series do not match its
            // type throws here even when the sheet has no workbook and the method would otherwise
            // return quietly.
            this.VerifySeries( igChart );

            var sheet = this.Sheet;
            // When there is no sheet or no workbook, nothing is saved and no error is raised.
            var wb = sheet?.Workbook;
            if( wb == null )
                return;

            // the ChartExSpace object model
            var chartSpace = new CT_ChartSpaceEx();

            // serialize and the data references
            var namedRefs = saveManager.ChartExNamedReferenceMap;
            // The data section is built before any series because To_CT_Series reads
            // chartData.DataBySeries to find each series' data id. If the order were reversed,
            // series would lose their dataId element.
            chartSpace.ChartData = To_CT_ChartData( igChart, namedRefs );

            // internal chart/plotArea stuff
            chartSpace.Chart = new CT_ChartEx();

            if( igChart.ChartTitle != null )
                chartSpace.Chart.Title = To_CT_ChartTitle( igChart.ChartTitle, sheet );


            // The plot area region has to exist before either the plot surface or the series are
            // attached to it further down.
            chartSpace.Chart.PlotArea = new CT_PlotAreaEx();
            chartSpace.Chart.PlotArea.PlotAreaRegion = new CT_PlotAreaRegion();

            // chart area / plot area settings
            Charts.ChartFillBase chartAreaFill = igChart.ChartArea.Fill;
            Charts.ChartBorder chartAreaBorder = igChart.ChartArea.Border;
            // Shape properties are emitted only when a fill or a border is set, so a chart area
            // with neither produces no spPr element at all.
            if( chartAreaFill != null || chartAreaBorder != null )
                chartSpace.SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, chartAreaFill, chartAreaBorder, null );

            Charts.ChartFillBase plotAreaFill = igChart.PlotArea.Fill;
            Charts.ChartBorder plotAreaBorder = igChart.PlotArea.Border;
            if( plotAreaFill != null || plotAreaBorder != null )
            {
                var plotSurface = new CT_PlotSurface
                {
                    SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, plotAreaFill, plotAreaBorder, null )
                };
                chartSpace.Chart.PlotArea.PlotAreaRegion.PlotSurface = plotSurface;
            }

            // external chart settings / non-plot area settings
            if( igChart.Legend != null )
                chartSpace.Chart.Legend = To_CT_LegendEx( igChart.Legend, sheet );

            // The returned series already carry their data ids and owner links, so they are simply
            // appended in the order the dictionary enumerates them.
            IEnumerable<CT_Series> commonSeriesElements = To_CT_Series_List( igChart, chartSpace.ChartData, sheet, saveManager );
            foreach( var serEle in commonSeriesElements )
                chartSpace.Chart.PlotArea.PlotAreaRegion.Series.Add( serEle );

            // the axis settings
            chartSpace.Chart.PlotArea.Axes.InitializeFrom( igChart, sheet, saveManager );

            // write to the package
            chartSpace.Save( partManager, saveManager, writer, "http://schemas.microsoft.com/office/drawing/2014/chartex/chartSpace" );
        }

        #region To_CT_Series_List static

        /// <summary>
        /// Works in two passes. The first pass converts every series and records it by its model
        /// object, with SerializationIndex equal to its position in SeriesCollection. The second
        /// pass links owned series to their owners, which cannot happen in one pass because an
        /// owner may come later in the collection. For example, if series 1 is owned by series 0,
        /// series 1 receives OwnerIdx 0.
        /// </summary>
        private static IEnumerable<CT_Series> To_CT_Series_List( WorksheetChart igChart, CT_ChartData chartData, Sheet sheet, WorkbookSaveManager saveManager )
        {
            #region Sample

            //        <cx:series layoutId="boxWhisker" uniqueId="{2173268C-E1A9-3041-9FBD-11C879BE71AF}">
            //          <cx:tx>
            //            <cx:txData>
            //              <cx:f>_xlchart.v5.25</cx:f>
            //              <cx:v>Column1</cx:v>
            //            </cx:txData>
            //          </cx:tx>
            //          <cx:spPr>
            //            <a:ln>
            //              <a:solidFill>
            //                <a:schemeClr val="accent1"/>
            //              </a:solidFill>
            //            </a:ln>
            //          </cx:spPr>
            //          <cx:dataId val="0"/>
            //          <cx:layoutPr>
            //            <cx:visibility meanLine="1" outliers="1" />
            //          </cx:layoutPr>
            //        </cx:series>
            //        <cx:series layoutId="boxWhisker" uniqueId="{0F039B7F-236D-49A3-BA37-19C567475F92}">
            //          <cx:tx>
            //            <cx:txData>
            //              <cx:f>_xlchart.v5.20</cx:f>
            //              <cx:v>Column2</cx:v>
            //            </cx:txData>
            //          </cx:tx>
            //          <cx:spPr>
            //            <a:ln>
            //              <a:solidFill>
            //                <a:schemeClr val="accent2"/>
            //              </a:solidFill>
            //            </a:ln>
            //          </cx:spPr>
            //          <cx:dataId val="1"/>
            //          <cx:layoutPr>
            //            <cx:visibility meanLine="1" outliers="1" />
            //          </cx:layoutPr>
            //        </cx:series>

            #endregion // Sample

            var igSeriesDict = new Dictionary<Series, CT_Series>();
            for( int i = 0; i < igChart.SeriesCollection.Count; ++i )
            {
                Series igSeries = igChart.SeriesCollection[i];
                CT_Series series = To_CT_Series( igSeries, i, chartData, sheet, saveManager );
                igSeriesDict.Add( igSeries, series );
            }

            foreach( Series igSeries in igChart.SeriesCollection )
            {
                if( igSeries.OwningSeries != null )
                {
                    // Both the series and its owner must have been converted in the first pass; if
                    // the owner is not in this chart's collection, no owner index is written.
                    if( igSeriesDict.TryGetValue( igSeries, out CT_Series s ) && igSeriesDict.TryGetValue( igSeries.OwningSeries, out CT_Series ownSeries ) )
                    {
                        if( s != null && ownSeries != null )
                            s.OwnerIdx = (uint)ownSeries.SerializationIndex;
                    }
                }
            }

            return igSeriesDict.Values;
        }

        /// <summary>
        /// Serializes a Workbook object model Series to a serializable xml based series
        /// </summary>
        /// <param name="igSeries"></param>
        /// <param name="index"></param>
        /// <param name="chartData"></param>
        /// <param name="sheet"></param>
        /// <param name="saveManager"></param>
        /// <returns></returns>
        private static CT_Series To_CT_Series( Series igSeries, int index, CT_ChartData chartData, Sheet sheet, WorkbookSaveManager saveManager )
        {
            // A null series yields null, which the caller stores as a dictionary value.
            if( igSeries == null )
                return null;

            WorksheetChart igChart = igSeries.Chart;

            // find the index in the references for this series
            uint? dataIdx = null;
            // Only series that had explicit X values or values received an entry in
            // To_CT_ChartData. Series without one get no dataId element.
            if( chartData.DataBySeries.TryGetValue( igSeries, out var data ) )
                dataIdx = data.Id;

            var series = new CT_Series
            {
                LayoutId = igSeries.ChartType.To_ST_SeriesLayout(),
                SerializationIndex = index,
            };

            // The id is the entry's position in the data list, not the series index. With three
            // series where only the second and third have values, their ids are 0 and 1.
            if( dataIdx.HasValue )
            {
                series.DataId = new CT_DataId
                {
                    Val = dataIdx.Value
                };
            }

            // give it one or none Axis depending on the layout
            ST_AxisId? axisId = GetAxisId( igSeries, igChart );
            // At most one axis id is added. GetAxisId returns a value only for the chart types
            // listed in its switch.
            if( axisId.HasValue )
                series.AxisIds.Add( axisId.Value );

            SeriesName igTitle = igSeries.Name;
            // The series name is written only as a reference. A name without a formula, or one
            // whose formula has no entry in the named reference map, leaves the series with no tx
            // element.
            if( igTitle != null && igTitle._formula != null )
            {
                if( saveManager.ChartExNamedReferenceMap.TryGetValue( (Formula)igTitle._formula, out string refName ) )
                {
                    series.Tx = new CT_Text
                    {
                        TxData = new CT_TextData
                        {
                            F = new CT_Formula
                            {
                                Dir = ST_FormulaDirection.col,
                                Value = refName
                            }
                        }
                    };
                }
            }

            // hook up the shape properties
            ChartFillBase fill = igSeries.Fill;
            // The outline is taken from Line for chart types that ChartExDeserializer.UsesLineFill
            // reports as line based, and from Border otherwise. Either way it becomes the ln of
            // the same spPr.
            ChartLineBase lineSerStyle = null;
            //The linefill serializes to border since both use a ln, that's what Excel actually does
            if( ChartExDeserializer.UsesLineFill( igSeries.ChartType ) )
                lineSerStyle = igSeries.Line;
            else
                lineSerStyle = igSeries.Border;

            if( fill != null || lineSerStyle != null )
                series.SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, fill, lineSerStyle );

            // This can be null for Funnel, and the series then has no layoutPr. For RegionMap it
            // is an empty object, which SerializeGeoMapSettings fills in afterwards.
            series.LayoutPr = To_CT_SeriesLayoutProperties( igSeries, igChart.ChartType, sheet );

            // Only points with their own fill or border get a dPt entry. The Idx is the point's
            // position in DataPointCollection, so a sparse set such as points 0 and 3 yields Idx 0
            // and 3.
            for( var pointIdx = 0; pointIdx < igSeries.DataPointCollection.Count; ++pointIdx )
            {
                DataPoint dp = igSeries.DataPointCollection[ pointIdx ];
                if( dp.Fill != null || dp.Border != null )
                {
                    var dataPoint = new CT_DataPoint
                    {
                        Idx = (uint)pointIdx,
                        SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, dp.Fill, dp.Border )
                    };
                    series.DataPoints.Add( dataPoint );
                }
            }

            //Data Labels add labels when there are some specified
            if(igSeries.ShowDataLabels )
            {
                var dataLabels = igSeries.DataLabels;
                series.DataLabels = new CT_DataLabels()
                {
                    Pos = igSeries.DataLabels.LabelPosition.ResolveForChartType( igSeries.ChartType ).To_ST_DataLabelPos(),
                    NumFmt = To_CT_NumberFormat( dataLabels.NumberFormat, dataLabels.NumberFormatLinked ),
                    Visibility = To_CT_DataLabelVisibilities( dataLabels ),
                    Separator = dataLabels.Separator
                };

                // Serialize Label Text Options
                {
                    CT_TextBodyProperties_DML bodyPropertyGroup = ChartSerializer.To_CT_TextBodyProperties_DML( sheet, dataLabels.Rotation, dataLabels.HorizontalOverflow, dataLabels.VerticalOverflow, dataLabels.TextDirection, dataLabels.WrapText, dataLabels.VerticalAlignment );
                    // Text properties are written every time labels are shown, using whatever body
                    // properties the helper returned for the label settings.
                    series.DataLabels.TxPr = ChartSerializer.To_CT_TxPr( sheet, bodyPropertyGroup, dataLabels.DefaultFont, null, dataLabels.ReadingOrder );
                }

                if( dataLabels.Fill != null || dataLabels.Border != null )
                    series.DataLabels.SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, dataLabels.Fill, dataLabels.Border );

                // The list is created only when the first deleted label is found, so a series with
                // no deleted labels allocates nothing and adds no hidden entries.
                List<int> hiddenDataLabels = null;
                //Determine hidden data labels
                for( var pointIdx = 0; pointIdx < igSeries.DataPointCollection.Count; ++pointIdx )
                {
                    DataPoint dp = igSeries.DataPointCollection[ pointIdx ];
                    DataLabel dataLabel = dp.DataLabel;
                    if( dataLabel != null && dataLabel.IsDeleted )
                    {
                        if( hiddenDataLabels == null )
                            hiddenDataLabels = new List<int>();

                        hiddenDataLabels.Add( pointIdx );
                    }
                }

                if( hiddenDataLabels != null && hiddenDataLabels.Count > 0 )
                {
                    foreach( var idx in hiddenDataLabels )
                    {
                        // Each deleted label becomes a hidden entry keyed by its point position.
                        // For example, deleted labels on points 1 and 4 produce Idx 1 and Idx 4.
                        var hiddenLabel = new CT_DataLabelHidden()
                        {
                            Idx = (uint)idx,
                        };
                        series.DataLabels.HiddenDataLabels.Add( hiddenLabel );
                    }
                }

                //Now serialize each data label
                for( var pointIdx = 0; pointIdx < igSeries.DataPointCollection.Count; ++pointIdx )
                {
                    DataPoint dp = igSeries.DataPointCollection[ pointIdx ];
                    DataLabel dataLabel = dp.DataLabel;
                    // Every point with a non-null DataLabel is written here, whether or not it was
                    // also listed as hidden above.
                    if( dataLabel != null )
                    {
                        CT_DataLabel dstDataLabel = To_CT_DataLabel( dataLabel, igSeries, pointIdx, sheet );
                        series.DataLabels.DataLabels.Add( dstDataLabel );
                    }
                }
            }

            //Serialize map options
            if( igSeries.ChartType == ChartType.RegionMap )
            {
                // Only region map series get geography settings. This relies on their layout
                // properties being a non-null empty object.
                SerializeGeoMapSettings( igSeries, series, sheet, saveManager );
            }

            return series;
        }

        /// <summary>
        /// Fills the series layout properties with map settings. When the series has none, the
        /// defaults from GeographicMapSettings.CreateDefault are used. The geocache is written with
        /// a clear element and no binary data, and projection and mapped area are added only when
        /// set. Color settings add valueColors for whichever of minimum, midpoint and maximum are
        /// non-null. The caller must guarantee that series.LayoutPr is not null.
        /// </summary>
        private static void SerializeGeoMapSettings( Series igSeries, CT_Series series, Sheet sheet, WorkbookSaveManager saveManager )
        {
            if( igSeries == null || series == null )
                return;

            GeographicMapSettings settings = igSeries.GeographicMapSettings;
            if( settings == null )
                settings = GeographicMapSettings.CreateDefault();

            //Geography
            var geography = new CT_Geography()
            {
                Attribution = settings.Attribution,
                CultureLanguage = settings.CultureLanguage,
                CultureRegion = settings.CultureRegion,
                GeoCache = new CT_GeoCache()
                {
                    Binary = null, //Always null -No geo-binary data
                    Clear = new CT_Clear(), //We won't cache by ourselves
                    Provider = settings.Provider,
                }
            };

            // Unset projection and area leave the corresponding attributes out rather than writing
            // a default value.
            if( settings.Projection.HasValue )
                geography.ProjectionType = settings.Projection.Value.To_ST_GeoProjectionType();
            if( settings.Area.HasValue )
                geography.ViewedRegionType = settings.Area.Value.To_ST_GeoMappingLevel();

            series.LayoutPr.RegionLabelLayout = new CT_RegionLabelLayout()
            {
                Val = settings.Labels.To_ST_RegionLabelLayout(),
            };

            //Colors
            if( settings.Colors != null )
            {


                // For diverging colors, valueColorPositions is written with a count of 3, which
                // covers the minimum, midpoint and maximum stops.
                if( settings.Colors.SeriesColor == GeographicMapSeriesColor.Diverging )
                {
                    //Need to set one because Excel doesn't recognize we're using diverging colors otherwise
                    series.ValueColorPositions = new CT_ValueColorPositions()
                    {
                        Count = 3,
                    };
                }

                WorkbookColorInfo min = settings.Colors.Minimum;
                WorkbookColorInfo mid = settings.Colors.Midpoint;
                WorkbookColorInfo max = settings.Colors.Maximum;
                // The valueColors element is created only when at least one stop is set, and each
                // stop is then added independently. For example, setting only a maximum writes
                // just a maxColor.
                if( min != null || mid != null || max != null )
                {
                    series.ValueColors = new CT_ValueColors();

                    if( min != null )
                    {
                        series.ValueColors.MinColor = new CT_SolidColorFillProperties();

                        series.ValueColors.MinColor.Group.InitializeFrom( min, sheet );
                    }
                    if( mid != null )
                    {
                        series.ValueColors.MidColor = new CT_SolidColorFillProperties();

                        series.ValueColors.MidColor.Group.InitializeFrom( mid, sheet );
                    }
                    if( max != null )
                    {
                        series.ValueColors.MaxColor = new CT_SolidColorFillProperties();

                        series.ValueColors.MaxColor.Group.InitializeFrom( max, sheet );
                    }
                }
            }

            series.LayoutPr.Geography = geography;
        }

        /// <summary>
        /// Chooses from the chart's type, not the series' own type. For box and whisker, funnel,
        /// pareto, histogram and waterfall charts, the series' axis id is returned. For region map
        /// and every other type the result is null, so the series lists no axis.
        /// </summary>
        private static ST_AxisId? GetAxisId( Series igSeries, WorksheetChart igChart )
        {
            int? axisId = null;
            switch( igChart.ChartType )
            {
                case ChartType.BoxAndWhisker:
                case ChartType.Funnel:
                case ChartType.Pareto:
                case ChartType.Histogram:
                case ChartType.Waterfall:
                    // The AxisID is narrowed to uint when the result is built below. For the chart
                    // types in this group, the axis is dereferenced without a null check.
                    axisId = igSeries.Axis.AxisID; // category axis
                    break;
                case ChartType.RegionMap:
                    //Let Excel just figure it out on its own
                    break;
                default:
                    break;
            }

            if( axisId.HasValue )
            {
                return new ST_AxisId
                {
                    Value = (uint)axisId.Value
                };
            }

            return null;
        }

        /// <summary>
        /// Both values are copied as given. A null format code passes straight through into
        /// FormatCode.
        /// </summary>
        private static CT_NumberFormat To_CT_NumberFormat( string format, bool sourceLinked )
        {
            return new CT_NumberFormat
            {
                FormatCode = format,
                SourceLinked = sourceLinked
            };
        }

        /// <summary>
        /// Builds one per-point label. Idx is the point's position, the position is resolved
        /// against the series' chart type, and spPr is written only when a fill or border is set.
        /// Text body properties always receive a shape autofit when they exist. The rich text,
        /// including the label's own Text, goes into TxPr with an empty list style attached.
        /// </summary>
        private static CT_DataLabel To_CT_DataLabel( DataLabel igDataLabel, Series igSeries, int index, Sheet sheet )
        {
            if( igDataLabel == null )
                return null;

            var dataLabel = new CT_DataLabel()
            {
                Idx = (uint)index,
                Pos = igDataLabel.LabelPosition.ResolveForChartType( igSeries.ChartType ).To_ST_DataLabelPos(),
                NumFmt = To_CT_NumberFormat( igDataLabel.NumberFormat, igDataLabel.NumberFormatLinked ),
                Visibility = To_CT_DataLabelVisibilities( igDataLabel ),
                Separator = igDataLabel.Separator,
            };
            ChartFillBase fill = igDataLabel.Fill;
            ChartBorder border = igDataLabel.Border;
            if( fill != null || border != null )
                dataLabel.SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, fill, border );

            // text properties of the label
            CT_TextBodyProperties_DML bodyPropertyGroup = ChartSerializer.To_CT_TextBodyProperties_DML( sheet, igDataLabel.Rotation, igDataLabel.HorizontalOverflow, igDataLabel.VerticalOverflow, igDataLabel.TextDirection, igDataLabel.WrapText, igDataLabel.VerticalAlignment );
            // The autofit is added only when the helper produced body properties; a null group
            // leaves the label without one.
            if( bodyPropertyGroup != null )
                bodyPropertyGroup.Group1.SpAutoFit = new CT_TextShapeAutofit();

            // the main text body which directly has the
            dataLabel.TxPr = ChartSerializer.To_CT_TextBody_DML( bodyPropertyGroup, igDataLabel.DefaultFont, igDataLabel.Text, igDataLabel.ReadingOrder, sheet, null, false );
            // An empty list style is attached only when a text body was produced.
            if( dataLabel.TxPr != null )
                dataLabel.TxPr.LstStyle = new CT_TextListStyle_DML();

            return dataLabel;
        }

        /// <summary>
        /// Maps each ExcelDefaultableBoolean to an optional flag. Default leaves the flag unset,
        /// True writes true and False writes false.
        /// </summary>
        private static CT_DataLabelVisibilities To_CT_DataLabelVisibilities( DataLabel igDataLabel )
        {
            if( igDataLabel == null )
                return null;

            var igSeriesDataLabels = igDataLabel as SeriesDataLabels;
            // A series-level label set always gets a visibilities object, even an empty one. A
            // single point label with all three flags at Default returns null instead.
            if( ( igSeriesDataLabels == null )
                && ( igDataLabel.ShowCategoryName == ExcelDefaultableBoolean.Default )
                && ( igDataLabel.ShowSeriesName == ExcelDefaultableBoolean.Default )
                && ( igDataLabel.ShowValue == ExcelDefaultableBoolean.Default ) )
            {
                //A single data label that sets none of the visibilities has nothing to serialize here
                return null;
            }

            var visibilities = new CT_DataLabelVisibilities();

            // hook up values only if they're set on the datalabel
            if( igDataLabel.ShowCategoryName != ExcelDefaultableBoolean.Default )
                visibilities.CategoryName = igDataLabel.ShowCategoryName == ExcelDefaultableBoolean.True;

            if( igDataLabel.ShowSeriesName != ExcelDefaultableBoolean.Default )
                visibilities.SeriesName = igDataLabel.ShowSeriesName == ExcelDefaultableBoolean.True;

            if( igDataLabel.ShowValue != ExcelDefaultableBoolean.Default )
                visibilities.Value = igDataLabel.ShowValue == ExcelDefaultableBoolean.True;

            return visibilities;
        }

        /// <summary>
        /// Switches on the series' chart type. Box and whisker gets visibility flags and a quartile
        /// method. Clustered column gets either binning or aggregation. Treemap gets parent label
        /// layout, and waterfall gets connector lines and subtotals. Funnel returns null, and every
        /// other type, including pareto, histogram, sunburst and region map, returns an empty
        /// object.
        /// </summary>
        private static CT_SeriesLayoutProperties To_CT_SeriesLayoutProperties( Series igSeries, ChartType chartChartType, Sheet sheet )
        {
            var layoutProperties = new CT_SeriesLayoutProperties();

            switch( igSeries.ChartType )
            {
                case ChartType.BoxAndWhisker:
                    {
                        var bawSettings = igSeries.BoxAndWhiskerSettings;
                        // Missing box and whisker settings fall back to: no mean line, mean
                        // markers shown, inner points hidden, outliers shown.
                        bool showLine = bawSettings?.ShowMeanLine ?? false; //defaults
                        bool showMeanMarker = bawSettings?.ShowMeanMarkers ?? true;//defaults
                        bool showNonOutlierPoints = bawSettings?.ShowInnerPoints ?? false;//defaults
                        bool showOutliers = bawSettings?.ShowOutlierPoints ?? true;//defaults

                        layoutProperties.Visibility = new CT_SeriesElementVisibilities()
                        {
                            MeanLine = showLine,
                            MeanMarker = showMeanMarker,
                            Nonoutliers = showNonOutlierPoints,
                            Outliers = showOutliers,
                        };

                        // The quartile method is inclusive only when settings exist and ask for
                        // InclusiveMedian; anything else, including no settings, is exclusive.
                        ST_QuartileMethod quartileMethod = ( bawSettings != null && bawSettings.QuartileCalculation == QuartileCalculation.InclusiveMedian ) ? ST_QuartileMethod.inclusive : ST_QuartileMethod.exclusive;
                        layoutProperties.Statistics = new CT_Statistics()
                        {
                            QuartileMethod = quartileMethod
                        };
                    }
                    break;
                case ChartType.ColumnClustered:
                    {
                        var binningSettings = igSeries.AxisBinning;
                        // A clustered column series with binning settings is written as binned.
                        // Without them it is written as an aggregation of category values.
                        if( binningSettings != null )
                        {
                            layoutProperties.Binning = new CT_Binning();

                            //handles the interval side
                            layoutProperties.Binning.IntervalClosed = binningSettings.IntervalClosedSide == IntervalClosedSide.Left ? ST_IntervalClosedSide.l : ST_IntervalClosedSide.r;

                            if( binningSettings.BinWidth.HasValue )
                                layoutProperties.Binning.BinSize = (CT_Double)binningSettings.BinWidth.Value;

                            if( binningSettings.NumberOfBins.HasValue )
                                layoutProperties.Binning.BinCount = (CT_UnsignedInt)((uint)binningSettings.NumberOfBins.Value);

                            // An explicit threshold takes priority. Without one, the Overflow flag
                            // alone writes an automatic overflow, and when neither is set the
                            // element is left out. Underflow below follows the same rule.
                            if( binningSettings.OverflowThreshold.HasValue )
                                layoutProperties.Binning.Overflow = new ST_DoubleOrAutomatic() { Value = binningSettings.OverflowThreshold.Value };
                            else if( binningSettings.Overflow )
                                layoutProperties.Binning.Overflow = new ST_DoubleOrAutomatic();

                            if( binningSettings.UnderflowThreshold.HasValue )
                                layoutProperties.Binning.Underflow = new ST_DoubleOrAutomatic() { Value = binningSettings.UnderflowThreshold.Value };
                            else if( binningSettings.Underflow )
                                layoutProperties.Binning.Underflow = new ST_DoubleOrAutomatic();

                        }
                        else
                        {
                            layoutProperties.Aggregation = new CT_Aggregation();
                        }
                    }
                    break;
                case ChartType.Treemap:
                    // The layout is read from the series' data labels, so DataLabels is
                    // dereferenced here whether or not labels are shown.
                    layoutProperties.ParentLabelLayout = new CT_ParentLabelLayout()
                    {
                        Val = igSeries.DataLabels.ParentLabelLayout.To_ST_ParentLabelLayout()
                    };
                    break;
                case ChartType.Waterfall:
                    {
                        layoutProperties.Visibility = new CT_SeriesElementVisibilities()
                        {
                            ConnectorLines = igSeries.ShowWaterfallConnectorLines
                        };

                        //Find if any points are set as totals
                        bool hasTotals = false;
                        // The first loop only decides whether a subtotals element is needed, so a
                        // waterfall without totals writes no empty subtotals.
                        for( int i = 0; i < igSeries.DataPointCollection.Count; ++i )
                        {
                            var point = igSeries.DataPointCollection[i];
                            if( point.SetAsTotal )
                            {
                                hasTotals = true;
                                break;
                            }
                        }

                        //Add reference to any totals
                        if( hasTotals )
                        {
                            layoutProperties.Subtotals = new CT_Subtotals();
                            // Total points are recorded by position. For five points where points
                            // 2 and 4 are totals, Idx holds 2 and 4.
                            for( int i = 0; i < igSeries.DataPointCollection.Count; ++i )
                            {
                                var point = igSeries.DataPointCollection[i];
                                if( point.SetAsTotal )
                                    layoutProperties.Subtotals.Idx.Add( (uint)i );
                            }
                        }
                    }
                    break;
                case ChartType.Funnel:
                    //Needs nothing here
                    layoutProperties = null;
                    break;
                case ChartType.Pareto:
                    //Needs nothing here
                    break;
                case ChartType.Histogram:
                    //Needs nothing here
                    break;
                case ChartType.Sunburst:
                    //Needs nothing here
                    break;
            }

            return layoutProperties;
        }

        #endregion

        #region ChartTitle

        /// <summary>
        /// Builds the chart title. Overlay and the side and alignment from FromElementPosition are
        /// set first, so they are present even when InitializeTitle skips the text because the
        /// title has nothing to serialize.
        /// </summary>
        private static CT_ChartTitle To_CT_ChartTitle( ChartTitle igTitle, Sheet sheet )
        {
            if( igTitle == null )
                return null;

            var title = new CT_ChartTitle
            {
                Overlay = igTitle.Overlay
            };

            FromElementPosition( igTitle.Position, out ST_SidePos pos, out ST_PosAlign align );

            title.Pos = pos;
            title.Align = align;

            InitializeTitle( title, igTitle, sheet, false );

            return title;
        }

        /// <summary>
        /// Axis titles get no position or overlay, only the shape and text filled in by
        /// InitializeTitle. The caller receives an empty title object when the title has nothing to
        /// serialize.
        /// </summary>
        public static CT_AxisTitle To_CT_AxisTitle( ChartTitle igTitle, Sheet sheet )
        {
            if( igTitle == null )
                return null;

            var title = new CT_AxisTitle();

            InitializeTitle( title, igTitle, sheet, true );

            return title;
        }

        /// <summary>
        /// Fills in the shape properties and rich text shared by chart and axis titles. The rich
        /// text comes from the resolved default font, Text and ReadingOrder. When ShouldSerialize
        /// is false the title object is left without spPr or tx.
        /// </summary>
        private static void InitializeTitle( ChartExTitleBase title, ChartTitle igTitle, Sheet sheet, bool isAxisTitle )
        {
            if( title == null || igTitle == null )
                return;


            // As with regualar charts, if there is no text, then Excel doesn't import the title at all, 
            // so there's no reason to serialize anything. I did this check directly here because this code is 
            // misc. charts and doesn't have a common place to put this type of shared code.
            if( igTitle.ShouldSerialize() == false )
                return;

            title.SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, igTitle.Fill, igTitle.Border );
            // string items
            CT_TextBodyProperties_DML bodyPropertyGroup = ChartSerializer.To_CT_TextBodyProperties_DML( sheet, igTitle.Rotation, igTitle.HorizontalOverflow, igTitle.VerticalOverflow, igTitle.TextDirection, igTitle.WrapText, igTitle.VerticalAlignment );
            IWorkbookFont wbFont = igTitle.DefaultFontResolved;
            title.Tx = new CT_Text
            {
                Rich = ChartSerializer.To_CT_TextBody_DML( bodyPropertyGroup, wbFont, igTitle.Text, igTitle.ReadingOrder, sheet, null, false )
            };
        }

        /// <summary>
        /// Splits an element position into a side and an alignment along that side. Custom,
        /// Automatic, Top and any unlisted value keep the default of top, centered. Corner values
        /// map to min or max on the named side: TopRight gives top and max, and LeftBottom gives
        /// left and max.
        /// </summary>
        private static void FromElementPosition( ElementPosition value, out ST_SidePos pos, out ST_PosAlign align )
        {
            //Set defaults
            pos = ST_SidePos.t;
            align = ST_PosAlign.ctr;

            if( value == ElementPosition.Custom || value == ElementPosition.Automatic )
                return;

            switch( value )
            {
                case ElementPosition.Top:
                    break;
                case ElementPosition.Left:
                    pos = ST_SidePos.l;
                    align = ST_PosAlign.ctr;
                    break;
                case ElementPosition.Right:
                    pos = ST_SidePos.r;
                    align = ST_PosAlign.ctr;
                    break;
                case ElementPosition.Bottom:
                    pos = ST_SidePos.b;
                    align = ST_PosAlign.ctr;
                    break;
                case ElementPosition.TopLeft:
                    pos = ST_SidePos.t;
                    align = ST_PosAlign.min;
                    break;
                case ElementPosition.TopRight:
                    pos = ST_SidePos.t;
                    align = ST_PosAlign.max;
                    break;
                case ElementPosition.BottomLeft:
                    pos = ST_SidePos.b;
                    align = ST_PosAlign.min;
                    break;
                case ElementPosition.BottomRight:
                    pos = ST_SidePos.b;
                    align = ST_PosAlign.max;
                    break;
                case ElementPosition.LeftTop:
                    pos = ST_SidePos.l;
                    align = ST_PosAlign.min;
                    break;
                case ElementPosition.LeftBottom:
                    pos = ST_SidePos.l;
                    align = ST_PosAlign.max;
                    break;
                case ElementPosition.RightTop:
                    pos = ST_SidePos.r;
                    align = ST_PosAlign.min;
                    break;
                case ElementPosition.RightBottom:
                    pos = ST_SidePos.r;
                    align = ST_PosAlign.max;
                    break;
                default:
                    break;
            }
        }

        #endregion //ChartTitle

        #region ChartData

        /// <summary>
        /// Builds one data entry for each series that has explicitly set X values or values. An
        /// entry is created even when neither formula is found in namedRefs, in which case it holds
        /// only its id. Each entry is recorded both in the Data list and in DataBySeries, which
        /// To_CT_Series uses to look up the entry's id.
        /// </summary>
        private static CT_ChartData To_CT_ChartData( WorksheetChart igChart, Dictionary<Formula, string> namedRefs )
        {
            //The ChartEx are coded with one data reference per entry in ChartData,
            //we'll iterate over each series and collect each reference
            Charts.SeriesCollection igSeriesCol = igChart.SeriesCollection;
            var chartData = new CT_ChartData
            {
                DataBySeries = new Dictionary<Series, CT_Data>()
            };

            //Each combination of references gets serialized in an entry with the Id,
            //so that We can serialize data on each series and in a common area
            foreach( Series igSeries in igSeriesCol )
            {
                // Values that were never explicitly set are treated as absent, so a series relying
                // on implicit values gets no data entry and no dataId.
                XValues xvalues = igSeries.IsXValuesExplicitlySet ? igSeries.XValues : null;
                SeriesValues values = igSeries.IsValuesExplicitlySet ? igSeries.Values : null;

                if( xvalues != null || values != null ) //Only create them there are actually values
                {
                    //  References are stored in an element as oppose to the other charts that stored then in
                    // elements all over the place and the element <formula> stands out among the others
                    var dimension = new CT_Data();

                    if( xvalues != null )
                    {
                        if( namedRefs.TryGetValue( (Formula)xvalues._formula, out string refName ) )
                        {
                            // The category direction is row only when _plotByRows is set and true;
                            // unset or false gives col.
                            ST_FormulaDirection direction = ( xvalues._plotByRows.HasValue == false ||  xvalues._plotByRows.Value == false ) ? ST_FormulaDirection.col : ST_FormulaDirection.row;
                            dimension.StrDim = new CT_StringDimension
                            {
                                Type = ST_StringDimensionType.cat,
                                F = new CT_Formula
                                {
                                    Dir = direction,
                                    Value = refName
                                }
                            };
                        }
                    }

                    // add values if they're available
                    if( values != null )
                    {
                        if( namedRefs.TryGetValue( (Formula)values._formula, out string refName ) )
                        {
                            //Data in a ChartEx data entry is either string or number
                            //  Direction of data doesn't appear to matter, we won't use it any differently than the
                            // categories above = Last working sample was row for both that and Histogram
                            ST_FormulaDirection direction = ST_FormulaDirection.col;

                            // When values color by secondary category, the reference is written as
                            // a color string dimension instead of a numeric one, so the series has
                            // no numeric dimension.
                            if( values._colorBySecondaryCategoryValues )
                            {
                                dimension.StrDimColor = new CT_StringDimension
                                {
                                    Type = ST_StringDimensionType.colorStr,
                                    F = new CT_Formula
                                    {
                                        Dir = direction,
                                        Value = refName
                                    }
                                };
                            }
                            else
                            {
                                ST_NumericDimensionType numDimType = GetNumericDimensionType( igSeries.ChartType );

                                dimension.NumDim = new CT_NumericDimension
                                {
                                    Type = numDimType,
                                    F = new CT_Formula
                                    {
                                        Dir = direction,
                                        Value = refName
                                    }
                                };
                            }
                        }
                    }

                    // Ids are taken from the list count before the entry is added, so they run 0,
                    // 1, 2 and so on across the entries actually created.
                    var chartDataIndex = chartData.Data.Count;
                    dimension.Id = (uint)chartDataIndex;
                    chartData.DataBySeries.Add( igSeries, dimension );

                    chartData.Data.Add( dimension );
                }
            }

            return chartData;
        }

        /// <summary>
        /// Gets the Numeric Dimension Type from the chart type of the series
        /// </summary>
        /// <param name="seriesChartType"></param>
        /// <returns></returns>
        private static ST_NumericDimensionType GetNumericDimensionType( ChartType seriesChartType )
        {
            // Sunburst and treemap values are written as sizes, region map values as color values,
            // and every other type as plain values.
            ST_NumericDimensionType type;
            switch( seriesChartType )
            {
                case ChartType.Sunburst:
                case ChartType.Treemap:
                    type = ST_NumericDimensionType.size;
                    break;
                case ChartType.RegionMap:
                    type = ST_NumericDimensionType.colorVal;
                    break;
                default:
                    type = ST_NumericDimensionType.val;
                    break;
            }

            return type;
        }
        #endregion //ChartData

        #region LegendEx

        /// <summary>
        /// Builds the legend. Side and alignment are set only when FromLegendPosition returns a
        /// pair, and overlay is always copied. Shape properties are written only when a fill or
        /// border is set. Text properties are written only when ShouldSerializeFont reports a font
        /// to save, using fixed clip overflow, no wrapping, centered vertical alignment, context
        /// reading order and no text of its own.
        /// </summary>
        public static CT_LegendEx To_CT_LegendEx( Legend igLegend, Sheet sheet )
        {
            if( igLegend == null )
                return null;

            CT_LegendEx legend = new CT_LegendEx();

            System.Tuple<ST_SidePos, ST_PosAlign> position = igLegend.Position.FromLegendPosition();
            // A null pair leaves pos and align unset on the legend element.
            if( position != null )
            {
                legend.Pos = position.Item1;
                legend.Align = position.Item2;
            }

            //Set Overlay
            legend.Overlay = igLegend.Overlay;

            //Set ShapeProperties
            if( igLegend.Fill != null || igLegend.Border != null )
                legend.SpPr = ChartSerializer.To_CT_ShapeProperties_DML( sheet, igLegend.Fill, igLegend.Border );

            //Set TextProperties
            if( igLegend.ShouldSerializeFont() )
            {
                CT_TextBodyProperties_DML bodyProperties = ChartSerializer.To_CT_TextBodyProperties_DML( sheet, igLegend.Rotation, TextHorizontalOverflow.Clip, TextVerticalOverflow.Clip, igLegend.TextDirection, false, VerticalTitleAlignment.Center );
                legend.TxPr = ChartSerializer.To_CT_TextBody_DML( bodyProperties, igLegend.DefaultFontResolved, null, ReadingOrder.Context, sheet, igLegend.DefaultFontFill, false );
            }

            return legend;
        }
        #endregion //LegendEx

        /// <summary>
        /// Verifies the specified <see cref="WorksheetChart"/> contains correct
        /// <see cref="Excel.Charts.Series"/> .
        /// </summary>
        private void VerifySeries( WorksheetChart chart )
        {
            // Only the first two series are inspected, and their types are gathered into an array
            // of length 0, 1 or 2. A pareto chart needs at least two series, with one
            // ColumnClustered and one Pareto among the first two, in either order. A histogram
            // needs a first series of type ColumnClustered. Every other chart type needs a first
            // series of the same type as the chart. When a rule fails, a System.Exception is
            // thrown with the localized message.
            ChartType chartType = chart.ChartType;

            Series firstSeries = chart.SeriesCollection.Count > 0 ? chart.SeriesCollection[ 0 ] : null;
            Series secondSeries = chart.SeriesCollection.Count > 1 ? chart.SeriesCollection[ 1 ] : null;
            ChartType[] seriesTypes = null;
            if( firstSeries != null && secondSeries != null )
                seriesTypes = new ChartType[] { firstSeries.ChartType, secondSeries.ChartType };
            else if( firstSeries != null )
                seriesTypes = new ChartType[] { firstSeries.ChartType };
            else
                seriesTypes = new ChartType[ 0 ];

            string error = null;
            switch( chartType )
            {
                case ChartType.Pareto:
                    //requires two chart types, one column and a pareto
                    if( seriesTypes.Length < 2 )
                        error = Utilities.GetString( "LE_WorksheetChart_Save_Series_Pareto" );
                    else
                    {
                        // The order does not matter. Pareto and column in positions 0 and 1 pass,
                        // and so do column and pareto.
                        bool containsColumn = seriesTypes[ 0 ] == ChartType.ColumnClustered || seriesTypes[ 1 ] == ChartType.ColumnClustered;
                        bool containsPareto = seriesTypes[ 0 ] == ChartType.Pareto || seriesTypes[ 1 ] == ChartType.Pareto;
                        if( containsColumn == false || containsPareto == false )
                            error = Utilities.GetString( "LE_WorksheetChart_Save_Series_Pareto" );
                    }
                    break;

                case ChartType.Histogram:
                    //only one series needed with a cluster chart type
                    if( seriesTypes.Length < 1 || seriesTypes[ 0 ] != ChartType.ColumnClustered )
                        error = Utilities.GetString( "LE_WorksheetChart_Save_Series", chartType );
                    break;

                default:
                    // An empty series collection fails this check for every chart type other than
                    // pareto, which has already failed on length above.
                    if( seriesTypes.Length < 1 || seriesTypes[ 0 ] != chartType )
                        error = Utilities.GetString( "LE_WorksheetChart_Save_Series", chartType );
                    break;
            }

            if( error != null )
                throw new System.Exception( error );
        }
    }
}
