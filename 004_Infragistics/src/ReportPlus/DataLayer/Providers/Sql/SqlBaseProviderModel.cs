/*
 * Resolves a database name. The item's database property is used when non-empty, and otherwise the
 * data source's property. Either argument may be null, and the result is null when neither
 * supplies a value.
 */
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.Sql {
  public class SqlBaseProviderModel {

    public static string GetDatabaseName(BaseDataSource dataSource, BaseDataSourceItem dataSourceItem) {
      string dbName = dataSourceItem == null ? null : (string)dataSourceItem.Properties
        .GetObjectValue(EngineConstants.DatabasePropertyName);
      if (string.IsNullOrEmpty(dbName)) {
        dbName = dataSource == null ? null : (string)dataSource.Properties
         .GetObjectValue(EngineConstants.DatabasePropertyName);
      }
      return dbName;
    }
  }
}
