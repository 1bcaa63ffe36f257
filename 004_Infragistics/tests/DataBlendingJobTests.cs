/*
 * Tests data blending: an additional table left-joined to a CSV item on a condition, and composite
 * data sources that join several CSV items by alias. CompositeTable runs the composite model's
 * first widget through the data layer service and waits for its tabular result, so each composite
 * test checks the joined rows as an in-memory table. CsvItem, SumByRegion, Ctx and the data
 * sources come from ExpressionJobTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Xunit;

namespace Infragistics.Tests
{
    public class DataBlendingJobTests
    {
        [Fact]
        public void BlendedTableIsLeftJoinedOnTheCondition()
        {
            DataSourceItem sales = ExpressionJobTests.CsvItem("Region,Amount\nEast,10\nWest,5\nEast,2.5\nNorth,1\n");
            DataSourceItem targets = ExpressionJobTests.CsvItem("Region,Target\nEast,100\nWest,50\n");
            var targetsSpec = new TabularDataSpec { DataSourceItem = targets };
            targetsSpec.Fields.Add(new Field("Region", DashboardDataType.String));
            targetsSpec.Fields.Add(new Field("Target", DashboardDataType.Number));
            // The right field carries the T. prefix of this additional table's alias, while the
            // left field [Region] belongs to the sales rows.
            var targetsTable = new AdditionalTable { Alias = "T", DataSpec = targetsSpec, JoinConditions = new List<JoinCondition> { new JoinCondition { LeftFieldName = "[Region]", RightFieldName = "T.[Region]" } } };

            // Sums T.Target per region rather than Amount, so each sum counts how many sales rows
            // a region has times its target.
            Dictionary<string, double> sums = ExpressionJobTests.ToDictionary(ExpressionJobTests.SumByRegion(sales, "T.Target",
                spec => spec.AdditionalTables = new List<AdditionalTable> { targetsTable },
                new Field("Region", DashboardDataType.String), new Field("Amount", DashboardDataType.Number), new Field("T.Target", DashboardDataType.Number) { TableAlias = "T" }));

            // each sales row gets the target of its region
            Assert.Equal(200, sums["East"]);
            // East has two sales rows, each joined to target 100, so 2 × 100 = 200; West has one
            // row with 50; North has no target row and is not checked.
            Assert.Equal(50, sums["West"]);
        }

        [Fact]
        public void CompositeDataSourceJoinsTheRowsOfTwoItems()
        {
            DataSourceItem sales = ExpressionJobTests.CsvItem("Region,Amount\nEast,10\nWest,5\nNorth,1\n");
            DataSourceItem targets = ExpressionJobTests.CsvItem("Area,Target\nEast,100\nWest,50\n");
            // The first Join has no parent alias or join fields, making S the base; the second
            // joins T to S on S.Region = T.Area.
            DashboardModel model = new CompositeDataSourceBuilder()
                .Join(sales, "S", new List<Field> { new Field("Region", DashboardDataType.String), new Field("Amount", DashboardDataType.Number) }, null, null, null)
                .Join(targets, "T", new List<Field> { new Field("Area", DashboardDataType.String), new Field("Target", DashboardDataType.Number) }, "S", "Region", "Area")
                .Build();
            InMemoryDataTable table = CompositeTable(model);

            // Columns come out in join order, S's fields then T's, under their own names without
            // the alias prefix.
            Assert.Equal(new[] { "Region", "Amount", "Area", "Target" }, Enumerable.Range(0, table.ColumnCount).Select(c => table.GetDataColumn(c).name));
            // North has no Area, so its Area shows as empty text and its Target as NaN; joining
            // 'North', '1', '' and 'NaN' with spaces gives two spaces before NaN.
            Assert.Equal(new[] { "East 10 East 100", "West 5 West 50", "North 1  NaN" }, Enumerable.Range(0, table.RowCount)
                .Select(r => string.Join(" ", Enumerable.Range(0, table.ColumnCount).Select(c => table.GetDataColumn(c).GetObjectValue(r)))));
        }

        [Fact]
        public void CompositeRightJoinAfterAnInnerJoinKeepsEveryTable()
        {
            DataSourceItem sales = ExpressionJobTests.CsvItem("Region,Amount\nEast,10\nWest,5\n");
            DataSourceItem targets = ExpressionJobTests.CsvItem("Area,Target\nEast,100\nWest,50\n");
            DataSourceItem regions = ExpressionJobTests.CsvItem("Name\nEast\nNorth\n");
            DashboardModel model = new CompositeDataSourceBuilder()
                .Join(sales, "S", new List<Field> { new Field("Region", DashboardDataType.String), new Field("Amount", DashboardDataType.Number) }, null, null, null)
                .Join(targets, "T", new List<Field> { new Field("Area", DashboardDataType.String), new Field("Target", DashboardDataType.Number) }, "S", "Region", "Area")
                .Join(regions, "R", new List<Field> { new Field("Name", DashboardDataType.String) }, "S", "Region", "Name")
                .Build();
            ((CompositeDataSource)model.DataSources[0]).JoinExpression = "SELECT S.[Region] AS [Region], S.[Amount] AS [Amount], T.[Area] AS [Area], T.[Target] AS [Target], R.[Name] AS [Name] "
                + "FROM S INNER JOIN T ON S.[Region] = T.[Area] RIGHT JOIN R ON S.[Region] = R.[Name]";
            // The JoinExpression set above replaces the builder's joins: East passes the inner
            // join of S and T and matches R; West passes it but has no R row, so the right join
            // drops it; North is only in R, so its S and T columns come out empty or NaN.
            InMemoryDataTable table = CompositeTable(model);

            // every row of R, each with the sales and target of its region where there are any
            Assert.Equal(new[] { "East 10 East 100 East", " NaN  NaN North" }, Enumerable.Range(0, table.RowCount)
                .Select(r => string.Join(" ", Enumerable.Range(0, table.ColumnCount).Select(c => table.GetDataColumn(c).GetObjectValue(r)))));
        }

        // the composite's rows, as BaseXmlaPretenderProvider asks for a composite's data
        static InMemoryDataTable CompositeTable(DashboardModel model)
        {
            // The context lists the CSV and local data sources first and then the composite
            // model's own sources, so the request can reach all of them.
            var context = new WidgetContext { DataSources = new List<BaseDataSource> { ExpressionJobTests.CsvDs, ExpressionJobTests.LocalDs } };
            context.DataSources.AddRange(model.DataSources);
            DataLayerContext dataLayer = ExpressionJobTests.Ctx();
            var rows = new TaskCompletionSource<InMemoryDataTable>();
            // An error faults the task with the error's message, so the blocking read below throws
            // an AggregateException rather than waiting for a result that never comes.
            DataLayerErrorBlock error = e => rows.TrySetException(new Exception(e.ErrorMessage));
            // The widget's result is cast to TransformDataset, and its dataset's tabular data
            // completes the task with the rows.
            dataLayer.DataLayerService.GetWidgetDataset(dataLayer, new WidgetDataRequest(model.Widgets[0], context),
                result => ((TransformDataset)result).Dataset.GetTabularData(dataLayer, context, 100, table => rows.SetResult(table), error), error);
            // Blocks until the success or error callback has completed the task.
            return rows.Task.Result;
        }
    }
}
