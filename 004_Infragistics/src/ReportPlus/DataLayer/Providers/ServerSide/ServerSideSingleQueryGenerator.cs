/*
 * Query generator handed out by ServerSideSingleQueryStorage. Only GenerateSummarizationQueries
 * yields a query, a ServerSideSingleQuery that just records the widget context, data spec and
 * filters. Every other method returns null, and those taking an error handler first report "Not
 * supported" through it, synchronously.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.ServerSide
{
	using CqlSelectStatementNode = Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql.CqlSelectStatementNode;
	using DatasetQuery = Infragistics.ReportPlus.DataLayer.Api.Dataset.DatasetQuery;
	using DashboardDataType = Infragistics.ReportPlus.DashboardModel.DashboardDataType;
	using Field = Infragistics.ReportPlus.DashboardModel.Field;
	using TabularDataSpec = Infragistics.ReportPlus.DashboardModel.TabularDataSpec;
	
	public class ServerSideSingleQueryGenerator : Infragistics.ReportPlus.DataLayer.IQueryGenerator
	{
		/// <summary>
		/// Callers get both an error callback and a null return, so they must not use the result
		/// after errorHandler has run.
		/// </summary>
		public IQuery GenerateDistinctValuesQuery(string fieldName, DashboardDataType fieldType, System.Collections.Generic.List<string> additionalSelectedFields, bool keepOriginalOrdering, int? maxRows, System.Collections.Generic.List<Field> filters, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new ReportPlusError("Not supported"));
			return null;
		}

		/// <summary>
		/// Returns null without reporting any error, as GenerateRawDataQuery below also does.
		/// </summary>
		public IQuery GenerateFiltersQuery(System.Collections.Generic.List<Field> selectedFields, System.Collections.Generic.List<Field> filters, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
		{
			return null;
		}

		public IQuery GenerateQuery(IDataLayerContext context, DatasetQuery query, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new ReportPlusError("Not supported"));
			return null;
		}

		public IQuery GenerateQuery(IDataLayerContext context, CqlSelectStatementNode cqlStatement, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new ReportPlusError("Not supported"));
			return null;
		}

		public IQuery GenerateRawDataQuery(int maxRows, bool includeRowId, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
		{
			return null;
		}
		
		/// <summary>
		/// Only SummarizationQuery is set on the result; forceTotalColumn and dataLayerContext are
		/// not used.
		/// </summary>
		public Infragistics.ReportPlus.DataLayer.SummarizationQueries GenerateSummarizationQueries(Infragistics.ReportPlus.DataLayer.WidgetContext requestContext, TabularDataSpec dataSpec, System.Collections.Generic.List<Field> filters, bool forceTotalColumn, IDataLayerContext dataLayerContext)
		{
			SummarizationQueries query = new SummarizationQueries();
			query.SummarizationQuery = new ServerSideSingleQuery(requestContext, dataSpec, filters);
			return query;
		}
	}
}
