/*
 * Holds the chart style namespace and, for each element, a string made of that namespace, a slash
 * and the element's local name. CT_ColorStyleVariation.Save and CT_StyleColor.Save take their
 * element names from here, variation and styleClr, and the write calls pass the cs prefix along
 * with them.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    /// <summary>
    /// Being const, these values are inlined wherever they are used and can appear in switch case
    /// labels.
    /// </summary>
    internal class ChartStyleElements
    {
        #region Constants
        /// <summary>
        /// Every other constant in this class begins with this value. They are written out in full
        /// rather than built from it, so changing it means changing each of them by hand.
        /// </summary>
        internal const string Namespace = "http://schemas.microsoft.com/office/drawing/2012/chartStyle";
        /// <summary>
        /// Each identifier matches the local name at the end of its value; for example, axisTitle
        /// ends in /axisTitle. The entries are kept in alphabetical order of that local name.
        /// </summary>
        internal const string axisTitle = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/axisTitle";
        internal const string bodyPr = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/bodyPr";
        internal const string categoryAxis = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/categoryAxis";
        internal const string chartArea = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/chartArea";
        internal const string chartStyle = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/chartStyle";
        internal const string colorStyle = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/colorStyle";
        internal const string dataLabel = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataLabel";
        internal const string dataLabelCallout = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataLabelCallout";
        internal const string dataPoint = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPoint";
        /// <summary>
        /// Names that share a beginning, such as dataPoint, dataPoint3D and dataPointLine, are
        /// separate full strings, so any match must compare whole values and not prefixes.
        /// </summary>
        internal const string dataPoint3D = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPoint3D";
        internal const string dataPointLine = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointLine";
        internal const string dataPointMarker = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointMarker";
        internal const string dataPointMarkerLayout = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointMarkerLayout";
        internal const string dataPointWireframe = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataPointWireframe";
        internal const string dataTable = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dataTable";
        internal const string defRPr = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/defRPr";
        internal const string downBar = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/downBar";
        internal const string dropLine = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/dropLine";
        internal const string effectRef = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/effectRef";
        internal const string errorBar = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/errorBar";
        internal const string extLst = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/extLst";
        internal const string fillRef = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/fillRef";
        internal const string floor = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/floor";
        internal const string fontRef = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/fontRef";
        internal const string gridlineMajor = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/gridlineMajor";
        internal const string gridlineMinor = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/gridlineMinor";
        internal const string hiLoLine = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/hiLoLine";
        internal const string leaderLine = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/leaderLine";
        internal const string legend = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/legend";
        internal const string lineWidthScale = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/lineWidthScale";
        internal const string lnRef = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/lnRef";
        internal const string plotArea = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/plotArea";
        /// <summary>
        /// Like dataPoint3D, this differs from plotArea only by its suffix, and the two must be
        /// matched as whole strings.
        /// </summary>
        internal const string plotArea3D = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/plotArea3D";
        internal const string seriesAxis = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/seriesAxis";
        internal const string seriesLine = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/seriesLine";
        internal const string spPr = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/spPr";
        /// <summary>
        /// CT_StyleColor.Save passes this as the element name to
        /// ChartStyleUtils.Write_CT_StyleColor.
        /// </summary>
        internal const string styleClr = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/styleClr";
        internal const string title = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/title";
        internal const string trendline = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/trendline";
        internal const string trendlineLabel = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/trendlineLabel";
        internal const string upBar = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/upBar";
        internal const string valueAxis = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/valueAxis";
        /// <summary>
        /// CT_ColorStyleVariation.Save uses this as the name of its start element.
        /// </summary>
        internal const string variation = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/variation";
        internal const string wall = "http://schemas.microsoft.com/office/drawing/2012/chartStyle/wall";
        #endregion
    }
}
