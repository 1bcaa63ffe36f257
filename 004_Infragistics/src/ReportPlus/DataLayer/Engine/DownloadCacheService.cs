/*
 * Implements the download cache: each downloaded resource is saved as its own file, and a JSON
 * entry in the cache database maps the cache key to that file's id plus the resource's file name,
 * content type and last-modified date. Lookups read the entry under `_dbLock`, rebuild the
 * ResourceInfo, and open the file. Database calls report back through callbacks that fill captured
 * locals, and the caller's handlers run after the lock is released. AddResource opens the storage
 * before saving the file, saves the file, then records the entry, and returns a freshly opened
 * copy of the stored file.
 */
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class DownloadCacheService : CacheServiceBase, IDownloadCacheService
    {
        public DownloadCacheService(IDataLayerContext ctx) : base(ctx, EngineConstants.DownloadCacheCategory)
        {

        }

        protected override string FileDir { get { return this.context.FileSystem.GetPathForCacheFile(this._cacheCategory, null, null); } }
        protected override long CacheSizeLimit { get { return this.context.Settings.General.DownloadCacheSizeLimit; } }
        protected override long CacheMinAge { get { return this.context.Settings.General.DownloadCacheMinAge; } }
        
        /// <summary>
        /// A missing entry passes (null, null) to the handler. A JSON parse failure or a file that
        /// cannot be opened goes to errorHandler instead.
        /// </summary>
        public void GetCachedResource(string cacheKey, DateTime? notOlderThan, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            ResourceInfo cachedResInfo = null;
            NativeStreamableResource cachedResource = null;
            ReportPlusError error = null;
            NativeDataLayerUtility.Lock(_dbLock, () =>
            {
                this.GetDbStorage().GetCachedData(cacheKey, notOlderThan, (string json) =>
                {
                    ResourceInfo resInfo;
                    string path = null;
                    if (json != null)
                    {
                        // Deserialize reports its failure through the callback and returns null,
                        // which leaves `path` null so no file is opened.
                        Dictionary<string, object> dictionary = JsonEngineUtility.Deserialize(json, (e) => { error = e; });
                        // in case of error exit
                        if (dictionary == null) { return; }
                        path = (string)dictionary[CACHE_ENTRY_PATH];
                        resInfo = LoadResourceInfo(dictionary);
                    }
                    else
                    {
                        resInfo = null;
                    }
                    if (path != null)
                    {
                        this.context.FileSystem.CacheFileStorage.OpenFile(path, (streamableResource) =>
                        {
                            cachedResInfo = resInfo;
                            cachedResource = streamableResource;
                        }, (e) =>
                        {
                            this.logger.Debug("Couldn't open the cached resource {}", path);
                            error = e;
                        });
                    }
                }, (e) =>
                {
                    error = e;
                });
            });
            if (error == null)
            {
                handler(cachedResInfo, cachedResource);
            }
            else
            {
                errorHandler(error);
            }
        }

        /// <summary>
        /// The handler receives a newly opened stream on the stored file, not the caller's stream,
        /// which has already been finished by then. Any failure in the save, serialize, store or
        /// reopen step goes to errorHandler, and the chain stops there.
        /// </summary>
        public void AddResource(string cacheKey, ResourceInfo resourceInfo, NativeStreamableResource streamableResource, RequestExecutionInformation executionInfo, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            long startTime = NativeDateUtility.GetCurrentTime();
            // Open the storage first: opening a fresh cache clears FileDir, which would take the file saved below.
            NativeDataLayerUtility.Lock(_dbLock, () => { GetDbStorage(); });
            //save the resource file
            string fileType = GetExtensionForFile(resourceInfo);
            // Each save gets a new UUID name, so repeated downloads for one key never collide on
            // disk.
            this.context.FileSystem.CacheFileStorage.SaveFile(EngineConstants.DownloadCacheCategory, NativeDataLayerUtility.NewUuid(), fileType, streamableResource.Stream, (fileId) =>
            {
                streamableResource.Finish();
                executionInfo.AddMetric("FileCacheSaveFileTime", NativeDateUtility.GetElapsedMilliseconds(startTime));

                var dictionary = new Dictionary<string, object>();
                dictionary[CACHE_ENTRY_PATH] = fileId;
                SaveResourceInfo(resourceInfo, dictionary);
                string json = JsonEngineUtility.Serialize(dictionary, errorHandler);
                // Serialize receives errorHandler, so a null result means the failure has already
                // been reported and the flow simply stops.
                if (json == null) { return; }
                //store in db cache
                StoreData(cacheKey, json, () =>
                {
                    long startTimeOpenFile = NativeDateUtility.GetCurrentTime();
                    //invoke the success handler
                    this.context.FileSystem.CacheFileStorage.OpenFile(fileId, (cachedResource) => {
                        executionInfo.AddMetric("OpenFileTime", NativeDateUtility.GetElapsedMilliseconds(startTimeOpenFile));
                        handler(resourceInfo, cachedResource);
                    }, errorHandler);
                }, errorHandler);
            }, errorHandler);
        }

        /// <summary>
        /// Passes through whatever the database returns for the key's last update, including null,
        /// and does not look at the file.
        /// </summary>
        public void GetCachedResourceDate(string cacheKey, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            object result = null;
            ReportPlusError error = null;
            NativeDataLayerUtility.Lock(_dbLock, () =>
            {
                GetDbStorage().GetLastUpdateCachedData(cacheKey, (o) =>
                {
                    result = o;
                }, (e) =>
                {
                    error = e;
                });
            });
            if (error == null)
            {
                handler(result);
            }
            else
            {
                errorHandler(error);
            }
        }

        /// <summary>
        /// The file category is cleared only after the database clear succeeds. Either failure is
        /// reported once the lock is released.
        /// </summary>
        public void ClearCache(DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            ReportPlusError error = null;
            NativeDataLayerUtility.Lock(_dbLock, () =>
            {
                GetDbStorage().ClearCache(() =>
                {
                    context.FileSystem.CacheFileStorage.ClearCategory(EngineConstants.DownloadCacheCategory, () => { }, (e) => { error = e; });
                }, (e) => { error = e; });
            });
            if (error == null)
            {
                handler();
            }
            else
            {
                errorHandler(error);
            }
        }

        /// <summary>
        /// The extension is tried from the content type first, then from the resource's file name,
        /// and falls back to "data" when neither gives one.
        /// </summary>
        private string GetExtensionForFile(ResourceInfo resourceInfo)
        {
            string contentType = resourceInfo.ContentType;
            string extension = GetFileExtension(contentType);
            if (extension == null)
            {
                extension = NativeDataLayerUtility.GetFileExtension(resourceInfo.FileName);
            }
            if (extension == null)
            {
                extension = "data";
            }
            return extension;
        }

        private static string GetFileExtension(string contentType)
        {
            return null;
        }

        /// <summary>
        /// JSON key under which each entry stores the saved file's id; it is read by
        /// GetCachedResource and FilePathFromCacheEntry.
        /// </summary>
        private static readonly string CACHE_ENTRY_PATH = "Path";

        /// <summary>
        /// Writes only the values that are present, so LoadResourceInfo must check for each key
        /// before reading it.
        /// </summary>
        private static void SaveResourceInfo(ResourceInfo resourceInfo, Dictionary<string, object> dictionary)
        {
            if (resourceInfo.FileName != null)
            {
                dictionary["FileName"] = resourceInfo.FileName;
            }
            if (resourceInfo.ContentType != null)
            {
                dictionary["ContentType"] = resourceInfo.ContentType;
            }
            if (!NativeNullableUtility.IsNullDateTime(resourceInfo.LastModifiedOn))
            {
                dictionary["LastModifiedOn"] = resourceInfo.LastModifiedOn;
            }
        }

        /// <summary>
        /// Keys that are absent leave the matching property at its default.
        /// </summary>
        private static ResourceInfo LoadResourceInfo(Dictionary<string, object> dictionary)
        {
            var resourceInfo = new ResourceInfo();
            if (dictionary.ContainsKey("FileName"))
            {
                resourceInfo.FileName = (String)dictionary["FileName"];
            }
            if (dictionary.ContainsKey("ContentType"))
            {
                resourceInfo.ContentType = (String)dictionary["ContentType"];
            }
            if (dictionary.ContainsKey("LastModifiedOn"))
            {
                resourceInfo.LastModifiedOn = (DateTime)dictionary["LastModifiedOn"];
            }
            return resourceInfo;
        }

        /// <summary>
        /// Downloaded files hold no open handles managed by this service, so nothing needs closing
        /// before removal.
        /// </summary>
        protected override void WillRemoveFile(string path)
        {

        }

        /// <summary>
        /// Returns null when the entry's JSON cannot be parsed; the error is logged rather than
        /// raised.
        /// </summary>
        protected override string FilePathFromCacheEntry(object entry)
        {
            Dictionary<string, object> dictionary = JsonEngineUtility.Deserialize((string)entry, (e) =>
            {
                this.logger.Error("Could not deserialize json {}", entry);
            });
            if (dictionary == null)
            {
                return null;
            }
            return (string)dictionary[CACHE_ENTRY_PATH];
        }
    }
}
