namespace Infragistics.ReportPlus.DataLayer.Api
{
    using DashboardModel;

    /// <summary>
    /// Class representing a SharePoint Subsite
    /// </summary>
    public interface ISubsiteProviderModel : IProviderBaseDataSource
    {
        /// <summary>
        /// Sets up a data source with the properties it needs to make it work with the specified subsite
        /// </summary>
        /// <param name="subsiteDS">Data source to setup</param>
        /// <param name="subsite">SharePoint Subsite</param>
        /// <param name="provider">Owner of the data source that can help setup the data source</param>
        void SetupDataSource(BaseDataSource subsiteDS, SharePointSubsite subsite, ProviderBase provider);

        /// <summary>
        /// Gets a string identifier for the specified data source.  This identifier will be the unique identifier 
        /// for the subsite the data source points to.
        /// </summary>
        /// <param name="ds">Data source with the subsite</param>
        /// <returns>Unique identifier constant for a staatic subsite</returns>
        string SubsiteIdentifier(BaseDataSource ds);

        /// <summary>
        /// Copies the subsite properties onto the data source
        /// </summary>
        /// <param name="fromMetadataItem">SharePoint subsite</param>
        /// <param name="toDS">Data source to copy the properties to</param>
        void CopyProperties(MetadataItem fromMetadataItem, BaseDataSource toDS);
    }
}
