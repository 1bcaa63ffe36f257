/*
 * Runs the widget, quick filter, field values and global filter requests of the data layer over
 * one small five-row CSV of sales, and checks the tables and value lists they return. Each test
 * builds a tabular spec over the same three fields and wraps it in a widget or filter whose
 * context lists the CSV and local file data sources. Each test reads its results synchronously,
 * through Result or a completion source. Summed by region, the rows give East 12.5, West 5, North
 * 1 and South 7.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Xunit;

namespace Infragistics.Tests
{
    public class FilterValuesJobTests
    {
        /// <summary>
        /// Rows are in neither sorted nor grouped order, so every expected order below comes from
        /// the sort, filter or grouping and not from the file.
        /// </summary>
        private const string Sales = "Region,Amount,Product\nEast,10,A\nWest,5,B\nEast,2.5,B\nNorth,1,A\nSouth,7,C\n";

        private static readonly DataSource CsvDs = new DataSource { Id = ProviderKeys.CSVDataSourceKey, Provider = ProviderKeys.CSVProviderKey };

        private static readonly DataSource LocalDs = new DataSource { Id = ProviderKeys.LocalDataKey, Provider = ProviderKeys.LocalFileProviderKey };

        /// <summary>
        /// Field order follows the CSV header, so index 0 is Region; the pivot test sets its sort
        /// and filter through that index.
        /// </summary>
        private static TabularDataSpec Spec(DataSourceItem item)
        {
            var spec = new TabularDataSpec { DataSourceItem = item };
            spec.Fields.Add(new Field("Region", DashboardDataType.String));
            spec.Fields.Add(new Field("Amount", DashboardDataType.Number));
            spec.Fields.Add(new Field("Product", DashboardDataType.String));
            return spec;
        }

        private static NativeDataLayerService Service()
        {
            return new NativeDataLayerService(new DataLayerService());
        }

        private static WidgetContext Context()
        {
            // Each call returns a fresh widget context holding the same two data sources; the
            // global filter request builds its own context with the same pair.
            return new WidgetContext { DataSources = new List<BaseDataSource> { CsvDs, LocalDs } };
        }

        [Fact]
        public void PivotAppliesTheFilterAndTheSort()
        {
            TabularDataSpec spec = Spec(ExpressionJobTests.CsvItem(Sales));
            Field region = spec.Fields[0];
            // The Desc sort together with the selected values orders the kept regions West, South,
            // East, and North is filtered out.
            region.Sorting = DashboardSortingType.Desc;
            region.Filter = new StringFilter { FilterType = DashboardFilterEnumType.SelectedValues };
            foreach (string name in new[] { "East", "West", "South" })
            {
                region.Filter.SelectedValues.Add(new FilterValue(name, name));
            }
            spec.SummarizationSpec = new SummarizationSpec();
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Columns.Add(new SummarizationRegularField { FieldName = "Product" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum });
            var request = new WidgetDataRequest(new Widget { Id = "w1", DataSpec = spec }, Context());

            // GetWidgetData returns a task; Result blocks until the table is ready, and the cast
            // expects a table result.
            IDataTable table = ((DataTableResult)Service().GetWidgetData(ExpressionJobTests.Ctx(), request).Result).Table;

            Assert.Equal(new[] { "Region", "A", "B", "C", "Total Amount" }, Enumerable.Range(0, table.ColumnCount).Select(c => table.GetColumn(c).Label));
            // The Grand Total row comes last, after the sorted region rows.
            Assert.Equal(new object[] { "West", "South", "East", "Grand Total" }, Enumerable.Range(0, table.RowCount).Select(r => table.GetValue(r, 0)));
            // Row 2 is East and column 2 is product B, whose only East row holds 2.5.
            Assert.Equal(2.5, Convert.ToDouble(table.GetValue(2, 2)));
            // Grand Total under Total Amount is 10 + 5 + 2.5 + 7 = 24.5, because the filter leaves
            // out North's 1.
            Assert.Equal(24.5, Convert.ToDouble(table.GetValue(3, 4)));
        }

        /// <summary>
        /// Top 25 percent keeps the sums in the top quarter of their range (1 to 12.5), with either engine.
        /// </summary>
        [Fact]
        public void TopPercentKeepsTheTopShareOfTheRange()
        {
            // False and true switch NewLocalProcessingEnabled, so the same spec runs on both
            // engines and must give the same result.
            foreach (bool secondEngine in new[] { false, true })
            {
                TabularDataSpec spec = Spec(ExpressionJobTests.CsvItem(Sales));
                // The grand total row is hidden so the expected dictionary holds only the kept
                // region.
                spec.SummarizationSpec = new SummarizationSpec { HideGrandTotalRow = true };
                spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
                // Worked: the sums run from 1 (North) to 12.5 (East), a span of 11.5. The top
                // quarter therefore starts at 12.5 - 2.875 = 9.625, which only East reaches; South
                // at 7 and West at 5 fall short.
                spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "Amount", AggregationType = DashboardAggregationType.Sum,
                    Filter = new NumberFilter { FilterType = DashboardFilterEnumType.FilterByRule, RuleType = DashboardNumberRuleType.TopPercent, Value = 25 } });
                DataLayerContext context = ExpressionJobTests.Ctx();
                context.Settings.General.NewLocalProcessingEnabled = secondEngine;

                IDataTable table = ((DataTableResult)Service().GetWidgetData(context, new WidgetDataRequest(new Widget { Id = "w1", DataSpec = spec }, Context())).Result).Table;

                Assert.Equal(new Dictionary<string, double> { ["East"] = 12.5 }, ExpressionJobTests.ToDictionary(table));
            }
        }

        [Fact]
        public void FieldQuickFilterAndGlobalFilterValuesAreTheDistinctValues()
        {
            DataSourceItem item = ExpressionJobTests.CsvItem(Sales);
            var widget = new Widget { Id = "w1", DataSpec = Spec(item) };
            // One context, as the server holds one: a request that joins another's running load reads that context's cache.
            DataLayerContext context = ExpressionJobTests.Ctx();
            // GetWidgetFieldValues answers through callbacks. The completion source turns them
            // into a task that the assertion waits on, and the error callback becomes an exception
            // there.
            var fieldValues = new System.Threading.Tasks.TaskCompletionSource<ValuesResult>();
            new EditorSupportService().GetWidgetFieldValues(context, new WidgetFieldDataRequest(widget, Context(), "Product"),
                v => fieldValues.SetResult(v), e => fieldValues.SetException(new Exception(e.ErrorMessage)));
            ValuesResult quickFilterValues = Service().GetQuickFilterData(context, new QuickFilterDataRequest(widget, new QuickFilter { FieldName = "Product" }, Context())).Result;
            var globalFilter = new TabularGlobalFilter { Id = "gf", DataSpec = Spec(item), SelectedFieldName = "Region" };
            var globalContext = new GlobalFilterContext { DataSources = new List<BaseDataSource> { CsvDs, LocalDs }, GlobalFilters = new List<GlobalFilter>() };
            GlobalFilterValuesResult globalValues = Service().GetGlobalFilterData(context, new GlobalFilterDataRequest(globalFilter, globalContext)).Result;

            Assert.Equal(new[] { "A", "B", "C" }, fieldValues.Task.Result.Values.Select(v => v.Name));
            // Field values are compared by Name and quick filter values by Value. Both lists give
            // each product once, although A and B each occur twice in the data.
            Assert.Equal(new[] { "A", "B", "C" }, quickFilterValues.Values.Select(v => v.Value));
            // Regions come back as East, North, South, West, which is sorted and not the file
            // order East, West, North, South.
            Assert.Equal(new[] { "East", "North", "South", "West" }, globalValues.Values.Select(v => v.Label));
        }
    }
}
