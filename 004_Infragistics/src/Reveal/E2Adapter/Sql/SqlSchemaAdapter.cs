/*
 * Resolves the column schema of a data source item by fetching its database object and turning
 * each column into a TableSchemaColumn of name, display name and data type, passed to the handler.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.Reveal.Core.Db;
using System.Collections.Generic;

namespace Infragistics.Reveal.E2Adapter.Sql
{
    public class SqlSchemaAdapter
    {
        private readonly IDatabaseMetadataProvider dbMetadataProvider;
        public SqlSchemaAdapter(IDatabaseMetadataProvider dbMetadataProvider)
        {
            this.dbMetadataProvider = dbMetadataProvider;
        }

        public TaskHandle GetSchema(IDataLayerContext context, ProviderSchemaRequest request, DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The data source is resolved from the item and request context, and a new service
            // locator is built for each request.
            var ds = DashboardModelUtils.GetDataSource(request.DataSourceItem, request.RequestContext);
            return dbMetadataProvider.GetDatabaseObject(context.ServiceLocatorFactory.Create(context, request.RequestContext), ds, request.DataSourceItem, dbObject =>
            {
                List<TableSchemaColumn> schema = new List<TableSchemaColumn>();
                // The returned object is cast to Table; columns keep the order the provider gives
                // them.
                var columns = ((Table)dbObject).Columns;
                for (int i = 0; i < columns.Count; i++)
                {
                    var col = (Infragistics.Reveal.Core.Db.TableColumn)columns[i];
                    schema.Add(new TableSchemaColumn(col.Name, col.DisplayName, col.DataType));
                }
                handler(schema);
            }, errorHandler);
        }
    }
}
