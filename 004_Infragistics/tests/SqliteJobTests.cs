/*
 * Tests the SQLite provider, registered on a data-layer context, against a small sales table. One
 * test sums Amount by Region through the widget data path. The other lists global filter values,
 * where NULL and empty regions must merge into one value. CreateDatabase builds a new database
 * file per call and is also used by XmlaEditorJobTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.Reveal.Providers.SQLite;
using Microsoft.Data.Sqlite;
using Reveal.Sdk.Data;
using Xunit;

namespace Infragistics.Tests
{
    public class SqliteJobTests
    {
        /// <summary>
        /// A new database file with the table sales (Region, Product, Amount), and moreRows after its three rows.
        /// </summary>
        internal static string CreateDatabase(string moreRows = "")
        {
            string path = Path.Combine(Path.GetTempPath(), "t004s_" + Guid.NewGuid().ToString("N") + ".db");
            using (var connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // moreRows is appended inside the VALUES list, so it must start with a comma, as
                // the global filter test does.
                command.CommandText = "CREATE TABLE sales (Region TEXT, Product TEXT, Amount REAL); INSERT INTO sales VALUES ('East', 'A', 10), ('West', 'B', 5), ('East', 'B', 2.5)" + moreRows + ";";
                command.ExecuteNonQuery();
            }
            // Clearing the pools closes pooled connections, so none keeps the new file open while
            // the provider opens it.
            SqliteConnection.ClearAllPools();
            return path;
        }

        [Fact]
        public void SqliteWidgetSumsAmountByRegion()
        {
            string path = CreateDatabase();
            DataLayerContext context = ExpressionJobTests.Ctx();
            // as the start program registers it
            context.RegisterProvider(SQLiteProvider.Create(), new RVSQLiteDataSourceFactory());
            // The SDK data source is turned into the model data source the data layer works with;
            // the item's DataSourceId points to its Id.
            BaseDataSource ds = new RVSQLiteDataSource { Id = "sqlite1", Title = "Sales db", ConnectionString = "Data Source=" + path }.CreateModelDataSource();
            var item = new DataSourceItem { Id = "sales", DataSourceId = ds.Id, Title = "sales", HasTabularData = true };
            // The "Table" property tells the provider which table the item reads.
            item.Properties.SetObjectValue("Table", "sales");

            // East is 10 + 2.5 = 12.5, and West is 5.
            Dictionary<string, double> sums = WidgetDataJobTests.SumByRegion(context, item, ds);

            Assert.Equal(12.5, sums["East"]);
            Assert.Equal(5, sums["West"]);
        }

        [Fact]
        public void SqliteGlobalFilterHasOneEmptyValue()
        {
            // Adds one row with a NULL region and one with an empty region, beside the East and
            // West rows.
            string path = CreateDatabase(", (NULL, 'A', 1), ('', 'C', 3)");
            DataLayerContext context = ExpressionJobTests.Ctx();
            context.RegisterProvider(SQLiteProvider.Create(), new RVSQLiteDataSourceFactory());
            BaseDataSource ds = new RVSQLiteDataSource { Id = "sqlite1", Title = "Sales db", ConnectionString = "Data Source=" + path }.CreateModelDataSource();
            var item = new DataSourceItem { Id = "sales", DataSourceId = ds.Id, Title = "sales", HasTabularData = true };
            item.Properties.SetObjectValue("Table", "sales");
            var spec = new TabularDataSpec { DataSourceItem = item };
            spec.Fields.Add(new Field("Region", DashboardDataType.String));
            // The global filter offers the distinct values of the Region field of this item.
            var globalFilter = new TabularGlobalFilter { Id = "gf", DataSpec = spec, SelectedFieldName = "Region" };
            var globalContext = new GlobalFilterContext { DataSources = new List<BaseDataSource> { ds }, GlobalFilters = new List<GlobalFilter>() };

            GlobalFilterValuesResult values = new NativeDataLayerService(new DataLayerService()).GetGlobalFilterData(context, new GlobalFilterDataRequest(globalFilter, globalContext)).Result;

            // NULL and '' come back as a single nullOrEmpty label, so three labels are expected,
            // not four. Ordinal sorting makes the order independent of culture.
            Assert.Equal(new[] { QuickFilterDataRequest.nullOrEmpty, "East", "West" }, values.Values.Select(v => v.Label).OrderBy(l => l, StringComparer.Ordinal));
        }
    }
}
