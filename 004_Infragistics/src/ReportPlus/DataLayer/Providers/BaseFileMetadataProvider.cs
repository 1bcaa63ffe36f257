/*
 * Supplies default metadata-tree behaviour for file-backed providers. List-returning methods hand
 * an empty list to their handler through context.TaskExecutor.ExecuteAsync, while
 * GetParameterValues fails synchronously. Provider metadata and the display name come from the
 * abstract GetProviderId, and GetRoot turns the request's data source into a single container
 * item. Subclasses must supply GetFromResource and GetProviderId.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Providers;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    public abstract class BaseFileMetadataProvider : IMetadataProvider
    {
        /// <summary>
        /// The context's executor delivers the empty result, with errorHandler passed along. The
        /// TaskHandle returned right away has no cancel handler, so cancelling it only sets its
        /// flag.
        /// </summary>
        public virtual TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(() => { handler(new List<MetadataItem>()); }, errorHandler);
            return new TaskHandle();
        }

        public virtual TaskHandle GetAdditionalMetadataItems(IDataLayerContext context, MetadataProviderAdditionalMetadataRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(() => { handler(new List<MetadataItem>()); }, errorHandler);
            return new TaskHandle();
        }

        public virtual GroupMetadata GetGroupInfo(IDataLayerContext context, String groupId)
        {
            return null;
        }

        /// <summary>
        /// Ignores iconId and builds a new XAML icon object with fixed colours and drawing data on
        /// every call.
        /// </summary>
        virtual public MetadataIcon GetIcon(IDataLayerContext context, String iconId)
        {
            return new MetadataIcon
            {
                ContentType = "text/xaml",
                BackgroundColor = "#E02327",
                ForegroundColor = "#FFFFFF",
                Data = "<Grid xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" Width=\"20\" Height=\"21\"><Path  Data=\"M 15 5 L 17 5 L 17 6 L 15 6 L 15 7 L 17 7 L 17 8 L 15 8 L 15 9 L 17 9 L 17 10 L 15 10 L 15 11 L 17 11 L 17 12 L 15 12 L 15 13 L 17 13 L 17 14 L 15 14 L 15 17 L 20 17 L 20 0 L 6 0 L 6 3 L 15 3 L 17 3 L 17 4 L 15 4 L 15 5 ZM 3 17 L 11 17 L 11 18 L 3 18 L 3 17 ZM 3 15 L 11 15 L 11 16 L 3 16 L 3 15 ZM 3 13 L 11 13 L 11 14 L 3 14 L 3 13 ZM 3 11 L 11 11 L 11 12 L 3 12 L 3 11 ZM 3 9 L 11 9 L 11 10 L 3 10 L 3 9 ZM 3 7 L 11 7 L 11 8 L 3 8 L 3 7 ZM 0 4 L 0 21 L 14 21 L 14 4 L 0 4 Z\" Fill=\"#666666\"/></Grid>"
            };
        }

        public virtual TaskHandle GetParameters(IDataLayerContext context, MetadataProviderParametersRequest request, DataLayerPropertyDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(() => { handler(new List<PropertyDescriptor>()); }, errorHandler);
            return new TaskHandle();
        }

        /// <summary>
        /// Unlike GetParameters, this reports an error directly on the calling thread and never
        /// calls handler.
        /// </summary>
        virtual public TaskHandle GetParameterValues(IDataLayerContext context, MetadataProviderParameterValuesRequest request, DataLayerValueDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler(new ReportPlusError("not implemented"));
            return new TaskHandle();
        }

        /// <summary>
        /// DisplayName goes through GetProviderLocalizedName, so overriding either that method or
        /// GetProviderId changes what is shown. The item is placed in the GROUP-DATASTORES group.
        /// </summary>
        virtual public ProviderMetadata GetProviderMetadata(IDataLayerContext context)
        {
            return new ProviderMetadata
            {
                DisplayName = GetProviderLocalizedName(),
                GroupId = "GROUP-DATASTORES",
                Id = GetProviderId(),
                IsContainer = true,
                IsResourceBased = false,
                ItemType = "METADATA-ITEM-TYPE-PROVIDER",
                IconId = "METADATA-ITEM-TYPE-PROVIDER"
            };
        }

        public abstract MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler);

        /// <summary>
        /// request.DataSource must not be null, because its Description and Id are read. The root
        /// is a container with no data source item and no data of its own, identified by the data
        /// source's Id.
        /// </summary>
        virtual public MetadataItem GetRoot(IDataLayerContext context, MetadataProviderRootRequest request)
        {
            var ds = request.DataSource;

            return new MetadataItem
            {
                DataSource = ds,
                DataSourceItem = null,
                DisplayName = ds.Description,
                GroupId = "GROUP-DATASTORES",
                HasData = false,
                HasResource = false,
                IconId = "METADATA-ITEM-TYPE-DATASOURCE",
                Id = ds.Id,
                IsContainer = true,
                ItemType = "METADATA-ITEM-TYPE-DATASOURCE"
            };
        }

        protected abstract String GetProviderId();

        protected virtual String GetMainProviderIcon()
        {
            return null;
        }

        /// <summary>
        /// Uses the provider id as the text to localize, passing this provider as context.
        /// </summary>
        protected virtual String GetProviderLocalizedName()
        {
            return NativeDataLayerLocalizeUtil.LocalizeWithContext(this, GetProviderId());
        }
    }
}
