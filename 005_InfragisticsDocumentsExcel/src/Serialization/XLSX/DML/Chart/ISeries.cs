/*
 * Describes one chart series to the XLSX serializer. It gives the series' index, shared
 * properties, data sources, marker, error bars, labels, trendlines and data points.
 * IChart.GetSeries returns these objects and each one points back through Chart, so the serializer
 * can move from chart group to series and back.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    internal interface ISeries
    {
        int Index { get; }

        /// <summary>
        /// Back-reference to the group whose GetSeries list holds this series.
        /// </summary>
        IChart Chart { get; }

        SeriesType SeriesType { get; }

        EG_SerShared SharedProps { get; }

        /// <summary>
        /// Needs the sheet and the load manager, so bubble sizes are resolved while a workbook is
        /// loading.
        /// </summary>
        SeriesValues GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager);

        CT_ErrBars CT_ErrBars { get; }

        bool InvertIfNegativeValue { get; }

        CT_NumDataSource CT_NumDataSource { get; }

        CT_AxDataSource CT_AxDataSource { get; }

        CT_Marker_Chart CT_Marker { get; }

        CT_PictureOptions CT_PictureOptions { get; }

        CT_UnsignedInt GetExplosion();

        CT_Boolean GetSmooth();

        List<CT_Trendline> GetTrendlines();

        CT_DLbls GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension);

        List<CT_DPt> GetDataPoints();

        bool IsExplicitlyNoFill { get; }

        bool IsBubble3D { get; }

        ChartType GetSeriesChartType(ChartType parentChartType, SeriesType seriesType);
    }
}
