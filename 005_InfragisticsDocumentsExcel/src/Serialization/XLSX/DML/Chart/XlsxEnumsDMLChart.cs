/*
 * Enumerations for chart XML simple types, with members spelled as the schema's literals. Each
 * enum uses the default int backing, so values count from 0 in declaration order. A field left
 * uninitialized holds the first member, and inserting a member renumbers every member after it.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    internal enum ST_CrossBetween
    {
        /// <summary>
        /// between is 0, so an unset value means between, not midCat.
        /// </summary>
        between,
        midCat
    }

    internal enum ST_Crosses
    {
        autoZero,
        max,
        min,
    }

    internal enum ST_AxPos
    {
        /// <summary>
        /// Axis side as a one-letter literal: b is 0, l 1, r 2, t 3.
        /// </summary>
        b,
        l,
        r,
        t,
    }

    internal enum ST_LblAlgn
    {
        ctr,
        l,
        r,
    }

    internal enum ST_TimeUnit
    {
        /// <summary>
        /// days is 0, so an unset time unit reads as days.
        /// </summary>
        days,
        months,
        years,
    }

    internal enum ST_TickLblPos
    {
        high,
        low,
        nextTo,
        none,
    }

    internal enum ST_BarDir
    {
        bar,
        col,
    }

    internal enum ST_BarGrouping
    {
        percentStacked,
        clustered,
        standard,
        stacked,
    }

    internal enum ST_RadarStyle
    {
        standard,
        marker,
        filled
    }

    internal enum ST_ScatterStyle
    {
        none,
        line,
        lineMarker,
        marker,
        smooth,
        smoothMarker
    }

    internal enum ST_Grouping
    {
        percentStacked,
        standard,
        stacked,
    }

    internal enum ST_PageSetupOrientation
    {
        /// <summary>
        /// The @ only escapes the C# keyword; the member's name, and its ToString result, is
        /// default.
        /// </summary>
        @default,
        portrait,
        landscape,
    }

    internal enum ST_TrendlineType
    {
        exp,
        linear,
        log,
        movingAvg,
        poly,
        power,
    }

    internal enum ST_ErrValType
    {
        cust,
        fixedVal,
        percentage,
        stdDev,
        stdErr,
    }

    internal enum ST_ErrBarType
    {
        both,
        minus,
        plus,
    }

    internal enum ST_ErrDir
    {
        x,
        y,
    }

    internal enum ST_LayoutMode
    {
        edge,
        factor
    }

    internal enum ST_LayoutTarget
    {
        inner,
        outer
    }

    internal enum ST_LegendPos
    {
        /// <summary>
        /// The top-right corner tr sits between b and l, so l is 2 rather than 1.
        /// </summary>
        b,
        tr,
        l,
        r,
        t,
    }

    internal enum ST_SplitType
    {
        auto,
        cust,
        percent,
        pos,
        val,
    }

    internal enum ST_Shape
    {
        /// <summary>
        /// IChart.ST_Shape returns this type as nullable, so null stands for no shape given.
        /// </summary>
        cone,
        coneToMax,
        box,
        cylinder,
        pyramid,
        pyramidToMax
    }

    internal enum ST_SizeRepresents
    {
        area,
        w
    }

    internal enum ST_TickMark
    {
        cross,
        @in,
        none,
        @out,
    }

    internal enum ST_OfPieType
    {
        pie,
        bar
    }

    internal enum ST_PictureFormat
    {
        stretch,
        stack,
        stackScale
    }
}
