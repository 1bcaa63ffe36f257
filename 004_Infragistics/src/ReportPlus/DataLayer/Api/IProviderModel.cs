namespace Infragistics.ReportPlus.DataLayer.Api
{
    using DashboardModel;
    using System;
    using System.Linq;

    /// <summary>
    /// External interface exposed to editors to delegate and model using services instead of operations with state.
    /// Any code dealing with UI or raw controls wont be allowed since editors operate in an service-like architecture
    /// and can communicate across hosting in the future.
    /// </summary>
    public interface IProviderModel
    {
        /// <summary>Provider key from config</summary>
        string ProviderKey { get; }

        /// <summary>
        /// Gives a string value for subtitle that goes in selector dialog.
        /// </summary>
        /// <param name="datasource">The datasource same as in data source selector</param>
        /// <returns>The string</returns>
        String DataSourceSelectorSubtitle(BaseDataSource datasource);

        /// <summary>
        /// Gets data source item friendly name for dashboard data source item.
        /// </summary>
        /// <param name="dataSourceItem">The data source item.</param>
        /// <returns></returns>
        string DataSourceItemFriendlyName(BaseDataSourceItem dataSourceItem);
    }
}
