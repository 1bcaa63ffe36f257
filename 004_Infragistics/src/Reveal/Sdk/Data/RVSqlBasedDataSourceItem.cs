using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A SQL-based (ADO.Net or ODBC) data source item that is connected to a database and table or database and custom SQL query.
	/// This class is considered 'abtract' and will not be used on its own. A specfic data connector class that inherits from RVSqlBasedDataSourceItem 
	///should be created instead.
	/// </summary>
	public abstract class RVSqlBasedDataSourceItem : RVDataSourceItem
	{
		/// <summary>
		/// Creates a new SQL-based data source item for a target data source.
		/// </summary>
		/// <param name="dataSource">The data source type.</param>
		protected RVSqlBasedDataSourceItem(RVDashboardDataSource dataSource) : base(dataSource)
		{
		}

		/// <summary>
		/// An override that creates a new SQL-based data source item from a data source and a Platform data source item.
		/// </summary>
		/// <param name="dataSource">The data source.</param>
		/// <param name="modelDataSourceItem">The Platform data source item.</param>
		public RVSqlBasedDataSourceItem(RVDashboardDataSource dataSource, BaseDataSourceItem modelDataSourceItem) : base(dataSource, modelDataSourceItem)
		{
			// Host and port live on the data source; database, table and custom query live on the
			// item. The custom query is kept in Parameters, not Properties.
			this.Database = (string)modelDataSourceItem.Properties.GetObjectValue(EngineConstants.DatabasePropertyName);
			this.Table = (string)modelDataSourceItem.Properties.GetObjectValue(EngineConstants.TablePropertyName);
			this.CustomQuery = (string)modelDataSourceItem.Parameters.GetObjectValue(EngineConstants.RPCustomQuery);
		}

		/// <summary>
		/// The SQL database name (usually on the specified <see cref="RVSqlBasedDataSource.Host">host and <see cref="RVSqlBasedDataSource.Port">port</see></see>)
		/// </summary>
		public string Database { get; set; }
		/// <summary>
		/// The SQL table name from which the data source items a collection of items.
		/// </summary>
		public string Table { get; set; }
		/// <summary>
		/// The custom SQL that overrides the table value of a specific collection.
		/// </summary>
		public string CustomQuery { get; set; }

		/// <summary>
		/// An override that creates a new instance of a Platform data source item with options the user has configured.
		/// </summary>
		/// <returns>The new Platform data source item instance.</returns>
		public override BaseDataSourceItem CreateModelDataSourceItem()
		{
			var dsItem = base.CreateModelDataSourceItem();
			dsItem.Properties.SetObjectValue(EngineConstants.DatabasePropertyName, this.Database);
			dsItem.Properties.SetObjectValue(EngineConstants.TablePropertyName, this.Table);
			dsItem.Parameters.SetObjectValue(EngineConstants.RPCustomQuery, this.CustomQuery);
			// SQL items always report tabular data.
			dsItem.HasTabularData = true;
			return dsItem;
		}
	}
}
