/*
 * Holds the plain, unqualified attribute names that the chart style Read methods compare against
 * each attribute's strict qualified name, and that the Write methods emit.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
    /// <summary>
    /// Because these are const, they can serve as switch case labels, as they do in
    /// CT_ColorStyle.Read.
    /// </summary>
    internal class ChartStyleAttributes
    {
        #region Constants
        internal const string id = "id";
        internal const string idx = "idx";
        internal const string meth = "meth";
        internal const string mods = "mods";
        internal const string size = "size";
        internal const string symbol = "symbol";
        internal const string val = "val";
        #endregion
    }
}
