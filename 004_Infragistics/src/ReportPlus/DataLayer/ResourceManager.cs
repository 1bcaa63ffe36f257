/*
 * Fetches a data source's resource, trying the download cache first and otherwise going to a
 * remote data agent or the named resource provider. LoadResource checks the provider, then
 * computes a cache key asynchronously and starts LoadResourceWithCacheKey with it. That method
 * hands four callbacks to TaskExecutionUtility under an operation name built from the download
 * cache category and the cache key. They are a cache read, a download that stores its result in
 * the cache, a completion that delivers the resource, and an error path. Execution metrics on the
 * request context record cache hits, wait time and download time.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using System.Diagnostics;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System.IO;

namespace Infragistics.ReportPlus.DataLayer
{
    public class ResourceManager
    {
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("ResourceManager");

        public TaskHandle LoadResource(IDataLayerContext context, ProviderResourceRequest request, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            String providerName = request.DataSource.Provider;
            // An unknown provider fails at once through errorHandler, and the method returns a
            // handle with no inner task.
            if(context.GetResourceProvider(providerName) == null)
            {
                errorHandler(ReportPlusError.CreateProviderNotFoundError(request.DataSource, context.IsSDK));
                return new TaskHandle();
            }

            TaskHandle task = new TaskHandle();

            // The handle is returned straight away, and InternalTask is set only when the
            // cache-key callback runs. If computing the key fails, the error goes to errorHandler
            // and no inner task is set.
            CacheKeyGenerator.GetDownloadCacheKey(context, request.RequestContext, request.DataSource, request.DataSourceItem, delegate(String cacheKey)
            {
                task.InternalTask = LoadResourceWithCacheKey(context, request, cacheKey, handler, errorHandler);
            }, errorHandler);

            return task;
        }

        private static TaskHandle LoadResourceWithCacheKey(IDataLayerContext context, ProviderResourceRequest request, string cacheKey, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            long startTimeDownload = NativeDataLayerUtility.GetCurrentTime();

            TaskExecutionUtility taskUtil = TaskExecutionUtility.Instance;

            // Cache lookup step: calls back with null for a miss or a skipped cache, an Object[]
            // of info and resource for a hit, or the error object if the lookup fails.
            Action<Action<Object>, bool> cacheRead = delegate  (Action<Object> cacheCallback, bool runningUniqueOperation)
            {
                if (request.CacheSettings.SkipCache || request.CacheSettings.SkipResourceCache)
                {
                    cacheCallback(null);
                    return;
                }

                // NotOlderThan limits how old a cached entry may be and still count as a hit.
                context.Cache.DownloadCache.GetCachedResource(cacheKey, request.CacheSettings.NotOlderThan, delegate  (ResourceInfo cachedResourceInfo, NativeStreamableResource cachedResource)
                {
                    if (cachedResource != null)
                    {
                        request.RequestContext.ExecutionInfo.DownloadCacheHit = true;
                        if (runningUniqueOperation)
                        {
                            request.RequestContext.ExecutionInfo.AddMetric("download_cacheHitInUniqueOperation", 1);
                        }

                        cacheCallback(new Object[] { cachedResourceInfo, cachedResource });
                    }
                    else
                    {
                        cacheCallback(null);
                    }
                }, delegate  (ReportPlusError e)
                {
                    cacheCallback(e);
                });
            };

            // Download step. finishBlock reports success with the info and resource as returned by
            // the cache's AddResource, or failure with the error.
            TEUniqueOperationBlock target = delegate (TEUniqueOperationCompletionBlock finishBlock)
            {
                // Records the time from the start of the call until the download starts, before
                // the download itself is timed.
                request.RequestContext.ExecutionInfo.AddMetric("downloadWait", NativeDataLayerUtility.GetElapsedMilliseconds(startTimeDownload));
                // this block is executed only if we have to go to the server to retrieve the resource...
                logger.Debug("Downloading resource with cacheKey: {}", cacheKey);
                request.RequestContext.ExecutionInfo.DownloadCacheHit = false;

                long startTime = NativeDataLayerUtility.GetCurrentTime();
                LoadResourceFromAgentOrProvider(context, request, delegate  (ResourceInfo resourceInfo, NativeStreamableResource streamableResource)
                {
                    request.RequestContext.ExecutionInfo.ResourceDownloaded = true;
                    request.RequestContext.ExecutionInfo.DownloadTime = NativeDataLayerUtility.GetElapsedMilliseconds(startTime);
                    logger.Info("Downloaded resource with cacheKey: {}, time: {} ms.", cacheKey, request.RequestContext.ExecutionInfo.DownloadTime);

                    // The resource is stored in the cache before completion runs. The non-owning
                    // branch of completion relies on this when it reads the resource back.
                    context.Cache.DownloadCache.AddResource(cacheKey, resourceInfo, streamableResource, request.RequestContext.ExecutionInfo, delegate  (ResourceInfo a, NativeStreamableResource b)
                    {

                        finishBlock(true, new Object[] { a, b });

                    }, delegate  (ReportPlusError e)
                    {
                        finishBlock(false, e);
                    });

                }, delegate (ReportPlusError e)
                {
                    finishBlock(false, e);
                });
            };

            // When ownsResult is true, o is cast to the two-element array of ResourceInfo and
            // resource. Otherwise the resource is read back from the download cache by key, with
            // null in place of NotOlderThan so no age limit applies.
            Action<Object, bool> completion = delegate  (Object o, bool ownsResult)
            {
                if (ownsResult)
                {
                    Object[] array = (Object[])o;
                    ResourceInfo resourceInfo = (ResourceInfo)array[0];
                    // The cache key is stamped on the info before it reaches handler, on both
                    // branches.
                    resourceInfo.CacheKey = cacheKey;
                    NativeStreamableResource streamableResource = (NativeStreamableResource)array[1];
                    handler(resourceInfo, streamableResource);
                }
                else
                {
                    context.Cache.DownloadCache.GetCachedResource(cacheKey, null, delegate  (ResourceInfo cachedResourceInfo, NativeStreamableResource cachedResource)
                    {
                        if (cachedResource != null)
                        {
                            cachedResourceInfo.CacheKey = cacheKey;
                            handler(cachedResourceInfo, cachedResource);
                        }
                        else
                        {
                            logger.Error("The download was not found in the cache, as expected: {}", request.WidgetId);
                            errorHandler(new ReportPlusError("The download was not found in the cache. This might be solved by retrying the request."));
                        }
                    }, errorHandler);
                }
            };
        
            // Failures arrive as Object and are cast to ReportPlusError for errorHandler.
            ObjectBlock errorBlock = delegate  (Object e)
            {
                logger.Debug("Failed to load resource: {}. Cache key: {}", e, cacheKey);
                errorHandler((ReportPlusError)e);
            };

            return taskUtil.Execute(context.TaskExecutor, EngineConstants.DownloadCacheCategory + ":" + cacheKey, cacheRead, target, completion, errorBlock);
        }

        private static TaskHandle LoadResourceFromAgentOrProvider(IDataLayerContext context, ProviderResourceRequest request, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Agent requests need the original widget request to forward. Without it, the call
            // fails at once and returns an empty handle.
            if (DataLayerService.IsRemoteAgentRequest(context, request))
            {
                if (request.OriginalRequest == null)
                {
                    errorHandler(new ReportPlusError("This kind of resource request is not currently supported by data agents."));
                    return new TaskHandle();
                }
                else
                {
                    return context.OnPremService.SendRequest(context, AgentRequest.GetResourceForWidget, request.OriginalRequest, delegate  (Object o)
                    {
                        // The agent reply is a dictionary: its ResourceInfo entry builds the info,
                        // and its Data entry is Base64 text holding the resource bytes.
                        Dictionary<String, Object> obj = (Dictionary<String, Object>)o;
                        ResourceInfo resourceInfo = new ResourceInfo((Dictionary<String, Object>)obj["ResourceInfo"]);
                        byte[] value = NativeEncodingSupport.Base64Decode((String)obj["Data"]);
                        MemoryStream s = new MemoryStream();
                        s.Write(value, 0, value.Length);
                        // Rewinds the stream after writing so the resource is read from the first
                        // byte.
                        s.Position = 0;
                        handler(resourceInfo, NativeStreamableResource.Create(s));
                    }, errorHandler);
                }
            }
            else
            {
                String providerName = request.DataSource.Provider;

                // LoadResource already checked that this provider exists, so the lookup is
                // expected to return one.
                return context.GetResourceProvider(providerName).LoadResource(context, request, handler, errorHandler);
            }
        }
    }
}
