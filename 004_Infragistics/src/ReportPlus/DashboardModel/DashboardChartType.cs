namespace Infragistics.ReportPlus.DashboardModel
{
    /// <summary>
    /// Chart kinds of a chart visualization, written and read by name.
    /// </summary>
    public enum DashboardChartType
    {
        Column,
        Line,
        Bar,
        Area,
        Spline,
        SplineArea,
        StepArea,
        StepLine,
        Composite,
        Bubble,
        Candlestick,
        OHLC,
        Pie,
        RadialLines,
        RadialColumns,
        RadialPie,
        Scatter,
        PolarArea,
        PolarLines,
        PolarScatter,
        StackedColumn,
        StackedArea,
        StackedBar,
        Doughnut,
        Funnel,
        TimeSeries
    }
}
