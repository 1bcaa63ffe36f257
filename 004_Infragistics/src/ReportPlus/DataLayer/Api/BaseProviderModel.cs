using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Api
{
    /// <summary>
    /// Base implementation of IProviderModel
    /// </summary>
    public class BaseProviderModel : IProviderModel
    {
        /// <summary>
        /// Assigned only in the constructor and exposed read-only, so a provider's key cannot
        /// change after construction.
        /// </summary>
        private string providerKey;

        public BaseProviderModel(string providerKey)
        {
            this.providerKey = providerKey;
        }

        /// <summary>
        /// Gets the provider key
        /// </summary>
        public string ProviderKey
        { 
            get
            {
                return this.providerKey;
            }
        }

        /// <summary>
        /// Gets a string to show as subtitle in the data source selector dialog
        /// </summary>
        /// <param name="datasource">BaseDataSource to get the string from</param>
        /// <returns>A string</returns>
        public virtual string DataSourceSelectorSubtitle(BaseDataSource datasource)
        {
            // Null means no subtitle; overrides supply one per data source.
            return null;
        }
        /// <summary>
        /// Returns null unless overridden, so callers must handle a missing friendly name.
        /// </summary>
        public virtual string DataSourceItemFriendlyName(BaseDataSourceItem dataSourceItem)
        {
            return null;
        }
    }
}
