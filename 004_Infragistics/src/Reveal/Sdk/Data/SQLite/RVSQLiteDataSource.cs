using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A SQLite database file, opened by the SQLite connector through the connection string it
	/// reads from the model's "ConnectionString" property. A file needs no credentials, so the
	/// model asks for anonymous access. The file is one database, SQLite's "main". A source
	/// rebuilt from a model keeps the model's provider: the tabular connector, or the XMLA
	/// pretender over the same file.
	/// </summary>
	public class RVSQLiteDataSource : RVDashboardDataSource
	{
		public RVSQLiteDataSource() { }

		private readonly string providerKey = ProviderKeys.SQLiteProviderKey;

		public RVSQLiteDataSource(BaseDataSource modelDataSource) : base(modelDataSource)
		{
			providerKey = modelDataSource.Provider;
			ConnectionString = (string)modelDataSource.Properties.GetObjectValue("ConnectionString");
		}

		public string ConnectionString { get; set; }

		protected override string ProviderKey => providerKey;

		protected override BaseDataSource ToModelDataSource()
		{
			var ds = base.ToModelDataSource();
			ds.Properties.SetObjectValue("ConnectionString", ConnectionString);
			ds.Properties.SetObjectValue(EngineConstants.DatabasePropertyName, "main");
			ds.Properties.SetBoolValue(EngineConstants.UseAnonymousAuthentication, true);
			return ds;
		}
	}

	/// <summary>
	/// A table or view of a SQLite database, or a custom query on it.
	/// </summary>
	public class RVSQLiteDataSourceItem : RVSqlBasedDataSourceItem
	{
		public RVSQLiteDataSourceItem(RVSQLiteDataSource dataSource, BaseDataSourceItem modelDataSourceItem) : base(dataSource, modelDataSourceItem) { }
	}

	public class RVSQLiteDataSourceFactory : IRVDataSourceFactory
	{
		public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource)
		{
			return new RVSQLiteDataSource(modelDataSource);
		}

		public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource dataSource, IRVResourceItem resourceItem)
		{
			return new RVSQLiteDataSourceItem(new RVSQLiteDataSource(dataSource), modelDataSourceItem);
		}
	}
}
