/*
 * Tests calculated fields and expressions: per-row evaluation inside a summarized widget,
 * reporting of circular references with either local engine, the editor's formula validation and
 * type inference, and PREVIOUS in the evaluator. It also provides helpers that AnalyticsJobTests
 * uses. CsvItem writes CSV text into a temp folder and returns a CSV item that reads it through
 * the local-file source, Ctx builds a context over that folder, and SumByRegion runs a widget that
 * sums a field by Region.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Xunit;

namespace Infragistics.Tests
{
    public class ExpressionJobTests
    {
        /// <summary>
        /// One folder per test run, since the Guid is taken once when the class is first used;
        /// every file CsvItem writes goes under it.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "t004e_" + Guid.NewGuid().ToString("N"));

        internal static readonly DataSource LocalDs = new DataSource { Id = ProviderKeys.LocalDataKey, Provider = ProviderKeys.LocalFileProviderKey };

        internal static readonly DataSource CsvDs = new DataSource { Id = ProviderKeys.CSVDataSourceKey, Provider = ProviderKeys.CSVProviderKey };

        /// <summary>
        /// Each call writes a new file, because the Guid in its id keeps tests from overwriting
        /// each other. The URI property is set to the same id, and the path under Root is derived
        /// from that id by LocalFileUtils.GetPathFromId.
        /// </summary>
        internal static DataSourceItem CsvItem(string content)
        {
            var file = new DataSourceItem { Id = "local:" + Guid.NewGuid().ToString("N") + "/sales.csv", DataSourceId = LocalDs.Id, Title = "sales.csv" };
            file.Properties.SetObjectValue("URI", file.Id);
            string path = Path.Combine(Root, Infragistics.ReportPlus.DataLayer.Providers.Local.LocalFileUtils.GetPathFromId(file.Id));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            // The returned item belongs to the CSV data source and is marked tabular, with the
            // written file as its resource item.
            return new DataSourceItem { Id = Guid.NewGuid().ToString(), DataSourceId = CsvDs.Id, Title = "sales", HasTabularData = true, ResourceItem = file };
        }

        internal static DataLayerContext Ctx()
        {
            return WidgetDataJobTests.CreateContext(Root);
        }

        /// <summary>
        /// The rows of a widget that sums valueField by Region.
        /// </summary>
        internal static IDataTable SumByRegion(BaseDataSourceItem item, string valueField, params Field[] fields)
        {
            return SumByRegion(item, valueField, null, fields);
        }

        /// <summary>
        /// configure runs after the fields are added but before SummarizationSpec is assigned, so
        /// it can add fields or service tables, while anything it sets on SummarizationSpec is
        /// replaced. Blocking on Result means failures surface as AggregateException.
        /// </summary>
        internal static IDataTable SumByRegion(BaseDataSourceItem item, string valueField, Action<TabularDataSpec> configure, params Field[] fields)
        {
            var spec = new TabularDataSpec { DataSourceItem = item };
            spec.Fields.AddRange(fields);
            configure?.Invoke(spec);
            spec.SummarizationSpec = new SummarizationSpec();
            spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
            spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = valueField, AggregationType = DashboardAggregationType.Sum });
            var request = new WidgetDataRequest(new Widget { Id = "w1", DataSpec = spec }, new WidgetContext { DataSources = new List<BaseDataSource> { CsvDs, LocalDs } });
            IDataTableResult result = new NativeDataLayerService(new DataLayerService()).GetWidgetData(Ctx(), request).Result;
            return ((DataTableResult)result).Table;
        }

        /// <summary>
        /// The value of each row label, the grand total left out.
        /// </summary>
        internal static Dictionary<string, double> ToDictionary(IDataTable table)
        {
            // Column 0 gives the label and column 1 the value. A later row with the same label
            // overwrites the earlier one, and an empty table gives an empty dictionary.
            var values = new Dictionary<string, double>();
            for (int r = 0; r < table.RowCount; r++)
            {
                values[Convert.ToString(table.GetValue(r, 0))] = Convert.ToDouble(table.GetValue(r, 1));
            }
            return values;
        }

        [Fact]
        public void CalculatedFieldIsEvaluatedForEachRow()
        {
            DataSourceItem item = CsvItem("Region,Amount,Name\nEast,10,ab\nWest,5,abc\nEast,2.5,\n");
            // Worked values: East 10 gives 10*2 + len("ab") = 22, East 2.5 gives -1 + 0 for the
            // empty name, which makes 21, and West 5 gives 5*2 + len("abc") = 13.
            var net = new Field("Net", DashboardDataType.Number) { IsCalculated = true, Expression = "IF([Amount] > 4, [Amount] * 2, -1) + len([Name])" };

            Dictionary<string, double> sums = ToDictionary(SumByRegion(item, "Net", new Field("Region", DashboardDataType.String), new Field("Amount", DashboardDataType.Number), new Field("Name", DashboardDataType.String), net));

            Assert.Equal(20 + 2 - 1 + 0, sums["East"]);
            Assert.Equal(10 + 3, sums["West"]);
        }

        /// <summary>
        /// Calculated fields that refer to each other are reported by name, with either engine.
        /// </summary>
        [Fact]
        public void CircularCalculatedFieldsAreReportedByName()
        {
            // The same spec runs once with NewLocalProcessingEnabled off and once with it on, so
            // both engines must report the error alike.
            foreach (bool secondEngine in new[] { false, true })
            {
                var spec = new TabularDataSpec { DataSourceItem = CsvItem("Region,Amount\nEast,10\nWest,5\n"), SummarizationSpec = new SummarizationSpec() };
                spec.Fields.AddRange(new[] { new Field("Region", DashboardDataType.String), new Field("Amount", DashboardDataType.Number),
                    new Field("A", DashboardDataType.Number) { IsCalculated = true, Expression = "[B] + 1" }, new Field("B", DashboardDataType.Number) { IsCalculated = true, Expression = "[A] + 1" } });
                spec.SummarizationSpec.Rows.Add(new SummarizationRegularField { FieldName = "Region" });
                spec.SummarizationSpec.Values.Add(new SummarizationValueField { FieldName = "A", AggregationType = DashboardAggregationType.Sum });
                DataLayerContext context = Ctx();
                context.Settings.General.NewLocalProcessingEnabled = secondEngine;
                var request = new WidgetDataRequest(new Widget { Id = "w1", DataSpec = spec }, new WidgetContext { DataSources = new List<BaseDataSource> { CsvDs, LocalDs } });

                // Result wraps the failure in an AggregateException; the inner message must name
                // both fields, in the order A, B.
                var error = Assert.Throws<AggregateException>(() => new NativeDataLayerService(new DataLayerService()).GetWidgetData(context, request).Result);

                Assert.Equal("Invalid references found: A, B", error.InnerException.Message);
            }
        }

        [Fact]
        public void EditorValidatesFormulasAndTellsTheirType()
        {
            var editor = new EditorSupportService();
            // A valid formula gives null, and an invalid one gives an error object.
            Assert.Null(editor.ValidateExpression("IF([Amount] >= 10, \"big\", \"small\") & \"!\""));
            // An unknown function and a wrong number of arguments to abs must each be reported
            // with the offending name in the message.
            Assert.Contains("nosuch", editor.ValidateExpression("nosuch([Amount])").ErrorMessage);
            Assert.Contains("abs", editor.ValidateExpression("abs(1, 2)").ErrorMessage);
            // An expression that ends in an operator is incomplete and must fail validation.
            Assert.NotNull(editor.ValidateExpression("[Amount] +"));

            var fields = new CPList();
            fields.Add(new Field("Amount", DashboardDataType.Number));
            fields.Add(new Field("When", DashboardDataType.Date));
            object type = null;
            ReportPlusError error = null;
            // The result type arrives through the first callback; per the assertion, a date plus a
            // number gives DateTime.
            editor.GetExpressionResultType("[When] + [Amount]", fields, new CPList(), null, t => type = t, e => error = e);
            Assert.Equal(DashboardDataType.DateTime, type);
            // An unknown field is reported through the error callback, and the message names it.
            editor.GetExpressionResultType("[Missing] * 2", fields, new CPList(), null, t => type = t, e => error = e);
            Assert.Contains("Missing", error.ErrorMessage);
        }

        [Fact]
        public void PreviousGivesARunningTotal()
        {
            var row = new Dictionary<string, object>();
            // CalculatedFieldName ties PREVIOUS([Total], 0) to this field's own earlier result,
            // with 0 as the value before the first row.
            var context = new ExprEvaluationContext(new RowValues(row)) { CalculatedFieldName = "Total" };
            var evaluator = new ExprEvaluator(context, ExpressionParser.Parse("PREVIOUS([Total], 0) + [x]").Nodes);

            var totals = new List<object>();
            // The one evaluator is reused and the row dictionary is changed in place, which
            // RowValues sees because it holds that same dictionary. The running total goes 0+1 =
            // 1, then 1+2 = 3, then 3+3 = 6.
            foreach (double x in new[] { 1.0, 2.0, 3.0 })
            {
                row["x"] = x;
                totals.Add(evaluator.Evaluate());
            }

            Assert.Equal(new object[] { 1.0, 3.0, 6.0 }, totals);
        }

        /// <summary>
        /// A minimal column source for the evaluator: an unknown column gives null, every column is
        /// typed Number, there is no iterator, and the current row is always 0.
        /// </summary>
        private class RowValues : IExprColumnDataProvider
        {
            private readonly Dictionary<string, object> values;

            public RowValues(Dictionary<string, object> values)
            {
                this.values = values;
            }

            public object GetColumnValue(string columnName)
            {
                return values.ContainsKey(columnName) ? values[columnName] : null;
            }

            public DashboardDataType GetColumnType(string columnName)
            {
                return DashboardDataType.Number;
            }

            public IExprDataIterator GetIterator()
            {
                return null;
            }

            public int GetCurrentRow()
            {
                return 0;
            }
        }

        [Fact]
        public void EditorRejectsAFormulaWithAStrayCharacter()
        {
            // The stray '$' between the operator and its operand must make validation return an
            // error.
            Assert.NotNull(new EditorSupportService().ValidateExpression("[Amount] *$ 2"));
        }
    }
}
