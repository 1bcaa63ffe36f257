/*
 * Exposes JSON documents, fetched by HTTP GET or read from another data source's resource, as
 * tabular data and as a browsable node tree. For tables, a push parser streams the document into
 * an event handler. During schema discovery and GetChildren a JSONTabularDataFinder guesses column
 * configurations. During LoadData a JSONFlattener turns parse events into rows for the data
 * loader, driven by the "config" dictionary kept on the data source item. For tree browsing, the
 * document is parsed once into a dataset of JSON tree node rows whose path is cached under a key,
 * and root or child nodes are then read back with queries filtered on Path, Parent and Index. Most
 * loading paths return a TaskHandle whose cancel delegate trips a CancellationSignal and cancels
 * any inner resource or HTTP task.
 */
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.ReportPlus.DashboardModel;
using System.IO;
using Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
    /// <summary>
    /// Serves as both the data provider and its own metadata provider (GetMetadataProvider returns
    /// this instance). The single ResourceManager created in the constructor is shared by every
    /// resource load this instance starts.
    /// </summary>
    public class JSONProvider : BaseDataProvider, IMetadataProvider, IFileDataProvider, IJSONProvider
    {
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("JSONProvider");

        /// <summary>
        /// Returned by GetProviderId and set as the Provider of the synthetic data source built by
        /// DataSource().
        /// </summary>
        public static readonly string PROVIDER_ID = "JSON";

        /// <summary>
        /// Id of the synthetic data source that DataSource() creates; suggested items from
        /// GetChildren and GetFromResource point at it through DataSourceId.
        /// </summary>
        private static readonly string DATASOURCE_ID = "__JSON";
        
        public override string ProviderKey => ProviderKeys.JsonProviderKey;

        /// <summary>
        /// Builds a fresh DataSource on each call rather than sharing one instance, so callers can
        /// change the result without touching other items.
        /// </summary>
        public static DataSource DataSource()
        {
            return new DataSource
            {
                Id = DATASOURCE_ID,
                Provider = PROVIDER_ID
            };
        }

        private ResourceManager resourceManager;

        public JSONProvider()
        {
            resourceManager = new ResourceManager();
        }

        public override IMetadataProvider GetMetadataProvider()
        {
            return this;
        }

        public override String GetProviderId()
        {
            return PROVIDER_ID;
        }

        /// <summary>
        /// Calls the handler synchronously with a null key instead of deriving one from
        /// credentials.
        /// </summary>
        public override void GetCacheKeyForDataSourceAuthentication(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            handler(null);
        }


        public List<String> GetSupportedContentTypes()
        {
            return new List<String> { "application/json" };
        }

        protected override bool SupportAnonymousAuthentication(IDataLayerContext context, BaseDataSource ds)
        {
            return true;
        }

        /// <summary>
        /// Column selection, distinct values and filters are all reported unsupported, and LoadData
        /// matches this: it loads every row the flattener emits and never reads columns or filters
        /// from the request.
        /// </summary>
        public override bool IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return false;
        }

        public override bool IsDistinctSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field)
        {
            return false;
        }

        public override bool IsDistinctWithAdditionalFieldsSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return false;
        }
             
        public override bool IsFilterSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field, Filter filter)
        {
            return false;
        }

        /// <summary>
        /// Produces column schema for a data source item. If the item already has a "config"
        /// dictionary, the columns come straight from it and the returned handle is empty.
        /// Otherwise the JSON is parsed through a finder and its best-guess configuration is used.
        /// </summary>
        public override TaskHandle GetSchema(IDataLayerContext context, ProviderSchemaRequest request, DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The item is mutated below, so the guessed configuration persists on the caller's
            // item object.
            BaseDataSourceItem dsItem = request.DataSourceItem;
            if(dsItem.Parameters.ContainsKey("config"))
            {
                Dictionary<String, Object> jsonConf = (Dictionary<String, Object>) dsItem.Parameters.GetObjectValue("config");
                handler(new TabularDataSourceConfig(jsonConf).GetTableSchemaColumns());
                return new TaskHandle();
            }
            JSONTabularDataFinder finder = new JSONTabularDataFinder();
            // Runs only after the parser has pushed the whole document into the finder, so
            // MakeBestGuess sees every event.
            DataLayerSuccessBlock successHandler = delegate
            {
                Dictionary<String, Object> confMap = finder.MakeBestGuess();
                if(confMap == null)
                {
                    errorHandler(new ReportPlusError("The analysis of the json field did not recognise a valid schema."));
                    return;
                }
                // Storing the guess under "config" lets later calls, such as GetConfiguration in
                // LoadData or a repeated GetSchema, reuse it instead of parsing again.
                dsItem.Parameters.SetObjectValue("config", confMap);
                handler(new TabularDataSourceConfig(confMap).GetTableSchemaColumns());
            };

            // A resource item means the JSON lives in another data source's file or stream.
            // Without one, the URL comes from the data source's own "config" properties.
            BaseDataSourceItem resourceItem = dsItem.ResourceItem;
            if(resourceItem != null)
            {
                return LoadJsonFromResource(context, request, resourceItem, finder, successHandler, errorHandler);
            }
            return LoadJsonFromUrl(request, finder, successHandler, errorHandler);
        }

        /// <summary>
        /// Resolves the resource item's data source, loads the resource as a stream and push-parses
        /// it into the given event handler. The success handler fires only when Parse2 returns
        /// true; parse failures go through the CPError callback instead.
        /// </summary>
        private TaskHandle LoadJsonFromResource(IDataLayerContext context, ProviderBaseRequest request,
            BaseDataSourceItem resourceItem, JsonPushEventHandler jsonEventHandler, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            BaseDataSource ds = DashboardModelUtils.GetDataSource(resourceItem, request.RequestContext);
            // An unresolved data source is reported at once, and an empty handle is returned
            // because nothing was started.
            if(ds == null)
            {
                errorHandler(new ReportPlusError("DataSource not found: " + resourceItem.DataSourceId));
                return new TaskHandle();
            }
            ProviderResourceRequest resourceRequest = new ProviderResourceRequest(request.RequestContext, null, ds, resourceItem, request.CacheSettings);
            // The signal is handed to Parse2 so a cancel from the returned handle can stop a parse
            // that is already running, not just the resource download.
            CancellationSignal cancellationSignal = new CancellationSignal();
            TaskHandle resourceTask = resourceManager.LoadResource(context, resourceRequest, delegate (ResourceInfo resourceInfo, NativeStreamableResource streamableResource)
            {
                // The timestamp is taken after the resource is available, so the JSONParseTime
                // metric covers parsing only and not the download.
                long timeStamp = NativeDateUtility.GetCurrentTime();
                if(JsonPushParser.Parse2(streamableResource.Stream, jsonEventHandler, delegate(CPError cloudError)
                    {
                        errorHandler(ReportPlusError.CreateError(cloudError));
                    }, cancellationSignal))
                {
                    request.RequestContext.ExecutionInfo.AddMetric("JSONParseTime", NativeDateUtility.GetElapsedMilliseconds(timeStamp));
                    handler();
                }
            }, errorHandler);
            return new TaskHandle(delegate
            {
                cancellationSignal.Cancel();
                // LoadResource may return null, so the cancel delegate checks before cancelling
                // it.
                if (resourceTask != null)
                {
                    resourceTask.Cancel();
                }
            });
        }

        /// <summary>
        /// Reads the service URL from the data source's "config" properties and starts an HTTP GET
        /// with null credentials, streaming the response into the finder.
        /// </summary>
        private TaskHandle LoadJsonFromUrl(ProviderSchemaRequest request, JSONTabularDataFinder finder, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            BaseDataSource ds = DashboardModelUtils.GetDataSource(request.DataSources, request.DataSourceItem.DataSourceId);
            TabularDataSourceConfig jsonInfo = TabularDataSourceConfig(ds.Properties);
            return StartJSONLoad(jsonInfo.GetServiceURL(), finder, null, handler, errorHandler);
        }

        /// <summary>
        /// Streams JSON rows into the loader. The loader is first prepared with the configured
        /// columns, then the first available source is read: resource item, then service URL, then
        /// a "test_stream" MemoryStream in the data source properties; with none of these the error
        /// "No json source set" is reported.
        /// </summary>
        public override TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request,
            IDataLoader loader, DataLayerSuccessBlock handlerOrig, DataLayerErrorBlock errorHandler)
        {
            TabularDataSourceConfig config = GetConfiguration(request);
            IDataRow dataLoaderRow = LoadMetadata(context, loader, config, errorHandler);
            
            // A null row from Prepare stops the load, and null is returned instead of a handle.
            if (dataLoaderRow == null)
            {
                return null;
            }
            
            CancellationSignal cancellationSignal = new CancellationSignal();
            // Declared before the flattener so the append-error closure can capture it. It is
            // assigned once a source has started, and an append error then cancels that load.
            TaskHandle loadTaskHandle = null;
            
            // The flattener fills dataLoaderRow from parse events. The first callback appends the
            // row when it is complete and the second flushes the loader.
            JSONFlattener jsonFlattener = new JSONFlattener(config, dataLoaderRow, 
                delegate
                {
                    loader.AppendRow(delegate (ReportPlusError e)
                    {
                        if(loadTaskHandle != null)
                        {
                            loadTaskHandle.Cancel();
                        }
                        errorHandler(e);
                    });
                },
                delegate
                {
                    loader.Flush();
                });
            
            
            // Wraps the caller's success handler so loader.Finished runs first. If Finished
            // returns false the caller is not notified, as Finished receives the error handler.
            DataLayerSuccessBlock handler = delegate
            {
                if(!loader.Finished(false, errorHandler))
                {
                    return;
                }
                handlerOrig();
            };
            BaseDataSourceItem resourceItem = request.DataSourceItem.ResourceItem;
            
            if (resourceItem != null)
            {
                loadTaskHandle = LoadJsonFromResource(context, request, resourceItem, jsonFlattener, handler, errorHandler);
                return loadTaskHandle;
            }
            
            // This URL comes from the data source's properties, while the column configuration
            // above comes from the item's parameters.
            String url = TabularDataSourceConfig(request.DataSource.Properties).GetServiceURL();
            
            if (url != null)
            {
                loadTaskHandle = LoadDataFromUrl(context, request, url, jsonFlattener, handler, errorHandler);
                return loadTaskHandle;
            }

            // Direct cast: a non-null "test_stream" value that is not a MemoryStream throws
            // InvalidCastException here.
            MemoryStream stream = (MemoryStream)request.DataSource.Properties.GetObjectValue("test_stream");
            
            if (stream != null)
            {
                loadTaskHandle = LoadDataFromTestStream(context, request, stream, jsonFlattener, handler, errorHandler);
                return loadTaskHandle;
            }

            errorHandler(new ReportPlusError("No json source set"));
            return null;
        }

        /// <summary>
        /// Reads the tabular configuration stored under "config" in the item's parameters, normally
        /// placed there by GetSchema or GetChildren.
        /// </summary>
        private TabularDataSourceConfig GetConfiguration(ProviderDataRequest request)
        {
            return TabularDataSourceConfig(request.DataSourceItem.Parameters);
        }

        /// <summary>
        /// The helper shares its name with the type it builds. It casts the "config" object to a
        /// string-keyed dictionary, so a value of any other type throws InvalidCastException.
        /// </summary>
        private static TabularDataSourceConfig TabularDataSourceConfig(NativeTypedDictionary p)
        {
            return new TabularDataSourceConfig((Dictionary<string, object>)p.GetObjectValue("config"));
        }

        /// <summary>
        /// Prepares the loader with the schema columns from the configuration and returns the row
        /// that the flattener fills for each record.
        /// </summary>
        private IDataRow LoadMetadata(IDataLayerContext context, IDataLoader loader, TabularDataSourceConfig tdsConfig, DataLayerErrorBlock errorHandler)
        {
            List<TableSchemaColumn> columns = tdsConfig.GetTableSchemaColumns();
            return loader.Prepare(columns, context, errorHandler);
        }

        /// <summary>
        /// Parses the stream on the task executor with Parse, which takes no cancellation signal.
        /// The returned handle is created without a cancel delegate.
        /// </summary>
        private TaskHandle LoadDataFromTestStream(IDataLayerContext context, ProviderDataRequest request, MemoryStream stream, JSONFlattener jsonFlattener,
           DataLayerSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {

            context.TaskExecutor.ExecuteAsync(delegate
            {
                if (JsonPushParser.Parse(stream, jsonFlattener, delegate(CPError cloudError)
                    {
                        errorHandler(ReportPlusError.CreateError(cloudError));
                    }))
                {
                    successHandler();
                }
            }, errorHandler);
            return new TaskHandle();
        }

        /// <summary>
        /// Resolves authentication for the data source before issuing the GET. Only
        /// AuthenticationCredentials become request credentials (user, password, domain); any other
        /// or null authentication info yields a request with null credentials.
        /// </summary>
        private TaskHandle LoadDataFromUrl(IDataLayerContext context, ProviderDataRequest request, String url, JSONFlattener jsonFlattener,
            DataLayerSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            return ProvidersHelper.RunWithAuthenticationInfo(context, request.RequestContext, request.DataSource, false,
                delegate (AuthenticationInfo authenticationInfo)
                {
                    RQCredentials credentials = null;
                    
                    if (authenticationInfo != null && authenticationInfo is AuthenticationCredentials)
                    {
                        AuthenticationCredentials credentialsAuth = (AuthenticationCredentials)authenticationInfo;
                        credentials = new RQCredentials(credentialsAuth.User, credentialsAuth.Password, credentialsAuth.Domain);
                    }
                    return StartJSONLoad(url, jsonFlattener, credentials, successHandler, errorHandler);
                }, errorHandler);
        }

        /// <summary>
        /// Builds and executes a GET that expects JSON and feeds the response body to the parse
        /// handler while it streams in. The success payload is ignored, and a CloudError is reduced
        /// to its message. Cancelling the returned handle cancels the HTTP request.
        /// </summary>
        private TaskHandle StartJSONLoad(String url, JsonPushEventHandler parseEventHandler, RQCredentials credentials, DataLayerSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            Request r = HttpRequestBuilder.Create().SetURL(url).SetHttpMethod(SessionHTTPMethod.GET)
                .SetCredentials(credentials).ExpectJSONAndStreamParse(parseEventHandler)
                .SetSuccessHandler(delegate(Object o)
                {
                    successHandler();
                })
                .SetErrorHandler(delegate(CloudError ce)
                {
                    errorHandler(new ReportPlusError(ce.ErrorMessage));
                })
                .BuildAndExecute();
            return new TaskHandle(delegate
            {
                r.Cancel();
            });
        }

        /// <summary>
        /// Returns null without calling either handler.
        /// </summary>
        public override TaskHandle LoadDistinctValues(IDataLayerContext context, ProviderFieldDataRequest request,
            IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return null;
        }

        /// <summary>
        /// Returns null without calling either handler.
        /// </summary>
        public override TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler,
            DataLayerErrorBlock errorHandler)
        {
            return null;
        }

        /// <summary>
        /// Describes the provider as a container in the data stores group that is not resource
        /// based and that accepts anonymous authentication. The display name is localized from the
        /// provider id.
        /// </summary>
        public ProviderMetadata GetProviderMetadata(IDataLayerContext context)
        {
            return new ProviderMetadata
            {
                DisplayName = NativeDataLayerLocalizeUtil.LocalizeWithContext(this, GetProviderId()),
                GroupId = "GROUP-DATASTORES",
                Id = GetProviderId(),
                IsContainer = true,
                IsResourceBased = false,
                ItemType = "METADATA-ITEM-TYPE-PROVIDER",
                IconId = "METADATA-ITEM-TYPE-PROVIDER",
                IsAnonymousAuthenticationSupported = true
            };
        }
       
        /// <summary>
        /// Delivers an empty list on the task executor, so the handler runs asynchronously even
        /// though there is nothing to compute.
        /// </summary>
        public virtual TaskHandle GetAdditionalMetadataItems(IDataLayerContext context, MetadataProviderAdditionalMetadataRequest request,
        DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(delegate
            {
                handler(new List<MetadataItem>());
            }, errorHandler);
            return new TaskHandle();
        }

        /// <summary>
        /// The root item takes the request data source's id and is marked as holding tabular data;
        /// its tables are listed by GetChildren.
        /// </summary>
        public MetadataItem GetRoot(IDataLayerContext context, MetadataProviderRootRequest request)
        {
            DataSourceItem root = new DataSourceItem();
            
            root.DataSourceId = request.DataSource.Id;
            root.HasTabularData = true;
            
            return new MetadataItem
            {
                DataSource = request.DataSource,
                DataSourceItem = root,
                HasData = true,
                IconId = "METADATA-ITEM-TYPE-DATASOURCE",
                Id = request.DataSource.Id,
            };
        }
        /// <summary>
        /// Parses the parent's JSON through a finder and turns each sorted candidate configuration
        /// into a table item. Each item carries its own "config" and reuses the parent's resource
        /// item, so LoadData can later read that table from the same source.
        /// </summary>
        public TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request,
            DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            JSONTabularDataFinder finder = new JSONTabularDataFinder();
            DataLayerSuccessBlock successHandler = delegate
            {
                // Each list entry is a dictionary holding a "configuration" dictionary and a boxed
                // int "rowCount".
                CPList confList = finder.SortedConfigurations();
                if(confList == null)
                {
                    errorHandler(new ReportPlusError("The analysis of the json field did not recognise a valid schema."));
                    return;
                }
                List<MetadataItem> suggestions = new List<MetadataItem>();
                for (int i = 0; i < confList.Count; i++)
                {
                    CPDictionary valueMap = (CPDictionary)confList[i];
                    DataSourceItem si = new DataSourceItem();
                    StringBuilder idSb = new StringBuilder();
                    
                    // The id is the parent id and a dot, then ".key" for every column. For parent
                    // "ds" with columns "a" and "b" this gives "ds..a.b", and with a null parent
                    // id it gives ".a.b".
                    if(request.ParentItem.Id != null)
                    {
                        idSb.Append(request.ParentItem.Id);
                        idSb.Append(".");
                    }

                    StringBuilder columnTitlesSb = new StringBuilder();
                    TabularDataSourceConfig schemaInfoMap = new TabularDataSourceConfig((Dictionary<String, Object>) valueMap["configuration"]);
                    CPList csmList = schemaInfoMap.GetColumnsConfig();
                    // Unboxing cast: "rowCount" has to be stored as an int, not another numeric
                    // type, or this throws.
                    int rowCount = (int) valueMap["rowCount"];
                    int colCount = csmList.Count;
                    
                    for (int j = 0; j < colCount; j++)
                    {
                        JSONMetadataEntry csm = (JSONMetadataEntry) csmList[j];
                        // The description joins column keys with ", ", so columns "a" and "b" give
                        // "a, b".
                        if (j > 0)
                        {
                            columnTitlesSb.Append(", ");
                        }
                        columnTitlesSb.Append(csm.Key);
                        idSb.Append(".");
                        idSb.Append(csm.Key);
                    }
                    String suggestedTitle = schemaInfoMap.GetSuggestedTitle();
                    if(suggestedTitle == null)
                    {
                        // Untitled candidates are named by their position in the sorted list, for
                        // example "SUGGESTION 0" for the first.
                        suggestedTitle = "SUGGESTION " + i;
                    }
                    si.Id = NativeDataLayerUtility.GetStringFromBuilder(idSb);
                    si.HasAsset = false;
                    si.HasTabularData = true;
                    si.Title = suggestedTitle;
                    si.ResourceItem = request.ParentItem.DataSourceItem.ResourceItem;
                    si.DataSourceId = DATASOURCE_ID;
                    // The same configuration dictionary object is stored on the item, and
                    // GetSchema later returns columns from it without parsing again.
                    si.Parameters.SetObjectValue("config", valueMap["configuration"]);
                    
                    MetadataItem suggestion = new MetadataItem();
                    suggestion.DataSource = DataSource();
                    suggestion.DataSourceItem = si;
                    suggestion.DisplayName = suggestedTitle;
                    suggestion.Description = NativeDataLayerUtility.GetStringFromBuilder(columnTitlesSb);
                    // Row and column counts travel as metadata properties, so a browser can show
                    // table size without loading data.
                    suggestion.Properties.SetIntValue("rowCount", rowCount);
                    suggestion.Properties.SetIntValue("colCount", colCount);
                    suggestion.HasData = si.HasTabularData;
                    suggestion.HasResource = si.HasAsset;
                    suggestion.Id = si.Id;
                    suggestion.IsContainer = false;
                    suggestion.GroupId = JSONProviderModel.TablesGroupId;
                    suggestion.IconId = JSONProviderModel.TableItemType;
                    suggestion.ItemType = JSONProviderModel.TableItemType;
                    
                    suggestions.Add(suggestion);
                }
                handler(suggestions);
            };
            BaseDataSourceItem resourceItem = request.ParentItem.DataSourceItem.ResourceItem;
            // Copies the caller's context into a new RequestContext and adds the request's data
            // source to its DataSources before either load helper receives it.
            RequestContext requestContext = new RequestContext();
            requestContext.CopyFromContext(request.Context);
            requestContext.DataSources.Add(request.DataSource);
            if (resourceItem != null)
            {
                // LoadJsonFromResource takes a ProviderBaseRequest, so a ProviderDataRequest is
                // built from the parent item to carry the context and cache settings.
                ProviderDataRequest dataRequest = new ProviderDataRequest(requestContext, null, request.DataSource, request.ParentItem.DataSourceItem, request.CacheSettings, null, null);
                return LoadJsonFromResource(context, dataRequest, resourceItem, finder, successHandler, errorHandler);
            }
            ProviderSchemaRequest schemaRequest = new ProviderSchemaRequest(requestContext, request.ParentItem.DataSourceItem, request.CacheSettings);
            return LoadJsonFromUrl(schemaRequest, finder, successHandler, errorHandler);
        }


        /// <summary>
        /// Wraps a resource item, such as a file from another provider, as a JSON table item. The
        /// original item becomes the ResourceItem, which later loads read through the resource
        /// manager. Metadata without a data source item is returned unchanged.
        /// </summary>
        public MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler)
        {
            ResourceItemMetadata resourceItemMetadata = request.ResourceItemMetadata;
            if(resourceItemMetadata.DataSourceItem == null)
            {
                return resourceItemMetadata;
            }
            BaseDataSourceItem f = resourceItemMetadata.DataSourceItem;
            DataSourceItem suggestion = new DataSourceItem();
            suggestion.Id = f.Id;
            suggestion.Title = f.Title;
            suggestion.ResourceItem = f;
            suggestion.DataSourceId = DATASOURCE_ID;
            suggestion.HasAsset = false;
            suggestion.HasTabularData = true;
            
            return new MetadataItem
            {
                DataSource = DataSource(),
                DataSourceItem = suggestion,
                DisplayName = resourceItemMetadata.DisplayName,
                HasData = true,
                HasResource = false,
                ItemType = resourceItemMetadata.ItemType,
                IconId = resourceItemMetadata.IconId
            };
        }

        public TaskHandle GetParameters(IDataLayerContext context, MetadataProviderParametersRequest request,
            DataLayerPropertyDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(delegate
            {
                handler(new List<PropertyDescriptor>());
            }, errorHandler);
            return new TaskHandle();
        }

        public TaskHandle GetParameterValues(IDataLayerContext context, MetadataProviderParameterValuesRequest request,
                DataLayerValueDescriptorListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            context.TaskExecutor.ExecuteAsync(delegate
            {
                handler(new List<ValueDescriptor>());
            }, errorHandler);
            return new TaskHandle();
        }

        /// <summary>
        /// Returns null for every group id.
        /// </summary>
        public GroupMetadata GetGroupInfo(IDataLayerContext context, String groupId)
        {
            return null;
        }

        /// <summary>
        /// Returns null for every icon id.
        /// </summary>
        public MetadataIcon GetIcon(IDataLayerContext context, String iconId)
        {
            return null;
        }

        /// <summary>
        /// Returns the root node with its first page of children, in two steps. First the root node
        /// is loaded, parsing and caching the document when needed. Then the cache is read again
        /// and the children under the root path are loaded using the request's start index and page
        /// size.
        /// </summary>
        public TaskHandle GetJSONRootNode(IDataLayerContext context, LoadJSONNodesRequest request, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Overwrites the caller's NodePath with the root path, so the child query in the
            // second step filters on the root as parent.
            request.NodePath = JSONPathBuilder.Root().Path;
            TaskHandle task = new TaskHandle();
            // The same key is used to look up the dataset path and, in ParseAndSaveJSON, to store
            // it after a parse.
            String cacheKey = CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.ResourceItem, request.Context.DataSources);
            context.Cache.DataCache.GetCachedData(cacheKey, null, delegate (String datasetPath)
            {
                TaskHandle innerTask = LoadJSONData(context, cacheKey, datasetPath, true, request, true, 
                    delegate(Object result)
                    {
                        JSONTreeNode root = (JSONTreeNode)result;
                        // The cache is read again because the first step may just have parsed the
                        // file and added a new path under this key; the path captured earlier may
                        // be null or stale.
                        context.Cache.DataCache.GetCachedData(cacheKey, null, 
                            delegate (String datasetPathUpdated)
                            {
                                // Retry is disabled here because the dataset was just produced or
                                // confirmed by the root load.
                                TaskHandle innerTask = LoadJSONData(context, cacheKey, datasetPathUpdated, false, request, false,
                                    delegate (Object children)
                                    {
                                        root.AddChildren((CPList)children);
                                        handler(root);
                                    }, errorHandler);
                                task.AddInternalTask(innerTask);
                            }, errorHandler);
                    }, errorHandler);
                task.AddInternalTask(innerTask);
            }, errorHandler);
            return task;
        }

        /// <summary>
        /// Loads one page of child nodes under request.NodePath from the cached dataset, reparsing
        /// the file once if the cached dataset cannot be read.
        /// </summary>
        public TaskHandle LoadJSONChildNodes(IDataLayerContext context, LoadJSONNodesRequest request, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            TaskHandle task = new TaskHandle();
            String cacheKey = CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.ResourceItem, request.Context.DataSources);
            context.Cache.DataCache.GetCachedData(cacheKey, null,
                delegate (String datasetPath)
                {
                    TaskHandle innerTask = LoadJSONData(context, cacheKey, 
                        datasetPath, false, request, true, handler, errorHandler);
                    task.AddInternalTask(innerTask);
                }, errorHandler);
            return task;
        }

        /// <summary>
        /// With a dataset path, queries nodes from that dataset. With a null path, reparses the
        /// resource into a new dataset and queries that. The retry on failure calls this method
        /// again with a null path and allowRetry false, so there is at most one reparse.
        /// </summary>
        private TaskHandle LoadJSONData(IDataLayerContext context, String cacheKey, String datasetPath, bool loadRoot, LoadJSONNodesRequest request, Boolean allowRetry, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            if (datasetPath != null)
            {
                TaskHandle th = new TaskHandle();
                TaskHandle innerTask = LoadJSONNodesData(context, request.Context, datasetPath, loadRoot, request.NodePath, request.StartChildIndex, request.MaxChildsToLoad, handler,
                    delegate (ReportPlusError e)
                    {
                        if (allowRetry)
                        {
                            // A cached dataset can fail to load, for example when its storage is
                            // gone, so the first failure falls back to a fresh parse instead of
                            // surfacing.
                            logger.Info("Failed to load json nodes with cached dataset, will fetch again. Error: {}", e);
                            TaskHandle innerTask = LoadJSONData(context, cacheKey, null, loadRoot, request, false, handler, errorHandler);
                            th.AddInternalTask(innerTask);
                            return;
                        }
                        errorHandler(e);
                    });
                th.AddInternalTask(innerTask);
                return th;

            }
            else
            {
                if (request.ResourceItem == null)
                {
                    errorHandler(new ReportPlusError("A resource item is required"));
                    return new TaskHandle();
                }
                // Skip-cache settings make the resource manager fetch the resource again rather
                // than reuse a copy, since the cached dataset was missing or could not be used.
                ProviderResourceRequest resourceRequest = new ProviderResourceRequest(request.Context, null, request.DataSource, request.ResourceItem, RequestCacheSettings.CreateSkipCacheSettings());
                TaskHandle task = new TaskHandle();
                TaskHandle innerTask = ProcessJSONFile(context, request.Context.UserContext, cacheKey, delegate (Object objDatasetPath)
                {
                    TaskHandle innerTask = LoadJSONNodesData(context, request.Context, (String)objDatasetPath, loadRoot, request.NodePath, request.StartChildIndex, request.MaxChildsToLoad, handler, errorHandler);
                    task.AddInternalTask(innerTask);
                }, errorHandler, resourceRequest);
                task.AddInternalTask(innerTask);
                return task;
            }
        }

        /// <summary>
        /// Loads the resource and parses it into a dataset; the success handler receives the new
        /// dataset path. The returned handle cancels both the parse signal and the resource load.
        /// </summary>
        private TaskHandle ProcessJSONFile(IDataLayerContext context, IDataLayerUserContext userContext, String cacheKey, 
            DataLayerObjectSuccessBlock successHandler, DataLayerErrorBlock errorHandler, ProviderResourceRequest request)
        {
            CancellationSignal cancellationSignal = new CancellationSignal();
            // This placeholder handle is replaced by the result of LoadResource before the cancel
            // delegate can use it.
            TaskHandle resourceTask = new TaskHandle();
            resourceTask = resourceManager.LoadResource(context, request, delegate (ResourceInfo resourceInfo, NativeStreamableResource streamOrFilePath)
            {
                ParseAndSaveJSON(context, userContext, cacheKey, streamOrFilePath, successHandler, cancellationSignal, errorHandler);
            }, errorHandler);
            return new TaskHandle(delegate
            {
                cancellationSignal.Cancel();
                resourceTask.Cancel();
            });
        }

        /// <summary>
        /// Writes every parse event into a new dataset with the JSON tree node schema, reusing a
        /// single row object for all records. After a successful parse the dataset path is cached
        /// under the key, and the data is kept before the path is handed on.
        /// </summary>
        private void ParseAndSaveJSON(IDataLayerContext context, IDataLayerUserContext userContext, String cacheKey, NativeStreamableResource streamableResource, DataLayerObjectSuccessBlock successHandler, 
            CancellationSignal userCancellationSignal, DataLayerErrorBlock errorHandler)
        {
            IDbDatasetStorage loader = context.Dataset.GetNewDatasetStorage(JSONTreeNodeDataRow.GetJSONTreeNodeSchema(), false, userContext, errorHandler);
            if (loader == null)
            {
                //user canceled dataset creation
                return;
            }
            IDataRow row = loader.CreateRow();
            JSONToDatasetEventHandler eventHandler = new JSONToDatasetEventHandler(loader, row, errorHandler);
            // Parse errors are captured instead of reported straight away, so a failure caused by
            // cancellation can be kept silent below.
            ReportPlusError error = null;
            if (JsonPushParser.Parse2(streamableResource.Stream, eventHandler, delegate(CPError cloudError)
                {
                    error = ReportPlusError.CreateError(cloudError);
                }, userCancellationSignal))
            {
                // KeepData and success run only after the cache entry has been added; if AddData
                // fails, its error goes to the error handler instead.
                context.Cache.DataCache.AddData(cacheKey, loader.Path, delegate
                {
                    loader.KeepData();
                    successHandler(loader.Path);
                }, errorHandler);
                return;
            }
            // A parse that failed because it was cancelled is not reported as an error.
            if (userCancellationSignal == null || !userCancellationSignal.IsCancelled())
            {
                errorHandler(error);
            }
        }

        /// <summary>
        /// Queries either the root row or a page of child rows from the tree node dataset, then
        /// converts them into JSONTreeNode results. The returned handle only sets the signal, which
        /// the row processors check.
        /// </summary>
        private TaskHandle LoadJSONNodesData(IDataLayerContext context, RequestContext requestContext,
            String datasetPath, bool getRoot, String nodePath, int startChildNode, int maxNodesToLoad, DataLayerObjectSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            IDbDataset dataset = (IDbDataset) context.Dataset.LoadDataset(datasetPath, errorHandler);
            if (dataset == null)
            {
                // A dataset that fails to load returns an empty handle and calls neither handler
                // from here.
                return new TaskHandle();
            }
            // The child query filters on Parent equal to the node path, so it cannot run without
            // one.
            if (!getRoot && nodePath == null)
            {
                errorHandler(new ReportPlusError("Node path is needed to load children nodes."));
                return new TaskHandle();
            }
            CancellationSignal cancellationSignal = new CancellationSignal();
            List<Field> fieldList = GetFieldListWithPathFilter(dataset, nodePath, startChildNode, maxNodesToLoad, getRoot);
            // The same field list is passed both as the query fields and as the filter fields, so
            // the filters and sorting set on it shape the result.
            IQuery query = dataset.GetQueryGenerator().GenerateFiltersQuery(fieldList, fieldList, context, requestContext);
            dataset.RunTabularDataQuery(context, requestContext, query, 0, delegate (InMemoryDataTable nodesData)
            {
                if (getRoot)
                {
                    ProcessJSONRootData(nodesData, cancellationSignal, successHandler, errorHandler);
                }
                else
                {
                    ProcessJSONChildrenData(nodesData, startChildNode, cancellationSignal, successHandler, errorHandler);
                }
            }, errorHandler);
            return new TaskHandle(delegate
            {
                cancellationSignal.Cancel();
            });
        }

        /// <summary>
        /// Rebuilds one page of children from query rows. The first row's key decides the parent
        /// kind: a null key means array elements, otherwise dictionary entries. Nested arrays and
        /// dictionaries are added with only their child counts, so their own children are loaded by
        /// later LoadJSONChildNodes calls.
        /// </summary>
        private void ProcessJSONChildrenData(InMemoryDataTable childrenData, int startChildNodeIndex,
            CancellationSignal cancellationSignal, DataLayerObjectSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            if (childrenData.RowCount == 0)
            {
                successHandler(new CPList());
                return;
            }
            object key = NativeDataLayerUtility.UnwrapNull(childrenData.GetDataColumn(JSONTreeNodeDataRow.KeyIndex).GetObjectValue(0));
            JSONTreeNode parent = key == null ? JSONTreeNode.ArrayNode() : JSONTreeNode.DictionaryNode();
            // The query returns every row whose Index is below start plus max, sorted ascending,
            // and this loop skips the first startChildNodeIndex rows. With start 10 and max 20,
            // rows with Index below 30 come back and rows 10 onward are used.
            for (int i = startChildNodeIndex; i < childrenData.RowCount; i++)
            {
                if (cancellationSignal.IsCancelled())
                {
                    // A cancelled load returns without calling either handler.
                    return;
                }
                // The data type column holds a Double code, which GetJSONDataType maps to a
                // JSONDataType; a value of any other boxed type makes this cast throw.
                JSONDataType childType = JSONTreeNodeDataRow.GetJSONDataType((Double)childrenData.GetDataColumn(JSONTreeNodeDataRow.DataTypeIndex).GetObjectValue(i));
                key = NativeDataLayerUtility.UnwrapNull(childrenData.GetDataColumn(JSONTreeNodeDataRow.KeyIndex).GetObjectValue(i));
                String childKey = key == null ? null : (String)key;
                switch (childType)
                {
                    case JSONDataType.Null:
                        parent.AddChildNull(childKey);
                        break;
                    case JSONDataType.Number:
                        double value = NativeDataLayerUtility.ToDouble(childrenData.GetDataColumn(JSONTreeNodeDataRow.NumberValueIndex).GetObjectValue(i));
                        parent.AddChild(value, childKey);
                        break;
                    case JSONDataType.Boolean:
                        // Booleans are stored in the number value column, not a column of their
                        // own.
                        bool boolVal = NativeDataLayerUtility.ToBoolean(childrenData.GetDataColumn(JSONTreeNodeDataRow.NumberValueIndex).GetObjectValue(i));
                        parent.AddChild(boolVal, childKey);
                        break;
                    case JSONDataType.String:
                        String stringValue = (String)childrenData.GetDataColumn(JSONTreeNodeDataRow.StringValueIndex).GetObjectValue(i);
                        parent.AddChild(stringValue, childKey);
                        break;
                    case JSONDataType.Array:
                        int arrayChildCount = NativeDataLayerUtility.ToInt(childrenData.GetDataColumn(JSONTreeNodeDataRow.ChildCountIndex).GetObjectValue(i));
                        parent.AddArrayChild(childKey, arrayChildCount);
                        break;
                    case JSONDataType.Dictionary:
                        int dictionaryChildCount = NativeDataLayerUtility.ToInt(childrenData.GetDataColumn(JSONTreeNodeDataRow.ChildCountIndex).GetObjectValue(i));
                        parent.AddDictionaryChild(childKey, dictionaryChildCount);
                        break;
                }
            }
            // Children are handed over in the order given by GetOrderedChildren.
            successHandler(parent.GetOrderedChildren());
        }

        /// <summary>
        /// Builds an empty root node that records only its kind and child count; its children are
        /// fetched in a separate query.
        /// </summary>
        private void ProcessJSONRootData(InMemoryDataTable nodeData, CancellationSignal cancellationSignal, 
            DataLayerObjectSuccessBlock successHandler, DataLayerErrorBlock errorHandler)
        {
            if (cancellationSignal.IsCancelled())
            {
                return;
            }
            if(nodeData.RowCount == 0)
            {
                errorHandler(new ReportPlusError("Couldn't find root node."));
                return;
            }
            JSONDataType rootType = JSONTreeNodeDataRow.GetJSONDataType((Double)nodeData.GetDataColumn(JSONTreeNodeDataRow.DataTypeIndex).GetObjectValue(0));
            int childCount = NativeDataLayerUtility.ToInt(nodeData.GetDataColumn(JSONTreeNodeDataRow.ChildCountIndex).GetObjectValue(0));
            // Only an Array root becomes an array node; every other root type becomes a dictionary
            // node.
            if(rootType == JSONDataType.Array)
            {
                successHandler(JSONTreeNode.ArrayNode(childCount));
                return;
            }
            successHandler(JSONTreeNode.DictionaryNode(childCount));
        }

        /// <summary>
        /// Copies every dataset field into a query Field, using the label as both name and label.
        /// For children it adds an Index-below-end filter sorted ascending and a Parent-equals-path
        /// filter. For the root it adds only a Path filter equal to the root path.
        /// </summary>
        private List<Field> GetFieldListWithPathFilter(IDbDataset dataset, String jsonNodePath, int startChildNodeIndex, int maxChildNodes, bool getRoot)
        {
            // End bound of the page: start 0 with max 50 gives 50, so Index values 0 to 49 pass
            // the filter.
            int endChildNode = startChildNodeIndex + maxChildNodes;
            List<Field> fieldList = new List<Field>();
            List<DatasetField> datasetFields = dataset.GetMetadata().Fields;
            for (int i = 0; i < datasetFields.Count; i++)
            {
                Field field = new Field();
                field.FieldLabel = datasetFields[i].Label;
                field.FieldName = datasetFields[i].Label;
                field.FieldType = datasetFields[i].Type;
                if (!getRoot && field.FieldName.Equals("Index"))
                {
                    NumberFilter f = new NumberFilter();
                    f.RuleType = DashboardNumberRuleType.BelowValue;
                    f.Value = endChildNode;
                    f.FilterType = DashboardFilterEnumType.FilterByRule;
                    field.Filter = f;
                    field.Sorting = DashboardSortingType.Asc;
                }
                if (!getRoot && field.FieldName.Equals("Parent"))
                {
                    StringFilter f = new StringFilter();
                    f.RuleType = DashboardStringRuleType.Equals;
                    f.Value = jsonNodePath;
                    f.FilterType = DashboardFilterEnumType.FilterByRule;
                    field.Filter = f;
                }
                else if (getRoot && field.FieldName.Equals("Path"))
                {
                    StringFilter f = new StringFilter();
                    f.RuleType = DashboardStringRuleType.Equals;
                    f.Value = JSONPathBuilder.Root().Path;
                    f.FilterType = DashboardFilterEnumType.FilterByRule;
                    field.Filter = f;
                }
                fieldList.Add(field);
            }
            return fieldList;
        }
    }
}
