/*
 * Serves the Reveal backend interface by turning each editor request into calls on the data layer,
 * the credentials manager and the data source manager, and turning their callback results back
 * into tasks. Most request paths run in the same order: attach a user context built from the
 * caller's request context, replace the data sources the client sent with the ones the data source
 * manager stores, let the optional preprocessor rewrite each data source item, then hand the
 * request to the editor support service or a metadata provider. Callback APIs are bridged with
 * TaskCompletionSource. A success callback completes the returned task, and an error callback
 * faults it with the exception built from the error. Credential and data source management calls
 * pass straight through to their managers.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Providers;
using Reveal.Sdk;
using Reveal.Sdk.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Infragistics.Reveal
{
    /// <summary>
    /// Its fields hold only services; each request object carries its own context and is changed in
    /// place as it moves through the steps.
    /// </summary>
    public class RevealBackendImpl : IRevealBackend
    {
        /// <summary>
        /// Runs the editor operations (connection checks, widget creation and data, schema,
        /// filters, XMLA browsing) and reports back through success and error callbacks.
        /// </summary>
        private readonly IEditorSupportService editorSupportService;
        /// <summary>
        /// Every credential method delegates here, and GetAuthenticationInfo converts the
        /// credentials it returns for data-layer requests.
        /// </summary>
        private readonly ICredentialsManager credentialsManager;
        /// <summary>
        /// Passed into every data-layer and editor support call, and used to look up metadata
        /// providers by provider key.
        /// </summary>
        private readonly IDataLayerContext dataLayerContext;
        /// <summary>
        /// May be null. When null, PreProcessDataSourceItem returns items unchanged apart from
        /// dropping the custom query property, and GetDataSourceItemsAvailableForSelection yields
        /// an empty list.
        /// </summary>
        private readonly IDataSourceItemPreProcessor dataSourceItemPreProcessor;
        /// <summary>
        /// Supplies the stored data sources that replace the ones sent by the client. A null lookup
        /// is an error in DereferenceDataSource and GetDataSourceOrFail, but not for a resource
        /// item's data source in GetDataSourcesOrFail.
        /// </summary>
        private readonly IDataSourceManager dataSourceManager;

        /// <summary>
        /// Shared across instances and used only to log when a row count cannot be attached to a
        /// widget data result.
        /// </summary>
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("RevealBackend");

        /// <summary>
        /// The preprocessor parameter is optional and defaults to null; the other dependencies are
        /// stored as given.
        /// </summary>
        public RevealBackendImpl(IEditorSupportService editorSupportService, IDataSourceManager dataSourceManager, ICredentialsManager credentialsManager,
            IDataLayerContext dataLayerContext, IDataSourceItemPreProcessor dataSourceItemPreProcessor = null)
        {
            this.editorSupportService = editorSupportService;
            this.dataSourceManager = dataSourceManager;
            this.credentialsManager = credentialsManager;
            this.dataLayerContext = dataLayerContext;
            this.dataSourceItemPreProcessor = dataSourceItemPreProcessor;
        }

        public Task<ProviderMetadata> GetProviderMetadata(string providerKey)
        {
            // An unknown key gives null here, which is turned into a faulted task below rather
            // than a thrown exception, so callers see the failure through the task.
            IMetadataProvider metadataProvider = DataLayerService.GetMetadataProvider(dataLayerContext, providerKey);
            if (metadataProvider == null)
            {
                return Task.FromException<ProviderMetadata>(new Exception($"Unknown provider {providerKey}"));
            }

            // The metadata is produced synchronously and wrapped in an already completed task.
            return Task.FromResult(metadataProvider.GetProviderMetadata(dataLayerContext));
        }

        public Task<List<MetadataItem>> GetAdditionalMetadata(BaseDataSource dataSource, string credentialsId, string parameterName, IRequestContext requestContext)
        {
            // Credentials are resolved first. The lambda returns a task of its own, so Unwrap
            // flattens the nested task into one that completes when the provider answers.
            return GetAuthenticationInfo(credentialsId, requestContext).Then(info =>
            {
                var apiRequest = new MetadataProviderAdditionalMetadataRequest(dataSource, info, parameterName);
                var tcs = new TaskCompletionSource<List<MetadataItem>>();
                // The provider is looked up by the key on the data source the client sent; that
                // data source is not replaced with the stored one here.
                DataLayerService.GetMetadataProvider(dataLayerContext, dataSource.Provider).GetAdditionalMetadataItems(dataLayerContext, apiRequest, items =>
                {
                    tcs.SetResult(items);
                }, error =>
                {
                    tcs.SetException(error.CreateException());
                });
                return tcs.Task;
            }).Unwrap();
        }

        /// <summary>
        /// Fetches the credentials for the id and converts them with
        /// AuthenticationInfo.FromCredentials into the form the provider and editor requests take.
        /// </summary>
        private Task<AuthenticationInfo> GetAuthenticationInfo(string credentialsId, IRequestContext requestContext)
        {
            Task<global::Reveal.Sdk.Data.Credential> task = credentialsManager.GetCredentials(credentialsId, requestContext);
            Func<global::Reveal.Sdk.Data.Credential, AuthenticationInfo> func = (global::Reveal.Sdk.Data.Credential cred) => {return AuthenticationInfo.FromCredentials(cred);};
            return task.Then(func);
        }


        /// <summary>
        /// This and the following credential methods pass their arguments unchanged to the
        /// credentials manager and return its task as is.
        /// </summary>
        public Task<List<LabelIdentifierPair>> QueryCredentials(CredentialsFilter credentialsFilter, IRequestContext requestContext)
        {
            return credentialsManager.GetFilteredCredentials(credentialsFilter, requestContext);
        }

        public Task<string> GetOAuthAuthorizationUrl(string providerKey, string redirectUri)
        {
            return credentialsManager.GetOAuthAuthorizationUrl(providerKey, redirectUri);
        }

        public Task<string> SaveCredentials(Credential credentials, IRequestContext requestContext)
        {
            return credentialsManager.AddCredentials(credentials, requestContext);
        }

        public Task<string> SaveOAuthCredentials(string providerKey, string finalUrl, string redirectUri, IRequestContext requestContext)
        {
            return credentialsManager.CreateOAuthCredentials(providerKey, finalUrl, redirectUri, requestContext);
        }

        public Task<LabelIdentifierPair> GetCredentialsInfo(String credentialsId, IRequestContext requestContext)
        {
            return credentialsManager.GetCredentialsLabelIdentifier(credentialsId, requestContext);
        }

        /// <summary>
        /// Resolves credentials, then asks the editor support service to test the connection. The
        /// task completes with no value on success and faults with the converted error otherwise.
        /// </summary>
        public Task VerifyConnection(BaseDataSource dataSource, string credentialsId, IRequestContext requestContext)
        {
            return GetAuthenticationInfo(credentialsId, requestContext).Then(info =>
            {
                var tcs = new TaskCompletionSource<object>();
                var request = new ProviderVerifyConnectionRequest(dataSource, info);
                editorSupportService.VerifyConnection(dataLayerContext, request,
                    () =>
                    {
                        // The completion source needs a type argument, so it completes with null;
                        // the returned plain Task exposes no result.
                        tcs.SetResult(null);
                    }, error =>
                    {
                        tcs.SetException(error.CreateException());
                    }
                );
                return tcs.Task;
            }).Unwrap();
        }


        /// <summary>
        /// Loads the stored data source by id, asks its provider for the root item, and strips
        /// sensitive information from the item's data source before returning it.
        /// </summary>
        public Task<MetadataItem> GetRoot(String dataSourceId, IRequestContext requestContext)
        {
            return dataSourceManager.GetDataSource(dataSourceId, requestContext).Then(ds =>
            {
                // Built from the stored data source, so the provider sees the full data source;
                // sensitive information is removed only from the returned item afterwards.
                var apiRequest = new MetadataProviderRootRequest(ds);
                var item = DataLayerService.GetMetadataProvider(dataLayerContext, ds.Provider).GetRoot(dataLayerContext, apiRequest);
                // Reassigns the item's data source to what DataSourceByRemovingSensitiveInfo
                // returns, so the returned item carries none of the fields that method removes.
                item.DataSource = item.DataSource.DataSourceByRemovingSensitiveInfo();

                return item;
            });
        }

        /// <summary>
        /// Swaps the request's data source, of which only the Id is read, for the stored one. A
        /// missing data source throws inside the continuation, which faults the returned task with
        /// a message naming the id.
        /// </summary>
        private Task DereferenceDataSource(MetadataProviderBaseDSRequest request, IRequestContext requestContext)
        {
            return dataSourceManager.GetDataSource(request.DataSource.Id, requestContext).Then(ds =>
            {
                if (ds == null)
                {
                    throw new Exception("The data source " + request.DataSource.Id + " is unknown.");
                }
                request.DataSource = ds;
            });
        }

        public Task<List<MetadataItem>> GetChildren(string dataSourceId, MetadataItem parent, bool forceRefresh, IRequestContext requestContext)
        {
            // Only the id is filled in; the overload below replaces this placeholder with the
            // stored data source before the provider sees it.
            var request = new MetadataProviderChildrenRequest(new DataSource { Id = dataSourceId }, parent, forceRefresh);
            
            return GetChildren(request, requestContext);
        }


        public Task<List<MetadataItem>> GetChildren(MetadataProviderChildrenRequest request, IRequestContext requestContext)
        {
            // Set before the asynchronous steps so the user context is already on the request when
            // the provider runs.
            SetUserContext(request.Context, requestContext);
            
            return DereferenceDataSource(request, requestContext).Then(() =>
            {
                var ds = request.DataSource;

                // The parent item comes from the client and may carry its own data source;
                // pointing it at the resolved one keeps parent and request in agreement. A null
                // parent is left as is.
                if (request.ParentItem != null)
                {
                    request.ParentItem.DataSource = request.DataSource;
                }

                // The provider is chosen by the stored data source's provider key, not the one the
                // client sent.
                var provider = DataLayerService.GetMetadataProvider(dataLayerContext, ds.Provider);
                var tcs = new TaskCompletionSource<List<MetadataItem>>();
                // The provider reports through callbacks; the completion source turns them into
                // the task that Unwrap exposes.
                provider.GetChildren(dataLayerContext, request, result =>
                {
                    tcs.SetResult(result);
                }, e =>
                {
                    tcs.SetException(e.CreateException());
                });

                return tcs.Task;
            }).Unwrap();
        }


        /// <summary>
        /// Overwrites any user context already on the given request context object.
        /// </summary>
        private void SetUserContext(BaseRequestContext brc, IRequestContext requestContext)
        {
            brc.UserContext = CreateInternalUserContext(requestContext);
        }

        /// <summary>
        /// The whole request context is kept as UserData so later code can read more than the user
        /// id. A null request context gives a user context with null id and null data.
        /// </summary>
        private UserContext CreateInternalUserContext(IRequestContext requestContext)
        {
            return new UserContext()
            {
                UserId = requestContext?.UserId,
                UserData = requestContext
            };
        }

        public Task<string> AddDataSource(BaseDataSource ds, IRequestContext requestContext)
        {
            return dataSourceManager.AddDataSource(ds, requestContext);
        }

        public Task AssociateCredentials(string credentialsId, string dataSourceId, IRequestContext requestContext)
        {
            return credentialsManager.AssociateCredentials(credentialsId, dataSourceId, requestContext);
        }

        public Task<IEnumerable<DataSourceInfo>> GetDataSourcesAvailableForSelection(IRequestContext requestContext)
        {
            return dataSourceManager.GetDataSourcesAvailableForSelection(requestContext);
        }

        /// <summary>
        /// Catalog items are offered only when the preprocessor also implements
        /// IDataSourceItemCatalogSelectionReader; otherwise, including a null preprocessor, the
        /// result is an empty list.
        /// </summary>
        public Task<IEnumerable<DataSourceItemInfo>> GetDataSourceItemsAvailableForSelection(IRequestContext requestContext)
        {
            if (dataSourceItemPreProcessor is IDataSourceItemCatalogSelectionReader dataSourceCatalogSelectionReader)
            {
                return dataSourceCatalogSelectionReader.GetDataSourceItemsAvailableForSelectionAsync(requestContext).Then(items => 
                {
                    var result = new List<DataSourceItemInfo>();

                    foreach (var item in items)
                    {
                        // Items that are not an RVDataSourceItem, or whose data source is not an
                        // RVDashboardDataSource, are dropped without notice, so the result can be
                        // shorter than the catalog.
                        if (item is RVDataSourceItem rvDataSourceItem && item.IDataSource is RVDashboardDataSource rvDashboardDataSource)
                        {
                            // The data source info comes from the model data source built from the
                            // SDK one. ProcessDataOnServer is passed only for items implementing
                            // IProcessDataOnServerDataSourceItem; for the rest the flag is null.
                            result.Add(new DataSourceItemInfo(item.Id, item.Title, rvDashboardDataSource.CreateModelDataSource().CreateDataSourceInfo(),
                                rvDataSourceItem.DefaultRefreshRate, rvDataSourceItem is IProcessDataOnServerDataSourceItem processDataOnServerItem ? processDataOnServerItem.ProcessDataOnServer : (bool?)null));
                        }
                    }

                    // The cast makes the lambda's return type match the IEnumerable the task is
                    // declared with.
                    return (IEnumerable<DataSourceItemInfo>)result;
                });
            }

            return Task.FromResult<IEnumerable<DataSourceItemInfo>>(new List<DataSourceItemInfo>());
        }

        /// <summary>
        /// Like a plain lookup, but a null data source becomes an exception naming the id, which
        /// faults the returned task.
        /// </summary>
        private Task<BaseDataSource> GetDataSourceOrFail(string dsId, IRequestContext requestContext)
        {
            return dataSourceManager.GetDataSource(dsId, requestContext).Then(ds =>
            {
                if (ds == null)
                {
                    throw new Exception("Could not find data source with id " + dsId);
                }

                return ds;
            });
        }

        /// <summary>
        /// The item's data source, resolved as by GetDataSourceOrFail, followed by the data source
        /// of its resource item when the manager holds one (the built-in local sources are found by
        /// the data layer without it).
        /// </summary>
        private Task<List<BaseDataSource>> GetDataSourcesOrFail(BaseDataSourceItem dataSourceItem, IRequestContext requestContext)
        {
            // Example: an item with DataSourceId "a" and a resource item pointing to "b" gives [a,
            // b] when "b" is stored. It gives [a] when "b" is not found or there is no resource
            // item. A missing "a" faults the task.
            return GetDataSourceOrFail(dataSourceItem.DataSourceId, requestContext).Then(ds =>
                (dataSourceItem.ResourceItem == null ? Task.FromResult<BaseDataSource>(null) : dataSourceManager.GetDataSource(dataSourceItem.ResourceItem.DataSourceId, requestContext))
                    .Then(rds => rds == null ? new List<BaseDataSource> { ds } : new List<BaseDataSource> { ds, rds })).Unwrap();
        }

        /// <summary>
        /// Resolves the stored data sources for the item and builds a second request from the
        /// original's JSON. It preprocesses that copy's item, then passes both original and copy to
        /// the editor support service. The original's data source item is not preprocessed.
        /// </summary>
        public Task<Widget> CreateWidget(CreateWidgetRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return GetDataSourcesOrFail(request.DataSourceItem, requestContext).Then(resolvedDataSources =>
            {
                // Built from the original's serialized form, so the preprocessing below rewrites
                // this request's item and context and not the fields of the original request
                // object.
                var requestWithReplacements = new CreateWidgetRequest(request.ToJson());
                // The copy gets its user context set after construction, just as the original did
                // at the start.
                SetUserContext(requestWithReplacements.Context, requestContext);
                // The context lists only the data sources fetched from the manager, so the item is
                // resolved against stored data and not against the one the client sent.
                requestWithReplacements.Context.DataSources = resolvedDataSources;

                               
                return PreProcessDataSourceItems(requestWithReplacements, requestContext).Then(() =>
                {
                    var tcs = new TaskCompletionSource<Widget>();
                    editorSupportService.CreateWidget(dataLayerContext, request, requestWithReplacements, newWidget =>
                    {
                        tcs.SetResult(newWidget);
                    }, e =>
                    {
                        tcs.SetException(e.CreateException());
                    });
                    return tcs.Task;
                }).Unwrap();
            }).Unwrap();
        }


        /// <summary>
        /// Preprocesses the main item and points the tabular spec, when there is one, at the same
        /// result, so the two cannot refer to different items.
        /// </summary>
        private Task PreProcessDataSourceItems(CreateWidgetRequest request, IRequestContext requestContext)
        {
            return PreProcessDataSourceItem(request.DataSourceItem, request.Context.DataSources, requestContext).Then(dsi =>
            {
                request.DataSourceItem = dsi;

                if (request.TabularDataSpec != null)
                {
                    request.TabularDataSpec.DataSourceItem = request.DataSourceItem;
                }
            });
        }

        /// <summary>
        /// Always removes the custom query property from the given item first, changing it even
        /// when no preprocessor is configured.
        /// </summary>
        private Task<BaseDataSourceItem> PreProcessDataSourceItem(BaseDataSourceItem dataSourceItem, List<BaseDataSource> dataSources, IRequestContext requestContext)
        {
            dataSourceItem.RemoveCustomQueryProperty();

            if (dataSourceItemPreProcessor != null)
            {
                // The SDK item is built with the item's data source and, when it has a resource
                // item, the resource item's data source, each picked out of the resolved list.
                var dataSourceItemSDK = RVDataSourceFactory.CreateSdkDataSourceItem(
                    dataSourceItem, DashboardModelUtils.GetDataSourceFromList(dataSourceItem, dataSources),
                    dataSourceItem.ResourceItem == null ? null : DashboardModelUtils.GetDataSourceFromList(dataSourceItem.ResourceItem, dataSources));

                return dataSourceItemPreProcessor.PreProcessDataSourceItemAsync(dataSourceItemSDK, requestContext)
                    .Then(result => {
                        // A null result keeps the original item, already stripped of its custom
                        // query. Any other result must be an RVDataSourceItem, since the cast
                        // throws otherwise, and is converted back into a model item.
                        return result != null ? Task.FromResult(((RVDataSourceItem)result).CreateModelDataSourceItem()) : 
                            Task.FromResult(dataSourceItem);
                    }).Unwrap();
            }

            return Task.FromResult(dataSourceItem);
        }

        /// <summary>
        /// Once the data sources are resolved and all items preprocessed, runs the widget data
        /// query. When a row count is requested, it runs a second summarization query and copies
        /// its first cell into TotalRowCount before completing.
        /// </summary>
        public Task<IDataTableResult> GetDataForWidget(WidgetDataRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return GetDataSourcesOrFail(request.Widget.DataSpec.DataSourceItem, requestContext).Then(resolvedDataSources =>
            {
                request.Context.DataSources = resolvedDataSources;

                var requestDSI = request.Widget.DataSpec.DataSourceItem;

                return PreProcessAllDataSourceItems(request, requestContext).Then(() =>
                {
                    var tcs = new TaskCompletionSource<IDataTableResult>();
                    editorSupportService.GetWidgetData(dataLayerContext, request, result =>
                    {
                        // With a row count requested, the task completes only after the count
                        // query finishes, so a failing count query faults the whole call even
                        // though the data itself was fetched.
                        if (request.NeedsRowCount)
                        {
                            if (result is DataTableResult dataTableResult)
                            {
                                // Built from the request after preprocessing has rewritten its
                                // items, so the count query works on the same items as the data
                                // query.
                                var requestWithSummarization = new WidgetDataRequest(request.ToJson());
                                SetUserContext(requestWithSummarization.Context, requestContext);

                                requestWithSummarization.ApplyRowCountSummarizationSpec();

                                editorSupportService.GetWidgetData(dataLayerContext, requestWithSummarization, rowCountResult => {
                                    // Converted with -1 as the fallback. A first cell of 250 sets
                                    // TotalRowCount to 250; a value that does not convert yields
                                    // -1 and leaves TotalRowCount unchanged.
                                    int totalRows = NativeDataLayerUtility.ToInt(rowCountResult.Table.GetValue(0, 0), -1);
                                    if (totalRows >= 0)
                                    {
                                        dataTableResult.TotalRowCount = totalRows;
                                    }

                                    tcs.SetResult(dataTableResult);
                                },
                                error =>
                                {
                                    tcs.SetException(error.CreateException());
                                });
                            }
                            else
                            {
                                // Results of any other type are still returned, just without a
                                // total row count.
                                logger.Error("Could not set the total rows to the data result since it was of an unexpected type.");
                                tcs.SetResult(result);
                            }
                        }
                        else
                        {
                            tcs.SetResult(result);
                        }
                    }, error =>
                    {
                        tcs.SetException(error.CreateException());
                    });

                    return tcs.Task;
                }).Unwrap();
            }).Unwrap();
        }

        /// <summary>
        /// Gathers the main item at index 0 and, for tabular specs, each additional table's item at
        /// indexes 1 onward. It preprocesses all of them concurrently and writes each result back
        /// to the slot it came from.
        /// </summary>
        private Task PreProcessAllDataSourceItems(WidgetDataRequest request, IRequestContext requestContext)
        {
            var dataSourceItems = new List<BaseDataSourceItem>();
            dataSourceItems.Add(request.Widget.DataSpec.DataSourceItem);
            if (request.Widget.DataSpec.IsTabular)
            {
                foreach (var at in ((TabularDataSpec)request.Widget.DataSpec).AdditionalTables)
                {
                    dataSourceItems.Add(at.DataSpec.DataSourceItem);
                }
            }

            var taskList = new List<Task<BaseDataSourceItem>>();
            foreach (var dsi in dataSourceItems)
            {
                taskList.Add(PreProcessDataSourceItem(dsi, request.Context.DataSources, requestContext));
            }

            // Task.WhenAll keeps results in the order of taskList, which the index mapping below
            // relies on; a single failed preprocessing faults the whole step.
            return Task.WhenAll(taskList).Then(result =>
            {
                request.Widget.DataSpec.DataSourceItem = result[0];

                // Example: with two additional tables the result holds three items, and result[1]
                // goes to table 0 and result[2] to table 1. A non-tabular spec, or a tabular one
                // with no additional tables, yields one result and skips this branch.
                if (result.Length > 1)
                {
                    var tds = (TabularDataSpec)request.Widget.DataSpec;
                    for (var i = 0; i < tds.AdditionalTables.Count; ++i)
                    {
                        tds.AdditionalTables[i].DataSpec.DataSourceItem = result[i + 1];
                    }
                }
            });
        }


        /// <summary>
        /// Loads the stored data source by id and converts it to a DataSourceInfo.
        /// </summary>
        public Task<DataSourceInfo> GetDataSourceInfo(string dataSourceId, IRequestContext requestContext)
        {
            return dataSourceManager.GetDataSource(dataSourceId, requestContext).Then(ds => ds.CreateDataSourceInfo());
        }

        /// <summary>
        /// Replaces the request's data source with the stored one for its Id; every XMLA method
        /// below calls this before handing the request to the editor support service.
        /// </summary>
        private Task DereferenceXmlaDataSource(BaseXmlaEditorRequest request, IRequestContext requestContext)
        {
            return dataSourceManager.GetDataSource(request.DataSource.Id, requestContext).Then(ds => { request.DataSource = ds; });
        }


        /// <summary>
        /// Each XMLA method from here on follows the same order: set the user context, dereference
        /// the data source, then bridge the editor support callback into the returned task.
        /// </summary>
        public Task<XmlaCubeInfo> GetCubeInfo(BaseXmlaEditorRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return DereferenceXmlaDataSource(request, requestContext).Then(() =>
            {
                var tcs = new TaskCompletionSource<XmlaCubeInfo>();
                editorSupportService.GetCubeInfo(dataLayerContext, request, cubeInfo =>
                {
                    tcs.SetResult(cubeInfo);
                },
                error =>
                {
                    tcs.SetException(error.CreateException());
                });
                return tcs.Task;
            }).Unwrap();
        }

        /// <summary>
        /// Same order as GetCubeInfo, ending in the editor support service's dimensions call.
        /// </summary>
        public Task<List<XmlaDimension>> GetDimensions(BaseXmlaEditorRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return DereferenceXmlaDataSource(request, requestContext).Then(() =>
            {
                var tcs = new TaskCompletionSource<List<XmlaDimension>>();
                editorSupportService.GetDimensions(dataLayerContext, request, dimensions =>
                {
                    tcs.SetResult(dimensions);
                },
                error =>
                {
                    tcs.SetException(error.CreateException());
                });
                return tcs.Task;
            }).Unwrap();
        }

          /// <summary>
          /// Same order as GetCubeInfo, ending in the measures call.
          /// </summary>
          public Task<List<XmlaMeasure>> GetMeasures(XmlaEditorMeasuresRequest request, IRequestContext requestContext) 
          {
              SetUserContext(request.Context, requestContext);

              return DereferenceXmlaDataSource(request, requestContext).Then(() =>
              {
                  var tcs = new TaskCompletionSource<List<XmlaMeasure>>();
                  editorSupportService.GetMeasures(dataLayerContext, request, measures =>
                  {
                      tcs.SetResult(measures);
                  },
                  error =>
                  {
                      tcs.SetException(error.CreateException());
                  });
                  return tcs.Task;
              }).Unwrap();
          }

        /// <summary>
        /// Same order as GetCubeInfo, ending in the sets call.
        /// </summary>
        public Task<List<XmlaSet>> GetXmlaSets(XmlaEditorSetsRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return DereferenceXmlaDataSource(request, requestContext).Then(() =>
            {
              var tcs = new TaskCompletionSource<List<XmlaSet>>();
              editorSupportService.GetSets(dataLayerContext, request, sets =>
              {
                  tcs.SetResult(sets);
              },
              error =>
              {
                  tcs.SetException(error.CreateException());
              });
              return tcs.Task;
            }).Unwrap();
        }

        public Task<List<XmlaHierarchyLevel>> GetXmlaHierarchyLevels(XmlaEditorHierarchyLevelsRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return DereferenceXmlaDataSource(request, requestContext).Then(() =>
            {
                var tcs = new TaskCompletionSource<List<XmlaHierarchyLevel>>();
                editorSupportService.GetHierarchyLevels(dataLayerContext, request, levels =>
                {
                    tcs.SetResult(levels);
                },
                error =>
                {
                    tcs.SetException(error.CreateException());
                });
                return tcs.Task;
            }).Unwrap();
        }

        public Task<List<XmlaHierarchy>> GetXmlaHierarchies(XmlaEditorHierarchiesRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return DereferenceXmlaDataSource(request, requestContext).Then(() =>
            {
                var tcs = new TaskCompletionSource<List<XmlaHierarchy>>();
                editorSupportService.GetHierarchies(dataLayerContext, request, hierarchies =>
                {
                    tcs.SetResult(hierarchies);
                },
                error =>
                {
                    tcs.SetException(error.CreateException());
                });
                return tcs.Task;
            }).Unwrap();
        }

        public Task<Dictionary<string, object>> SearchXmlaDimensionElements(XmlaEditorSearchRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return DereferenceXmlaDataSource(request, requestContext).Then(() =>
            {
                var tcs = new TaskCompletionSource<Dictionary<string, object>>();
                // The callback hands its value over untyped, so it is cast to the dictionary type
                // this method returns.
                editorSupportService.SearchDimensionElements(dataLayerContext, request, v =>
                {
                    tcs.SetResult((Dictionary<string, object>)v);
                },
                error =>
                {
                    tcs.SetException(error.CreateException());
                });
                return tcs.Task;
            }).Unwrap();
        }

        public Task<List<XmlaDimensionElement>> GetXmlaDimensionElementPath(XmlaEditorElementPathRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return DereferenceXmlaDataSource(request, requestContext).Then(() =>
            {
                var tcs = new TaskCompletionSource<List<XmlaDimensionElement>>();
                editorSupportService.GetDimensionElementPath(dataLayerContext, request, v =>
                {
                    tcs.SetResult(v);
                },
                error =>
                {
                    tcs.SetException(error.CreateException());
                });
                return tcs.Task;
            }).Unwrap();
        }

        /// <summary>
        /// Same resolve-then-preprocess order as the widget methods, but with a single item and the
        /// request's RequestContext property rather than Context.
        /// </summary>
        public Task<List<Field>> GetSchema(ProviderSchemaRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.RequestContext, requestContext);

            return GetDataSourcesOrFail(request.DataSourceItem, requestContext).Then(resolvedDataSources =>
            {
                request.RequestContext.DataSources = resolvedDataSources;

                return PreProcessDataSourceItem(request.DataSourceItem, request.RequestContext.DataSources, requestContext).Then(dsi => 
                {
                    var tcs = new TaskCompletionSource<List<Field>>();
                    // The preprocessed item replaces the request's item before the schema call, so
                    // the fields are read for the rewritten item.
                    request.DataSourceItem = dsi;
                    editorSupportService.GetSchema(dataLayerContext, request, fields =>
                    {
                        tcs.SetResult(fields);
                    },
                    error =>
                    {
                        tcs.SetException(error.CreateException());
                    });
                    return tcs.Task;
                }).Unwrap();
            }).Unwrap();
        }

        public Task<GlobalFilterValuesResult> GetGlobalFilterData(GlobalFilterDataRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            // Only the data sources of the filter's own item are resolved. Other global filters are
            // preprocessed against this same list.
            return GetDataSourcesOrFail(request.GlobalFilter.DataSourceItemX, requestContext).Then(resolvedDataSources =>
            {
                request.Context.DataSources = resolvedDataSources;

                // Dispatches to the global filter overload of PreProcessAllDataSourceItems, which
                // also covers the other data-source-based filters in the context.
                return PreProcessAllDataSourceItems(request, requestContext).Then(() =>
                {
                    var tcs = new TaskCompletionSource<GlobalFilterValuesResult>();
                    editorSupportService.GetGlobalFilterData(dataLayerContext, request, v =>
                    {
                        tcs.SetResult(v);
                    },
                    error =>
                    {
                        tcs.SetException(error.CreateException());
                    });
                    return tcs.Task;
                }).Unwrap();
            }).Unwrap();
        }

        /// <summary>
        /// Preprocesses the filter's own item first. Then, concurrently, it preprocesses the item
        /// of every DataSourceBasedGlobalFilter in the context against the list resolved for the
        /// filter's own item; filters of other types are left alone.
        /// </summary>
        private Task PreProcessAllDataSourceItems(GlobalFilterDataRequest request, IRequestContext requestContext)
        {
            return PreProcessDataSourceItem(request.GlobalFilter.DataSourceItemX, request.Context.DataSources, requestContext).Then(dsi =>
            {
                request.GlobalFilter.DataSourceItemX = dsi;

                var filters = request.Context.GlobalFilters;
                var dsBasedFilters = new List<DataSourceBasedGlobalFilter>();
                // A null filter list is treated as empty, so WhenAll receives no tasks and
                // completes at once.
                if (filters != null)
                {
                    foreach (var f in filters)
                    {
                        if (f is DataSourceBasedGlobalFilter)
                        {
                            dsBasedFilters.Add((DataSourceBasedGlobalFilter)f);
                        }
                    }
                }

                var taskList = new List<Task<BaseDataSourceItem>>();
                foreach (var dsf in dsBasedFilters)
                {
                    taskList.Add(PreProcessDataSourceItem(dsf.DataSourceItemX, request.Context.DataSources, requestContext));
                }

                return Task.WhenAll(taskList.ToArray()).Then(results =>
                {
                    // Results follow dsBasedFilters order. With filters [A data-source-based, B
                    // other, C data-source-based], dsBasedFilters is [A, C] and results[1] goes to
                    // C.
                    for (var i = 0; i < dsBasedFilters.Count; ++i)
                    {
                        dsBasedFilters[i].DataSourceItemX = results[i];
                    }
                });
            }).Unwrap();
        }

        /// <summary>
        /// Same placeholder pattern as GetChildren: only the id is set, and the overload below
        /// loads the stored data source.
        /// </summary>
        public Task<List<PropertyDescriptor>> GetMetadataParameters(String dataSourceId, BaseDataSourceItem dataSourceItem, IRequestContext requestContext)
        {
            var request = new MetadataProviderParametersRequest(new DataSource { Id = dataSourceId }, dataSourceItem);
            return GetMetadataParameters(request, requestContext);
        }

        public Task<List<PropertyDescriptor>> GetMetadataParameters(MetadataProviderParametersRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return DereferenceDataSource(request, requestContext).Then(() =>
            {
                // The item is preprocessed against a list holding only the dereferenced data
                // source, not a list built by GetDataSourcesOrFail.
                return PreProcessDataSourceItem(request.DataSourceItem, new List<BaseDataSource> { request.DataSource }, requestContext).Then(newDSI =>
                {
                    request.DataSourceItem = newDSI;
                    var tcs = new TaskCompletionSource<List<PropertyDescriptor>>();
                    editorSupportService.GetParameters(dataLayerContext, request, v =>
                    {
                        tcs.SetResult(v);
                    },
                    error =>
                    {
                        tcs.SetException(error.CreateException());
                    });
                    return tcs.Task;
                }).Unwrap();
            }).Unwrap();
        }

        /// <summary>
        /// Same steps as GetMetadataParameters, ending in the editor support service's parameter
        /// values call.
        /// </summary>
        public Task<List<ValueDescriptor>> GetParameterValues(MetadataProviderParameterValuesRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return DereferenceDataSource(request, requestContext).Then(() =>
            {
                return PreProcessDataSourceItem(request.DataSourceItem, new List<BaseDataSource> { request.DataSource }, requestContext).Then(newDSI =>
                {
                    request.DataSourceItem = newDSI;
                    var tcs = new TaskCompletionSource<List<ValueDescriptor>>();
                    editorSupportService.GetParameterValues(dataLayerContext, request, v =>
                    {
                        tcs.SetResult(v);
                    },
                    error =>
                    {
                        tcs.SetException(error.CreateException());
                    });
                    return tcs.Task;
                }).Unwrap();
            }).Unwrap();
        }

        /// <summary>
        /// Same resolve, preprocess and dispatch order as GetDataForWidget, without the row count
        /// step.
        /// </summary>
        public Task<ValuesResult> GetWidgetFieldValues(WidgetFieldDataRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return GetDataSourcesOrFail(request.Widget.DataSpec.DataSourceItem, requestContext).Then(resolvedDataSources =>
            {
                request.Context.DataSources = resolvedDataSources;
               
                return PreProcessAllDataSourceItems(request, requestContext).Then(() =>
                {
                    var tcs = new TaskCompletionSource<ValuesResult>();
                    editorSupportService.GetWidgetFieldValues(dataLayerContext, request, v =>
                    {
                        tcs.SetResult(v);
                    },
                    error =>
                    {
                        tcs.SetException(error.CreateException());
                    });
                    return tcs.Task;
                }).Unwrap();
            }).Unwrap();
        }

        /// <summary>
        /// Same order as GetWidgetFieldValues, ending in the quick filter data call.
        /// </summary>
        public Task<ValuesResult> GetQuickFilterData(QuickFilterDataRequest request, IRequestContext requestContext)
        {
            SetUserContext(request.Context, requestContext);

            return GetDataSourcesOrFail(request.Widget.DataSpec.DataSourceItem, requestContext).Then(resolvedDataSources =>
            {
                request.Context.DataSources = resolvedDataSources;
               
                return PreProcessAllDataSourceItems(request, requestContext).Then(() =>
                {
                    var tcs = new TaskCompletionSource<ValuesResult>();
                    editorSupportService.GetQuickFilterData(dataLayerContext, request, v =>
                    {
                        tcs.SetResult(v);
                    },
                    error =>
                    {
                        tcs.SetException(error.CreateException());
                    });
                    return tcs.Task;
                }).Unwrap();
            }).Unwrap();
        }

        /// <summary>
        /// Runs synchronously and resolves no data sources; DashboardModelUtils does all the work.
        /// </summary>
        public List<object> GetDeletionDependencies(Widget widget, string name, DashboardElementType itemType)
        {
            return DashboardModelUtils.GetDeletionDependencies(widget, name, itemType);
        }
    }
}
