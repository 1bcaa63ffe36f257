/*
 * Groups the Excel provider's shared constants: metadata property keys, the .xls and .xlsx
 * extensions, spreadsheet MIME types, and the names used for metadata item kinds and their
 * grouping labels.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
    public static class ExcelMetadataConstants
    {
        public const string ServerLocationProperty = "SERVERLOCATION";
        public const string DataLocationProperty = "DATALOCATION";
        public const string XlsFileExtension = ".xls";
        public const string XlsxFileExtension = ".xlsx";
        /// <summary>
        /// XlsGoogleDriveMimeType holds the legacy binary Excel type, ExcelGoogleDriveMimeType
        /// holds the Google Sheets native type, and SheetMimeType holds the OpenXML .xlsx type.
        /// </summary>
        public const string XlsGoogleDriveMimeType = "application/vnd.ms-excel";
        public const string ExcelGoogleDriveMimeType = "application/vnd.google-apps.spreadsheet";
        public const string SheetMimeType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
        public const string Xls2007 = "application/vnd.ms-excel.12";

        public const string NAMED_REGION_ITEM = "NamedRegionItem";
        public const string QUICK_LOOK_ITEM = "QuickLookItem";
        public const string NAMED_RANGES = "Named Ranges";
        public const string QUICK_LOOK = "Quick Look";
        public const string ROOT_ITEM = "RootItem";
        public const string REGIONS = "Regions";
        public const string REGION = "Region";
        public const string SHEETS = "Sheets";
        public const string SHEET = "Sheet";
        public const string File = "File";

        public const int RangeX = 2500;
        public const int RangeY = 50;
    }
}
