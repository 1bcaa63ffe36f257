/*
 * Gives metadata providers keyed by a string a default tree with no children, parameters or
 * parameter values, each delivered as an empty list through context.TaskExecutor.ExecuteAsync. The
 * providerKey passed to the constructor serves as the provider Id and as the text localized for
 * its display name. Only GetRoot has to be written by subclasses.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    public abstract class BaseMetadataProvider : IMetadataProvider
    {
        private readonly String providerKey;

        /// <summary>
        /// The key is stored once and read by GetProviderMetadata on every call.
        /// </summary>
        public BaseMetadataProvider(String providerKey)
        {
            this.providerKey = providerKey;
        }

        /// <summary>
        /// Not virtual, like GetFromResource, GetGroupInfo and GetIcon, so subclasses cannot
        /// override these. The last three always return null.
        /// </summary>
        public TaskHandle GetAdditionalMetadataItems(IDataLayerContext context, MetadataProviderAdditionalMetadataRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(() => { handler(new List<MetadataItem>()); }, errorHandler);
            return new TaskHandle();
        }

        public virtual TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(() => { handler(new List<MetadataItem>()); }, errorHandler);

            return new TaskHandle();
        }

        public abstract MetadataItem GetRoot(IDataLayerContext context, MetadataProviderRootRequest request);

        public MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler)
        {
            return null;
        }

        public GroupMetadata GetGroupInfo(IDataLayerContext context, String groupId)
        {
            return null;
        }

        public MetadataIcon GetIcon(IDataLayerContext context, String iconId)
        {
            return null;
        }

        public virtual TaskHandle GetParameters(IDataLayerContext context, MetadataProviderParametersRequest request, DataLayerPropertyDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(() => { handler(new List<PropertyDescriptor>()); }, errorHandler);
            return new TaskHandle();
        }

        /// <summary>
        /// Unlike the file metadata base, this succeeds with an empty list rather than reporting an
        /// error.
        /// </summary>
        public virtual TaskHandle GetParameterValues(IDataLayerContext context, MetadataProviderParameterValuesRequest request, DataLayerValueDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(() => { handler(new List<ValueDescriptor>()); }, errorHandler);
            return new TaskHandle();
        }

        /// <summary>
        /// No GroupId is set, unlike the file-based version.
        /// </summary>
        public virtual ProviderMetadata GetProviderMetadata(IDataLayerContext context)
        {
            var ret = new ProviderMetadata
            {
                DisplayName = NativeDataLayerLocalizeUtil.LocalizeWithContext(this, providerKey),
                Id = this.providerKey,
                IsContainer = true,
                IsResourceBased = false,
                ItemType = "METADATA-ITEM-TYPE-PROVIDER",
                IconId = "METADATA-ITEM-TYPE-PROVIDER"
            };

            // Each call attaches a fresh empty DataSourceProperties list, so a caller that fills
            // it does not affect later results.
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();
            ret.DataSourceProperties = list;
            return ret;
        }
    }
}
