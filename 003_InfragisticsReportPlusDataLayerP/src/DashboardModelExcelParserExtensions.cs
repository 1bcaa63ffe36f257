/*
 * Typed lookups on a data source item's Properties and Parameters collections, each falling back
 * to a default supplied by the caller.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
	using Infragistics.ReportPlus.DashboardModel;
    internal static class DashboardModelExcelParserExtensions
    {
        public static T GetProperty<T>(this BaseDataSourceItem datasourceItem, string propertyName, T defaultValue)
        {
            // The default is returned both when the key is missing and when the stored value is
            // not a T, so a wrongly typed value never throws; for example, GetProperty("X", 0) on
            // a stored string yields 0.
            if (!datasourceItem.Properties.ContainsKey(propertyName) ||
                !(datasourceItem.Properties.GetObjectValue(propertyName) is T))
            {
                return defaultValue;
            }

            return (T)datasourceItem.Properties.GetObjectValue(propertyName);
        }

        public static T GetParameter<T>(this BaseDataSourceItem datasourceItem, string parameterName, T defaultValue)
        {
            // Same fallback rule as GetProperty, applied to Parameters.
            if (!datasourceItem.Parameters.ContainsKey(parameterName) ||
                !(datasourceItem.Parameters.GetObjectValue(parameterName) is T))
            {
                return defaultValue;
            }

            return (T)datasourceItem.Parameters.GetObjectValue(parameterName);
        }
    }
}
