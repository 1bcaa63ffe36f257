namespace Infragistics.ReportPlus.DataLayer.Api
{
    using System;

    /// <summary>
    /// Contract for data source items that are associated to a provider
    /// </summary>
    public interface IProviderBaseDataSource
    {
        /// <summary>
        /// Gets the type of the cloud provider.
        /// </summary>
        /// <value>
        /// The type of the cloud provider.
        /// </value>
        CloudProviderType CloudProviderType { get; }

        /// <summary>
        /// Returns the account id for this data source item.
        /// </summary>
        /// <param name="tokenState">Current data source pseudoresource token state.</param>
        /// <returns></returns>
        String AccountId(TokenState tokenState);
    }
}
