/*
 * Tests the SQLite provider's XMLA pretender, which presents a plain table as a cube. It has one
 * root dimension, the text columns as hierarchies and the numeric column as a measure. A dimension
 * element search on "reg" must hit Region. Each editor call is made blocking through Wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.Reveal.Providers.SQLite;
using Reveal.Sdk.Data;
using Xunit;

namespace Infragistics.Tests
{
    public class XmlaEditorJobTests
    {
        /// <summary>
        /// Adapts a callback call to a blocking one: the success callback sets the result, and the
        /// error callback's message becomes the exception that Result throws.
        /// </summary>
        private static T Wait<T>(Action<Action<T>, DataLayerErrorBlock> call)
        {
            var result = new TaskCompletionSource<T>();
            call(r => result.SetResult(r), e => result.SetException(new Exception(e.ErrorMessage)));
            return result.Task.Result;
        }

        [Fact]
        public void PretenderShowsTheTableAsACube()
        {
            DataLayerContext context = ExpressionJobTests.Ctx();
            // The pretender is registered in place of the plain provider; setting ds.Provider to
            // XmlaProviderKey below sends the requests to it.
            context.RegisterProvider(SQLiteProvider.CreateXmlaPretender(), new RVSQLiteDataSourceFactory());
            BaseDataSource ds = new RVSQLiteDataSource { Id = "sqlite1", Title = "Sales db", ConnectionString = "Data Source=" + SqliteJobTests.CreateDatabase() }.CreateModelDataSource();
            ds.Provider = SQLiteProvider.XmlaProviderKey;
            var item = new DataSourceItem { Id = "sales", DataSourceId = ds.Id, Title = "sales" };
            item.Properties.SetObjectValue("Table", "sales");
            var editor = new EditorSupportService();

            List<XmlaDimension> dimensions = Wait<List<XmlaDimension>>((ok, error) => editor.GetDimensions(context, new BaseXmlaEditorRequest(ds, item, null), l => ok(l), error));
            // Hierarchies are asked for under the first dimension returned, so this call must
            // follow GetDimensions.
            List<XmlaHierarchy> hierarchies = Wait<List<XmlaHierarchy>>((ok, error) => editor.GetHierarchies(context, new XmlaEditorHierarchiesRequest(ds, item, null, dimensions[0].UniqueName), l => ok(l), error));
            List<XmlaMeasure> measures = Wait<List<XmlaMeasure>>((ok, error) => editor.GetMeasures(context, new XmlaEditorMeasuresRequest(ds, item, null, null), l => ok(l), error));
            var found = (IDictionary<string, object>)Wait<object>((ok, error) => editor.SearchDimensionElements(context, new XmlaEditorSearchRequest(ds, item, null, "reg", true, true), r => ok(r), error));

            Assert.Equal(new[] { SQLiteProvider.DimensionRootName }, dimensions.Select(d => d.UniqueName));
            // Region and Product are the TEXT columns and Amount the REAL one in the table
            // CreateDatabase makes.
            Assert.Equal(new[] { "Region", "Product" }, hierarchies.Select(h => h.UniqueName));
            Assert.Equal(new[] { "Amount" }, measures.Select(m => m.UniqueName));
            // Keys are sorted so the check does not depend on the dictionary's order.
            Assert.Equal(new[] { "Columns", "Region" }, found.Keys.OrderBy(k => k));
        }
    }
}
