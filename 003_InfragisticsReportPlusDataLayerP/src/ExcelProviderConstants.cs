/*
 * Holds the Excel local-file provider's type key and its fixed data source identifier.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
    public static class ExcelProviderConstants
    {
        public const string ProviderType = "EXCELLOCALFILEPROVIDER";
        public const string FixedDataSourceId = "__EXCEL";
    }
}
