/*
 * Serves files below a configured root folder. LoadResource maps the item's "URI" property, or
 * else its Id, to a path with LocalFileUtils.GetFullPath. It opens that path as a streamable
 * resource and reports the file name, content type and UTC last-write time. Every call completes
 * synchronously and returns an empty TaskHandle. RootDirectory is read from the provider settings
 * each time it is used.
 */
using System;
using System.IO;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Providers.Local
{
    /// <summary>
    /// Serves the files of a local folder as resources. The folder is the "RootDirectory"
    /// setting of the LOCALFILE provider, by default the folder "Data" in the working folder.
    /// </summary>
    public class LocalDirectoryResourceProvider : IResourceProvider
    {
        public const string RootDirectorySetting = "RootDirectory";

        private readonly ISettingsService settings;

        public LocalDirectoryResourceProvider(ISettingsService settings)
        {
            this.settings = settings;
        }

        public string ProviderKey => ProviderKeys.LocalFileProviderKey;

        public string RootDirectory
        {
            get
            {
                // The default is built from the working folder at each read, so changing the
                // working folder changes the default root.
                string defaultRoot = Path.Combine(Directory.GetCurrentDirectory(), "Data");
                return settings.GetProviderSettings(ProviderKey).GetStringProperty(RootDirectorySetting, defaultRoot);
            }
        }

        public void GetCacheKeyForDataSourceAuthentication(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Local files need no authentication, so it adds nothing to cache keys.
            handler(null);
        }

        /// <summary>
        /// This class keeps no cached state, so there is nothing to clear here or in
        /// ClearDataSourceCache.
        /// </summary>
        public void ClearCache()
        {
        }

        public void ClearDataSourceCache(BaseDataSource ds)
        {
        }

        public IMetadataProvider GetMetadataProvider()
        {
            // A new metadata provider is created on each call, using the root folder as it is at
            // that moment.
            return new LocalDirectoryMetadataProvider(RootDirectory);
        }

        public TaskHandle LoadResource(IDataLayerContext context, ProviderResourceRequest request, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // A "URI" property takes precedence over the Id; for example, with no URI an Id of
            // "local:sales/q1.csv" is used.
            string id = request.DataSourceItem == null ? null : (request.DataSourceItem.Properties.GetObjectValue("URI") as string ?? request.DataSourceItem.Id);
            // GetFullPath returns null for ids that climb out of the root, such as
            // "local:../x.csv"; these are then reported as file not found.
            string path = id == null ? null : LocalFileUtils.GetFullPath(RootDirectory, id);
            if (path == null || !File.Exists(path))
            {
                errorHandler(new ReportPlusError("File not found: " + id));
                return new TaskHandle();
            }
            NativeStreamableResource resource = NativeStreamableResource.Create(path, false, errorHandler);
            // On null the handler is not called; the errorHandler was passed to Create.
            if (resource == null)
                return new TaskHandle();
            var info = new ResourceInfo();
            info.FileName = Path.GetFileName(path);
            // The extension is passed without its dot, e.g. "csv", to look up the content type.
            info.ContentType = BaseResourceMetadataProvider.GetContentType(LocalFileUtils.GetFileExtension(path));
            info.LastModifiedOn = File.GetLastWriteTimeUtc(path);
            handler(info, resource);
            return new TaskHandle();
        }

        public TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Only checks that the root folder exists; individual files are checked when they are
            // loaded.
            if (!Directory.Exists(RootDirectory))
            {
                errorHandler(new ReportPlusError("Folder not found: " + RootDirectory));
                return new TaskHandle();
            }
            handler();
            return new TaskHandle();
        }

        public TaskHandle VerifyDataSource(IDataLayerContext context, ProviderVerifyDataSourceRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Accepts any data source with no checks.
            handler();
            return new TaskHandle();
        }
    }
}
