/*
 * Turns a stored file resource into a dashboard item for a non-tabular asset. GetFromResource
 * wraps the resource's own data source item in a new DataSourceItem. That item is bound to the
 * fixed asset data source from GetAssetDataSource and marked as an asset with no tabular data,
 * with image and file-type properties taken from the resource's content type and name. GetRoot
 * marks the base root as a single-item provider. GetProviderMetadata adds anonymous, generic and
 * OAuth account support to the base metadata.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;

using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers.Asset
{
    public class AssetMetadataProvider : BaseFileMetadataProvider
    {
        public AssetMetadataProvider()
        {
        }

        protected override string GetProviderId()
        {
            return ProviderKeys.AssetProviderKey;
        }

        /// <summary>
        /// Builds a new DataSource on each call from the asset keys, so every item from
        /// GetFromResource refers to the same data source id.
        /// </summary>
        public static DashboardModel.DataSource GetAssetDataSource()
        {
            return new DashboardModel.DataSource
            {
                Id = ProviderKeys.AssetDataSourceKey,
                Provider = ProviderKeys.AssetProviderKey
            };
        }

        public override ProviderMetadata GetProviderMetadata(IDataLayerContext context)
        {
            ProviderMetadata metadata = base.GetProviderMetadata(context);
            metadata.IsAnonymousAuthenticationSupported = true;
            metadata.AllowsGenericAccountType = true;
            metadata.AllowsOAuthAccountType = true;
            return metadata;
        }

        public override MetadataItem GetRoot(IDataLayerContext context, MetadataProviderRootRequest request)
        {
            return new DataSourceItemMetadataRoot(base.GetRoot(context, request))
            {
                IsSingleItemProvider = true
            };
        }

        public override MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler)
        {
            Api.ResourceItemMetadata item = request.ResourceItemMetadata;
            // A resource with no data source item is passed back as it came, without being wrapped
            // or marked as an asset.
            if (item.DataSourceItem == null)
            {
                return item;
            }
            Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem dsItem = item.DataSourceItem;
            // The new item copies id and title and keeps the original item as ResourceItem, but
            // belongs to the asset data source rather than the original one.
            DashboardModel.DataSourceItem rpItem = new DataSourceItem();
            rpItem.Id = dsItem.Id;
            rpItem.Title = dsItem.Title;
            rpItem.ResourceItem = dsItem;
            rpItem.DataSourceId = ProviderKeys.AssetDataSourceKey;
            rpItem.HasAsset = true;
            rpItem.HasTabularData = false;
            rpItem.Properties.SetBoolValue(Engine.Util.EngineConstants.IsAssetPropertyName, true);
            Api.ResourceItemMetadata resourceMetadata = request.ResourceItemMetadata;
            // The image flag is a substring test on the content type: "image/png" gives true,
            // "application/pdf" gives false.
            rpItem.Properties.SetBoolValue(Engine.Util.EngineConstants.IsImagePropertyName, resourceMetadata.ContentType.Contains("image/"));
            rpItem.Properties.SetObjectValue(Engine.Util.EngineConstants.FileTypePropertyName, CloudFile.GetFileType(resourceMetadata.DisplayName, resourceMetadata.ContentType));
            // HasData false with HasResource true matches HasTabularData false above: the item
            // serves its file, not rows.
            return new MetadataItem
            {
                DataSource = GetAssetDataSource(),
                DataSourceItem = rpItem,
                DisplayName = item.DisplayName,
                HasData = false,
                HasResource = true,
                ItemType = item.ItemType,
                IconId = item.IconId
            };
        }

        protected override string GetMainProviderIcon()
        {
            return null;
        }
    }
}
