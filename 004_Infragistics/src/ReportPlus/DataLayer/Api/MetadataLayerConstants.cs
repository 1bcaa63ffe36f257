namespace Infragistics.ReportPlus.DataLayer.Api
{
    using DashboardModel;
    using DataLayer;

    /// <summary>
    /// Metadata layer constants.
    /// </summary>
    public static class MetadataLayerConstants
    {
        /// <summary>
        /// The metadata item type "PROVIDER"
        /// </summary>
        public const string ProviderMetadataItemType = "METADATA-ITEM-TYPE-PROVIDER";
        /// <summary>
        /// The metadata item type "DATASOURCE"
        /// </summary>
        public const string DataSourceMetadataItemType = "METADATA-ITEM-TYPE-DATASOURCE";
        /// <summary>
        /// The metadata item type "FOLDER"
        /// </summary>
        public const string ResourcesFolderMetadataItemType = "METADATA-ITEM-TYPE-FOLDER";
        /// <summary>
        /// The metadata item type "FILE"
        /// </summary>
        public const string ResourceFileMetadataItemType = "METADATA-ITEM-TYPE-FILE";

        /// <summary>
        /// The group content managers
        /// </summary>
        public const string ProvidersGroupContentManagers = "GROUP-CONTENT-MANAGERS";
        /// <summary>
        /// The group customer relationship managers
        /// </summary>
        public const string ProvidersGroupCustomerRelationshipManagers = "GROUP-CUSTOMER-RELATIONSHIP-MANAGERS"; // CRM
        /// <summary>
        /// The group data stores
        /// </summary>
        public const string ProvidersGroupDataStores = "GROUP-DATASTORES"; // DB S/Olap etc
        /// <summary>
        /// The group entities
        /// </summary>
        public const string ProvidersGroupEntities = "GROUP-ENTITIES"; // Cube and database
        /// <summary>
        /// The group social networks
        /// </summary>
        public const string ProvidersGroupSocialNetworks = "GROUP-SOCIAL-NETWORKS";
        /// <summary>
        /// The group web analytics
        /// </summary>
        public const string ProvidersGroupWebAnalytics = "GROUP-WEB-ANALYTICS";
        /// <summary>
        /// The group others
        /// </summary>
        public const string ProvidersGroupOthers = "GROUP-OTHERS";
        /// <summary>
        /// The group multiple datasources
        /// </summary>
        public const string ProvidersGroupMultipleDatasources = "GROUP-MULTIPLE-DATASOURCES";
    }
}
