/*
 * Provider built around a given provider key that refuses every request. Each data, connection,
 * verification and XMLA operation calls errorHandler with UnregisteredErrorMessage and returns a
 * new TaskHandle without calling the success handler. Metadata requests get a null root.
 * Subclasses can change only the message, as GoogleUniversalAnalyticsUnregisteredProvider does for
 * its fixed key.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Unregistered
{
	using BaseDataSource = Infragistics.ReportPlus.DashboardModel.BaseDataSource;
	using BaseDataSourceItem = Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem;
	using CqlSelectStatementNode = Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql.CqlSelectStatementNode;
	using DatasetQuery = Infragistics.ReportPlus.DataLayer.Api.Dataset.DatasetQuery;
	using Field = Infragistics.ReportPlus.DashboardModel.Field;
	using IMetadataProvider = Infragistics.ReportPlus.DataLayer.Api.IMetadataProvider;
	using ProviderTotalResults = Infragistics.ReportPlus.DataLayer.Engine.ProviderTotalResults;
	using TabularDataSpec = Infragistics.ReportPlus.DashboardModel.TabularDataSpec;
	using TaskHandle = Infragistics.ReportPlus.DataLayer.Api.TaskHandle;
	
	public class UnregisteredProvider : Infragistics.ReportPlus.DataLayer.Providers.BaseDataProvider, IXmlaDataProvider
	{
		
		/// <summary>
		/// Created once per provider from the same key and returned by every GetMetadataProvider
		/// call.
		/// </summary>
		private readonly UnregisteredMetadataProvider metadataProvider;
		
		public UnregisteredProvider(string providerKey) : base(providerKey)
		{
			metadataProvider = new UnregisteredMetadataProvider(providerKey);
		}

		/// <summary>
		/// Message used by every failing method. The default appends the key, so key "X" gives
		/// "Provider type not registered: X".
		/// </summary>
		protected virtual string UnregisteredErrorMessage 
		{ 
			get
			{
				return "Provider type not registered: " + ProviderKey;
			}
		}
		
		public override IMetadataProvider GetMetadataProvider()
		{
			return metadataProvider;
		}

		/// <summary>
		/// The error is reported synchronously, so errorHandler has already run when the TaskHandle
		/// is returned, and handler is never called.
		/// </summary>
		public override TaskHandle LoadData(IDataLayerContext context, Infragistics.ReportPlus.DataLayer.ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError(UnregisteredErrorMessage));
			return new TaskHandle();
		}

		public override TaskHandle LoadDistinctValues(IDataLayerContext context, Infragistics.ReportPlus.DataLayer.ProviderFieldDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError(UnregisteredErrorMessage));
			return new TaskHandle();
		}

		/// <summary>
		/// Connection and data source checks fail the same way, so a source using this key cannot
		/// be verified.
		/// </summary>
		public override TaskHandle VerifyConnection(IDataLayerContext context, Infragistics.ReportPlus.DataLayer.ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError(UnregisteredErrorMessage));
			return new TaskHandle();
		}

		public override TaskHandle VerifyDataSource(IDataLayerContext context, Infragistics.ReportPlus.DataLayer.ProviderVerifyDataSourceRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError(UnregisteredErrorMessage));
			return new TaskHandle();
		}

		/// <summary>
		/// The IXmlaDataProvider operations from here down fail identically, so XMLA callers
		/// receive the same message as data callers.
		/// </summary>
		public TaskHandle ExecuteFilterQuery(IDataLayerContext context, XmlaFieldDataRequest request, DataLayerDataTableSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError(UnregisteredErrorMessage));
			return new TaskHandle();
		}

		public TaskHandle ExecuteGlobalFilterQuery(IDataLayerContext context, XmlaGlobalFilterDataRequest request, DataLayerDataTableSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError(UnregisteredErrorMessage));
			return new TaskHandle();
		}

		public TaskHandle ExecuteQuery(IDataLayerContext context, XmlaDataRequest request, DataLayerDataTableSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError(UnregisteredErrorMessage));
			return new TaskHandle();
		}

		public TaskHandle GetSchemaDataset(IDataLayerContext context, XmlaSchemaDatasetRequest request, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			errorHandler(new Infragistics.ReportPlus.DataLayer.ReportPlusError(UnregisteredErrorMessage));
			return new TaskHandle();
		}
	}

	/// <summary>
	/// Metadata side of the same key. GetRoot returns null for every request, so no metadata items
	/// are offered.
	/// </summary>
	public class UnregisteredMetadataProvider : Infragistics.ReportPlus.DataLayer.Providers.BaseMetadataProvider 
	{
		public UnregisteredMetadataProvider(string providerKey) : base(providerKey)
		{
		}

        public override Infragistics.ReportPlus.DataLayer.Api.MetadataItem GetRoot(IDataLayerContext context, Infragistics.ReportPlus.DataLayer.Api.MetadataProviderRootRequest request)
        {
			return null;
		}
	}

	/// <summary>
	/// Fixes the key to "GOOGLE_ANALYTICS" and replaces the message with one pointing users to the
	/// Google Analytics 4 data source. All refusing behaviour is inherited.
	/// </summary>
	public class GoogleUniversalAnalyticsUnregisteredProvider : Infragistics.ReportPlus.DataLayer.Providers.Unregistered.UnregisteredProvider
	{
		public GoogleUniversalAnalyticsUnregisteredProvider() : base("GOOGLE_ANALYTICS")
		{
		}

		protected override string UnregisteredErrorMessage { 
			get {
				return "Google Universal Analytics data source was removed due to API sunset by Google since July 1st 2024. Use Google Analytics 4 data source instead.";			
			}
		}
	}
}
