/*
 * Dataset storage behind the DbDataset created by
 * ServerSideSingleQueryBaseProvider.GetAggregationDataset. It keeps the provider, context and
 * request, and hands out a ServerSideSingleQueryGenerator. The ServerSideSingleQuery that
 * generator produces runs through the IQuery overload of RunColumnsQuery. There a copy of the
 * request, carrying the query's summarization, goes to the provider's LoadDataWithTotals, and the
 * loaded tabular data comes back with the totals as an InMemoryQueryResult. The SQL overload is
 * refused.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.ServerSide
{
	using BaseDataSourceItem = Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem;
	using DatasetField = Infragistics.ReportPlus.DataLayer.Engine.DatasetField;
	using Field = Infragistics.ReportPlus.DashboardModel.Field;
	using InMemoryQueryResult = Infragistics.ReportPlus.DataLayer.Engine.InMemoryQueryResult;
	using SummarizationSpec = Infragistics.ReportPlus.DashboardModel.SummarizationSpec;
	using TaskHandle = Infragistics.ReportPlus.DataLayer.Api.TaskHandle;
	using ProviderTotalResults = Infragistics.ReportPlus.DataLayer.Engine.ProviderTotalResults;

	public class ServerSideSingleQueryStorage : Infragistics.ReportPlus.DataLayer.Engine.NoNonsenseAggregationDbDatasetStorage
	{
		private IDataLayerContext _context;
		private ServerSideSingleQueryBaseProvider _provider;
		private ProviderDataRequest _request;

		public ServerSideSingleQueryStorage(IDataLayerContext context, ServerSideSingleQueryBaseProvider provider, ProviderDataRequest request) : base(context, null, null, null) 
		{
			_context = context;
			_provider = provider;
			_request = request;
		}
		
		public override IQueryGenerator GetQueryGenerator()
		{
			return new ServerSideSingleQueryGenerator();
		}

		public override void RunColumnsQuery(IDataLayerRequestContext requestContext, string sql, System.Collections.Generic.List<DatasetField> fields, int maxRowsToRead, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new ReportPlusError("Not supported"));
		}

		/// <summary>
		/// iQuery must be a ServerSideSingleQuery; any other type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public void RunColumnsQuery(IDataLayerRequestContext requestContext, IQuery iQuery, int maxRowsToRead, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			var query = (ServerSideSingleQuery) iQuery;
			IDataLoader loader = _context.Dataset.GetNewDataLoader(false, false, query.WidgetContext.UserContext);
			
			// Builds a new request from the stored request's values and swaps in the summarization
			// from the query's data spec.
			var providerRequest = new ProviderDataRequest(_request.RequestContext, _request.WidgetId, _request.DataSource, 
				_request.DataSourceItem, _request.CacheSettings, _request.SelectedFields, _request.Filters);
			providerRequest.Summarization = query.DataSpec.SummarizationSpec;
			providerRequest.MaxRows = _request.MaxRows;
			providerRequest.CacheKey = _request.CacheKey;
			// Moves the sort order of non-calculated value fields onto the matching selected
			// fields before the provider runs.
			CopySorting(providerRequest.SelectedFields, providerRequest.Summarization);
			_provider.LoadDataWithTotals(_context, providerRequest, loader, (totalsObject) => {
				var totals = (ProviderTotalResults)totalsObject;

				IDataset dataset = loader.GetDataset();
				// A null MaxRows becomes 0; otherwise its unwrapped value is the row count passed
				// to GetTabularData.
				int rows = NativeDataLayerUtility.IsNullInt(_request.MaxRows) ? 0 : NativeDataLayerUtility.UnwrapInt(this._request.MaxRows);
				dataset.GetTabularData(_context, requestContext, rows, (InMemoryDataTable imTable) =>
				{
					handler(new InMemoryQueryResult(imTable, totals));
				}, errorHandler);
            }, (ReportPlusError e) => {
                // On failure the loader is finished as unsuccessful, and any error from that is
                // ignored. The caller's errorHandler then receives the provider's error.
                loader.Finished(false, (ReportPlusError fe) => 
				{
                });
                errorHandler(e);
			});
		}

		/// <summary>
		/// Each value field that is not calculated and has a sort other than None has that sort
		/// copied onto the field of the same name in fields. Names with no match are skipped, and a
		/// null summarization does nothing.
		/// </summary>
		private static void CopySorting(System.Collections.Generic.List<Field> fields, SummarizationSpec summarization)
		{
			if (summarization == null) 
			{
				return;
			}

			foreach (var valueField in summarization.Values) 
			{
				if (!valueField.IsCalculated && valueField.Sorting != Infragistics.ReportPlus.DashboardModel.DashboardSortingType.None) 
				{
					var field = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetField(fields, valueField.FieldName);
					if (field != null) 
					{
						field.Sorting = valueField.Sorting;
					}
				}
			}
		}
	}
}
