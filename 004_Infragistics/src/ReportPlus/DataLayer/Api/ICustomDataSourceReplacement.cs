namespace Infragistics.ReportPlus.DataLayer.Api
{
    using Infragistics.ReportPlus.DashboardModel;

    /// <summary>
    /// Contract for providers that require customized replacement when generating templatized widgets
    /// </summary>
    public interface ICustomDataSourceReplacement
    {
        /// <summary>
        /// Customized templatization of the specified Data Source Item.  The item can be a plain templatized column or a formulae column
        /// </summary>
        /// <param name="originalItem">Original Data Source item to replace</param>
        /// <param name="newDataSource">The new Data source where the replaced item is defined</param>
        /// <param name="optionalNewDataSourceItem">Optional Data source item to create a pair with the newly replaced item.  Null most of the time except if they need to be paired.</param>
        void CustomReplace(BaseDataSourceItem originalItem, BaseDataSource newDataSource, BaseDataSourceItem optionalNewDataSourceItem);

        /// <summary>
        /// Customized templatization of the specified Data Source Item.  The item can be a plain templatized column or a formulae column.
        /// This is for replacements that dont need a refreshed data source/formulae column
        /// </summary>
        /// <param name="originalItem">Original Data Source item to replace</param>
        void CustomTemplatization(BaseDataSourceItem originalItem);
    }
}
