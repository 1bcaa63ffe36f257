using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;

namespace Reveal.Sdk.Data.Excel
{
    /// <summary>
    /// Represents a <see cref="RVDataSourceItem"/> for named queries using <see cref="RVExcelDataSource"/>.
    /// </summary>
    public class RVExcelDataSourceItem : RVResourceBasedDataSourceItem
    {
        /// <summary>
        /// Initializes instance of RVExcelDataSourceItem.
        /// </summary>
        /// <param name="resourceItem">Associated <see cref="RVResourceItem"/> object.</param>
        public RVExcelDataSourceItem(IRVResourceItem resourceItem) : base(new RVExcelDataSource(), resourceItem) {
            // New items assume a header row unless told otherwise.
            this.FirstRowContainsLabels = true;
        }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVExcelDataSourceItem(IRVResourceItem resourceItem, BaseDataSourceItem modelDataSourceItem) : base(new RVExcelDataSource(), resourceItem, modelDataSourceItem) {
            this.Sheet = (string)modelDataSourceItem.Properties.GetObjectValue("Sheet");
            // Range is optional; without it the item loads by sheet, named range or pivot table
            // alone.
            if (modelDataSourceItem.Properties.ContainsKey("Range")) {
                var rangeObj = modelDataSourceItem.Properties.GetObjectValue("Range");

                ExcelRange range = null;

                // A range loaded from serialized JSON arrives as a dictionary, while one set in
                // memory is already an ExcelRange, so both forms are accepted.
                if (rangeObj is Dictionary<String, Object>) {
                    range = ExcelRange.FromJson((Dictionary<String, Object>)modelDataSourceItem.Properties.GetObjectValue("Range"));
                } else {
                    range = (ExcelRange)modelDataSourceItem.Properties.GetObjectValue("Range");
                }
                


                // A null stored range leaves Range null instead of creating an empty one.
                if (range != null)
                {
                    var rangeResult = new RVExcelRange(range.LocationX, range.LocationY, range.LengthX, range.LengthY);
                    this.Range = rangeResult;
                }
            }

            this.NamedRange = (string)modelDataSourceItem.Properties.GetObjectValue("NamedRange");
            this.PivotTable = (string)modelDataSourceItem.Properties.GetObjectValue("PivotTable");
            // Missing flag means the first row holds labels, matching the default of the other
            // constructor.
            this.FirstRowContainsLabels = modelDataSourceItem.Parameters.ContainsKey("TITLES_IN_FIRST_ROW")
                ? modelDataSourceItem.Parameters.GetBoolValue("TITLES_IN_FIRST_ROW")
                : true;
        }

        /// <summary>
        /// Excel sheet name.
        /// </summary>
        public string Sheet { get; set; }

        /// <summary>
        /// Excel range.
        /// </summary>
        public RVExcelRange Range { get; set; }

        /// <summary>
        /// Named range for loading data.
        /// </summary>
        public string NamedRange { get; set; }

        /// <summary>
        /// Pivot table name for loading data.
        /// </summary>
        public string PivotTable { get; set; }

        /// <summary>
        /// Indicates whether or not Excel's first row contains column labels.
        /// </summary>
        public bool FirstRowContainsLabels { get; set; }

        /// <inheritdoc/>
        public override BaseDataSourceItem CreateModelDataSourceItem() {
            var result = base.CreateModelDataSourceItem();
            // Google Sheet items reuse this method, so the subclass is detected here to pick the
            // Google Sheet key.
            result.DataSourceId =
                (
                    (this) is RVGoogleSheetDataSourceItem ?
                    ProviderKeys.GoogleSheetDataSourceKey :
                    ProviderKeys.ExcelDataSourceKey
                );
            result.HasTabularData = true;
            result.Properties.SetObjectValue("Sheet", this.Sheet);
            // A null Range writes nothing, so no Range property exists and reading back yields
            // null.
            if (this.Range != null) {
                var range = new ExcelRange();
                range.LocationX = this.Range.LocationX;
                range.LocationY = this.Range.LocationY;
                range.LengthX = this.Range.LengthX;
                range.LengthY = this.Range.LengthY;
                result.Properties.SetObjectValue("Range", range);
            }
            result.Properties.SetObjectValue("NamedRange", this.NamedRange);
            result.Properties.SetObjectValue("PivotTable", this.PivotTable);
            // Always written, so a saved item never falls back to the reading default.
            result.Parameters.SetObjectValue("TITLES_IN_FIRST_ROW", this.FirstRowContainsLabels);
            return result;
        }
    }

    /// <summary>
    /// Represents Excel range options.
    /// </summary>
    public class RVExcelRange
    {
        /// <summary>
        /// Initializes instance of RVExcelRange.
        /// </summary>
        public RVExcelRange(int locX, int locY, int lenX, int lenY)
        {
            // Values are taken as given; no check orders start and end or rejects negatives.
            LocationX = locX;
            LocationY = locY;
            LengthX = lenX;
            LengthY = lenY;
        }

        /// <summary>
        /// The start column index of the range.
        /// </summary>
        public int LocationX { get; private set; }

        /// <summary>
        /// The start row index of the range.
        /// </summary>
        public int LocationY { get; private set; }

        /// <summary>
        /// Represents the end column index of the range.
        /// </summary>
        public int LengthX { get; private set; }

        /// <summary>
        /// Represents the end row index of the range.
        /// </summary>
        public int LengthY { get; private set; }
    }
}
