/*
 * Gives content-store metadata providers a shared base: subclasses supply the provider id, the
 * main icon and GetChildren, and inherit defaults for everything else. The parameter and
 * additional-item methods queue a callback on the context's task executor that delivers an empty
 * list. GetFromResource reports "Not supported" and returns null. Group info and icons are built
 * from fixed ids, and any id that is not a known item type falls back to the subclass icon.
 * ExecuteReq and CancelReq share one SimpleRequestManager per instance. The static helpers pass
 * file items to the data provider registered for their content type and map file extensions to
 * MIME types.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Providers.Asset;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    /// <summary>
    /// A base implementation of a metadata provider that is based on resource in the content store.
    /// </summary>
    public abstract class BaseResourceMetadataProvider : IMetadataProvider
    {
        /// <summary>
        /// GetGroupInfo gives this id the localized "FoldersGroupLabel". When it is passed to
        /// GetIcon, it matches neither item-type id, so it gets the main provider icon.
        /// </summary>
        public const string FoldersGroupId = "GROUP-FOLDERS";
        /// <summary>
        /// GetGroupInfo labels this id with "FilesGroupLabel". GetIcon gives it the main provider
        /// icon as well.
        /// </summary>
        public const string FilesGroupId = "GROUP-FILES";

        /// <summary>
        /// Static so the static ProcessFileItem can use it in its error callback; all instances
        /// share it.
        /// </summary>
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("BaseResourceMetadataProvider");

        /// <summary>
        /// Created once in the constructor and kept for the instance's lifetime. It holds the
        /// requests started by ExecuteReq so that CancelReq can find them by key.
        /// </summary>
        private SimpleRequestManager _reqManager;

        /// <summary>
        /// Get the id of this data-source root item
        /// </summary>
        protected abstract string GetProviderId();

        /// <summary>
        /// Get the icon for this particular provider.
        /// </summary>
        protected abstract string GetMainProviderIcon();

        /// <summary>
        /// Get the children items of a metadata item.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="request">The request.</param>
        /// <param name="handler">The handler to be called with the data items.</param>
        /// <param name="errorHandler">The error handler.</param>
        /// <returns>A task handle.</returns>
        public abstract TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler);

        public BaseResourceMetadataProvider()
        {
            _reqManager = new SimpleRequestManager();
        }

        /// <summary>
        /// Executes the passed request and stores it for cancellation
        /// </summary>
        /// <param name="req">The request to be executed.</param>
        /// <returns>The key of the managed request.</returns>
        protected string ExecuteReq(Request req)
        {
            // A subclass must keep the returned key; it is the only way to cancel this request
            // through CancelReq.
            return _reqManager.ExecuteAndManage(req);
        }

        /// <summary>
        /// Cancels the request with the specified key
        /// </summary>
        /// <param name="key">The key.</param>
        protected void CancelReq(string key)
        {
            _reqManager.CancelRequest(key);
        }

        public virtual TaskHandle GetAdditionalMetadataItems(IDataLayerContext context, MetadataProviderAdditionalMetadataRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The handler runs later on the executor, not during this call, and failures in the
            // block are routed to errorHandler. The returned TaskHandle is created here and is not
            // given the queued block.
            context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(() =>
            {
                handler(new List<MetadataItem>());
            }), errorHandler);
            return new TaskHandle();
        }

        public virtual GroupMetadata GetGroupInfo(IDataLayerContext context, string groupId)
        {
            GroupMetadata groupMetadata = new GroupMetadata();
            groupMetadata.Id = groupId;
            // groupId must be non-null, because GetIcon calls Equals on it before any check here.
            groupMetadata.Icon = GetIcon(context, groupId);
            // For any id other than the two group constants, DisplayName is left unset and only Id
            // and Icon are filled.
            if (groupId.Equals(FoldersGroupId))
            {
                groupMetadata.DisplayName = NativeDataLayerLocalizeUtil.Localize("FoldersGroupLabel");
            }
            else if (groupId.Equals(FilesGroupId))
            {
                groupMetadata.DisplayName = NativeDataLayerLocalizeUtil.Localize("FilesGroupLabel");
            }

            return groupMetadata;
        }

        public virtual MetadataIcon GetIcon(IDataLayerContext context, string iconId)
        {
            MetadataIcon icon = new MetadataIcon();
            // Every icon returned here has the same content type and colors; only Data differs.
            icon.ContentType = "text/xaml";
            icon.BackgroundColor = "#E02327";
            icon.ForegroundColor = "#FFFFFF";

            // Matching uses string.Equals, so it is exact and case-sensitive. Every other id,
            // including the group ids and "METADATA-ITEM-TYPE-PROVIDER", reaches the final else.
            if (iconId.Equals("METADATA-ITEM-TYPE-FOLDER"))
            {
                icon.Data = "<Grid xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" Width=\"20\" Height=\"15\"><Path  Data=\"M 2 2 L 7 2 L 7 4 L 14 4 L 14 6 L 5 6 L 2 12 L 2 2 ZM 0 0 L 0 15 L 15 15 L 20 6 L 16 6 L 16 2 L 9 2 L 9 0 L 0 0 Z\" Fill=\"#666666\"/></Grid>";
            }
            else if (iconId.Equals("METADATA-ITEM-TYPE-FILE"))
            {
                icon.Data = "<Grid xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" Width=\"20\" Height=\"21\"><Path  Data=\"M 15 5 L 17 5 L 17 6 L 15 6 L 15 7 L 17 7 L 17 8 L 15 8 L 15 9 L 17 9 L 17 10 L 15 10 L 15 11 L 17 11 L 17 12 L 15 12 L 15 13 L 17 13 L 17 14 L 15 14 L 15 17 L 20 17 L 20 0 L 6 0 L 6 3 L 15 3 L 17 3 L 17 4 L 15 4 L 15 5 ZM 3 17 L 11 17 L 11 18 L 3 18 L 3 17 ZM 3 15 L 11 15 L 11 16 L 3 16 L 3 15 ZM 3 13 L 11 13 L 11 14 L 3 14 L 3 13 ZM 3 11 L 11 11 L 11 12 L 3 12 L 3 11 ZM 3 9 L 11 9 L 11 10 L 3 10 L 3 9 ZM 3 7 L 11 7 L 11 8 L 3 8 L 3 7 ZM 0 4 L 0 21 L 14 21 L 14 4 L 0 4 Z\" Fill=\"#666666\"/></Grid>";
            }
            else
            {
                // The subclass supplies the XAML for all ids that are not folder or file item
                // types.
                icon.Data = GetMainProviderIcon();
            }

            return icon;
        }

        public virtual MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler)
        {
            // The failure is reported through the callback, and null is returned synchronously.
            // ProcessFileItem treats that null as a signal to keep the original file item.
            errorHandler(new ReportPlusError("Not supported"));
            return null;
        }

        public virtual TaskHandle GetParameters(IDataLayerContext context, MetadataProviderParametersRequest request, DataLayerPropertyDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Like the other default list methods, this queues delivery of an empty list and
            // returns a fresh handle.
            context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(() =>
            {
                handler(new List<PropertyDescriptor>());
            }), errorHandler);
            return new TaskHandle();
        }

        public virtual TaskHandle GetParameterValues(IDataLayerContext context, MetadataProviderParameterValuesRequest request, DataLayerValueDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(() =>
            {
                handler(new List<ValueDescriptor>());
            }), errorHandler);
            return new TaskHandle();
        }

        public virtual ProviderMetadata GetProviderMetadata(IDataLayerContext context)
        {
            // The provider node goes in "GROUP-DATASTORES". Its IconId resolves in GetIcon to the
            // subclass's main icon.
            return new ProviderMetadata
            {
                DisplayName = GetProviderLocalizedName(),
                GroupId = "GROUP-DATASTORES",
                Id = GetProviderId(),
                IsContainer = true,
                IsResourceBased = true,
                ItemType = "METADATA-ITEM-TYPE-PROVIDER",
                IconId = "METADATA-ITEM-TYPE-PROVIDER"
            };
        }

        /// <summary>
        /// Gets the name of the data item localized.
        /// </summary>
        /// <returns>the localized name.</returns>
        protected virtual string GetProviderLocalizedName()
        {
            // The provider id doubles as the localization key, with this instance passed as
            // context.
            return NativeDataLayerLocalizeUtil.LocalizeWithContext(this, GetProviderId());
        }

        public virtual MetadataItem GetRoot(IDataLayerContext context, MetadataProviderRootRequest request)
        {
            // request.DataSource must be non-null, because its Description and Id are read. The
            // root has neither data nor a resource but is a container, so browsing continues
            // through GetChildren.
            return new MetadataItem
            {
                DataSource = request.DataSource,
                DataSourceItem = null,
                DisplayName = request.DataSource.Description,
                GroupId = "GROUP-CONTENT-MANAGERS",
                HasData = false,
                HasResource = false,
                IconId = "METADATA-ITEM-TYPE-DATASOURCE",
                Id = request.DataSource.Id,
                IsContainer = true,
                ItemType = "METADATA-ITEM-TYPE-DATASOURCE"
            };
        }

        /// <summary>
        /// Processes a file item and transforms it into the item described by the data provider for its content type, falling back to the asset provider.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="requestContext">The request context.</param>
        /// <param name="fileItem">The file item to process.</param>
        /// <param name="cacheConfig">The cache configuration.</param>
        /// <returns>The item returned by the provider, otherwise the same item.</returns>
        public static MetadataItem ProcessFileItem(IDataLayerContext context, MetadataProviderRequestContext requestContext, ResourceItemMetadata fileItem, RequestCacheSettings cacheConfig)
        {
            // Items without a content type are returned as they are, with no provider lookup.
            if (fileItem.ContentType == null)
            {
                return fileItem;
            }

            IProviderBase dataContentProvider = context.GetDataProviderForContentType(fileItem.ContentType);
            // When no registered provider handles this content type, an AssetProvider is used
            // instead.
            if (dataContentProvider == null)
            {
                dataContentProvider = new AssetProvider();
            }
            // Errors are only logged and are not passed to the caller. The call is used
            // synchronously: its return value is read directly.
            MetadataItem result = dataContentProvider.GetMetadataProvider().GetFromResource(context, new MetadataProviderResourceRequest(fileItem), (ReportPlusError error) =>
            {
                logger.Error("Error getting metadata from resource. {}", error);
            });

            // A null result, such as the one from the base GetFromResource, falls back to the
            // original file item.
            if (result == null)
            {
                return fileItem;
            }

            // ContentType is non-null here because of the check at the top. Copying it onto the
            // result keeps the content type on whatever item the provider returned.
            if (fileItem.ContentType != null)
            {
                result.Properties.SetObjectValue(EngineConstants.ContentTypePropertyName, fileItem.ContentType);
            }

            return result;
        }

        public static string GetContentType(String extension)
        {
            if (extension == null)
            {
                return null;
            }

            // Lowercasing makes matching case-insensitive, so "PNG" and "png" give the same type.
            extension = extension.ToLowerInvariant();
            // Only a leading dot is considered; what remains after the helper call is compared
            // with the list below.
            if (extension.StartsWith("."))
            {
                extension = NativeDataLayerUtility.StringSubstring(extension, 1);
            }

            // The checks run in order and the first match returns, so each listed extension maps
            // to exactly one MIME type.
            if (extension.Equals("csv"))
            {
                return "text/csv";
            }

            if (extension.Equals("txt"))
            {
                return "text/plain";
            }

            // Two spellings share one type, as "jpg" and "jpeg" do below.
            if (extension.Equals("html") || extension.Equals("htm"))
            {
                return "text/html";
            }

            if (extension.Equals("pdf"))
            {
                return "application/pdf";
            }

            // The three spreadsheet extensions map to three distinct types, so "xlsm" is not
            // reported as plain "xlsx".
            if (extension.Equals("xlsx"))
            {
                return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            }

            if (extension.Equals("xls"))
            {
                return "application/vnd.ms-excel";
            }

            if (extension.Equals("xlsm"))
            {
                return "application/vnd.ms-excel.sheet.macroEnabled.12";
            }

            if (extension.Equals("doc"))
            {
                return "application/msword";
            }

            if (extension.Equals("docx"))
            {
                return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
            }

            if (extension.Equals("gif"))
            {
                return "image/gif";
            }

            if (extension.Equals("jpg") || extension.Equals("jpeg"))
            {
                return "image/jpeg";
            }

            if (extension.Equals("png"))
            {
                return "image/png";
            }

            if (extension.Equals("bmp"))
            {
                return "image/bmp";
            }

            // Only the exact spellings listed match; for example, "tif" or "xml" reaches the
            // default below.
            if (extension.Equals("tiff"))
            {
                return "image/tiff";
            }

            if (extension.Equals("tsv"))
            {
                return "text/tab-separated-values";
            }

            if (extension.Equals("json"))
            {
                return "application/json";
            }

            // Any unlisted extension is treated as plain text. Null input is the only case that
            // yields null.
            return "text/plain";
        }
    }
}
