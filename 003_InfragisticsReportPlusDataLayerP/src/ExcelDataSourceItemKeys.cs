namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
    /// <summary>
    /// Parameter keys of a spreadsheet data source item; TITLES_IN_FIRST_ROW is the key the SDK
    /// item writes.
    /// </summary>
    public static class ExcelDataSourceItemParameters
    {
        public const string TitlesInFirstRow = "TITLES_IN_FIRST_ROW";
        public const string SheetName = "SHEET_NAME";
        public const string BiRange = "BI_RANGE";
    }

    /// <summary>
    /// Property keys of a spreadsheet data source item, as the SDK item writes them.
    /// </summary>
    public static class ExcelDataSourceItemProperties
    {
        public const string Sheet = "Sheet";
        public const string Range = "Range";
        public const string NamedRange = "NamedRange";
        public const string PivotTable = "PivotTable";
    }
}
