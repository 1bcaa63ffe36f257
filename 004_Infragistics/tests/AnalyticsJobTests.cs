/*
 * Tests the analytics post-transformations (forecast, outliers and linear regression) and a
 * scoring service table. Each test runs a widget over CSV text through NativeDataLayerService and
 * checks the columns of the summarized table. Transform builds the widget, using
 * ExpressionJobTests.CsvItem to write the CSV into a temp folder and ExpressionJobTests.Ctx for
 * the data layer context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Xunit;

namespace Infragistics.Tests
{
    public class AnalyticsJobTests
    {
        /// <summary>
        /// Builds a spec with the row field and Amount, sums Amount per row, attaches the one
        /// transformation and blocks on Result. The row field is typed Date for a
        /// SummarizationDateField and String otherwise, so the CSV column must parse as that type.
        /// </summary>
        internal static IDataTable Transform(string csv, SummarizationDimensionField row, PostTransformation transformation)
        {
            var spec = new TabularDataSpec { DataSourceItem = ExpressionJobTests.CsvItem(csv) };
            spec.Fields.Add(new Field(row.FieldName, row is SummarizationDateField ? DashboardDataType.Date : DashboardDataType.String));
            spec.Fields.Add(new Field("Amount", DashboardDataType.Number));
            spec.SummarizationSpec = new SummarizationSpec();
            spec.SummarizationSpec.Rows.Add(row);
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });
            var widget = new Widget { Id = "w1", DataSpec = spec };
            widget.PostTransformations.Add(transformation);
            // Both sources are listed because the CSV item reads its file through a resource item
            // that belongs to the local-file data source.
            var context = new WidgetContext { DataSources = new List<BaseDataSource> { new DataSource { Id = ProviderKeys.CSVDataSourceKey, Provider = ProviderKeys.CSVProviderKey }, new DataSource { Id = ProviderKeys.LocalDataKey, Provider = ProviderKeys.LocalFileProviderKey } } };
            return ((DataTableResult)new NativeDataLayerService(new DataLayerService()).GetWidgetData(ExpressionJobTests.Ctx(), new WidgetDataRequest(widget, context)).Result).Table;
        }

        /// <summary>
        /// A missing cell may come back as null or as a double NaN, and both count as empty here.
        /// </summary>
        private static bool IsEmpty(object value)
        {
            return value == null || (value is double && double.IsNaN((double)value));
        }

        [Fact]
        public void ForecastContinuesTheSeasonalSeries()
        {
            // Worked values: January is season[0]+0 = 10, February 20+1 = 21, and December (m =
            // 11) is season[3]+11 = 51.
            var csv = new StringBuilder("Date,Amount\n");
            double[] season = { 10, 20, 30, 40 };
            for (int m = 0; m < 12; m++)
            {
                // a season of 4 months on a rising trend of 1 a month
                csv.Append(new DateTime(2020, m + 1, 15).ToString("yyyy-MM-dd")).Append(',').Append(season[m % 4] + m).Append('\n');
            }

            // With a season of 4, the forecast for month 12 repeats season[0] plus the trend,
            // 10+12 = 22, and month 13 gives 20+13 = 33.
            IDataTable table = Transform(csv.ToString(), new SummarizationDateField { FieldName = "Date", DateAggregationType = DashboardDateAggregationType.Month },
                new ForecastingTransformation { SeasonLength = 4, PeriodsToForecast = 2 });

            // The forecast adds three columns after the summed value: the forecast and its lower
            // and upper bounds.
            Assert.Equal(new[] { "Date", "Sum of Amount", "Forecast", "Lower", "Upper" }, Enumerable.Range(0, table.ColumnCount).Select(c => table.GetColumn(c).Name));
            // Twelve monthly rows plus two forecast periods make 14 rows.
            Assert.Equal(14, table.RowCount);
            // A row grouped by month is dated the first of that month, so the second forecast row
            // is February 2021.
            Assert.Equal(new DateTime(2021, 2, 1), (DateTime)table.GetValue(13, 0));
            Assert.True(IsEmpty(table.GetValue(13, 1)));
            // A precision of 0 compares after rounding to whole numbers, so the check allows a
            // small fitting error.
            Assert.Equal(10 + 12, Convert.ToDouble(table.GetValue(12, 2)), 0);
            Assert.Equal(20 + 13, Convert.ToDouble(table.GetValue(13, 2)), 0);
            Assert.True(Convert.ToDouble(table.GetValue(13, 3)) < Convert.ToDouble(table.GetValue(13, 2)));
            Assert.True(Convert.ToDouble(table.GetValue(13, 4)) > Convert.ToDouble(table.GetValue(13, 2)));
        }

        [Fact]
        public void OutliersMarksOnlyTheFarValue()
        {
            // Amounts lie between 9 and 12 except F at 100, which is the only one far from the
            // rest.
            IDataTable table = Transform("Region,Amount\nA,10\nB,11\nC,9\nD,10\nE,12\nF,100\nG,10\nH,11\n",
                new SummarizationRegularField { FieldName = "Region" }, new OutliersTransformation());

            Assert.Equal("IsOutlier.Sum of Amount", table.GetColumn(2).Name);
            // A row counts as marked when its outlier column holds a value that is not empty.
            var outliers = Enumerable.Range(0, table.RowCount).Where(r => !IsEmpty(table.GetValue(r, 2))).Select(r => table.GetValue(r, 0));
            Assert.Equal(new object[] { "F" }, outliers);
        }

        [Fact]
        public void ScoringServiceAddsItsColumn()
        {
            // The served reply holds three scores, one for each CSV row, in row order.
            string url = RestJobTests.Serve("{\"Results\":{\"output1\":[{\"Score\":1},{\"Score\":2},{\"Score\":4}]}}", new List<string>());
            var task = new AzureMLDataProcessingTask { Url = url, Key = "key1" };
            task.InputFields.Add(new DataProcessingInputField { InputColumnName = "Amount", ResultColumnName = "Amount" });
            task.OutputFields.Add(new DataProcessingOutputField { ResultColumnName = "Score", OutputColumnName = "Score", DataType = DashboardDataType.Number });
            var spec = new TabularDataSpec { DataSourceItem = ExpressionJobTests.CsvItem("Region,Amount\nEast,10\nWest,5\nEast,2.5\n") };
            // The alias "ml" is the prefix through which the field "ml.Score" reaches the
            // service's output column.
            spec.ServiceAdditionalTables.Add(new ServiceAdditionalTable { Alias = "ml", DataProcessingTask = task });
            spec.Fields.Add(new Field("Region", DashboardDataType.String));
            spec.Fields.Add(new Field("Amount", DashboardDataType.Number));
            spec.Fields.Add(new Field("ml.Score", DashboardDataType.Number));
            spec.SummarizationSpec = new SummarizationSpec();
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            // Summing the score by region gives East 1 + 4 = 5 and West 2, with East as row 0 and
            // West as row 1.
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "ml.Score", AggregationType = DashboardAggregationType.Sum });
            var context = new WidgetContext { DataSources = new List<BaseDataSource> { ExpressionJobTests.CsvDs, ExpressionJobTests.LocalDs } };

            var data = new NativeDataLayerService(new DataLayerService()).GetWidgetData(ExpressionJobTests.Ctx(), new WidgetDataRequest(new Widget { Id = "w1", DataSpec = spec }, context));

            // The timed wait makes a reply that never arrives fail the test instead of hanging it.
            Assert.True(data.Wait(TimeSpan.FromSeconds(10)), "the scoring reply reached no handler");
            var table = ((DataTableResult)data.Result).Table;
            Assert.Equal(5, Convert.ToDouble(table.GetValue(0, 1)));
            Assert.Equal(2, Convert.ToDouble(table.GetValue(1, 1)));
        }

        [Fact]
        public void RegressionLeavesOutMissingValues()
        {
            // B's amount is empty, so the fit uses only A, C, D and E; the regression column
            // (index 2) still has a value for B, which is 2.
            IDataTable table = Transform("Region,Amount\nA,1\nB,\nC,3\nD,4\nE,5\n",
                new SummarizationRegularField { FieldName = "Region" }, new LinearRegressionTransformation());

            // the known points lie on y = x + 1
            Assert.Equal(new[] { 1.0, 2, 3, 4, 5 }, Enumerable.Range(0, 5).Select(r => Math.Round(Convert.ToDouble(table.GetValue(r, 2)), 7)));
        }
    }
}
