using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A SQL data source that uses ODBC or ADO.Net-based providers.
	/// This class is considered 'abtract' and will not be used on its own. A specfic data connector class that inherits from RVSqlBasedDataSource 
	///should be created instead.
	/// </summary>
	public abstract class RVSqlBasedDataSource : RVDashboardDataSource
	{
		/// <summary>
		/// An optional hostname of the database server
		/// </summary>
		public string Host { get; set; }
		/// <summary>
		/// An optional port number of the database server
		/// </summary>
		public int Port { get; set; }

		/// <summary>
		/// Creates a new, empty SQL data source of the current type.
		/// </summary>
		public RVSqlBasedDataSource() : base()
		{
		}
		/// <summary>
		/// Creates a new SQL data source of the current type from a Platform data source configuration.
		/// </summary>
		/// <param name="modelDataSource">The Platform data source configuration.</param>
		protected RVSqlBasedDataSource(BaseDataSource modelDataSource) : base(modelDataSource)
		{
			// A missing host reads as null; a missing port reads as 0.
			this.Host = (string)modelDataSource.Properties.GetObjectValue(EngineConstants.HostPropertyName);
			this.Port = modelDataSource.Properties.GetIntValue(EngineConstants.PortPropertyName, 0);
		}

		/// <summary>
		/// An override that creates a Platform data source configuration that contains all options configured by the user for this data source instance.
		/// </summary>
		/// <returns>The new Platform data source configuration.</returns>
		protected override BaseDataSource ToModelDataSource()
		{
			var ds = base.ToModelDataSource();
			ds.Properties.SetObjectValue(EngineConstants.HostPropertyName, Host);
			// A port of zero or less is treated as unset and is not written, so round-tripping a
			// model with no port gives 0 again.
			if (Port > 0)
			{
				ds.Properties.SetIntValue(EngineConstants.PortPropertyName, Port);
			}
			return ds;
		}
	}
}
