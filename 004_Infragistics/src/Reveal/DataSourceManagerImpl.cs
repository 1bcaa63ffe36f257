/*
 * Adapts an SDK data source catalog to IDataSourceManager, converting between SDK data sources and
 * model BaseDataSource objects. Reads expect every catalog entry to be an RVDashboardDataSource,
 * which builds the model object. Writes build the SDK object with RVDataSourceFactory before the
 * catalog stores it.
 */
using Infragistics.ReportPlus.DashboardModel;
using Reveal.Sdk;
using Reveal.Sdk.Data;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Infragistics.Reveal
{
    public class DataSourceManagerImpl : IDataSourceManager
    {
        private readonly IDataSourceCatalog dataSourceCatalog;

        public DataSourceManagerImpl(IDataSourceCatalog dataSourceCatalog)
        {
            this.dataSourceCatalog = dataSourceCatalog;
        }

        public Task<BaseDataSource> GetDataSource(string id, IRequestContext requestContext)
        {
            // A missing source stays null; one of another type makes the as cast give null, so the
            // call on it throws NullReferenceException.
            return dataSourceCatalog.GetDataSourceAsync(id, requestContext)
                .Then<IDataSource, BaseDataSource>(ds => ds == null ? null : (ds as RVDashboardDataSource).CreateModelDataSource());
        }

        public Task<string> AddDataSource(BaseDataSource ds, IRequestContext requestContext)
        {
            var sdkDS = RVDataSourceFactory.CreateSdkDataSource(ds);
            return dataSourceCatalog.AddDataSourceAsync(sdkDS, requestContext);
        }

        public Task<IEnumerable<DataSourceInfo>> GetDataSourcesAvailableForSelection(IRequestContext requestContext)
        {
            return dataSourceCatalog.GetDataSourcesAvailableForSelectionAsync(requestContext).Then<IEnumerable<IDataSource>, IEnumerable<DataSourceInfo>>(dsList =>
            {
                List<DataSourceInfo> selectList = new List<DataSourceInfo>();
                foreach (var ds in dsList)
                {
                    // The direct cast throws InvalidCastException on any entry of another type,
                    // failing the whole list; catalog order is kept.
                    selectList.Add(((RVDashboardDataSource)ds).CreateModelDataSource().CreateDataSourceInfo());
                }
                return selectList;
            });
        }
    }
}
