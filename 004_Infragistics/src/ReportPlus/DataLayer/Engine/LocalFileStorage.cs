using System.IO;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Implementation of IFileStorage that stores files locally.
    /// </summary>
    public class LocalFileStorage : IFileStorage
    {
        private IDataLayerContext context;

        /// <summary>
        /// Instantiates a new instance of the LocalFileStorage class.
        /// </summary>
        /// <param name="ctx">Context whose cache file system will next the cached files.</param>
        public LocalFileStorage(IDataLayerContext ctx)
        {
            context = ctx;
        }

        /// <summary>
        /// open a file.
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="handler"></param>
        /// <param name="errorHandler"></param>
        public void OpenFile(string fileId, DataLayerCachedResourceSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Validate file exists, to avoid storing (and worse - persisting on disk) invalid streams.
            if (!NativeFileUtility.FileExists(fileId))
            {
                errorHandler(new ReportPlusError("File not found: " + fileId));
                return;
            }

            NativeStreamableResource resource = NativeStreamableResource.Create(fileId, false, errorHandler);
            // On null, Create has already reported to errorHandler, so the method returns without
            // calling handler.
            if (resource == null)
                return;

            handler(resource);
        }

        /// <summary>
        /// Save a stream to a file.
        /// </summary>
        /// <param name="category"></param>
        /// <param name="fileName"></param>
        /// <param name="extension"></param>
        /// <param name="stream"></param>
        /// <param name="handler"></param>
        /// <param name="errorHandler"></param>
        public void SaveFile(string category, string fileName, string extension, Stream stream, DataLayerSaveFileSuccessBlock handler,
            DataLayerErrorBlock errorHandler)
        {
            string path = GetPath(category, fileName, extension);

            // A failed save is reported inside SaveFile; the handler gets the path only after a
            // successful write.
            if (!NativeDataLayerUtility.SaveFile(stream, path, errorHandler))
                return;

            handler(path);
        }

        /// <summary>
        /// Clear the cache.
        /// </summary>
        /// <param name="category"></param>
        /// <param name="handler"></param>
        /// <param name="errorHandler"></param>
        public void ClearCategory(string category, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.FileSystem.ClearCacheCategory(category, handler, errorHandler);
        }

        /// <summary>
        /// Get a full path to a file.
        /// </summary>
        /// <param name="category"></param>
        /// <param name="fileName"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        protected virtual string GetPath(string category, string fileName, string extension)
        {
            // Virtual so that subclasses can change where files go; by default the path comes from
            // the context's cache file system.
            return context.FileSystem.GetPathForCacheFile(category, fileName, extension);
        }
    }
}
