/*
 * Serves OLAP cube metadata and query results over XMLA. Metadata covers cube info, dimensions,
 * hierarchies, levels, sets, measures, measure groups and key hierarchies. Each request goes
 * either to a remote on-premises agent or to the schema rowsets of an XMLA data provider. Every
 * public metadata method first runs the cube-info path, which reads the cube's LAST_SCHEMA_UPDATE,
 * and passes that timestamp down as the validated schema version, so a cached entry stamped with
 * an older version is fetched again. Metadata lives in one in-memory cache owned by the service,
 * keyed by strings built from the data source and item plus a suffix for each kind of object.
 * Data, quick-filter and global-filter requests first fill an XmlaMetadata object with the
 * metadata they need, then run the provider query and turn the table into widget results or filter
 * values.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Xmla;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
	
	/// <summary>
	/// The metadata cache field is the only instance state. Every schema object this class caches
	/// goes through that one store, while widget data and filter values go to the caches reached
	/// through the context instead.
	/// </summary>
	internal class XmlaDataService : IXmlaDataService, IXmlaDimensionsAndMeasures {
		
		/// <summary>
		/// Parses LAST_SCHEMA_UPDATE strings written as date, 'T', time and six fractional-second
		/// digits. A value in any other form makes TryParse return null, and the cube-info fetch
		/// then reports an error instead of a result.
		/// </summary>
		private static readonly CPDateTimeFormatter lsuDateFormatter = new CPDateTimeFormatter("yyyy-MM-dd'T'HH:mm:ss.SSSSSS");
		private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("XmlaDataService");

		/// <summary>
		/// Shared by every data source and context that uses this service instance; entries are
		/// told apart only by their keys. Most entries are wrapped in XmlaMetadataObjectCacheEntry
		/// with a schema version, but the cube-info entry is stored as a bare XmlaCubeInfo.
		/// </summary>
		private readonly Engine.InMemoryCacheStorage cache;

		private const int SSAS_LEVEL_TYPE_ALL = 0;
		/// <summary>
		/// Compared with a level's LEVEL_DBTYPE in IsLevelDateType when the level's LEVEL_TYPE did
		/// not already decide the answer.
		/// </summary>
		private const int SSAS_DATE_LEVEL_DB_TYPE = 7;
		/// <summary>
		/// Rows of MDSCHEMA_DIMENSIONS whose DIMENSION_TYPE equals this value are left out of the
		/// dimension list; measures are served through GetMeasures instead.
		/// </summary>
		private const int SSAS_DIMENSION_TYPE_MEASURE = 2;
		/// <summary>
		/// HIERARCHY_ORIGIN value that GetKeyHierarchy prefers when several hierarchy rows come
		/// back for a dimension.
		/// </summary>
		private const int SSAS_HIERARCHY_ORIGIN_KEY = 6;

		/// <summary>
		/// LEVEL_TYPE values that make IsLevelDateType report a hierarchy as date-typed. The set
		/// holds boxed ints, so a lookup only matches when it is given an int, which is what ToInt
		/// returns.
		/// </summary>
		private static HashSet<object> levelDateTypes = new HashSet<object> { 4, 20, 36, 68, 260, 516, 2052, 4100, 4289, 4578, 4385, 4759 };

		/// <summary>
		/// Builds the service-owned metadata cache; the sliding expiration means an entry that goes
		/// unread for that long is dropped by the storage.
		/// </summary>
		public XmlaDataService() {
			InMemoryCacheSettings cacheConfiguration = new InMemoryCacheSettings();
			cacheConfiguration.DefaultSlidingExpiration = 3888000;
            cache = new Engine.InMemoryCacheStorage("XMLA Metadata", cacheConfiguration);
		}

		/// <summary>
		/// Returns the cached metadata object, or null when the caller must fetch. Null is returned
		/// when skipCache is set, when there is no entry, or when both versions are present and the
		/// entry's version is strictly older than the requested one. Example: an entry stamped
		/// 10:00 asked for with 10:05 compares below zero and yields null, while a request for
		/// 09:00 or with no version gets the object. A stored null object also comes back as null,
		/// so callers treat it as a miss.
		/// </summary>
		private void GetCachedMetadataObject(string cacheKey, bool skipCache, DateTime? requestedSchemaVersion, DataLayerGetCachedObjectSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            if (skipCache) {
				handler(null);
				return;
			}

			cache.GetCachedObject(cacheKey, null, delegate(object entry) {
				XmlaMetadataObjectCacheEntry castedEntry = (XmlaMetadataObjectCacheEntry)entry;

				if (castedEntry == null || (
						!NativeNullableUtility.IsNullDateTime(castedEntry.SchemaVersion) &&
						!NativeNullableUtility.IsNullDateTime(requestedSchemaVersion) &&
						NativeDataLayerUtility.CompareDates(NativeNullableUtility.UnwrapDateTime(castedEntry.SchemaVersion), NativeNullableUtility.UnwrapDateTime(requestedSchemaVersion)) < 0
					)) {
					handler(null);
					return;
                }

                handler(castedEntry.MetadataObject);
				return;
			}, errorHandler);
		}

		/// <summary>
		/// Wraps the object with its schema version so later reads through GetCachedMetadataObject
		/// can compare versions. With skipCache the object is not stored, but the handler still
		/// runs, so the caller's completion chain proceeds the same way.
		/// </summary>
		private void StoreMetadataObjectInCache(bool skipCache, string cacheKey, object obj, DateTime? schemaVersion, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			if (skipCache) {
				handler();
			} else {
				cache.StoreObject(cacheKey, new XmlaMetadataObjectCacheEntry(obj, schemaVersion), handler, errorHandler);
			}
		}
		
		#region Cube info
		
		/// <summary>
		/// The public entry point passes forceFetch true, so an explicit cube-info request always
		/// asks the agent or provider. The internal callers pass false and reuse a fresh cached
		/// entry.
		/// </summary>
		public TaskHandle GetCubeInfo(IDataLayerContext context, BaseXmlaEditorRequest request, Action<XmlaCubeInfo> handler, DataLayerErrorBlock errorHandler) {
			return GetCubeInfo(context, request, true, handler, errorHandler);
		}
		
		/// <summary>
		/// Decides between the cached XmlaCubeInfo and a new fetch, then hands the chosen object to
		/// the handler through the task executor. The schema timestamp it yields is what the other
		/// metadata methods use as their validated schema version.
		/// </summary>
		private TaskHandle GetCubeInfo(IDataLayerContext context, BaseXmlaEditorRequest request, bool forceFetch, Action<XmlaCubeInfo> handler, DataLayerErrorBlock errorHandler) {
			// The key suffix keeps cube info apart from the other metadata kinds stored for the
			// same data source and item.
			string cacheKey = CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.DataSourceItem, null) + "_schemaRoot";
			
			TaskHandle task = new TaskHandle();
			// The work is handed to the executor under the cache key. finishCallback(true, x)
			// routes x to the success delegate at the end of the call and finishCallback(false, e)
			// to the error delegate, and both cast the object back to the typed handlers.
			task.InternalTask = context.TaskExecutor.Execute(cacheKey,
				(TEUniqueOperationCompletionBlock finishCallback) => {
					cache.GetCachedObject(cacheKey, null, delegate(object entry) {
						XmlaCubeInfo castedEntry = (XmlaCubeInfo)entry;
						
						// A fetch happens when there is no entry, when a fetch is forced, when the
						// cached timestamp is null, or when the request carries a version newer
						// than the cached timestamp. Example: cached 2 pm and requested 3 pm
						// compares below zero and triggers a fetch; cached 3 pm with no requested
						// version reuses the entry.
						bool fetch = false;
						if (entry == null || forceFetch) { 
							fetch = true;
						} else {
							DateTime? cachedLsu = castedEntry.LastSchemaUpdate;
							if (NativeNullableUtility.IsNullDateTime(cachedLsu) ||
								(!NativeNullableUtility.IsNullDateTime(request.SchemaVersion) && NativeDataLayerUtility.CompareDates(NativeNullableUtility.UnwrapDateTime(cachedLsu), NativeNullableUtility.UnwrapDateTime(request.SchemaVersion)) < 0)) {
								fetch = true;
							}
						}
						
						if (fetch) {
							GetSchemaRootFromAgentOrProvider(context, request, delegate(XmlaCubeInfo cubeInfo) {

                                DateTime fetchedLsu = NativeNullableUtility.UnwrapDateTime(cubeInfo.LastSchemaUpdate);
								// When the freshly fetched timestamp equals the cached one, the
								// existing entry is returned and the cache is not rewritten.
								if (castedEntry != null && NativeDataLayerUtility.CompareDates(NativeNullableUtility.UnwrapDateTime(castedEntry.LastSchemaUpdate), fetchedLsu) == 0) {
									finishCallback.Invoke(true, entry);
								} else {
									// The new cube info replaces the cache entry under the same
									// key before the result is delivered.
									cache.StoreObject(cacheKey, cubeInfo, delegate() {

										// A fetched timestamp older than the requested version is
										// only logged. The fetched cube info is still stored and
										// returned, so the caller proceeds with whatever the
										// server reports.
										if (request.SchemaVersion != null && NativeDataLayerUtility.CompareDates(fetchedLsu, NativeNullableUtility.UnwrapDateTime(request.SchemaVersion)) < 0) {
											logger.Info("Fetched cube schema LSU {} is older than requested LSU {}.", fetchedLsu, request.SchemaVersion);
										}

										finishCallback.Invoke(true, cubeInfo);
									}, delegate(ReportPlusError e) {
										finishCallback.Invoke(false, e);
									});
								}

							}, delegate(ReportPlusError e) {
								finishCallback.Invoke(false, e);
							});
						} else {
							finishCallback.Invoke(true, entry);
						}
					}, delegate(ReportPlusError e) {
						finishCallback.Invoke(false, e);
					});
				},
				delegate(Object o) { handler((XmlaCubeInfo)o); },
				delegate(Object e) { errorHandler((ReportPlusError)e); }
			);
			
			return task;
		}
		
		/// <summary>
		/// Remote-agent requests get the cube info as a JSON dictionary from the agent; all other
		/// requests read it straight from the provider's schema rowset.
		/// </summary>
		private static void GetSchemaRootFromAgentOrProvider(IDataLayerContext context, BaseXmlaEditorRequest request, Action<XmlaCubeInfo> handler, DataLayerErrorBlock errorHandler) {
			if (IsRemoteAgentRequest(context, request)) {
				context.OnPremService.SendRequest(context, AgentRequest.GetCubeInfo, request,
					delegate(Object responseJson) {
						handler(new XmlaCubeInfo((Dictionary<string, object>)responseJson));
					}, errorHandler);
			} else {
				GetSchemaRootFromProvider(context, request, handler, errorHandler);
			}
		}
		
		/// <summary>
		/// Reads MDSCHEMA_CUBES under the catalog and cube restrictions and takes
		/// LAST_SCHEMA_UPDATE from the first row only. If there are no rows or the value is
		/// missing, an error is reported; an unparsable value is logged and reported as an error
		/// too.
		/// </summary>
		private static void GetSchemaRootFromProvider(IDataLayerContext context, BaseXmlaEditorRequest request, Action<XmlaCubeInfo> handler, DataLayerErrorBlock errorHandler) {
			IXmlaDataProvider provider = GetProvider(context, request.DataSource, errorHandler);
			// GetProvider has already sent an error to errorHandler when it returns null, so this
			// method just stops.
			if (provider == null) {
				return;
			}
			
			CPDictionary restrictions = GetRestrictions(request.DataSource, request.DataSourceItem);
			
			XmlaSchemaDatasetRequest datasetRequest = new XmlaSchemaDatasetRequest(request.Context, request.DataSource, "MDSCHEMA_CUBES", restrictions);
			provider.GetSchemaDataset(context, datasetRequest, delegate(CPList list) {
				
				string lsu = null;
				// With zero rows lsu stays null, which leads to the "wasn't found" error below.
				if (list.Count > 0) { 
					lsu = (string)((CPDictionary)list[0]).Get("LAST_SCHEMA_UPDATE");
				}
				
				if (lsu != null) {
					DateTime? lsuDate = lsuDateFormatter.TryParse(lsu);
					if (lsuDate == null) {
						logger.Error("LAST_SCHEMA_UPDATE couldn't be parsed: {}", lsu);
						errorHandler(new ReportPlusError("The value of LAST_SCHEMA_UPDATE couldn't be parsed"));
					} else {
						handler(new XmlaCubeInfo(lsuDate));
					}
				} else {
					errorHandler(new ReportPlusError("The value of LAST_SCHEMA_UPDATE wasn't found"));
				}
				
			}, errorHandler);
			
		}
		#endregion
		
		#region Dimensions

		/// <summary>
		/// Two-stage flow. task.InternalTask first holds the cube-info task and is replaced by the
		/// dimension task once the schema timestamp arrives, so cancelling the returned handle
		/// reaches whichever stage is current.
		/// </summary>
		public TaskHandle GetDimensions(IDataLayerContext context, BaseXmlaEditorRequest request, bool skipCache, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task = new TaskHandle();
            task.InternalTask = GetCubeInfo(context, request, false, (XmlaCubeInfo cubeInfo) => {
                task.InternalTask = GetDimensions(context, request, skipCache, cubeInfo.LastSchemaUpdate, handler, errorHandler);
            }, errorHandler);
            return task;
        }

        /// <summary>
        /// Cache-first lookup. A miss or a stale entry leads to a fetch from the agent or provider,
        /// the result is stored with the validated version, and only after the store succeeds is it
        /// passed to the handler.
        /// </summary>
        private TaskHandle GetDimensions(IDataLayerContext context, BaseXmlaEditorRequest request, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            // One key per data source and item covers all dimensions of the cube; there is no
            // per-dimension variant.
            string cacheKey = CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.DataSourceItem, null) + "_dimensions";

            return context.TaskExecutor.Execute(cacheKey,
                finishCallback => {
                    GetCachedMetadataObject(cacheKey, skipCache, validatedSchemaVersion, delegate (object cachedObject) {
                        if (cachedObject != null) {
                            finishCallback(true, cachedObject);
                            return;
                        }

                        GetDimensionsFromAgentOrProvider(context, request, delegate(List<XmlaDimension> result) {
                            StoreMetadataObjectInCache(skipCache, cacheKey, result, validatedSchemaVersion, delegate() {
                                finishCallback(true, result);
                            }, delegate (ReportPlusError e) {
                                finishCallback(false, e);
                            });
                        }, delegate (ReportPlusError e) {
                            finishCallback(false, e);
                        });
                    }, delegate (ReportPlusError e) {
                        finishCallback(false, e);
                    });
                },
                delegate (object o) { handler((List<XmlaDimension>)o); },
                delegate (object e) { errorHandler((ReportPlusError)e); }
            );
        }

        /// <summary>
        /// The agent path parses the agent's JSON list; the provider path builds the list from the
        /// MDSCHEMA_DIMENSIONS rowset.
        /// </summary>
        private static TaskHandle GetDimensionsFromAgentOrProvider(IDataLayerContext context, BaseXmlaEditorRequest request, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            if (IsRemoteAgentRequest(context, request)) {
				return context.OnPremService.SendRequest(context, AgentRequest.GetDimensions, request,
					delegate(Object responseJson) {
						handler(XmlaDimension.ListFromJson((CPList)responseJson));
					}, errorHandler);
			} else {
				return GetDimensionsFromProvider(context, request, handler, errorHandler);
			}
        }

        /// <summary>
        /// Returns an empty TaskHandle when no provider could be resolved, because the error was
        /// already reported by GetProvider.
        /// </summary>
        private static TaskHandle GetDimensionsFromProvider(IDataLayerContext context, BaseXmlaEditorRequest request, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            IXmlaDataProvider provider = GetProvider(context, request.DataSource, errorHandler);
            if (provider == null) {
                return new TaskHandle();
            }

            CPDictionary restrictions = GetRestrictions(request.DataSource, request.DataSourceItem);

            XmlaSchemaDatasetRequest datasetRequest = new XmlaSchemaDatasetRequest(request.Context, request.DataSource, "MDSCHEMA_DIMENSIONS", restrictions);
            return provider.GetSchemaDataset(context, datasetRequest, delegate (CPList list) {
                int count = list.Count;
                List<XmlaDimension> result = new List<XmlaDimension>();
                for (int i = 0; i < count; i++) {
                    CPDictionary el = (CPDictionary)list[i];

                    // A row without DIMENSION_TYPE is treated as type 0 and therefore kept in the
                    // list.
                    int type = el.ContainsKey("DIMENSION_TYPE") ? NativeDataLayerUtility.ToInt(el["DIMENSION_TYPE"], 0) : 0;
                    if (type != SSAS_DIMENSION_TYPE_MEASURE) {
                        result.Add(XmlaUtils.LoadXmlaDimension(el));
                    }
                }

                handler(result);
            }, errorHandler);
        }

		#endregion

		#region Hierarchies

		private static bool IsRemoteAgentRequest(IDataLayerContext context, IDataLayerDataSourceRequest request) {
			return DataLayerService.IsRemoteAgentRequest(context, request);
		}

        /// <summary>
        /// Same two-stage pattern as GetDimensions: cube info first, then the hierarchy lookup with
        /// the validated schema version.
        /// </summary>
        public TaskHandle GetHierarchies(IDataLayerContext context, XmlaEditorHierarchiesRequest request, bool skipCache, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task = new TaskHandle();
            task.InternalTask = GetCubeInfo(context, request, false, (XmlaCubeInfo cubeInfo) => {
                task.InternalTask = GetHierarchies(context, request, skipCache, cubeInfo.LastSchemaUpdate, handler, errorHandler);
            }, errorHandler);
            return task;
        }

        /// <summary>
        /// A null DimensionUniqueName on the request means hierarchies of every dimension in the
        /// cube.
        /// </summary>
        private TaskHandle GetHierarchies(IDataLayerContext context, XmlaEditorHierarchiesRequest request, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            return GetHierarchies(context, request, request.DimensionUniqueName, skipCache, validatedSchemaVersion, handler, errorHandler);
        }

        /// <summary>
        /// Shared by the public path, by set lookup, by the element-path search and by metadata
        /// loading. The dimension name picks both the provider restriction and the cache key.
        /// </summary>
        private TaskHandle GetHierarchies(IDataLayerContext context, BaseXmlaEditorRequest request, string dimensionUniqueName, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            string cacheKey = GetHierarchiesCacheKey(context, request, dimensionUniqueName);

            return context.TaskExecutor.Execute(cacheKey,
				finishCallback => {
					GetCachedMetadataObject(cacheKey, skipCache, validatedSchemaVersion, delegate(object cachedObject) {
						if (cachedObject != null) {
							finishCallback(true, cachedObject);
							return;
						}

                        GetHierarchiesFromAgentOrProvider(context, request, dimensionUniqueName, delegate(List<XmlaHierarchy> result) {
                            // Storing may also write one extra entry per dimension when all
                            // dimensions were requested, and the handler runs only after those
                            // writes finish.
                            StoreHierarchiesResultInCache(cacheKey, skipCache, validatedSchemaVersion, context, request, dimensionUniqueName, result, delegate() {
                                finishCallback(true, result);
                            }, delegate(ReportPlusError e) {
                                finishCallback(false, e);
                            });
                        }, delegate (ReportPlusError e) {
                            finishCallback(false, e);
                        });
                    }, delegate (ReportPlusError e) {
                        finishCallback(false, e);
                    });
                },
				delegate(Object o) { handler((List<XmlaHierarchy>)o); },
				delegate(Object e) { errorHandler((ReportPlusError)e); }
			);
        }

        private static TaskHandle GetHierarchiesFromAgentOrProvider(IDataLayerContext context, BaseXmlaEditorRequest request, string dimensionUniqueName, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			if (IsRemoteAgentRequest(context, request)) {
				return context.OnPremService.SendRequest(context, AgentRequest.GetHierarchies, request,
					delegate(Object responseJson) {
						handler(XmlaHierarchy.ListFromJson((CPList)responseJson));
					}, errorHandler);
			} else {
				return GetHierarchiesFromProvider(context, request, dimensionUniqueName, handler, errorHandler);
			}
		}

		/// <summary>
		/// Scans the levels of every hierarchy for the ones belonging to this hierarchy, skipping
		/// rows whose LEVEL_NUMBER is 0. Rows whose LEVEL_NUMBER cannot be read become -1 and are
		/// still examined. A LEVEL_TYPE found in levelDateTypes returns true at once. Otherwise the
		/// first such level that has a LEVEL_DBTYPE ends the search, with the answer being whether
		/// it equals SSAS_DATE_LEVEL_DB_TYPE. Example: a level 1 with an unlisted LEVEL_TYPE and a
		/// LEVEL_DBTYPE other than that value gives false without looking at levels 2 and beyond.
		/// </summary>
		private static bool IsLevelDateType(CPDictionary hierarchyValues, CPList levels) {
			string hierarchyUniqueName = hierarchyValues["HIERARCHY_UNIQUE_NAME"].ToString();

			int levelsCount = levels.Count;
			for (int i = 0; i < levelsCount; i++) {
				CPDictionary lf = (CPDictionary)levels[i];

				if (NativeDataLayerUtility.ToInt(lf["LEVEL_NUMBER"], -1) == 0) {
					continue;
				} 

				if (lf["HIERARCHY_UNIQUE_NAME"].ToString() == hierarchyUniqueName) {
					if (lf.ContainsKey("LEVEL_TYPE")) {
						int levelType = NativeDataLayerUtility.ToInt(lf["LEVEL_TYPE"], -1);
						// The levelType > 0 check rejects the -1 that ToInt returns for an
						// unreadable value before the set lookup.
						if (levelType > 0 && levelDateTypes.Contains(levelType)) {
							return true;
						}
					}

					if (lf.ContainsKey("LEVEL_DBTYPE")) {
						return NativeDataLayerUtility.ToInt(lf["LEVEL_DBTYPE"], -1) == SSAS_DATE_LEVEL_DB_TYPE;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Runs two rowset queries in sequence with the same restrictions: MDSCHEMA_LEVELS first,
		/// then MDSCHEMA_HIERARCHIES. The levels are needed to set each hierarchy's date flag. Both
		/// provider tasks are added to one handle, so cancelling it reaches whichever query is
		/// running.
		/// </summary>
		private static TaskHandle GetHierarchiesFromProvider(IDataLayerContext context, BaseXmlaEditorRequest request, string dimensionUniqueName, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task = new TaskHandle();
			IXmlaDataProvider provider = GetProvider(context, request.DataSource, errorHandler);
			if (provider == null) {
				return task;
			}

			CPDictionary restrictions = GetRestrictions(request.DataSource, request.DataSourceItem);
			// Without a dimension name the restrictions cover only catalog and cube, so levels and
			// hierarchies of every dimension come back.
			if (dimensionUniqueName != null) {
				restrictions["DIMENSION_UNIQUE_NAME"] = dimensionUniqueName;
			}

			XmlaSchemaDatasetRequest levelsDatasetRequest = new XmlaSchemaDatasetRequest(request.Context, request.DataSource, "MDSCHEMA_LEVELS", restrictions);
            task.AddInternalTask(provider.GetSchemaDataset(context, levelsDatasetRequest, delegate (CPList levelsList) {
				XmlaSchemaDatasetRequest hierarchiesDatasetRequest = new XmlaSchemaDatasetRequest(request.Context, request.DataSource, "MDSCHEMA_HIERARCHIES", restrictions);
                task.AddInternalTask(provider.GetSchemaDataset(context, hierarchiesDatasetRequest, delegate (CPList hierarchiesList) {

                    int count = hierarchiesList.Count;
                    List<XmlaHierarchy> result = new List<XmlaHierarchy>();
                    for (int i = 0; i < count; i++) {
                        CPDictionary h = (CPDictionary)hierarchiesList[i];
                        
						// Each hierarchy is checked against the full levels list, so the work
						// grows with hierarchies times levels.
						bool hierarchyLevelsAreDates = IsLevelDateType(h, levelsList);

						XmlaHierarchy hierarchy = XmlaUtils.LoadXmlaHierarchy(h, hierarchyLevelsAreDates);

						result.Add(hierarchy);
                    }

                    handler(result);
                }, errorHandler));
            }, errorHandler));

            return task;
        }

        /// <summary>
        /// Example keys: base + "_hierarchies" for all dimensions, and base +
        /// "_dimension:X_hierarchies" for dimension X. These are the same keys that
        /// StoreHierarchiesForDimensionsInCache writes, so a later request for one dimension can be
        /// served from the split-out entry.
        /// </summary>
        private static string GetHierarchiesCacheKey(IDataLayerContext context, BaseXmlaEditorRequest request, string dimensionUniqueName) {
            return CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.DataSourceItem, null) + 
				(dimensionUniqueName == null ? "" : "_dimension:" + dimensionUniqueName) + "_hierarchies";
        }

        /// <summary>
        /// With skipCache nothing is written. Otherwise the full list is stored first, and when no
        /// dimension was named, one list per dimension is also stored before the handler runs.
        /// </summary>
        private void StoreHierarchiesResultInCache(string cacheKey, bool skipCache, DateTime? schemaVersion, IDataLayerContext context, BaseXmlaEditorRequest request, string dimensionUniqueName, List<XmlaHierarchy> hierarchies, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            if (skipCache) {
                handler();
            } else {
                StoreMetadataObjectInCache(skipCache, cacheKey, hierarchies, schemaVersion, delegate () {
                    if (dimensionUniqueName == null) {
                        // if hierarchies were requested for all the dimensions, we store independent arrays for every dimension
                        CPDictionary hierarchiesByDimension = GetHierarchiesByDimension(hierarchies);
                        List<string> dimensions = NativeDataLayerUtility.GetCPDictionaryKeys(hierarchiesByDimension);
                        // The per-dimension writer reads dimensions[pos] without checking the
                        // length, so an empty or null key list goes straight to the handler
                        // instead.
                        if (dimensions != null && dimensions.Count > 0) {
                            StoreHierarchiesForDimensionsInCache(context, request, hierarchiesByDimension, dimensions, 0, schemaVersion, handler, errorHandler);
                        } else {
                            handler();
                        }
                    } else {
                        handler();
                    }
                }, errorHandler);
            }
        }

		/// <summary>
		/// Writes the per-dimension lists one at a time. Each write starts only after the previous
		/// one succeeded, and a failed write stops the chain and goes to errorHandler. skipCache is
		/// passed as false because the caller has already ruled that case out.
		/// </summary>
		private void StoreHierarchiesForDimensionsInCache(IDataLayerContext context, BaseXmlaEditorRequest request, CPDictionary hierarchiesByDimension, List<string> dimensions, int pos, DateTime? schemaVersion, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			string dimension = dimensions[pos];
			var hierarchyWithLevels = hierarchiesByDimension[dimension];
			string cacheKey = GetHierarchiesCacheKey(context, request, dimension);
			
            StoreMetadataObjectInCache(false, cacheKey, hierarchyWithLevels, schemaVersion, delegate () {
				int next = pos + 1;
				if (next >= dimensions.Count) {
					handler();
				} else {
					StoreHierarchiesForDimensionsInCache(context, request, hierarchiesByDimension, dimensions, next, schemaVersion, handler, errorHandler);
				}
			}, errorHandler);
		}

        /// <summary>
        /// Groups the hierarchies by DimensionUniqueName. Within each dimension the input order is
        /// kept, because each list is created on the first hierarchy seen and appended to
        /// afterwards.
        /// </summary>
        private static CPDictionary GetHierarchiesByDimension(List<XmlaHierarchy> hierarchies) {
            CPDictionary hierarchiesByDimension = new CPDictionary();

            foreach (XmlaHierarchy hierarchy in hierarchies) {
                string dimUniqueName = hierarchy.DimensionUniqueName;
                List<XmlaHierarchy> dimensionHierarchies = hierarchiesByDimension.ContainsKey(dimUniqueName) ? (List<XmlaHierarchy>)hierarchiesByDimension[dimUniqueName] : null;
                if (dimensionHierarchies == null) {
                    dimensionHierarchies = new List<XmlaHierarchy>();
                    hierarchiesByDimension[dimUniqueName] = dimensionHierarchies;
                }

                dimensionHierarchies.Add(hierarchy);
            }

            return hierarchiesByDimension;
        }

		#endregion

		#region Sets

        /// <summary>
        /// Same two-stage pattern: cube info first, then the set lookup with the validated schema
        /// version.
        /// </summary>
        public TaskHandle GetSets(IDataLayerContext context, XmlaEditorSetsRequest request, bool skipCache, DataLayerXmlaSetListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task = new TaskHandle();
            task.InternalTask = GetCubeInfo(context, request, false, (XmlaCubeInfo cubeInfo) => {
                task.InternalTask = GetSets(context, request, skipCache, cubeInfo.LastSchemaUpdate, handler, errorHandler);
            }, errorHandler);
            return task;
        }

        private TaskHandle GetSets(IDataLayerContext context, XmlaEditorSetsRequest request, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaSetListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            // A null DimensionUniqueName on the request means sets for all dimensions.
            return GetSets(context, request, request.DimensionUniqueName, skipCache, validatedSchemaVersion, handler, errorHandler);
        }

        /// <summary>
        /// The cache key follows the hierarchy naming with a "_sets" suffix. A cached value is cast
        /// back to List&lt;XmlaSet&gt; before it is passed on.
        /// </summary>
        private TaskHandle GetSets(IDataLayerContext context, BaseXmlaEditorRequest request, string dimensionUniqueName, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaSetListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            string cacheKey = CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.DataSourceItem, null) +
                (dimensionUniqueName == null ? "" : "_dimension:" + dimensionUniqueName) + "_sets";

            return new TaskHandle {

                InternalTask = context.TaskExecutor.Execute(cacheKey,
                    finishCallback => {
                        GetCachedMetadataObject(cacheKey, skipCache, validatedSchemaVersion, delegate(object cachedObject) {
                            if (cachedObject != null) {
                                finishCallback(true, (List<XmlaSet>)cachedObject);
                                return;
                            }

                            GetSetsFromAgentOrProvider(context, request, dimensionUniqueName, skipCache, validatedSchemaVersion, delegate(List<XmlaSet> result) {
                                StoreMetadataObjectInCache(skipCache, cacheKey, result, validatedSchemaVersion, delegate () {
                                    finishCallback(true, result);
                                }, delegate (ReportPlusError e) {
                                    finishCallback(false, e);
                                });
                            }, delegate (ReportPlusError e) {
                                finishCallback(false, e);
                            });
                        }, delegate (ReportPlusError e) {
                            finishCallback(false, e);
                        });
                    },
                    delegate (object o) { handler((List<XmlaSet>)o); },
                    delegate (object e) { errorHandler((ReportPlusError)e); }
                )
            };
        }

        /// <summary>
        /// Remote agents return the set list directly as JSON. The provider path resolves each set
        /// against the loaded hierarchies.
        /// </summary>
        private TaskHandle GetSetsFromAgentOrProvider(IDataLayerContext context, BaseXmlaEditorRequest request, string dimensionUniqueName, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaSetListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			if (IsRemoteAgentRequest(context, request)) {
				return context.OnPremService.SendRequest(context, AgentRequest.GetSets, request,
					delegate(Object responseJson) {
						handler(XmlaSet.ListFromJson((CPList)responseJson));
					}, errorHandler);
			} else {
				return GetSetsFromProvider(context, request, dimensionUniqueName, skipCache, validatedSchemaVersion, handler, errorHandler);
			}
		}

		/// <summary>
		/// Loads hierarchies for the requested dimension, or for all of them, then gets every set
		/// of the cube through GetAllSets. Each set is tied to a hierarchy named in its DIMENSIONS
		/// column, keeping only hierarchies that belong to the requested dimension.
		/// </summary>
		private TaskHandle GetSetsFromProvider(IDataLayerContext context, BaseXmlaEditorRequest request, string dimensionUniqueName, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaSetListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            
            return GetHierarchies(context, request, dimensionUniqueName, skipCache, validatedSchemaVersion, delegate(List<XmlaHierarchy> hierarchies) {
                        IXmlaDataProvider provider = GetProvider(context, request.DataSource, errorHandler);
			            if (provider == null) {
				            return;
			            }

			            CPDictionary restrictions = GetRestrictions(request.DataSource, request.DataSourceItem);

                        GetAllSets(context, provider, request, skipCache, validatedSchemaVersion, delegate(CPList list) {
				            int count = list.Count;
                            List<XmlaSet> result = new List<XmlaSet>();
                            for (int i = 0; i < count; i++) {
					            CPDictionary el = (CPDictionary)list[i];

                                // NOTE: DIMENSIONS property of MDSCHEMA_SETS is incorrect, it's sometimes empty.
                                // In those cases we'll add the set without a dimension, in order to allow all.
                                string dimensions = el.ContainsKey("DIMENSIONS") ? (string)el["DIMENSIONS"] : null;
                                // A set with a DIMENSIONS value is added only if one of the listed
                                // names matches a loaded hierarchy that passes the dimension
                                // filter; otherwise the set is dropped.
                                if (dimensions != null) {
						            // The first matching name wins and the loop breaks, so each
						            // set appears at most once. Example: DIMENSIONS
						            // "[Date].[Year],[Product].[Category]" with the filter
						            // "[Product]" skips the Date hierarchy and tags the set with
						            // the Product dimension and the Category hierarchy.
						            string[] dims = NativeStringUtility.Split(dimensions, ",");
                                    for (int j = dims.Length, k = 0; k < j; k++) {
									    XmlaHierarchy hierarchy = XmlaUtils.GetHierarchy(hierarchies, dims[k]);

                                        if (hierarchy != null && (dimensionUniqueName == null || hierarchy.DimensionUniqueName == dimensionUniqueName)) { 
                                            XmlaSet set = XmlaUtils.LoadXmlaSet(el);
									        set.DimensionUniqueName = hierarchy.DimensionUniqueName;
									        set.HierarchyUniqueName = hierarchy.UniqueName;
									        result.Add(set);
											break;
										}
                                    }
							    } else { 
                                    // Sets with no DIMENSIONS value are added whatever the
                                    // dimension filter is, and carry no dimension or hierarchy
                                    // names.
                                    result.Add(XmlaUtils.LoadXmlaSet(el));
                                }
					        }

                            handler(result);
			            }, errorHandler);
		            }, errorHandler);
		}

        /// <summary>
        /// Caches the raw MDSCHEMA_SETS rowset under one "_allsets" key, independent of any
        /// dimension, so set requests for different dimensions share one provider query. Both the
        /// cached path and the fetched path give the list to the handler through ExecuteAsync.
        /// </summary>
        private void GetAllSets(IDataLayerContext context, IXmlaDataProvider provider, BaseXmlaEditorRequest request, bool skipCache, DateTime? validatedSchemaVersion, DataLayerListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            string cacheKey = CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.DataSourceItem, null) + "_allsets";

			DataLayerBlock mainBlock = delegate() {
				CPDictionary restrictions = GetRestrictions(request.DataSource, request.DataSourceItem);

				XmlaSchemaDatasetRequest datasetRequest = new XmlaSchemaDatasetRequest(request.Context, request.DataSource, "MDSCHEMA_SETS", restrictions);
				provider.GetSchemaDataset(context, datasetRequest, delegate (CPList list) {
					StoreMetadataObjectInCache(skipCache, cacheKey, list, validatedSchemaVersion, delegate () {
						context.TaskExecutor.ExecuteAsync(delegate() {
							handler(list);
						}, errorHandler);
					}, errorHandler);
				}, errorHandler);

			};

			// With skipCache the cache read is bypassed entirely, and mainBlock also skips the
			// store because it passes the same flag to StoreMetadataObjectInCache.
			if (skipCache) {
				mainBlock();
			} else {
				GetCachedMetadataObject(cacheKey, skipCache, validatedSchemaVersion, delegate(object cachedObject) {
					if (cachedObject != null) {
						context.TaskExecutor.ExecuteAsync(delegate() {
							handler((CPList)cachedObject);
						}, errorHandler);
						return;
					}

					mainBlock();
				}, errorHandler);
			}
		}

		#endregion
		
		#region Measures

        /// <summary>
        /// Same two-stage pattern: cube info first, then the measure lookup with the validated
        /// schema version.
        /// </summary>
        public TaskHandle GetMeasures(IDataLayerContext context, XmlaEditorMeasuresRequest request, bool skipCache, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task = new TaskHandle();
            task.InternalTask = GetCubeInfo(context, request, false, (XmlaCubeInfo cubeInfo) => {
                task.InternalTask = GetMeasures(context, request, skipCache, cubeInfo.LastSchemaUpdate, handler, errorHandler);
            }, errorHandler);
            return task;
        }

        private TaskHandle GetMeasures(IDataLayerContext context, XmlaEditorMeasuresRequest request, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            // A null MeasureGroupName means measures of all measure groups, cached under a key
            // without the measure-group part.
            return GetMeasures(context, request, request.MeasureGroupName, skipCache, validatedSchemaVersion, handler, errorHandler);
        }

        /// <summary>
        /// Example keys: base + "_measures", or base + "_measureGroup:G_measures" for group G.
        /// Unlike hierarchies and levels, an all-groups result is not split into per-group entries.
        /// </summary>
        private TaskHandle GetMeasures(IDataLayerContext context, BaseXmlaEditorRequest request, string measureGroupName, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            string cacheKey = CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.DataSourceItem, null) + 
				(measureGroupName == null ? "" : "_measureGroup:" + measureGroupName) + "_measures";
			
			return new TaskHandle {
				InternalTask = context.TaskExecutor.Execute(cacheKey,
					finishCallback => { 
						GetCachedMetadataObject(cacheKey, skipCache, validatedSchemaVersion, delegate(object cachedObject) {
							if (cachedObject != null) {
								finishCallback(true, (List<XmlaMeasure>)cachedObject);
								return;
							}

                            GetMeasuresFromAgentOrProvider(context, request, measureGroupName, delegate(List<XmlaMeasure> result) {
                                StoreMetadataObjectInCache(skipCache, cacheKey, result, validatedSchemaVersion, delegate() {
                                    finishCallback(true, result);
                                }, delegate (ReportPlusError e) {
                                    finishCallback(false, e);
                                });
                            }, delegate (ReportPlusError e) {
                                finishCallback(false, e);
                            });
                        }, delegate (ReportPlusError e) {
                            finishCallback(false, e);
                        });
                    },
					delegate(Object o) { handler((List<XmlaMeasure>)o); },
					delegate(Object e) { errorHandler((ReportPlusError)e); }
				)
			};
		}

        private static TaskHandle GetMeasuresFromAgentOrProvider(IDataLayerContext context, BaseXmlaEditorRequest request, string measureGroupName, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			if (IsRemoteAgentRequest(context, request)) {
				return context.OnPremService.SendRequest(context, AgentRequest.GetMeasures, request,
					delegate(Object responseJson) {
						handler(XmlaMeasure.ListFromJson((CPList)responseJson));
					}, errorHandler);
			} else {
				return GetMeasuresFromProvider(context, request, measureGroupName, handler, errorHandler);
			}
        }

        /// <summary>
        /// Reads MDSCHEMA_MEASURES under catalog and cube, plus MEASUREGROUP_NAME when a group is
        /// given. Each row is converted by XmlaUtils without filtering.
        /// </summary>
        private static TaskHandle GetMeasuresFromProvider(IDataLayerContext context, BaseXmlaEditorRequest request, string measureGroupName, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            IXmlaDataProvider provider = GetProvider(context, request.DataSource, errorHandler);
            if (provider == null) {
                return new TaskHandle();
            }

            CPDictionary restrictions = GetRestrictions(request.DataSource, request.DataSourceItem);
            if (measureGroupName != null) {
                restrictions["MEASUREGROUP_NAME"] = measureGroupName;
            }

            XmlaSchemaDatasetRequest datasetRequest = new XmlaSchemaDatasetRequest(request.Context, request.DataSource, "MDSCHEMA_MEASURES", restrictions);
            return provider.GetSchemaDataset(context, datasetRequest, delegate (CPList list) {
                int count = list.Count;
                List<XmlaMeasure> result = new List<XmlaMeasure>();
                for (int i = 0; i < count; i++) {
                    result.Add(XmlaUtils.LoadXmlaMeasure((CPDictionary)list[i]));
                }

                handler(result);
            }, errorHandler);
        }

        #endregion

        #region Measure Groups

        /// <summary>
        /// Same two-stage pattern as the other metadata lookups.
        /// </summary>
        public TaskHandle GetMeasureGroups(IDataLayerContext context, XmlaEditorMeasureGroupsRequest request, bool skipCache, DataLayerXmlaMeasureGroupListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task = new TaskHandle();
            task.InternalTask = GetCubeInfo(context, request, false, (XmlaCubeInfo cubeInfo) => {
                task.InternalTask = GetMeasureGroups(context, request, skipCache, cubeInfo.LastSchemaUpdate, handler, errorHandler);
            }, errorHandler);
            return task;
        }

        /// <summary>
        /// Provider-only path with no remote-agent branch. The provider is resolved before the task
        /// is queued, so a missing provider reports its error and returns an empty handle without
        /// touching the cache.
        /// </summary>
        private TaskHandle GetMeasureGroups(IDataLayerContext context, XmlaEditorMeasureGroupsRequest request, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaMeasureGroupListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            IXmlaDataProvider provider = GetProvider(context, request.DataSource, errorHandler);
            if (provider == null) {
                return new TaskHandle();
            }

            CPDictionary restrictions = GetRestrictions(request.DataSource, request.DataSourceItem);

            string cacheKey = CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.DataSourceItem, null) + "_measureGroups";

            TaskHandle task = new TaskHandle();

            // The dataset request is built once, outside the executor block, and is reused only on
            // a cache miss.
            XmlaSchemaDatasetRequest datasetRequest = new XmlaSchemaDatasetRequest(request.Context, request.DataSource, "MDSCHEMA_MEASUREGROUPS", restrictions);
            task.InternalTask = context.TaskExecutor.Execute(cacheKey,
                finishCallback => {
                    GetCachedMetadataObject(cacheKey, skipCache, validatedSchemaVersion, delegate(object cachedObject) {
                        if (cachedObject != null) {
                            finishCallback(true, (List<XmlaMeasureGroup>)cachedObject);
                            return;
                        }

                        provider.GetSchemaDataset(context, datasetRequest, delegate(CPList list) {
                            int count = list.Count;
                            List<XmlaMeasureGroup> result = new List<XmlaMeasureGroup>();
                            for (int i = 0; i < count; i++) {
                                result.Add(XmlaUtils.LoadXmlaMeasureGroup((CPDictionary)list[i]));
                            }

                            StoreMetadataObjectInCache(skipCache, cacheKey, result, validatedSchemaVersion, delegate() {
                                finishCallback(true, result);
                            }, delegate (ReportPlusError e) {
                                finishCallback(false, e);
                            });
                        }, delegate (ReportPlusError e) {
                            finishCallback(false, e);
                        });
                    }, delegate (ReportPlusError e) {
                        finishCallback(false, e);
                    });
                },
                delegate(Object o) { handler((List<XmlaMeasureGroup>)o); },
                delegate(Object e) { errorHandler((ReportPlusError)e); }
            );

            return task;
        }

        #endregion

		#region Hierarchy levels

        /// <summary>
        /// Same two-stage pattern: cube info first, then the level lookup.
        /// </summary>
        public TaskHandle GetHierarchyLevels(IDataLayerContext context, XmlaEditorHierarchyLevelsRequest request, bool skipCache, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task = new TaskHandle();
            task.InternalTask = GetCubeInfo(context, request, false, (XmlaCubeInfo cubeInfo) => {
                task.InternalTask = GetHierarchyLevels(context, request, skipCache, cubeInfo.LastSchemaUpdate, handler, errorHandler);
            }, errorHandler);
            return task;
        }

        private TaskHandle GetHierarchyLevels(IDataLayerContext context, XmlaEditorHierarchyLevelsRequest request, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            // A null HierarchyUniqueName on the request means the levels of every hierarchy.
            return GetHierarchyLevels(context, request, request.HierarchyUniqueName, skipCache, validatedSchemaVersion, handler, errorHandler);
        }

        /// <summary>
        /// Shared by the public path, by search and by metadata loading. The hierarchy name picks
        /// both the HIERARCHY_UNIQUE_NAME restriction and the cache key.
        /// </summary>
        private TaskHandle GetHierarchyLevels(IDataLayerContext context, BaseXmlaEditorRequest request, string hierarchyUniqueName, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            string cacheKey = GetLevelsCacheKey(context, request, hierarchyUniqueName);

			return new TaskHandle {
				InternalTask = context.TaskExecutor.Execute(cacheKey,
					finishCallback => {
						GetCachedMetadataObject(cacheKey, skipCache, validatedSchemaVersion, delegate(object cachedObject) {
							if (cachedObject != null) {
								finishCallback(true, (List<XmlaHierarchyLevel>)cachedObject);
								return;
							}

                            GetHierarchyLevelsFromAgentOrProvider(context, request, hierarchyUniqueName, delegate(List<XmlaHierarchyLevel> result) {
                                StoreLevelsResultInCache(skipCache, context, request, hierarchyUniqueName, result, validatedSchemaVersion, delegate() {
                                    finishCallback(true, result);
                                }, delegate(ReportPlusError e) {
                                    finishCallback(false, e);
                                });
                            }, delegate (ReportPlusError e) {
                                finishCallback(false, e);
                            });
                        }, delegate (ReportPlusError e) {
                            finishCallback(false, e);
                        });
                    },
					delegate(Object o) { handler((List<XmlaHierarchyLevel>)o); },
					delegate(Object e) { errorHandler((ReportPlusError)e); }
				)
			};
		}

        /// <summary>
        /// Remote agents return the level list as JSON; otherwise the levels come from
        /// MDSCHEMA_LEVELS.
        /// </summary>
        private static TaskHandle GetHierarchyLevelsFromAgentOrProvider(IDataLayerContext context, BaseXmlaEditorRequest request, string hierarchyUniqueName, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			if (IsRemoteAgentRequest(context, request)) {
				return context.OnPremService.SendRequest(context, AgentRequest.GetHierarchyLevels, request,
					delegate(Object responseJson) {
						handler(XmlaHierarchyLevel.ListFromJson((CPList)responseJson));
					}, errorHandler);
			} else {
				return GetHierarchyLevelsFromProvider(context, request, hierarchyUniqueName, handler, errorHandler);
			}
		}

		/// <summary>
		/// Each rowset row becomes an XmlaHierarchyLevel in rowset order, with no filtering, so the
		/// levels of one hierarchy keep the order the provider returns.
		/// </summary>
		private static TaskHandle GetHierarchyLevelsFromProvider(IDataLayerContext context, BaseXmlaEditorRequest request, string hierarchyUniqueName, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			IXmlaDataProvider provider = GetProvider(context, request.DataSource, errorHandler);
			if (provider == null) {
				return new TaskHandle();
			}

			CPDictionary restrictions = GetRestrictions(request.DataSource, request.DataSourceItem);
            if (hierarchyUniqueName != null) {
                restrictions["HIERARCHY_UNIQUE_NAME"] = hierarchyUniqueName;
            }

			XmlaSchemaDatasetRequest datasetRequest = new XmlaSchemaDatasetRequest(request.Context, request.DataSource, "MDSCHEMA_LEVELS", restrictions);
			return provider.GetSchemaDataset(context, datasetRequest, delegate(CPList list) {
				int count = list.Count;
				List<XmlaHierarchyLevel> result = new List<XmlaHierarchyLevel>();
				for (int i = 0; i < count; i++) {
					result.Add(XmlaUtils.LoadXmlaLevel((CPDictionary)list[i]));
				}

				handler(result);
			}, errorHandler);
		}

        /// <summary>
        /// Example keys: base + "_levels" for all hierarchies, and base + "_hierarchy:H_levels" for
        /// hierarchy H. This matches the keys written by StoreLevelsForHierarchiesInCache.
        /// </summary>
        private static string GetLevelsCacheKey(IDataLayerContext context, BaseXmlaEditorRequest request, string hierarchyUniqueName) {
            return CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.DataSourceItem, null) + 
				(hierarchyUniqueName == null ? "" : "_hierarchy:" + hierarchyUniqueName) + "_levels";
        }
		
		/// <summary>
		/// With skipCache nothing is written. Otherwise the full list is stored under its key, and
		/// when no hierarchy was named, the levels are also split and stored one list per hierarchy
		/// before the handler runs.
		/// </summary>
		private void StoreLevelsResultInCache(bool skipCache, IDataLayerContext context, BaseXmlaEditorRequest request, string hierarchyUniqueName, List<XmlaHierarchyLevel> levels, DateTime? validatedSchemaVersion, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            if (skipCache) {
                handler();
			} else {
				string cacheKey = GetLevelsCacheKey(context, request, hierarchyUniqueName);
				
				StoreMetadataObjectInCache(skipCache, cacheKey, levels, validatedSchemaVersion, delegate() {
					if (hierarchyUniqueName == null) {
						// if levels were requested for all hierarchies, we store independent arrays for every hierarchy
						StoreLevelsForAllHierarchiesInCache(context, request, levels, validatedSchemaVersion, handler, errorHandler);
					} else {
						handler();
					}
				}, errorHandler);
			}
		}
		
		/// <summary>
		/// Groups the levels by hierarchy and starts the sequential per-hierarchy writes at
		/// position 0.
		/// </summary>
		private void StoreLevelsForAllHierarchiesInCache(IDataLayerContext context, BaseXmlaEditorRequest request, List<XmlaHierarchyLevel> levels, DateTime? validatedSchemaVersion, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			CPDictionary levelsByHierarchy = GetLevelsByHierarchy(levels);
			List<string> hierarchies = NativeDataLayerUtility.GetCPDictionaryKeys(levelsByHierarchy);
			StoreLevelsForHierarchiesInCache(context, request, levelsByHierarchy, hierarchies, validatedSchemaVersion, 0, handler, errorHandler);
		}
		
		/// <summary>
		/// Writes the per-hierarchy lists one at a time. Each write waits for the previous one to
		/// succeed, the last one calls the handler, and a failure stops the chain.
		/// </summary>
		private void StoreLevelsForHierarchiesInCache(IDataLayerContext context, BaseXmlaEditorRequest request, CPDictionary levelsByHierarchy, List<string> hierarchies, DateTime? validatedSchemaVersion, int pos, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			string hierarchy = hierarchies[pos];
			var levelsWithAttributes = levelsByHierarchy[hierarchy];
			string cacheKey = GetLevelsCacheKey(context, request, hierarchy);
			
			StoreMetadataObjectInCache(false, cacheKey, levelsWithAttributes, validatedSchemaVersion, delegate() {
				int next = pos + 1;
				if (next >= hierarchies.Count) {
					handler();
				} else {
					StoreLevelsForHierarchiesInCache(context, request, levelsByHierarchy, hierarchies, validatedSchemaVersion, next, handler, errorHandler);
				}
			}, errorHandler);
		}

		/// <summary>
		/// Groups the levels by HierarchyUniqueName and keeps their input order inside each group.
		/// LoadLevelsForHierarchies relies on that order, and IsLastHierarchyLevel judges the last
		/// level by position in a column's level list.
		/// </summary>
		private static CPDictionary GetLevelsByHierarchy(List<XmlaHierarchyLevel> levels) {
			CPDictionary levelsByHierarchy = new CPDictionary();
			
			foreach (XmlaHierarchyLevel level in levels) {
				string hierarchy = level.HierarchyUniqueName;
                List<XmlaHierarchyLevel> hierarchyLevels = levelsByHierarchy.ContainsKey(hierarchy) ? (List<XmlaHierarchyLevel>)levelsByHierarchy[hierarchy] : null;
                if (hierarchyLevels == null) {
                    hierarchyLevels = new List<XmlaHierarchyLevel>();
                    levelsByHierarchy[hierarchy] = hierarchyLevels;
                }

                hierarchyLevels.Add(level);
            }
			
			return levelsByHierarchy;
		}

		#endregion
		
		#region Dimension element path
		
		/// <summary>
		/// Same two-stage pattern: cube info first, then building the path of the element.
		/// </summary>
		public TaskHandle GetDimensionElementPath(IDataLayerContext context, XmlaEditorElementPathRequest request, bool skipCache, DataLayerXmlaDimensionElementListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			TaskHandle task = new TaskHandle();
            task.InternalTask = GetCubeInfo(context, request, false, (XmlaCubeInfo cubeInfo) => {
                task.InternalTask = GetDimensionElementPath(context, request, skipCache, cubeInfo.LastSchemaUpdate, handler, errorHandler);
            }, errorHandler);
            return task;
		}
		
		/// <summary>
		/// Builds the breadcrumb for a dimension element. When the element is a level whose
		/// dimension is known, the list is dimension, hierarchy (if found) and the element; in
		/// every other case the list holds only the element. Example: a level in hierarchy H of
		/// dimension D gives [D, H, level].
		/// </summary>
		private TaskHandle GetDimensionElementPath(IDataLayerContext context, XmlaEditorElementPathRequest request, bool skipCache, DateTime? validatedSchemaVersion, DataLayerXmlaDimensionElementListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			TaskHandle task = new TaskHandle();
			
			List<XmlaDimensionElement> result = new List<XmlaDimensionElement>();
			XmlaDimensionElement element = request.DimensionElement;
			string hierarchyUniqueName = (element is XmlaHierarchyLevel) ? ((XmlaHierarchyLevel)element).HierarchyUniqueName : null;
			
			task.AddInternalTask(GetDimensions(context, request, skipCache, validatedSchemaVersion, delegate(List<XmlaDimension> dimensions) {
				XmlaDimension dimension = XmlaUtils.GetDimension(dimensions, element.DimensionUniqueName);
				if (dimension != null && hierarchyUniqueName != null) {
					result.Add(dimension);
					// Hierarchies are fetched only for the element's dimension, with skipCache
					// false, so this lookup reads through the cache whatever the caller's flag is.
					task.AddInternalTask(GetHierarchies(context, request, element.DimensionUniqueName, false, validatedSchemaVersion, delegate(List<XmlaHierarchy> hierarchies) {
						XmlaHierarchy hierarchy = XmlaUtils.GetHierarchy(hierarchies, hierarchyUniqueName);
						if (hierarchy != null) {
							result.Add(hierarchy);
						}
						
						result.Add(element);

						handler(result);
					}, errorHandler));
				} else {
					result.Add(element);
					handler(result);
				}
			}, errorHandler));
			
			return task;
		}
		
		#endregion
		
		#region Search elements
		
		/// <summary>
		/// Case-insensitive substring test using invariant lowercasing. Example: the caption
		/// "Calendar Year" matches the term "YEAR".
		/// </summary>
		private static bool MatchesSearchTerm(XmlaDimensionElement e, string searchTerm) {
            return NativeDataLayerUtility.StringIndexOf(e.Caption.ToLowerInvariant(), searchTerm.ToLowerInvariant()) >= 0;
		}

        /// <summary>
        /// Only user-defined hierarchies count as expandable; search uses this to decide whether a
        /// hierarchy may stay in the results because one of its levels matched.
        /// </summary>
        private static bool CanExpand(XmlaHierarchy h) {
            return DashboardModelUtils.IsUserDefinedHierarchy(h);
        }

		/// <summary>
		/// Same two-stage pattern: cube info first, then the search with the validated schema
		/// version.
		/// </summary>
		public TaskHandle SearchDimensionElements(IDataLayerContext context, XmlaEditorSearchRequest request, bool skipCache, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			TaskHandle task = new TaskHandle();
            task.InternalTask = GetCubeInfo(context, request, false, (XmlaCubeInfo cubeInfo) => {
                task.InternalTask = SearchDimensionElements(context, request, skipCache, cubeInfo.LastSchemaUpdate, handler, errorHandler);
            }, errorHandler);
            return task;
        }

        /// <summary>
        /// Builds a dictionary whose keys are the unique names to show; every value is the same
        /// token, so only the keys matter. Searches are queued as levels (optional), hierarchies,
        /// dimensions and sets (optional), and run one after another in that order. The order
        /// matters because the hierarchy step can remove entries that the level step added.
        /// </summary>
        private TaskHandle SearchDimensionElements(IDataLayerContext context, XmlaEditorSearchRequest request, bool skipCache, DateTime? validatedSchemaVersion, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            CPDictionary result = new CPDictionary();
            TaskHandle task = new TaskHandle();
            String token = "";

            CPList requests = new CPList();
			String searchTerm = request.SearchTerm;
			
            if (request.ShowLevels) {
                requests.Add(new XmlaSearchRequest(delegate (object param, DataLayerObjectSuccessBlock h, DataLayerErrorBlock eh) {
                    // Null hierarchy name means the levels of every hierarchy, which also fills
                    // the per-hierarchy level cache entries as a side effect.
                    task.AddInternalTask(GetHierarchyLevels(context, request, null, skipCache, validatedSchemaVersion, (List<XmlaHierarchyLevel> allLevels) => {
                        for (int i = allLevels.Count, j = 0; j < i; j ++) {
                            XmlaHierarchyLevel l = allLevels[j];
                            if (MatchesSearchTerm(l, searchTerm)) {
								// A matching level marks its hierarchy, its dimension and itself,
								// so the tree can be opened down to the match.
								result[l.HierarchyUniqueName] = token;
								result[l.DimensionUniqueName] = token;
								result[l.UniqueName] = token;
                            }
                        }

						h(null);
					}, eh));
                }));
            }

			// Hierarchies
			requests.Add(new XmlaSearchRequest(delegate (object param, DataLayerObjectSuccessBlock h, DataLayerErrorBlock eh) {
				task.AddInternalTask(GetHierarchies(context, request, null, skipCache, validatedSchemaVersion, (List<XmlaHierarchy> allHierarchies) => {
					for (int i = allHierarchies.Count, j = 0; j < i; j ++) {
						XmlaHierarchy h1 = allHierarchies[j];
						if (MatchesSearchTerm(h1, searchTerm)) {
							// A matching hierarchy marks itself and its dimension.
							result[h1.DimensionUniqueName] = token;
							result[h1.UniqueName] = token;
                        } else {
                            // A hierarchy that doesn't match and is not user-defined has any entry
                            // added by the level step removed, so attribute hierarchies stay only
                            // when they match themselves. Example: the level "Year" matches inside
                            // an attribute hierarchy "Fiscal" and adds "Fiscal"; since "Fiscal"
                            // doesn't match, it is removed here, while a user-defined hierarchy
                            // keeps the entry.
                            if (!CanExpand(h1) && result.ContainsKey(h1.UniqueName)) {
                                result.Remove(h1.UniqueName);
                            }
                        }
					}
					
					h(null);
				}, eh));
			}));
			
			// Dimensions
			requests.Add(new XmlaSearchRequest(delegate (object param, DataLayerObjectSuccessBlock h, DataLayerErrorBlock eh) {	
				task.AddInternalTask(GetDimensions(context, request, skipCache, validatedSchemaVersion, (List<XmlaDimension> allDimensions) => {
					for (int i = allDimensions.Count, j = 0; j < i; j ++) {
						XmlaDimension d = allDimensions[j];
						if (MatchesSearchTerm(d, searchTerm)) {
							result[d.UniqueName] = token;
						} 
					}
					
					h(null);
				}, eh));
			}));
			
			// Sets
			if (request.ShowSets) {
				requests.Add(new XmlaSearchRequest(delegate (object param, DataLayerObjectSuccessBlock h, DataLayerErrorBlock eh) {
					task.AddInternalTask(GetSets(context, request, null, skipCache, validatedSchemaVersion, (List<XmlaSet> allSets) => {
						for (int i = allSets.Count, j = 0; j < i; j ++) {
							XmlaSet s = allSets[j];
							if (MatchesSearchTerm(s, searchTerm)) {
								// A matching set marks its dimension and itself.
								result[s.DimensionUniqueName] = token;
								result[s.UniqueName] = token;
							} 
						}
						
						h(null);
					}, eh));
				}));
			}
			
			// The queued searches are started through ExecuteAsync, and the handler receives the
			// shared dictionary after the last one finishes.
			context.TaskExecutor.ExecuteAsync(delegate() {
				
				RunAllRequests(requests, 0, delegate() {
					handler(result);	
				}, errorHandler);
				
            }, errorHandler);
			
			return task;
		}
		
		/// <summary>
		/// Runs requests[pos], then the next one only after it succeeds. The first error ends the
		/// chain and goes to errorHandler. The list is never empty here because the hierarchy and
		/// dimension searches are always queued.
		/// </summary>
		private static void RunAllRequests(CPList requests, int pos, DataLayerBlock handler, DataLayerErrorBlock errorHandler) {
			XmlaSearchRequest task = (XmlaSearchRequest)requests[pos];
			
			task.Execute(null, delegate() {
				int next = pos + 1; 
				if (next >= requests.Count) { 
					handler();
				} else {
					RunAllRequests(requests, next, handler, errorHandler); 
				}
			}, errorHandler);
		}
		
		#endregion
		
		#region Key Hierarchy

		/// <summary>
		/// Finds the key hierarchy of one dimension from MDSCHEMA_HIERARCHIES, caching the
		/// hierarchy name under "_dimension:D_keyHierarchy". The provider is resolved before the
		/// dimension name is checked, so a missing provider reports its error first.
		/// </summary>
		private TaskHandle GetKeyHierarchy(IDataLayerContext context, BaseXmlaEditorRequest request, bool skipCache, string dimensionUniqueName, DateTime? validatedSchemaVersion, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			IXmlaDataProvider provider = GetProvider(context, request.DataSource, errorHandler);
			if (provider == null) {
				return new TaskHandle();
			}
			
			CPDictionary restrictions = GetRestrictions(request.DataSource, request.DataSourceItem);
			if (dimensionUniqueName == null) {
				// A dimension name is required; a null name reports an error and returns an empty
				// handle without querying.
				errorHandler(new ReportPlusError("DimensionUniqueName is mandatory"));
				return new TaskHandle();
			}
			
            // The restrictions narrow the rowset to this dimension and to the given origin and
            // visibility values on top of catalog and cube.
            restrictions["DIMENSION_UNIQUE_NAME"] = dimensionUniqueName;
			restrictions["HIERARCHY_ORIGIN"] = "4";
			restrictions["HIERARCHY_VISIBILITY"] = "3";

			string cacheKey = CacheKeyGenerator.GetCacheKeyForXmlaMetadata(context, request.DataSource, request.DataSourceItem, null) + "_dimension:" + dimensionUniqueName + "_keyHierarchy";
			
            TaskHandle task = new TaskHandle();
			XmlaSchemaDatasetRequest datasetRequest = new XmlaSchemaDatasetRequest(request.Context, request.DataSource, "MDSCHEMA_HIERARCHIES", restrictions);
			
			task.InternalTask = context.TaskExecutor.Execute(cacheKey,
				finishCallback => {
					GetCachedMetadataObject(cacheKey, skipCache, validatedSchemaVersion, delegate(object cachedObject) {
						if (cachedObject != null) {
							finishCallback(true, (string)cachedObject);
							return;
						}

                        provider.GetSchemaDataset(context, datasetRequest, delegate (CPList list) {
                            // NOTE: With the restrictions above there should be only a key hierarchy, but we search for the one with origin 6,
                            // and in case of not finding one we get any hierarchy.

							int count = list.Count;
							string keyHierarchy = null;
							string anyHierarchy = null;
							// Prefers the first row whose origin equals SSAS_HIERARCHY_ORIGIN_KEY.
							// Failing that, it uses the last row that has a name. Example: rows A
							// (origin 1) and B (origin 1) give B; rows A (origin 6) and B give A.
							// With no named rows the result is null, which is stored but reads
							// back as a miss later.
							for (int i = 0; i < count; i ++) {
								CPDictionary el = (CPDictionary)list[i];
								string hierarchy = el.ContainsKey("HIERARCHY_UNIQUE_NAME") ? (string)el["HIERARCHY_UNIQUE_NAME"] : null;
								if (hierarchy != null) {
									anyHierarchy = hierarchy;
									int origin = el.ContainsKey("HIERARCHY_ORIGIN") ? NativeDataLayerUtility.ToInt(el["HIERARCHY_ORIGIN"], 0) : 0;

                                    if (origin == SSAS_HIERARCHY_ORIGIN_KEY) {
										keyHierarchy = hierarchy;
										break;
									}
								}
							}

							if (keyHierarchy == null) {
								keyHierarchy = anyHierarchy;
							}

							StoreMetadataObjectInCache(skipCache, cacheKey, keyHierarchy, validatedSchemaVersion, delegate() {
								finishCallback(true, keyHierarchy);
							}, delegate(ReportPlusError e) {
								finishCallback(false, e);
							});
						}, delegate(ReportPlusError e) {
							finishCallback(false, e);
						});
                    }, delegate (ReportPlusError e) {
                        finishCallback(false, e);
                    });
                },
                delegate(Object o) { handler((string)o); },
                delegate(Object e) { errorHandler((ReportPlusError)e); }
			);
			
			return task;
		}
        #endregion
		
		#region DataService interface

        /// <summary>
        /// The data cache key is built asynchronously, so task.InternalTask is set only once the
        /// key arrives. Cancelling before then leaves nothing to cancel.
        /// </summary>
        public TaskHandle GetData(IDataLayerContext context, XmlaDataServiceDataRequest request, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            TaskHandle task = new TaskHandle();
            CacheKeyGenerator.GetCacheKey(context, request.RequestContext, request.DataSource, request.DataSpec.DataSourceItem, request.DataSpec, request.MaxCells, true, true, delegate(string cacheKey) {
                task.InternalTask = GetDataCached(request, cacheKey, context, handler, errorHandler);
            }, errorHandler);
            return task;
        }

        private TaskHandle GetDataCached(XmlaDataServiceDataRequest request, string cacheKey, IDataLayerContext context, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            // Works in three parts: a cache lookup, a fetch block that runs when the lookup yields
            // no table, and a result delegate. ownsResult false means the table is shared with
            // another receiver, so a copy is made before it goes into this caller's result.
            return TaskExecutionUtility.Instance.Execute(context.TaskExecutor, cacheKey, delegate (System.Action<object> cacheCallback, bool runningUniqueOperation) {
                GetCachedTabularData(cacheKey, request.CacheSettings, context, delegate (IDataTable cachedTabularData) {
                    if (cachedTabularData != null) { 
                        // Marks the request as a data-cache hit, and counts separately the hits
                        // that happen while a shared operation is running.
                        request.RequestContext.ExecutionInfo.DataCacheHit = true;
                        if (runningUniqueOperation) {
                            request.RequestContext.ExecutionInfo.AddMetric("XmlaData_cacheHitInUniqueOperation", 1);
                        }
                    }

					// The lookup passes either the cached table or null to cacheCallback, and a
					// lookup error is passed to the same callback.
					cacheCallback(cachedTabularData);
                }, delegate (ReportPlusError e) {
					cacheCallback(e);
				});
            }, delegate(TEUniqueOperationCompletionBlock finishCallback) {
                // A fetched table is added to the tabular cache before finishCallback, so the
                // result is delivered only after a successful store.
                GetDataFromAgentOrProvider(context, request, delegate (IDataTableResult result) {
                    AddTabularCacheData(context, cacheKey, result.Table, delegate () { 
                        finishCallback(true, result.Table);
                    }, delegate (ReportPlusError e) {
                        finishCallback(false, e);
                    });
                }, delegate (ReportPlusError e) {
                    finishCallback(false, e);
                });
            }, delegate(Object o, bool ownsResult) { 
                IDataTable table = !ownsResult ? ClientDataTable.Copy((IDataTable)o) : (IDataTable)o;
                handler(new DataTableResult(request.WidgetId, table, request.MaxCells));
            }, delegate(Object e) { errorHandler((ReportPlusError)e); }
            );
        }

        /// <summary>
        /// Either skip flag bypasses the data cache; otherwise NotOlderThan goes to the cache to
        /// limit how old an entry may be.
        /// </summary>
        private static void GetCachedTabularData(string cacheKey, RequestCacheSettings cacheSettings, IDataLayerContext context, DataLayerCachedTabularDataSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            if (cacheSettings.SkipCache || cacheSettings.SkipDataCache) { 
                handler(null);
            } else {
                context.Cache.TabularDataCache.GetCachedTabularData(cacheKey, cacheSettings.NotOlderThan, handler, errorHandler);
            }
        }

        private static void AddTabularCacheData(IDataLayerContext context, string cacheKey, IDataTable table, DataLayerSuccessBlock successHandler, DataLayerErrorBlock errorHandler) {
            context.Cache.TabularDataCache.AddData(cacheKey, table, successHandler, errorHandler);
        }

		/// <summary>
		/// The agent is sent the original WidgetRequest; the provider path runs the MDX query
		/// itself.
		/// </summary>
		private TaskHandle GetDataFromAgentOrProvider(IDataLayerContext context, XmlaDataServiceDataRequest request, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			if (DataLayerService.IsRemoteAgentRequest(context, request.WidgetRequest)) {
				return context.OnPremService.SendRequest(context, AgentRequest.GetDataForWidget, request.WidgetRequest,
					delegate(Object responseJson) {
						handler(new DataTableResult((Dictionary<string, object>)responseJson));
					}, errorHandler);
			} else {
				return GetDataFromProvider(context, request, handler, errorHandler);
			}
		}

		/// <summary>
		/// Loads metadata into a fresh XmlaMetadata attached to the request, then runs the provider
		/// query, records its time, post-processes and truncates the table before wrapping it in a
		/// result. Both the metadata task and the query task are added to one handle.
		/// </summary>
		private TaskHandle GetDataFromProvider(IDataLayerContext context, XmlaDataServiceDataRequest request, DataLayerWidgetSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			TaskHandle task = new TaskHandle();
			
			XmlaDataRequest xmlaRequest = new XmlaDataRequest(request.RequestContext, request.WidgetId, request.DataSource, request.DataSpec, request.CacheSettings);
			
			XmlaMetadata metadata = new XmlaMetadata();
			xmlaRequest.Metadata = metadata;

            var loadMetadataTask = LoadMetadata(context, (XmlaDataServiceBaseRequest)request, metadata, delegate() {
				long startTime = NativeDataLayerUtility.GetCurrentTime();

				task.AddInternalTask(request.DataProvider.ExecuteQuery(context, xmlaRequest, delegate(IDataTable data) {
					request.RequestContext.ExecutionInfo.AddMetric("ExecuteQuery", NativeDataLayerUtility.GetElapsedMilliseconds(startTime));
					
					data = DataPostProcessing(context, request, data, errorHandler);
					// A null here means CalculateMeasures already reported an error through
					// errorHandler, so the handler must not be called.
					if (data == null) { 
						return;
					}

                    int columnCount = data.ColumnCount;
                    // A table with no columns gets 0; otherwise MaxCells is used, or 0 when it has
                    // no value.
                    int maxCells = columnCount == 0 ? 0 : NativeDataLayerUtility.UnwrapInt(request.MaxCells, 0);
                    
                    data.TruncateIfNeeded(maxCells);

                    DataTableResult result = new DataTableResult(request.WidgetId, data, request.MaxCells);
					handler(result);
					
				}, errorHandler));

			}, errorHandler);

			task.AddInternalTask(loadMetadataTask);
			
			return task;
		}

		/// <summary>
		/// Post-calculated measures are computed first, then hidden columns are removed. The second
		/// argument also removes grand totals when the spec hides them.
		/// </summary>
		private static IDataTable DataPostProcessing(IDataLayerContext context, XmlaDataServiceDataRequest request, IDataTable data, DataLayerErrorBlock errorHandler) {
			if (DashboardModelUtils.HasPostCalculatedMeasures(request.DataSpec)) {
				data = XmlaUtils.CalculateMeasures(context, request.DataSpec, data, errorHandler);
				if (data == null) { 
					return null;
				}
			}

			// Column removal runs when grand totals are hidden or any column is marked hidden;
			// otherwise the table is returned as calculated.
			if (!request.DataSpec.ShowGrandTotals || XmlaUtils.HasHiddenColumns(request.DataSpec)) { 
				data = XmlaUtils.RemoveHiddenColumns(data, !request.DataSpec.ShowGrandTotals);
			}

			return data;
		}

        /// <summary>
        /// Quick-filter values are cached under their own key in the context's quick-filter cache.
        /// With SkipCache the cache is neither read nor written; a miss fetches the values, stores
        /// them and only then returns them.
        /// </summary>
        public TaskHandle GetFieldData(IDataLayerContext context, XmlaDataServiceFieldDataRequest request, DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            if (request.CacheSettings.SkipCache) {
                return GetFieldDataInternal(context, request, handler, errorHandler);
            } else {
                TaskHandle task = new TaskHandle();
                CacheKeyGenerator.GetXmlaQuickFilterCacheKey(context, request, delegate(string cacheKey) {
                    context.Cache.QuickFilterCache.GetCachedValues(cacheKey, request.CacheSettings.NotOlderThan, delegate(ValuesResult cachedValues) {
                        if (cachedValues == null) {
                            task.InternalTask = GetFieldDataInternal(context, request, delegate(ValuesResult fv) {
                                context.Cache.QuickFilterCache.AddValues(cacheKey, fv, delegate() {
                                    handler(fv);
                                }, errorHandler);
                            }, errorHandler);
                        } else {
                            handler(cachedValues);
                        }
                    }, errorHandler);
                }, errorHandler);

                return task;
            }
        }

        /// <summary>
        /// The agent receives the original request. Locally, the field request is copied into an
        /// XmlaFieldDataRequest and metadata is loaded first. LoadMetadata treats this request as a
        /// data request, since it is tested there as XmlaDataServiceDataRequest.
        /// </summary>
        private TaskHandle GetFieldDataInternal(IDataLayerContext context, XmlaDataServiceFieldDataRequest request, DataLayerQuickFilterSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			if (IsRemoteAgentRequest(context, request.OriginalRequest)) {
				return context.OnPremService.SendRequest(context, AgentRequest.FiltersQuick, request.OriginalRequest,
					delegate(Object responseJson) {
						handler(new ValuesResult((Dictionary<string, object>)responseJson));
					}, errorHandler);
			} else {
				XmlaFieldDataRequest xmlaRequest = new XmlaFieldDataRequest(request.RequestContext, request.WidgetId, request.DataSource, request.DataSpec, request.CacheSettings);
				xmlaRequest.SearchTerm = request.SearchTerm;
				xmlaRequest.UniqueNameToExpand = request.UniqueNameToExpand;
				xmlaRequest.XmlaElement = request.XmlaElement;
                xmlaRequest.ReturnSelectedValues = request.ReturnSelectedValues;
                xmlaRequest.MaxRows = request.MaxRows;

				XmlaMetadata metadata = new XmlaMetadata();
				xmlaRequest.Metadata = metadata;

				TaskHandle task = new TaskHandle();
				TaskHandle metadataTask = LoadMetadata(context, (XmlaDataServiceBaseRequest)request, metadata, delegate() {
					TaskHandle dataTask = request.DataProvider.ExecuteFilterQuery(context, xmlaRequest, delegate(IDataTable data) {
						// Values are built against the hierarchy of the filtered element, which
						// sets the root member left out of each path.
						handler(GetQuickFilterValuesResult(data, xmlaRequest.Metadata, XmlaUtils.GetHierarchyForDimensionElement(xmlaRequest.XmlaElement)));
					}, errorHandler);

					task.AddInternalTask(dataTask);
				}, errorHandler);
				task.AddInternalTask(metadataTask);
				return task;
			}
		}

        /// <summary>
        /// Same caching flow as GetFieldData, using the global-filter cache and a global-filter
        /// key.
        /// </summary>
        public TaskHandle GetGlobalFilterData(IDataLayerContext context, XmlaDataServiceGlobalFilterDataRequest request, DataLayerGlobalFilterSuccessBlock handler, DataLayerErrorBlock errorHandler) {
            if (request.CacheSettings.SkipCache) {
                return GetGlobalFilterDataInternal(context, request, handler, errorHandler);
            } else {
                TaskHandle task = new TaskHandle();
                CacheKeyGenerator.GetXmlaGlobalFilterCacheKey(context, request, delegate(string cacheKey) {
                    context.Cache.GlobalFilterCache.GetCachedValues(cacheKey, request.CacheSettings.NotOlderThan, delegate(GlobalFilterValuesResult cachedValues) {
                        if (cachedValues == null) {
                            task.InternalTask = GetGlobalFilterDataInternal(context, request, delegate(GlobalFilterValuesResult gfv) {
                                context.Cache.GlobalFilterCache.AddValues(cacheKey, gfv, delegate() {
                                    handler(gfv);
                                }, errorHandler);
                            }, errorHandler);
                        } else {
                            handler(cachedValues);
                        }
                    }, errorHandler);
                }, errorHandler);

                return task;
            }
        }

        /// <summary>
        /// The agent receives the original request. Locally, metadata is loaded first, then the
        /// global-filter query runs and its rows are converted into quick-filter values and then
        /// into global-filter values.
        /// </summary>
        private TaskHandle GetGlobalFilterDataInternal(IDataLayerContext context, XmlaDataServiceGlobalFilterDataRequest request, DataLayerGlobalFilterSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			if (DataLayerService.IsRemoteAgentRequest(context, request.OriginalRequest)) {
				return context.OnPremService.SendRequest(context, AgentRequest.GetGlobalFilter, request.OriginalRequest,
					delegate(Object responseJson) {
						handler(new GlobalFilterValuesResult((Dictionary<string, object>)responseJson));
					}, errorHandler);
			} else {
				XmlaGlobalFilterDataRequest xmlaRequest = new XmlaGlobalFilterDataRequest(request.RequestContext, request.GlobalFilter, request.DataSource, request.GlobalFilter.DataSourceItem, request.CacheSettings);
				xmlaRequest.SearchTerm = request.SearchTerm;
				xmlaRequest.UniqueNameToExpand = request.UniqueNameToExpand;
				xmlaRequest.GlobalFilters = request.GlobalFilterContext.GlobalFilters;
                xmlaRequest.ReturnSelectedValues = request.ReturnSelectedValues;

                XmlaMetadata metadata = new XmlaMetadata();
				xmlaRequest.Metadata = metadata;

				TaskHandle task = new TaskHandle();
				TaskHandle metadataTask = LoadMetadata(context, (XmlaDataServiceBaseRequest)request, metadata, delegate() {
					TaskHandle dataTask = request.DataProvider.ExecuteGlobalFilterQuery(context, xmlaRequest, delegate(IDataTable data) {

						// filters set by dimension use the dimension's default hierarchy
						string hierarchyUniqueName = xmlaRequest.GlobalFilter.HierarchyUniqueName;
						// Dimension-level filters take the dimension's default hierarchy from the
						// loaded metadata; if the dimension is unknown, the hierarchy stays null
						// and no root member is excluded from paths.
						if (hierarchyUniqueName == null && xmlaRequest.GlobalFilter.DimensionUniqueName != null) {
							XmlaDimension dimension = metadata.GetDimension(xmlaRequest.GlobalFilter.DimensionUniqueName);
							hierarchyUniqueName = dimension == null ? null : dimension.DefaultHierarchy;
						}

						handler(GetGlobalFilterValuesResult(GetQuickFilterValuesResult(data, xmlaRequest.Metadata, hierarchyUniqueName)));
					}, errorHandler);

					task.AddInternalTask(dataTask);
				}, errorHandler);
				task.AddInternalTask(metadataTask);
				return task;
			}
		}

		/// <summary>
		/// Reads each row's member from column 0, its level name from column 2 and its encoded
		/// ancestor path from column 3. Rows whose column 0 is not a HierarchyCell are skipped. The
		/// hierarchy's AllMember, or its DefaultMember when AllMember is empty, is the root member
		/// left out of every path.
		/// </summary>
		private static ValuesResult GetQuickFilterValuesResult(IDataTable table, XmlaMetadata metadata, string hierarchyUniqueName) {
			XmlaHierarchy hier = hierarchyUniqueName == null ? null : metadata.GetHierarchy(hierarchyUniqueName);
			if (hierarchyUniqueName != null) {
				metadata.GetHierarchyLevels(hierarchyUniqueName);
			}
			
			string allMemberUniqueName = hier == null ? null : hier.AllMember;
			if (string.IsNullOrEmpty(allMemberUniqueName) && hier != null) {
				allMemberUniqueName = hier.DefaultMember;
			}
			
			ValuesResult result = new ValuesResult();
			result.ItemType = DashboardDataType.String;
			List<FilterValue> values = new List<FilterValue>();
			result.Values = values;
			result.IsHierarchical = true;
			
			bool isHierarchyLastLevel = false;
			int rc = table.RowCount;
			for (int i = 0; i < rc; i++) {
				TableCell mObj = table.GetCell(i, 0);
				
				if (mObj is HierarchyCell) {
					HierarchyCell mCell = (HierarchyCell)mObj;
					string uname = mCell.UniqueName;
					string caption = table.GetFormattedValue(i, 0);
					
					HierarchicalFilterValue item = new HierarchicalFilterValue();
					item.Value = uname;
					item.Name = caption;
					TableCell levelCell = table.GetCell(i, 2);
					TableCell pathCell = table.GetCell(i, 3);
					item.LevelName = levelCell.FormattedValue;
					item.Path = ParsePath(pathCell.FormattedValue, allMemberUniqueName);
					values.Add(item);

					// Only row 0 decides whether the values sit on the hierarchy's last level, and
					// only if that row holds a HierarchyCell; otherwise the flag stays false.
					if (i == 0) {
						isHierarchyLastLevel = IsLastHierarchyLevel(mCell.LevelUniqueName, table);
					}
				}
			}
			
			result.IsHierarchyLastLevel = isHierarchyLastLevel;
			
			return result;
		}

		/// <summary>
		/// Finds the member's level in the level list of the first column and returns true only
		/// when it is the last entry. Example: levels [Year, Quarter, Month] with Month gives true
		/// and with Quarter gives false; a column without levels or an unknown level gives false.
		/// </summary>
		private static bool IsLastHierarchyLevel(string levelUniqueName, IDataTable table) {
            TableColumn col = table.GetColumn(0);
            if (col is XmlaHierarchyColumn) {
                List<XmlaHierarchyLevel> levels = ((XmlaHierarchyColumn)col).Levels;
                int count = levels == null ? 0 : levels.Count;
                if (count > 0) {
                    for (int i = 0; i < count; i++) {
                        XmlaHierarchyLevel l = levels[i];
                        if (l.UniqueName != null && l.UniqueName == levelUniqueName) {
                            return i == count - 1;
                        }
                    }
                }
            }

            return false;
		}
		
		/// <summary>
		/// A failed clear is logged and the handler is still called, so callers continue as if the
		/// clear had succeeded.
		/// </summary>
		public void ClearCache(DataLayerSuccessBlock handler) {
			cache.ClearCache(handler, delegate(ReportPlusError error) {
				logger.Error("Failed to clear XmlaDataService cache: {}", error);
				handler();
			});
		}
		
		/// <summary>
		/// The path is split on "_rp_" into groups of four: caption, value, numeric status and
		/// display value. A part count that is not a multiple of four yields null. The first group
		/// is skipped, groups with status "2" or the root member's value are dropped, and the rest
		/// are inserted at the front, reversing their order. Example: 12 parts make 3 groups;
		/// groups 1 and 2 are read and returned as [group 2, group 1].
		/// </summary>
		private static List<FilterValue> ParsePath(string path, string rootMemberUniqueName) {
			if (string.IsNullOrEmpty(path)) {
				return null;
			}
			
			string[] parts = NativeStringUtility.Split(path, "_rp_");
			if (parts.Length % 4 != 0) {
				// bad level value
				return null;
			}
			
			// each part has (Caption,Value,Numeric status, DisplayValue)
			
			List<FilterValue> levelValues = new List<FilterValue>();
			
			int memberCount = parts.Length / 4;
			int offset = 4;
			for (int i = 1; i < memberCount; i ++) { // an extra empty root is returned so we start at 1
				string cap = parts[offset];
				string val = parts[offset + 1];
				string num = parts[offset + 2];
				string dis = parts[offset + 3];
				offset += 4;
				
				if (num == "2" || val == rootMemberUniqueName) {
					// we don't add the "All" groups
				} else {
					levelValues.Insert(0, DashboardModelUtils.CreateHierarchicalFilterValue(cap, val, dis));
				}
			}
			
			return levelValues;
		}

		/// <summary>
		/// Copies each quick-filter value into a hierarchical global-filter value with the member
		/// unique name and caption as its two fields. Each value is cast to
		/// HierarchicalFilterValue, which is what GetQuickFilterValuesResult produces.
		/// </summary>
		private static GlobalFilterValuesResult GetGlobalFilterValuesResult(ValuesResult valuesResult) {
			GlobalFilterValuesResult result = new GlobalFilterValuesResult();
			result.ItemType = DashboardDataType.String;
			result.IsHierarchical = true;
			result.IsHierarchyLastLevel = valuesResult.IsHierarchyLastLevel;
			List<GlobalFilterValue> values = new List<GlobalFilterValue>();
			result.Values = values;
			result.IncludedFields= new List<string>();
			result.IncludedFields.Add("MEMBER_UNIQUE_NAME");
			result.IncludedFields.Add("MEMBER_CAPTION");
			
			List<FilterValue> fVals = valuesResult.Values;
			
			int count = fVals.Count;
			for (int i = 0; i < count; i++) {
				HierarchicalFilterValue fVal = (HierarchicalFilterValue)fVals[i];
				HierarchicalGlobalFilterValue value = new HierarchicalGlobalFilterValue();
				value.Label = fVal.Name;
				value.Values.SetObjectValue("MEMBER_UNIQUE_NAME", (string)fVal.Value);
				value.Values.SetObjectValue("MEMBER_CAPTION", fVal.Name);
				value.LevelName = fVal.LevelName;
				value.Path = ConvertQuickFilterPath(fVal.Path);
				
				values.Add(value);
			}
			
			return result;
		}

		/// <summary>
		/// Converts a path item by item, keeping LevelName only for hierarchical values; a null
		/// path stays null.
		/// </summary>
		private static List<GlobalFilterValue> ConvertQuickFilterPath(List<FilterValue> path) {
			if (path == null) {
				return null;
			}
			
			List<GlobalFilterValue> result = new List<GlobalFilterValue>();
			foreach (FilterValue fVal in path) {
				GlobalFilterValue value;
				
				if (fVal is HierarchicalFilterValue) {
					value = new HierarchicalGlobalFilterValue();
					((HierarchicalGlobalFilterValue)value).LevelName = ((HierarchicalFilterValue)fVal).LevelName;
				} else {
					value = new GlobalFilterValue();
				}
				
				value.Label = fVal.Name;
				value.Values.SetObjectValue("MEMBER_UNIQUE_NAME", (string)fVal.Value);
				value.Values.SetObjectValue("MEMBER_CAPTION", fVal.Name);
				
				result.Add(value);
			}
			return result;
		}

		/// <summary>
		/// Builds a schema request from the data request, gets the validated schema version from
		/// cube info, then loads the metadata. The "XmlaMetadata" metric is timed from before the
		/// cube-info step, so it includes that step.
		/// </summary>
		private TaskHandle LoadMetadata(IDataLayerContext context, XmlaDataServiceBaseRequest request, XmlaMetadata metadata, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			long startTime = NativeDataLayerUtility.GetCurrentTime();

			Api.BaseXmlaEditorRequest schemaRequest = new Api.BaseXmlaEditorRequest(request.DataSource, request.DataSourceItem, request.SchemaVersion);
            schemaRequest.Context.CopyFromContext(request.RequestContext);
            
            TaskHandle task = new TaskHandle();
            task.InternalTask = GetCubeInfo(context, schemaRequest, false, (XmlaCubeInfo cubeInfo) => {
                task.InternalTask = LoadMetadata(context, request, metadata, cubeInfo.LastSchemaUpdate, delegate () {
                    request.RequestContext.ExecutionInfo.AddMetric("XmlaMetadata", NativeDataLayerUtility.GetElapsedMilliseconds(startTime));
                    handler();
                }, errorHandler);
			}, errorHandler);
			return task;
        }

        /// <summary>
        /// Fills metadata in a fixed order: dimensions, then hierarchies of all dimensions, then
        /// the elements needed by the request type. The later steps read dimensions and hierarchies
        /// back from metadata. A request type other than data or global filter gets an error after
        /// the first two steps.
        /// </summary>
        private TaskHandle LoadMetadata(IDataLayerContext context, XmlaDataServiceBaseRequest request, XmlaMetadata metadata, DateTime? validatedSchemaVersion, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			Api.BaseXmlaEditorRequest schemaRequest = new Api.BaseXmlaEditorRequest(request.DataSource, request.DataSourceItem, request.SchemaVersion);
            schemaRequest.Context.CopyFromContext(request.RequestContext);
            bool skipCache = request.CacheSettings.SkipCache;
			
			TaskHandle task = new TaskHandle();
			
            GetDimensions(context, schemaRequest, skipCache, validatedSchemaVersion, delegate(List<XmlaDimension> dimensions) {
				metadata.SetDimensions(dimensions);
				GetHierarchies(context, schemaRequest, null, skipCache, validatedSchemaVersion, delegate(List<XmlaHierarchy> hierarchies) {
					metadata.SetHierarchies(hierarchies);
					if (request is XmlaDataServiceDataRequest) {
						task.InternalTask = LoadRequiredDimensionElements(context, (XmlaDataServiceDataRequest)request, metadata, validatedSchemaVersion, delegate () {
							handler();
						}, errorHandler);
					} else if (request is XmlaDataServiceGlobalFilterDataRequest) {
						task.InternalTask = LoadRequiredDimensionElementsForGlobalFilter(context, (XmlaDataServiceGlobalFilterDataRequest)request, metadata, validatedSchemaVersion, delegate () {
							handler();
						}, errorHandler);
					} else {
						errorHandler(new ReportPlusError("XmlaDataService request type not supported"));
					}
				}, errorHandler);
			}, errorHandler);
			
			return task;
		}
		
		/// <summary>
		/// Collects the hierarchies whose levels are needed and the date dimensions whose key
		/// hierarchies are needed, then loads both. The levels come from the fields in rows and
		/// columns, plus the filtered element for field requests; the date dimensions come from
		/// rows, columns, filters and bindings.
		/// </summary>
		private TaskHandle LoadRequiredDimensionElements(IDataLayerContext context, XmlaDataServiceDataRequest request, XmlaMetadata metadata, DateTime? validatedSchemaVersion, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			XmlaDataSpec spec = request.DataSpec;

            // to be able to sort by caption we need to load levels for involved measures and hierarchies in columns and rows, and the properties and measure property
            List<XmlaDimensionElement> elements = new List<XmlaDimensionElement>();
			XmlaUtils.AddAllFields(elements, spec.Rows);
            XmlaUtils.AddAllFields(elements, spec.Columns);

			if (request is XmlaDataServiceFieldDataRequest) {
                XmlaDataServiceFieldDataRequest fieldRequest = (XmlaDataServiceFieldDataRequest)request;
				if (fieldRequest.XmlaElement != null) {
					elements.Add(fieldRequest.XmlaElement);
				}
			}

            // requiredHierarchies removes duplicates while hiersToLoadLevels keeps the order of
            // first appearance.
            HashSet<object> requiredHierarchies = new HashSet<object>();
            List<string> hiersToLoadLevels = new List<string>();
			foreach (XmlaDimensionElement e in elements) {
				string hier = XmlaUtils.GetHierarchyForDimensionElement(e);
                if (hier != null && !requiredHierarchies.Contains(hier)) {
					hiersToLoadLevels.Add(hier);
                    requiredHierarchies.Add(hier);
                }
			}
			
            // to be able to find date members, we'll need to load the key hierarchy for date dimensions
            List<XmlaDimensionElement> elementsForDateDims = new List<XmlaDimensionElement>();
            XmlaUtils.AddAllFields(elementsForDateDims, spec.Rows);
            XmlaUtils.AddAllFields(elementsForDateDims, spec.Columns);
            XmlaUtils.AddAllFields(elementsForDateDims, spec.Filters);

            // find required date dimensions (bare dimensions as we need to load the key hierarchy)
            List<string> requiredDateDimensions = new List<string>();
            HashSet<object> addedDateDimensions = new HashSet<object>();
            foreach (XmlaDimensionElement e in elementsForDateDims) {
                if (e.DimensionType == DashboardXmlaDimensionEnumType.Date) {
					string dim = e.DimensionUniqueName;
                    if (!addedDateDimensions.Contains(dim)) {
						addedDateDimensions.Add(dim);	
						requiredDateDimensions.Add(dim);
                    }
                }
            }

            // in case a date dim is present in a binding and not in the spec
            List<Binding> bindings = spec.Bindings == null ? null : spec.Bindings.Bindings;
            // Field bindings can name a dimension or hierarchy that the spec does not use. Those
            // names are looked up in the loaded metadata, and date dimensions found this way are
            // added unless they were already collected.
            if (bindings != null) {
                foreach (Binding b in bindings) {
                    if (b.Source is FieldBindingSource) {
                        string fieldName = ((FieldBindingSource)b.Source).FieldName;
                        
                        // we are only interested in those fields that are not in the spec, as the ones that are are already managed
                        if (!XmlaUtils.IsDimensionInAxes(spec, fieldName) && !XmlaUtils.IsDimensionInFilters(spec, fieldName) && !XmlaUtils.IsHierarchyInAxes(spec, fieldName) && !XmlaUtils.IsHierarchyInFilters(spec, fieldName)) {
                            // determine if it's a dimension, hierarchy or measure
                            XmlaDimension d = metadata.GetDimension(fieldName);
                            XmlaHierarchy h = metadata.GetHierarchy(fieldName);

                            // A name that is neither a known dimension nor a known hierarchy, such
                            // as a measure, is ignored.
                            if (d != null || h != null) {
                                string dimToAdd = d == null ? h.DimensionUniqueName : d.UniqueName;
                                if ((d == null ? h.DimensionType == DashboardXmlaDimensionEnumType.Date : d.DimensionType == DashboardXmlaDimensionEnumType.Date) && !addedDateDimensions.Contains(dimToAdd)) {
                                    requiredDateDimensions.Add(dimToAdd);
                                    addedDateDimensions.Add(dimToAdd);
                                }
                            }
                        }
                    }
                }
            }
			
			// With nothing to load, the handler runs right away and an empty handle is returned.
			if (hiersToLoadLevels.Count == 0 && requiredDateDimensions.Count == 0) {
				handler();
				return new TaskHandle();
			}

			Api.BaseXmlaEditorRequest schemaRequest = new Api.BaseXmlaEditorRequest(request.DataSource, request.DataSpec.DataSourceItem, request.SchemaVersion);
            schemaRequest.Context.CopyFromContext(request.RequestContext);
            bool skipCache = request.CacheSettings.SkipCache;

			TaskHandle keyHierarchiesTask = null; 

			// Levels are loaded first and key hierarchies after. keyHierarchiesTask is assigned
			// only once the levels are done, so the returned handle checks it for null before
			// cancelling it.
			TaskHandle levelsTask = LoadLevelsForHierarchies(context, schemaRequest, skipCache, hiersToLoadLevels, 0, metadata, validatedSchemaVersion, delegate() {
				keyHierarchiesTask = LoadKeyHierarchyForDimensions(context, schemaRequest, skipCache, requiredDateDimensions, 0, metadata, validatedSchemaVersion, handler, errorHandler);
			}, errorHandler);

			return new TaskHandle(delegate() {
				levelsTask.Cancel();
				if (keyHierarchiesTask != null) {
					keyHierarchiesTask.Cancel();
				}
			});

		}
		
		/// <summary>
		/// Collects the hierarchy of the filter, or the default hierarchy of its dimension. A
		/// dynamic filter adds the hierarchies of earlier compatible filters too, then the levels
		/// of all of them are loaded. A filter on a measure loads every measure into metadata
		/// first.
		/// </summary>
		private TaskHandle LoadRequiredDimensionElementsForGlobalFilter(IDataLayerContext context, XmlaDataServiceGlobalFilterDataRequest request, XmlaMetadata metadata, DateTime? validatedSchemaVersion, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			// to load levels for the hierarchy

			List<string> requiredHierarchies = new List<string>();

			// it's expected that at least hierarchy or dimension is set
			XmlaGlobalFilter gf = request.GlobalFilter;

			AddRequiredHierarchyForGlobalFilter(requiredHierarchies, gf, metadata);
			// Dynamic filters depend on earlier compatible filters, so their hierarchies need
			// loaded levels as well.
			if (gf.IsDynamic) {
				foreach (GlobalFilter gfo in DashboardModelUtils.GetPreviousCompatibleGlobalFilters(request.GlobalFilterContext.GlobalFilters, gf)) {
					AddRequiredHierarchyForGlobalFilter(requiredHierarchies, (XmlaGlobalFilter)gfo, metadata);
				}
			}

			Api.BaseXmlaEditorRequest schemaRequest = new Api.BaseXmlaEditorRequest(request.DataSource, request.DataSourceItem, request.SchemaVersion);
            schemaRequest.Context.CopyFromContext(request.RequestContext);
            bool skipCache = request.CacheSettings.SkipCache;

			// Measures are loaded only when the filter names a measure, and before the levels.
			if (gf.MeasureUniqueName != null) {
				TaskHandle task = new TaskHandle();
				TaskHandle metaTask = GetMeasures(context, schemaRequest, null, skipCache, validatedSchemaVersion, delegate(List<XmlaMeasure> measureList) {
					metadata.SetMeasures(measureList);
					TaskHandle childTask = LoadLevelsForHierarchies(context, schemaRequest, skipCache, requiredHierarchies, 0, metadata, validatedSchemaVersion, handler, errorHandler);
					task.AddInternalTask(childTask);
				}, errorHandler);

				task.AddInternalTask(metaTask);
				return task;
			} else { 
				return LoadLevelsForHierarchies(context, schemaRequest, skipCache, requiredHierarchies, 0, metadata, validatedSchemaVersion, handler, errorHandler);
			}
		}
		
		/// <summary>
		/// Uses the filter's hierarchy when set, otherwise the default hierarchy of its dimension
		/// from metadata. Duplicates and unknown dimensions are skipped.
		/// </summary>
		private static void AddRequiredHierarchyForGlobalFilter(List<string> requiredHierarchies, XmlaGlobalFilter globalFilter, XmlaMetadata metadata) {
			if (globalFilter.HierarchyUniqueName != null) {
				if (!InStringList(requiredHierarchies, globalFilter.HierarchyUniqueName)) {
					requiredHierarchies.Add(globalFilter.HierarchyUniqueName);
				}
			} else if (globalFilter.DimensionUniqueName != null) {
				XmlaDimension dim = metadata.GetDimension(globalFilter.DimensionUniqueName);
				string defHier = dim == null ? null : dim.DefaultHierarchy;
				if (defHier != null && !InStringList(requiredHierarchies, defHier)) {
					requiredHierarchies.Add(defHier);
				}
			}
		}
		
		/// <summary>
		/// Linear search with string equality; the lists here hold only a few hierarchy names.
		/// </summary>
		private static bool InStringList(List<string> list, string s) {
			foreach (string st in list) {
				if (st == s) {
				   return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Loads the levels of one hierarchy at a time and stores each list in metadata before
		/// starting the next. An index equal to the count, including an empty list, calls the
		/// handler at once. Cancelling the handle cancels the inner step, and a callback arriving
		/// after cancellation stops the chain.
		/// </summary>
		private TaskHandle LoadLevelsForHierarchies(IDataLayerContext context, Api.BaseXmlaEditorRequest request, bool skipCache, List<string> hierarchies, int index, XmlaMetadata metadata, DateTime? validatedSchemaVersion, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			if (index == hierarchies.Count) { 
				// no more
				handler();
				return new TaskHandle();
			} 
			
			TaskHandle innerTask = null;
			
			TaskHandle task = new TaskHandle(delegate() {
				if (innerTask != null) {
					innerTask.Cancel();
				}
			});
			
			GetHierarchyLevels(context, request, hierarchies[index], skipCache, validatedSchemaVersion, delegate(List<XmlaHierarchyLevel> levels) {
				if (task.IsCancelled) {
					return;
				}
				
				metadata.SetHierarchyLevels(hierarchies[index], levels);

				if (index + 1 == hierarchies.Count) {
					handler();
				} else {
					innerTask = LoadLevelsForHierarchies(context, request, skipCache, hierarchies, index + 1, metadata, validatedSchemaVersion, handler, errorHandler);
				}
			}, errorHandler);
			
			return task;
		}
		
		/// <summary>
		/// Same sequential pattern as LoadLevelsForHierarchies, storing the key hierarchy of each
		/// date dimension in metadata.
		/// </summary>
		private TaskHandle LoadKeyHierarchyForDimensions(IDataLayerContext context, Api.BaseXmlaEditorRequest request, bool skipCache, List<string> dimensions, int index, XmlaMetadata metadata, DateTime? validatedSchemaVersion, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler) {
			if (index == dimensions.Count) { 
				// no more
				handler();
				return new TaskHandle();
			} 
			
			TaskHandle innerTask = null;
			
			TaskHandle task = new TaskHandle(delegate() {
				if (innerTask != null) {
					innerTask.Cancel();
				}
			});

			GetKeyHierarchy(context, request, skipCache, dimensions[index], validatedSchemaVersion, delegate(string keyHierarchy) {
				if (task.IsCancelled) {
					return;
				}
				
				metadata.SetKeyHierarchy(dimensions[index], keyHierarchy);

				if (index + 1 == dimensions.Count) {
					handler();
				} else {
					innerTask = LoadKeyHierarchyForDimensions(context, request, skipCache, dimensions, index + 1, metadata, validatedSchemaVersion, handler, errorHandler);
				}
			}, errorHandler);

			return task;
		}
		#endregion
		
		#region Aux methods
		/// <summary>
		/// Reports an error and returns null for a null data source, an unknown provider name, or a
		/// provider that is not an XMLA provider. Callers must return on null without calling
		/// errorHandler again.
		/// </summary>
		private static IXmlaDataProvider GetProvider(IDataLayerContext context, BaseDataSource ds, DataLayerErrorBlock errorHandler) {
			if (ds == null) {
				errorHandler(new ReportPlusError("No data source specified"));
				return null;
			}
			
			string provider = ds.Provider;
			
			IDataProvider dp = context.GetDataProvider(provider);
			if (dp == null) {
				errorHandler(new ReportPlusError("No data provider found: " + provider));
				return null;
			}
			
			if (!(dp is IXmlaDataProvider)) {
				errorHandler(new ReportPlusError("DataProvider is not a xmla provider"));
				return null;
			}
			
			return (IXmlaDataProvider)dp;
		}
		
		/// <summary>
		/// The catalog comes from the item, falling back to the data source; the cube comes only
		/// from the item. A new dictionary is built on each call, so callers can add keys such as
		/// DIMENSION_UNIQUE_NAME without affecting other requests.
		/// </summary>
		private static CPDictionary GetRestrictions(BaseDataSource ds, BaseDataSourceItem item) {
			CPDictionary restrictions = new CPDictionary();
			
			// catalog
			string cat = (string)item.Properties.GetObjectValue(EngineConstants.CatalogPropertyName);
			if (cat == null) {
				cat = (string)ds.Properties.GetObjectValue(EngineConstants.CatalogPropertyName);
			}
			if (cat != null) {
				restrictions[EngineConstants.SSASCatalogPropertyName] = cat;
			}
			
			// cube
			if (item.Properties.ContainsKey("Cube")) {
				restrictions["CUBE_NAME"] = (string)item.Properties.GetObjectValue("Cube");
			}
			
			return restrictions;
		}
		#endregion
	}
}
