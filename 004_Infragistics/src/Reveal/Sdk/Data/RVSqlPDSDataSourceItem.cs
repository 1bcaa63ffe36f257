using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A SQL data source item that supports server-side processing.
	/// This class is considered 'abtract' and will not be used on its own. A specfic data connector class that inherits from RVSqlPDSDataSourceItem 
	///should be created instead.
	/// </summary>
	public abstract class RVSqlPDSDataSourceItem : RVSqlBasedDataSourceItem, IProcessDataOnServerDataSourceItem
	{
		/// <summary>
		/// Creates an instance of a SQL data source item from a data source.
		/// </summary>
		/// <param name="dataSource">The data source.</param>
		public RVSqlPDSDataSourceItem(RVSqlPDSDataSource dataSource) : base(dataSource)
		{
		}

		/// <summary>
		/// Creates an instance of a SQL data source item from a data source with user options that are saved in a Platform data source item.
		/// </summary>
		/// <param name="dataSource">The data source type.</param>
		/// <param name="modelDataSourceItem">The Platform data source item.</param>
		public RVSqlPDSDataSourceItem(RVSqlPDSDataSource dataSource, BaseDataSourceItem modelDataSourceItem) : base(dataSource, modelDataSourceItem)
		{
		}

		/// <inheritdoc/>
		public bool ProcessDataOnServer
		{
			// Initialized from the data source default on creation, or from the model's
			// aggregation key when rebuilt from a model item.
			get; set;
		}
	}
}
