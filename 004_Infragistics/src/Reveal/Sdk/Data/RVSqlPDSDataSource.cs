using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A SQL-based data source that supports server-side processing
	/// </summary>
	public abstract class RVSqlPDSDataSource : RVSqlBasedDataSource, IProcessDataOnServerDataSource
	{
		/// <summary>
		/// Creates a new SQL-based data source that supports server-side processing.
		/// </summary>
		public RVSqlPDSDataSource() : base()
		{
		}
		/// <summary>
		/// Creates an instance of a SQL-based data source that supports server-side processing from a Platform data source configuration.
		/// </summary>
		/// <param name="modelDataSource">The Platform data source configuration.</param>
		protected RVSqlPDSDataSource(BaseDataSource modelDataSource) : base(modelDataSource)
		{
		}

		/// <summary>
		/// The server side processing default value
		/// </summary>
		public bool ProcessDataOnServerDefaultValue
		{
			// The default applied to new items of this source; RVDashboardDataSource sets it to
			// true in its parameterless constructor.
			get; set;
		}

		/// <summary>
		/// The server side processing read only configuration
		/// </summary>
		public bool ProcessDataOnServerReadOnly
		{
			// Stored and round-tripped with the model under
			// ProviderKeys.ServerAggregationModeReadOnly.
			get; set;
		}
	}
}
