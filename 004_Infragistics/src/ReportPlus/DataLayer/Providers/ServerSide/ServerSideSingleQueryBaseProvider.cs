/*
 * Base for providers that answer a whole summarization with one server-side call.
 * GetAggregationDataset gives the engine a DbDataset backed by ServerSideSingleQueryStorage, and
 * that storage later calls the subclass's LoadDataWithTotals. Plain LoadData goes through the same
 * method and drops the totals. Two protected helpers let subclasses fill a ProviderTotalResults
 * and list the value fields whose totals are needed.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.ServerSide
{
	using BaseDataProvider = Infragistics.ReportPlus.DataLayer.Providers.BaseDataProvider;
	using BaseDataSource = Infragistics.ReportPlus.DashboardModel.BaseDataSource;
	using BaseDataSourceItem = Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem;
	using DbDataset = Infragistics.ReportPlus.DataLayer.Engine.Db.DbDataset;
	using Field = Infragistics.ReportPlus.DashboardModel.Field;
	using InMemoryQueryResult = Infragistics.ReportPlus.DataLayer.Engine.InMemoryQueryResult;
	using ProviderTotalResults = Infragistics.ReportPlus.DataLayer.Engine.ProviderTotalResults;
	using SummarizationSpec = Infragistics.ReportPlus.DashboardModel.SummarizationSpec;
	using SummarizationValueField = Infragistics.ReportPlus.DashboardModel.SummarizationValueField;
	using TaskHandle = Infragistics.ReportPlus.DataLayer.Api.TaskHandle;
	
	public abstract class ServerSideSingleQueryBaseProvider : BaseDataProvider, Infragistics.ReportPlus.DataLayer.ITableAggregationDataProvider 
	{
		/// <summary>
		/// Subclasses load the rows into the loader and pass a ProviderTotalResults to handler,
		/// because ServerSideSingleQueryStorage casts the success object to that type.
		/// </summary>
		public abstract TaskHandle LoadDataWithTotals(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler);

		protected ServerSideSingleQueryBaseProvider() : base()
		{
		}                                                                              

		/// <summary>
		/// No data is fetched here. The handler receives the dataset synchronously, before the
		/// TaskHandle is returned, and sortedCalculatedFields is not used.
		/// </summary>
		public TaskHandle GetAggregationDataset(IDataLayerContext context, ProviderDataRequest request, System.Collections.Generic.List<Field> sortedCalculatedFields, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			DbDataset result = new DbDataset(new ServerSideSingleQueryStorage(context, this, request));
			handler(result);
			return new TaskHandle();
		}	

		public override bool IsAggregationSupported(BaseDataSource ds, BaseDataSourceItem dsItem, SummarizationSpec summarization)
		{
			return true;
		}

		public override TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			// Wraps the parameterless handler so it fits the LoadDataWithTotals signature; the
			// totals object is discarded.
			return LoadDataWithTotals(context, request, loader, (object o) => {
				handler();
			}, errorHandler);
		}

		private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("ServerSideSingleQueryBaseProvider");

		/// <summary>
		/// When the grand total row is hidden, returns without touching totalResults. Otherwise it
		/// stores totalCells as the grand total, and when the summarization has at least one column
		/// it also sets row and column totals to new empty dictionaries. A null summarization sets
		/// only the grand total.
		/// </summary>
		protected void LoadTotalResults(Infragistics.ReportPlus.DataLayer.Engine.ProviderTotalResults totalResults, SummarizationSpec summarization, System.Collections.Generic.List<object> totalCells)
		{
			if (summarization != null && summarization.HideGrandTotalRow)
			{
				return;
			}

			totalResults.GrandTotalCellsResult = totalCells;
			
			if (summarization != null && summarization.Columns.Count > 0)
			{
				totalResults.TotalRowResult = new System.Collections.Generic.Dictionary<string, object>();
				totalResults.TotalColumnResult = new System.Collections.Generic.Dictionary<string, object>();
				return;
			}
		}
		
		/// <summary>
		/// Collects the FieldName of each field returned by
		/// DashboardModelUtils.GetNonCalculatedValueFields. Returns null rather than an empty list
		/// when there is no summarization, no values, or no names were collected.
		/// </summary>
		protected System.Collections.Generic.List<string> GetRequiredTotalFields(ProviderDataRequest request)
		{
			var result = new System.Collections.Generic.List<string>();
			SummarizationSpec summarization = request.Summarization;
			if (summarization != null && summarization.Values != null) {
				var valueFields = DashboardModelUtils.GetNonCalculatedValueFields(summarization);
				foreach (var valueField in valueFields)
				{
					result.Add(valueField.FieldName);
				}	
			}
			return result.Count > 0 ? result : null;
		}
	}
}
