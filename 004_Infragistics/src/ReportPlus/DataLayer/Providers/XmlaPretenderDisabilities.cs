/*
 * Keeps named feature restrictions as keys in a CPDictionary that serves as a set, with
 * empty-string values; HasDisability treats a null dictionary as having no restrictions.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers
{
    public class XmlaPretenderDisabilities
    {
        #region Disabilities

        public static readonly string DateAggregationWithNonAggregableMetrics = "DateAggregationWithNonAggregableMetrics";

        #endregion // Disabilities

        #region Support

        public static void AddDisability(CPDictionary disabilities, string disability)
        {
            // Adding the same name again overwrites it, so it is stored only once.
            disabilities[disability] = "";
        }

        public static bool HasDisability(CPDictionary disabilities, string disability)
        {
            return disabilities != null && disabilities.ContainsKey(disability);
        }

        #endregion // Support
    }
}
