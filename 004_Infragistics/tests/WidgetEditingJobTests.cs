/*
 * Tests two editor operations. Creating a widget from a CSV item gives it the item's fields with
 * inferred types. Asking what depends on a field returns only the calculated fields whose
 * expressions reference it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Xunit;

namespace Infragistics.Tests
{
    public class WidgetEditingJobTests
    {
        [Fact]
        public void NewWidgetGetsTheSchemaOfTheItem()
        {
            // The When column holds ISO dates, so its field should be typed as a date.
            DataSourceItem item = ExpressionJobTests.CsvItem("Region,Amount,When\nEast,10,2020-01-02\nWest,5,2020-02-03\n");
            var context = new RequestContext(new List<BaseDataSource>
            {
                new DataSource { Id = ProviderKeys.CSVDataSourceKey, Provider = ProviderKeys.CSVProviderKey },
                new DataSource { Id = ProviderKeys.LocalDataKey, Provider = ProviderKeys.LocalFileProviderKey }
            });
            var request = new CreateWidgetRequest(context, item);
            var widget = new TaskCompletionSource<Widget>();

            // The callbacks complete a TaskCompletionSource; an error becomes an exception, which
            // reading Result rethrows inside an AggregateException.
            new EditorSupportService().CreateWidget(ExpressionJobTests.Ctx(), request, request, w => widget.SetResult(w), e => widget.SetException(new Exception(e.ErrorMessage)));

            // Result blocks until one of the callbacks has run.
            List<Field> fields = ((TabularDataSpec)widget.Task.Result.DataSpec).Fields;
            Assert.Equal(new[] { "Region", "Amount", "When" }, fields.Select(f => f.FieldName));
            Assert.Equal(new[] { DashboardDataType.String, DashboardDataType.Number, DashboardDataType.Date }, fields.Select(f => f.FieldType));
        }

        [Fact]
        public void DeletingAFieldListsTheCalculatedFieldsUsingIt()
        {
            var spec = new TabularDataSpec { DataSourceItem = new DataSourceItem { Id = "item1", DataSourceId = "ds1" } };
            spec.Fields.Add(new Field("Amount", DashboardDataType.Number));
            spec.Fields.Add(new Field("Rate", DashboardDataType.Number));
            // Net references Amount while Doubled uses only Rate, so deleting Amount should list
            // Net alone.
            spec.Fields.Add(new Field("Net", DashboardDataType.Number) { IsCalculated = true, Expression = "[Amount] * (1 - [Rate])" });
            spec.Fields.Add(new Field("Doubled", DashboardDataType.Number) { IsCalculated = true, Expression = "[Rate] * 2" });
            var widget = new Widget { Id = "w1", DataSpec = spec, VisualizationDataSpec = new GridVisualizationDataSpec() };

            CPList dependents = DashboardModelUtils.GetDeletionDependencies(widget, "Amount", DashboardElementType.Field);

            // The CPList is cast element by element to Field to compare the names.
            Assert.Equal(new[] { "Net" }, dependents.Cast<Field>().Select(f => f.FieldName));
        }
    }
}
