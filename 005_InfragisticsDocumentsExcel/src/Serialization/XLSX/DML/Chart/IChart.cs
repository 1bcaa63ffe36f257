/*
 * Describes one chart group to the XLSX serializer: its series, shared layout values such as hole
 * size, first slice angle, overlap and gaps, and the ids of its axes.
 */
using System.Collections.Generic;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    internal interface IChart
    {
        ChartType GetChartType(CT_ChartSpace chartSpace, ISeries ser);

        SeriesType SeriesType { get; }

        ST_Shape? ST_Shape { get; }

        List<ISeries> GetSeries();

        int? GetHoleSize();

        int? GetFirstSliceAngle();

        CT_ChartLines GetSerLines();

        int? GetOverlap();

        bool? GetVaryColors();

        /// <summary>
        /// Both gap amounts come back through out parameters from one call rather than from two
        /// getters.
        /// </summary>
        void GetGap(out CT_GapAmount depth, out CT_GapAmount width);

        List<CT_UnsignedInt> AxisIds { get; }
    }
}
