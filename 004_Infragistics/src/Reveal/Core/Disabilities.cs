using Reveal.Sdk;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.Reveal.Core
{
    /// <summary>
    /// This is more expressive than using bool s in constructors.
    /// Also, we intentionally avoid having an enum here so that we can pass this "feature descriptions" to a source code provider, which can expose his own way to define provider capabilities.
    /// </summary>
    public class Disabilities
    {
        public static readonly string Sorting = "Sorting"; // When present, the data layer can not sort data on their own and they should pass this information to the dashboard.
        public static readonly string ScalarSubQueryForFilters = "ScalarSubQueryForFilters";  // When present, the data layer should signal to the dashboard that field data can not be calculated via "subqueries" or "correlated subqueries". Instead this information is to be passed to the dashboard.
        public static readonly string TableSubQueryForFilters = "TableSubQueryForFilters"; // When present, the data layer can not apply field selectors. Dashboards should take care for this.
        public static readonly string PostSummarizationFilters = "PostSummarizationFilters"; // When present, the data layer can not apply post-summarization filters (e.g. Aggregation => Filter).
        public static readonly string NoCaseCollation = "NoCaseCollation"; // When present, the data layer can not ignore case when applying (case-insensitive) filters.

        /// <summary>
        /// Builds the key that marks one aggregation type as unsupported. The prefix keeps these
        /// keys apart from the fixed names above, and the suffix uses the same serialized name as
        /// the Functions aggregate constants.
        /// </summary>
        public static string AggregationTypeDisability(DashboardAggregationType aggregationType)
        {
            return "AggregationType_" + DashboardEnumSerialization.WriteAggregationType(aggregationType);
        }

        /// <summary>
        /// Only the presence of the key matters, so the value is an empty string. Adding the same
        /// disability twice overwrites the entry rather than duplicating it.
        /// </summary>
        public static void AddDisability(CPDictionary disabilities, string disability)
        {
            disabilities[disability] = "";
        }

        public static void AddAggregationTypeDisability(CPDictionary disabilities, DashboardAggregationType aggregationType)
        {
            AddDisability(disabilities, AggregationTypeDisability(aggregationType));
        }

    }
}
