/*
 * Provides the metadata side of the in-memory provider. It keeps a fixed data source id and a
 * fixed provider id. GetInMemoryDataSource builds the data source from these two ids, and the
 * localized name is looked up with the provider id. Resource lookups are not served: they report
 * an error and return null.
 */
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers.InMemory;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.InMemory
{
    public class InMemoryMetadataProvider : BaseFileMetadataProvider
    {
        public const string InMemoryDataSourceId = "__INMEMORY";
        public const string InMemoryProviderId = "InMemory";

        protected override string GetProviderId()
        {
            return InMemoryProviderId;
        }

        /// <summary>
        /// Uses the data source identifier for the id and the provider identifier for the provider of the in-memory data source.
        /// </summary>
        public static DataSource GetInMemoryDataSource()
        {
            return new DataSource
            {
                Id = InMemoryDataSourceId,
                Provider = InMemoryProviderId
            };
        }

        public override MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler)
        {
            // Callers always get null here, with the error passed to errorHandler first.
            errorHandler(new ReportPlusError("not implemented"));
            return null;
        }

        protected override string GetProviderLocalizedName()
        {
            // The provider id "InMemory" is itself the key for the localized name.
            return NativeDataLayerLocalizeUtil.Localize(GetProviderId());
        }
    }
}
