/*
 * Builds IQuery objects for a dataset: filter queries, distinct values of one field, raw rows, and
 * queries from a DatasetQuery or a CQL select statement. It also builds summarization queries for
 * a tabular spec. Every method takes the data layer context, and some also take a request context
 * and an error block.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IQueryGenerator {
        /// <summary>
        /// Returns a SummarizationQueries object rather than a single IQuery, and takes a
        /// WidgetContext where the others take a request context.
        /// </summary>
        SummarizationQueries GenerateSummarizationQueries(WidgetContext requestContext, TabularDataSpec dataSpec, List<Field> filters, Boolean forceTotalColumn, IDataLayerContext dataLayerContext);
        IQuery GenerateFiltersQuery(List<Field> selectedFields, List<Field> filters, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext);
        /// <summary>
        /// maxRows is optional here, and keepOriginalOrdering and the extra selected fields match
        /// the parameters of IDataset.GetFieldDistinctValues.
        /// </summary>
        IQuery GenerateDistinctValuesQuery(String fieldName, DashboardDataType fieldType, List<String> additionalSelectedFields, bool keepOriginalOrdering, int? maxRows, List<Field> filters, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext, DataLayerErrorBlock errorHandler);
        IQuery GenerateRawDataQuery(int maxRows, bool includeRowId, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext);
        IQuery GenerateQuery(IDataLayerContext context, DatasetQuery query, DataLayerErrorBlock errorHandler);
        /// <summary>
        /// Overload for a CQL select statement node; it takes no request context.
        /// </summary>
        IQuery GenerateQuery( IDataLayerContext context,CqlSelectStatementNode cqlStatement, DataLayerErrorBlock errorHandler);
    }
}
