using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
    /// <summary>
    /// What the xlsx parser reads from a spreadsheet data source item: a pivot table, a named
    /// range or a sheet (the first one when none is named), and a forced range or automatic
    /// detection of the data block. Ranges keep the stored orientation, X along rows.
    /// </summary>
    internal class ExcelImportSettings
    {
        public bool IsPivotTable { get; set; }
        public bool IsNamedRange { get; set; }
        public bool IsAutoSheet { get; set; }
        public bool IsAutoRange { get; set; }
        public string SheetOrRangeName { get; set; }
        public XlsxBiDimRange ForcedBiRange { get; set; }
        public bool TitlesInFirstRow { get; set; }

        public ExcelImportSettings()
        {
        }

        public ExcelImportSettings(ExcelImportSettings other)
        {
            IsPivotTable = other.IsPivotTable;
            IsNamedRange = other.IsNamedRange;
            IsAutoSheet = other.IsAutoSheet;
            IsAutoRange = other.IsAutoRange;
            SheetOrRangeName = other.SheetOrRangeName;
            ForcedBiRange = other.ForcedBiRange;
            TitlesInFirstRow = other.TitlesInFirstRow;
        }

        /// <summary>
        /// The sheet parameter overrides the Sheet property and the BI range parameter overrides
        /// the Range property, as in ExcelParser. Returns null after reporting a BI range that is
        /// not an A1 range such as "A1:C20".
        /// </summary>
        public static ExcelImportSettings CreateInstance(BaseDataSourceItem dataSourceItem, DataLayerErrorBlock errorHandler)
        {
            var settings = new ExcelImportSettings();
            settings.TitlesInFirstRow = dataSourceItem.GetParameter(ExcelDataSourceItemParameters.TitlesInFirstRow, true);

            string pivotTable = dataSourceItem.GetProperty(ExcelDataSourceItemProperties.PivotTable, string.Empty);
            string namedRange = dataSourceItem.GetProperty(ExcelDataSourceItemProperties.NamedRange, string.Empty);
            if (!string.IsNullOrEmpty(pivotTable))
            {
                settings.IsPivotTable = true;
                settings.SheetOrRangeName = pivotTable;
            }
            else if (!string.IsNullOrEmpty(namedRange))
            {
                settings.IsNamedRange = true;
                settings.SheetOrRangeName = namedRange;
            }
            else
            {
                settings.SheetOrRangeName = dataSourceItem.GetParameter(ExcelDataSourceItemParameters.SheetName, dataSourceItem.GetProperty(ExcelDataSourceItemProperties.Sheet, string.Empty));
                settings.IsAutoSheet = string.IsNullOrEmpty(settings.SheetOrRangeName);
            }

            string biRange = dataSourceItem.GetParameter(ExcelDataSourceItemParameters.BiRange, string.Empty);
            if (!string.IsNullOrEmpty(biRange))
            {
                settings.ForcedBiRange = XlsxUtility.ParseExcelRange(biRange);
                if (settings.ForcedBiRange == null)
                {
                    errorHandler(new ReportPlusError("Invalid range: " + biRange));
                    return null;
                }
            }
            else
            {
                ExcelRange range = GetRange(dataSourceItem);
                if (range != null)
                {
                    settings.ForcedBiRange = new XlsxBiDimRange(range.LocationX, range.LocationY, range.LengthX, range.LengthY);
                }
            }
            settings.IsAutoRange = settings.ForcedBiRange == null;
            return settings;
        }

        /// <summary>
        /// The Range property is an ExcelRange when set in memory and a dictionary when read from JSON.
        /// </summary>
        private static ExcelRange GetRange(BaseDataSourceItem dataSourceItem)
        {
            if (!dataSourceItem.Properties.ContainsKey(ExcelDataSourceItemProperties.Range))
                return null;
            object value = dataSourceItem.Properties.GetObjectValue(ExcelDataSourceItemProperties.Range);
            if (value is ExcelRange)
                return (ExcelRange)value;
            var json = value as Dictionary<string, object>;
            return json != null && json.ContainsKey("LocationX") ? new ExcelRange(json) : null;
        }
    }
}
