using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// Utility class for Chart Sx
    /// </summary>
    internal class ChartExUtils
    {
        /// <summary>
        /// Determines if built in axes are serialized for the specified chart type.
        /// </summary>
        public static bool SerializeAxes(ChartType chartType)
        {
            // Sunburst, Treemap, Funnel and RegionMap write no built-in axes; every other chart type,
            // including types that are not chart-ex types, answers true.
            switch (chartType)
            {
                case ChartType.Sunburst:
                case ChartType.Treemap:
                case ChartType.Funnel:
                case ChartType.RegionMap:
                    return false;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Determines if axes Ids are serialized for the specified chart type.
        /// </summary>
        public static bool SerializeAxisIds(ChartType chartType)
        {
            // Uses the same four exclusions as SerializeAxes, so the axis ids and the axes they
            // point to are written or skipped together.
            switch (chartType)
            {
                case ChartType.Sunburst:
                case ChartType.Treemap:
                case ChartType.Funnel:
                case ChartType.RegionMap:
                    return false;

                default:
                    return true;
            }
        }


        /// <summary>
        /// Returns the namespace from the specified chart type.
        /// </summary>
        public static string GetNamespaceName(ChartType chartType)
        {
            // Chart-ex types live in three schema namespaces. A type from the wrong one would be
            // written under a namespace that does not define it.
            switch (chartType)
            {
                case ChartType.BoxAndWhisker:
                case ChartType.Pareto:
                case ChartType.Histogram:
                case ChartType.Sunburst:
                case ChartType.Treemap:
                case ChartType.Waterfall: return "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex";
                case ChartType.Funnel: return "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex";
                case ChartType.RegionMap: return "http://schemas.microsoft.com/office/drawing/2016/5/10/chartex";
                // An empty string means the type is not a chart-ex type, so callers must test for
                // it before using the result as a namespace.
                default: return string.Empty;
            }
        }
    }
}
