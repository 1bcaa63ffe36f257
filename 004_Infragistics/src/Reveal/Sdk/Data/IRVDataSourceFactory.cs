using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data
{
    /// <summary>
    /// Creates new instances of dashboards.
    /// </summary>
    /// <remarks>
    /// You can customize your data sources in one of two ways. You'll need to choose <em>one</em> of these.
    /// You can use this factory interface with the model's constructor parameter, as shown in
    /// in <a topicref="CalculationsManager.cs">CalculationsManager.cs</a>. Implement this
    /// interface, then pass in an instance of a class that implements it to <see cref="RVDashboardDataSource" />, as shown in <a topicref="RevealSdkSettingsForCustomizedDataSource.cs">RevealSdkSettingsForCustomizedDataSource.cs</a> or 
    /// set the <see cref="RevealSignalR.Controllers.RevealSdkSettings.RVDataModelProviderFactory">factory</see> property, as in <a topicref="RevealSdkSettingsForWebApiCustomer123.cs">RevealSdkSettingsForWebApiCustomer123.cs</a>.
    /// </remarks>
    public interface IRVDataSourceFactory
    {
        /// <summary>
        /// Creates a new <see cref="RVDashboardDataSource" /> instance from the dashboard model.
        /// </summary>
        /// <param name="modelDataSource">The model class for the instance you want from the model.</param>
        /// <returns>A new instance of a data source from the given model class.</returns>
        public RVDashboardDataSource DataSourceFromModel(BaseDataSource modelDataSource);

        /// <summary>
        /// Creates a <see cref="RVDataSourceItem" /> for a given model.
        /// </summary>
        /// <param name="modelDataSourceItem">The data source item for the item to create.</param>
        /// <param name="dataSource">The data source for the item to create.</param>
        /// <param name="resourceItem">The resource item for the item to create.</param>
        /// <returns>A data source item for the data model with the given data source and resource.</returns>
        public RVDataSourceItem DataSourceItemFromModel(BaseDataSourceItem modelDataSourceItem, BaseDataSource dataSource, IRVResourceItem resourceItem);
    }
}
