namespace Infragistics.ReportPlus.DataLayer
{
    using DashboardModel;

    /// <summary>
    /// Classes providing support for setting URL bindings.
    /// </summary>
    public interface IUrlBindingProvider
    {
        /// <summary>
        /// Gets the default URL binding expression.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns></returns>
        string GetDefaultUrlBindingExpression(DataLocation location);

        /// <summary>
        /// Sets the binding URL.
        /// </summary>
        /// <param name="dsItem">The ds item.</param>
        /// <param name="url">The URL.</param>
        void SetBindingUrl(BaseDataSourceItem dsItem, string url);
    }
}
