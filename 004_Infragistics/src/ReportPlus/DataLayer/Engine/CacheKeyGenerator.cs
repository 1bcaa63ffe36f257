/*
 * Builds string cache keys that describe data requests: the data source and item, the tabular or
 * XMLA data spec, fields, filters, formatting, paging, language and the requesting user. Equal
 * requests produce equal keys, and a difference in any serialized part produces a different key.
 * Most public entry points are asynchronous: they go through GetDataSourceCacheKey, which adds any
 * composite and resource-item data source parts and then the AssociateCacheKeyWithUser chain. That
 * chain may verify agent access, ask the provider for an authentication key and read the
 * resource's cached date before the success callback receives the key. Synchronous helpers append
 * short prefixed segments to StringBuilders, and a random id is inserted wherever a referenced
 * data source cannot be resolved so that lookups miss. Date rules and now()/today() expressions
 * embed the current date or time, so their keys change as time passes.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;


namespace Infragistics.ReportPlus.DataLayer.Engine
{
	/// <summary>
	/// Every member is static, and the only shared state is the static fields below, which are set
	/// once and only read afterwards, so any method can be called from any request without setup or
	/// call order.
	/// </summary>
	public class CacheKeyGenerator
	{
		#region static fields
		/// <summary>
		/// Used only for error logging when a data source, data spec class or enum value is not
		/// recognized; logging never stops key generation, which continues with a fallback segment.
		/// </summary>
		static ILogger logger = LoggerFactory.Instance.GetLogger("CacheKeyGenerator");

		/// <summary>
		/// Property names left out when a data source's property dictionary is serialized; the
		/// provider still enters the key explicitly through dataSource.Provider in every main part.
		/// </summary>
		static CPList dsPropertiesToSkip = new CPList { "ProviderId" };

		/// <summary>
		/// Item property names left out only in GetDownloadCacheKey; the data and metadata keys
		/// serialize every item property.
		/// </summary>
		static CPList dsItemPropertiesToSkip = new CPList { EngineConstants.PublicLinkId };

		/// <summary>
		/// Matched against the lower-cased expression in CacheKeyForExpression; the \s* parts let
		/// spaced forms such as "today ( )" match as well.
		/// </summary>
		static CPRegex todayExprRegex = new CPRegex(@"today\s*\(\s*\)");

		/// <summary>
		/// Checked before the today() pattern, so an expression that contains both gets only the
		/// current-time prefix.
		/// </summary>
		static CPRegex nowExprRegex = new CPRegex(@"now\s*\(\s*\)");
		#endregion static fields


		/// <summary>
		/// Produces the key for downloaded content as provider_dsProps_itemProps_itemParams,
		/// followed by the user/auth part. It passes no data source list and includeResource false,
		/// so no resource date lookup happens, and the lambda drops the date argument to fit the
		/// string-only success callback.
		/// </summary>
		public static void GetDownloadCacheKey(IDataLayerContext context, IDataLayerRequestContext requestContext,
			BaseDataSource ds, BaseDataSourceItem dsItem, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			// Unlike the data keys, the data source Id is not included, so two data sources with
			// the same provider and the same non-skipped properties share download keys.
			string mainPart = ds.Provider + "_"
				+ GetCacheKey(ds.Properties.GetValuesDictionary(), dsPropertiesToSkip);

			string dsItemPart = GetCacheKey(dsItem.Properties.GetValuesDictionary(), dsItemPropertiesToSkip)
				+ "_" + GetCacheKey(dsItem.Parameters.GetValuesDictionary());

			string partialCacheKey = mainPart + "_" + dsItemPart;

			// Also the inner step when AssociateCacheKeyWithUser0 needs a resource's download key;
			// because includeResource is false here, that nested call cannot recurse again.
			AssociateCacheKeyWithUser(partialCacheKey, context, requestContext, ds, dsItem, null, false,
				(string key, DateTime? x) => handler(key), errorHandler);
		}

		#region data

		/// <summary>
		/// Builds a key from the full data source key plus a selected-field list, a filter list and
		/// optional paging limits. Unlike the tabular GetCacheKey, it adds no language part, no
		/// separator after dsKey and no version suffix, so its keys never equal those keys.
		/// </summary>
		public static void GetCacheKeyWithFilters(IDataLayerContext context, RequestContext requestContext,
			BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, List<BaseDataSource> dataSources,
			List<Field> selectedFieldList, List<Field> filterList, bool includeCalculatedFields, bool includeFormatting,
			int? maxRows, int? pageSize, int? pageStartIndex, DataLayerCacheKeySuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			GetDataSourceCacheKey(context, dataSource, dataSourceItem, dataSources, requestContext, (string dsKey, DateTime? rlsm) => 
			{
				// The selected fields are serialized without their filters (includeFilters false)
				// and the filter list with them, so only filter definitions in filterList affect
				// the key.
				string selectedFieldPart = GetFieldListCacheKey(context, selectedFieldList, false, includeCalculatedFields, includeFormatting, requestContext);
				string filterPart = GetFieldListCacheKey(context, filterList, true, includeCalculatedFields, includeFormatting, requestContext);
				// Each limit appears only when it has a value; for example maxRows 100, pageSize
				// null and pageStartIndex 0 give "_mr:100_psi:0", and 0 is kept because only null
				// is skipped.
				string maxRowsPart = NativeDataLayerUtility.IsNullInt(maxRows) ? "" : "_mr:" + NativeDataLayerUtility.UnwrapInt(maxRows).ToString();
				string pageSizePart = NativeDataLayerUtility.IsNullInt(pageSize) ? "" : "_ps:" + NativeDataLayerUtility.UnwrapInt(pageSize).ToString();
				string pageStartIndexPart = NativeDataLayerUtility.IsNullInt(pageStartIndex) ? "" : "_psi:" + NativeDataLayerUtility.UnwrapInt(pageStartIndex).ToString();

				string fullKey = dsKey + selectedFieldPart + filterPart + maxRowsPart + pageSizePart + pageStartIndexPart;
				// The last-modified date produced by the user association step is passed through
				// unchanged.
				handler(fullKey, rlsm);

			}, errorHandler);
		}

		/// <summary>
		/// Returns synchronously: it adds no composite part, no resource item data and no
		/// user/authentication part, and skips no item property, so the resulting key is the same
		/// for every user.
		/// </summary>
		public static string GetCacheKeyForXmlaMetadata(IDataLayerContext context, BaseDataSource dataSource,
			BaseDataSourceItem dataSourceItem, List<BaseDataSource> dataSources)
		{
			string mainPart = dataSource.Id + "_" + dataSource.Provider + "_"
				+ GetCacheKey(dataSource.Properties.GetValuesDictionary(), dsPropertiesToSkip);

			string dsItemPart = dataSourceItem.Id + "_" + GetCacheKey(dataSourceItem.Properties.GetValuesDictionary())
				+ "_" + GetCacheKey(dataSourceItem.Parameters.GetValuesDictionary());

			return mainPart + "_" + dsItemPart;
		}
		#endregion data

		#region util
		/// <summary>
		/// Data source part: Id_Provider_props followed by the composite part, which is an empty
		/// string for non-composite data sources. It is asynchronous only because composite data
		/// sets resolve their own keys through callbacks.
		/// </summary>
		static void GetCacheKey(IDataLayerContext context, BaseDataSource dataSource, List<BaseDataSource> dataSources, RequestContext requestContext,
			DataLayerStringSuccessBlock success, DataLayerErrorBlock errorHandler)
		{
			GetCompositeDataSourceCacheKeyPart(context, dataSource, dataSources, requestContext, (string cdsKey) =>
			{
				string mainPart = dataSource.Id + "_" + dataSource.Provider + "_"
				    + GetCacheKey(dataSource.Properties.GetValuesDictionary(), dsPropertiesToSkip) + cdsKey;

				success(mainPart);
			}, errorHandler);
		}

		/// <summary>
		/// Entry point for tabular data requests; calculated fields and formatting are always
		/// included, and paging comes from the widget request.
		/// </summary>
		public static void GetCacheKey(IDataLayerContext context, TabularDataServiceRequest request,
			DataLayerCacheKeySuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			GetCacheKey(context, request.RequestContext, request.DataSource, request.DataSpec.DataSourceItem,
				request.DataSpec, request.RequestContext.DataSources, request.BindingFields,
				true, true, request.MaxRows, request.MaxCells, request.WidgetRequest.PagingPageSize, request.WidgetRequest.PagingStartIndex,
				handler, errorHandler);
		}

		/// <summary>
		/// Layout of the result:
		/// dsKey_dataSpec_bindings[_mr:n][_mc:n][_ps:n][_psi:n][_lang:x]_ver2. Every tabular data
		/// key ends with the same "_ver2" suffix, so changing that literal makes every key
		/// generated before the change unreachable.
		/// </summary>
		static void GetCacheKey(IDataLayerContext context, RequestContext requestContext,
			BaseDataSource dataSource, BaseDataSourceItem dataSourceItem,
			TabularDataSpec tabularDataSpec, List<BaseDataSource> dataSources, List<Field> bindingFields,
			bool includeCalculatedFields, bool includeFormatting,
			int? maxRows, int? maxCells, int? pageSize, int? pageStartIndex,
			DataLayerCacheKeySuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			GetDataSourceCacheKey(context, dataSource, dataSourceItem, dataSources, requestContext, (string dsKey, DateTime? rlms) =>
			{
				string dataSpecPart = GetTabularDataSpecCacheKey(context, tabularDataSpec, includeCalculatedFields, includeFormatting, requestContext);
				// Binding fields are serialized with their filters, so a change to a binding's
				// filter changes the key even when the data spec is unchanged.
				string bindingsPart = GetFieldListCacheKey(context, bindingFields, true, includeCalculatedFields, includeFormatting, requestContext);
				string maxRowsPart = NativeDataLayerUtility.IsNullInt(maxRows) ? "" : "_mr:" + NativeDataLayerUtility.UnwrapInt(maxRows).ToString();
				string maxCellsPart = NativeDataLayerUtility.IsNullInt(maxCells) ? "" : "_mc:" + NativeDataLayerUtility.UnwrapInt(maxCells).ToString();
				string pageSizePart = NativeDataLayerUtility.IsNullInt(pageSize) ? "" : "_ps:" + NativeDataLayerUtility.UnwrapInt(pageSize).ToString();
				string pageStartIndexPart = NativeDataLayerUtility.IsNullInt(pageStartIndex) ? "" : "_psi:" + NativeDataLayerUtility.UnwrapInt(pageStartIndex).ToString();
				// The user language is appended only when it is not null, so a request without a
				// language never shares a key with a request that has one.
				string langPart = NativeDataLayerUtility.IsNull(requestContext.UserLanguage) ? "" : "_lang:" + requestContext.UserLanguage;

				string fullKey = dsKey + "_" + dataSpecPart + "_" + bindingsPart + maxRowsPart + maxCellsPart + pageSizePart + pageStartIndexPart + langPart + "_ver2";
				handler(fullKey, rlms);
			}, errorHandler);
		}

		/// <summary>
		/// Chooses the data source whose credentials decide who may see the data: the one
		/// referenced by the item's ResourceItem when there is one, otherwise the request's own
		/// data source. When the referenced source is not in dataSources, the key gets a random UID
		/// and a null date and goes to handler rather than errorHandler, so the request still runs
		/// but its cache entry is never shared.
		/// </summary>
		static void AssociateCacheKeyWithUser(string partialCacheKey, IDataLayerContext context, IDataLayerRequestContext requestContext,
			BaseDataSource dataSource_, BaseDataSourceItem dataSourceItem, List<BaseDataSource> dataSources, bool includeResource,
			DataLayerCacheKeySuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			BaseDataSourceItem authDataSourceItem = dataSourceItem.ResourceItem;
			BaseDataSource authDataSource = authDataSourceItem != null ?
				DashboardModelUtils.GetDataSource(dataSources, authDataSourceItem.DataSourceId) : dataSource_;

			if (authDataSource == null)
			{
				logger.Error("DataSource for authentication not found. Cache will NOT be hit.");
				handler(partialCacheKey + "_" + NativeStringUtility.GenerateUID(), null);
				return;
			}

			AssociateCacheKeyWithUser1(partialCacheKey, context, requestContext, dataSourceItem, includeResource, authDataSource, handler, errorHandler);
		}

		/// <summary>
		/// When the auth data source is bound to an agent and this process is not itself the remote
		/// agent, the user's access to that agent must be verified before any key is returned. A
		/// failed verification reaches errorHandler and handler is never called.
		/// </summary>
		static void AssociateCacheKeyWithUser1(string partialCacheKey, IDataLayerContext context, IDataLayerRequestContext requestContext,
			BaseDataSourceItem dataSourceItem, bool includeResource, BaseDataSource authDataSource,
			DataLayerCacheKeySuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			if (authDataSource.GetAgentId() != null && !context.IsRemoteAgent)
			{
				IOnPremService onPremService = context.OnPremService;
				if (onPremService == null)
				{
					// Without an OnPremService the access check cannot run, so the request fails
					// rather than returning a key that skips the check.
					errorHandler(new ReportPlusError("This is a request for a data agent, but the infrastructure is not set up."));
					return;
				}

				onPremService.VerifyUserAccessToAgent(authDataSource, requestContext.UserContext, () =>
				{
					AssociateCacheKeyWithUser0(partialCacheKey, context, requestContext, dataSourceItem, includeResource, authDataSource, handler, errorHandler);
				}, errorHandler);
			}
			else
			{
				AssociateCacheKeyWithUser0(partialCacheKey, context, requestContext, dataSourceItem, includeResource, authDataSource, handler, errorHandler);
			}
		}

		/// <summary>
		/// Appends the provider's authentication key to the partial key and, when requested, looks
		/// up the resource's cached date. The data-agent-info provider key is the only missing
		/// provider that is tolerated: it returns the partial key unchanged with a null date.
		/// </summary>
		static void AssociateCacheKeyWithUser0(string partialCacheKey, IDataLayerContext context, IDataLayerRequestContext requestContext,
			BaseDataSourceItem dataSourceItem, bool includeResource, BaseDataSource authDataSource,
			DataLayerCacheKeySuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			IProviderBase authProvider = context.GetProvider(authDataSource.Provider);
			if (authProvider == null)
			{
				if(authDataSource.Provider == ProviderKeys.DataAgentInfoProviderKey)
				{
					handler(partialCacheKey, null);
					return;
				}

				errorHandler(ReportPlusError.CreateProviderNotFoundError(authDataSource, context.IsSDK));
				return;
			}

			BaseDataSourceItem resourceItem = dataSourceItem.ResourceItem;
			// Defined first so that both branches below end in the same way; it receives either
			// the download cache's date for the resource or null.
			DataLayerObjectSuccessBlock finalBlock = (object lastModified) =>
			{
				// The provider is asked about the resource item when one exists, otherwise the
				// data item itself; a null authKey leaves the key without a trailing "_".
				authProvider.GetCacheKeyForDataSourceAuthentication(context, requestContext, authDataSource, resourceItem != null ? resourceItem : dataSourceItem, (string authKey) =>
				{
					handler(authKey == null ? partialCacheKey : partialCacheKey + "_" + authKey, (DateTime?)lastModified);
				}, errorHandler);
			};

			// includeResource is true only on the GetDataSourceCacheKey path, so only data keys
			// carry the resource's cached date as their last-modified value. That date comes from
			// the resource's download key, computed through GetDownloadCacheKey with the auth data
			// source.
			if (includeResource && resourceItem != null && authDataSource != null)
			{
				GetDownloadCacheKey(context, requestContext, authDataSource, resourceItem, (string resourceCacheKey) =>
				{
					context.Cache.DownloadCache.GetCachedResourceDate(resourceCacheKey, finalBlock, errorHandler);
				}, errorHandler);
			}
			else
			{
				finalBlock(null);
			}
		}
		#endregion util

		#region xmla

		/// <summary>
		/// XMLA data key: dsKey_spec_globalFilters[_mc:n]. The last-modified date from the data
		/// source step is dropped because the callback takes only a string.
		/// </summary>
		public static void GetCacheKey(IDataLayerContext context, DashboardContext widgetContext,
			BaseDataSource dataSource, BaseDataSourceItem dataSourceItem,
			XmlaDataSpec xmlaDataSpec, int? maxCells, bool includePostCalculatedMeasures, bool includeFormatting,
			DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			GetDataSourceCacheKey(context, dataSource, dataSourceItem, widgetContext.DataSources, widgetContext, (string dsKey, DateTime? r) =>
			{
				string dataSpecKey = GetXmlaDataSpecCacheKey(context, xmlaDataSpec, includePostCalculatedMeasures, includeFormatting, widgetContext);
				// Only global filters and variables bound through this spec's bindings and present
				// in the widget context contribute, so unrelated dashboard filters leave the key
				// unchanged.
				string filtersKey = GetGlobalFiltersCacheKey(context, widgetContext, xmlaDataSpec.Bindings);
				string maxCellsPart = NativeDataLayerUtility.IsNullInt(maxCells) ? "" : "_mc:" + NativeDataLayerUtility.UnwrapInt(maxCells).ToString();
				string cacheKey = dsKey + "_" + dataSpecKey + "_" + filtersKey + maxCellsPart;
				handler(cacheKey);
			}, errorHandler);
		}
		#endregion xmla

		#region filters

		/// <summary>
		/// Key for the value list of a tabular global filter: dsKey_spec, then the field name,
		/// search term, required fields, then either the selected items or the selections of
		/// earlier compatible dynamic filters, the optional expansion path and the sort-by-label
		/// flag.
		/// </summary>
		public static void GetTabularGlobalFilterCacheKey(IDataLayerContext context, TabularDataServiceGlobalFilterRequest request,
			DataLayerCacheKeySuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			TabularGlobalFilter gf = request.GlobalFilter;
			BaseDataSource ds = request.DataSource;
			BaseDataSourceItem dsItem = gf.DataSpec.DataSourceItem;
			List<BaseDataSource> dataSources = request.RequestContext.DataSources;

			GetDataSourceCacheKey(context, ds, dsItem, dataSources, request.RequestContext, (string dsKey, DateTime? rlms) =>
			{
				// The spec is serialized without calculated fields and formatting, so changes to
				// those alone do not change a global filter key.
				string dataSpecKey = GetTabularDataSpecCacheKey(context, gf.DataSpec, false, false, request.RequestContext);
				StringBuilder builder = new StringBuilder();
				// Nothing separates the spec part from the field name; for example, spec
				// "transpose:F_FF" and field "City" give "...transpose:F_FFCity_st:...".
				builder.Append(gf.SelectedFieldName == null ? "" : gf.SelectedFieldName);
				builder.Append("_st:"); builder.Append(request.SearchTerm == null ? "" : request.SearchTerm);
				builder.Append("_rf:"); AppendStringListCacheKey(request.RequiredFields, builder);
				builder.Append("_");
				// Returning the selected values depends only on this filter's own selection, so
				// earlier filters are ignored in that case.
				if (request.ReturnSelectedValues)
				{
					AppendSelectedItems(builder, gf.SelectedItems);
				}
				else if (gf.IsDynamic)
				{
					// For a dynamic filter the available values depend on the selections in
					// earlier compatible filters, so each such filter adds "pf_<id>:", and only
					// data-source-based ones also add their selected items.
					List<GlobalFilter> previousCompatibleFilters = DashboardModelUtils.GetPreviousCompatibleGlobalFilters(request.GlobalFilters, gf);
					for (int i = 0; i < previousCompatibleFilters.Count; i++)
					{
						GlobalFilter cf = previousCompatibleFilters[i];
						builder.Append("pf_");
						builder.Append(cf.Id);
						builder.Append(":");

						if (cf is DataSourceBasedGlobalFilter)
						{
							AppendSelectedItems(builder, ((DataSourceBasedGlobalFilter)cf).SelectedItems);
						}
					}
				}

				// Each expansion step adds its value dictionary, sorted by key through GetCacheKey
				// and followed by "_", so the depth and the values of the expansion both change
				// the key.
				if (request.ExpansionPath != null && request.ExpansionPath.Count > 0)
				{
					builder.Append("_xp:");
					for (int i = 0; i < request.ExpansionPath.Count; i++)
					{
						GlobalFilterValue value = request.ExpansionPath[i];
						builder.Append(GetCacheKey(value.Values.GetValuesDictionary()));
						builder.Append("_");
					}
				}

				builder.Append("SBL:" + (gf.SortByLabel ? "T" : "F"));

				string cacheKey = dsKey + "_" + dataSpecKey + NativeDataLayerUtility.GetStringFromBuilder(builder);
				handler(cacheKey, rlms);
			}, errorHandler);
		}

		/// <summary>
		/// Quick-filter value-list key, prefixed with "qfr:". A static filter uses only the field,
		/// the search term, the transpose flag and any calculated-field expression. A dynamic
		/// filter also adds the binding fields and the filters of candidate fields, because its
		/// values change with them.
		/// </summary>
		public static void GetTabularQuickFilterCacheKey(IDataLayerContext context, TabularDataServiceFieldDataRequest request,
			DataLayerCacheKeySuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			BaseDataSource ds = request.DataSource;
			BaseDataSourceItem dsItem = request.DataSpec.DataSourceItem;
			List<BaseDataSource> dataSources = request.RequestContext.DataSources;

			GetDataSourceCacheKey(context, ds, dsItem, dataSources, request.RequestContext, (string dsKey, DateTime? r) =>
			{
				bool isDynamic = IsDynamicQuickFilterRequest(request);
				// For a static filter dataSpecKey is empty, so the key reads
				// "qfr:<dsKey>__f:<field>..." with two underscores.
				string dataSpecKey = isDynamic ? GetFieldListCacheKey(context, request.BindingFields, true, true, false, request.RequestContext) : "";
				StringBuilder builder = new StringBuilder();
				builder.Append("_f:"); builder.Append(request.FieldName);
				builder.Append("_st:"); builder.Append(request.SearchTerm == null ? "" : request.SearchTerm);
				builder.Append("_tp:"); builder.Append(BoolToString(request.DataSpec.IsTransposed));
				// The field is looked up among the spec's active fields; when it is calculated,
				// its expression is added, including any time prefix from CacheKeyForExpression.
				Field f = DashboardModelUtils.GetField(DashboardModelUtils.GetActiveFields(request.DataSpec), request.FieldName);
				if (f != null && f.IsCalculated)
				{
					builder.Append("_xp:" + CacheKeyForExpression(f.Expression, context, request.RequestContext));
				}
				if (isDynamic)
				{
					// Candidate filters come from the query planner for this field; the "_pv:"
					// part is added only when there is at least one candidate, and it serializes
					// the fields returned by FilterUtility.GetFilteredFields with their filters.
					List<Field> previousCompatibleFilterList = TabularQueryPlanner.GetQuickFilterCandidateFilters(request.DataSpec, request.FieldName);
					if (previousCompatibleFilterList.Count > 0)
					{
						string previousCompatibleFiltersCacheKeyPart = GetFieldListCacheKey(context, FilterUtility.GetFilteredFields(previousCompatibleFilterList),
							true, true, false, request.RequestContext);
						builder.Append("_pv:"); builder.Append(previousCompatibleFiltersCacheKeyPart);
					}
				}
				string cacheKey = "qfr:" + dsKey + "_" + dataSpecKey + NativeDataLayerUtility.GetStringFromBuilder(builder);
				handler(cacheKey, r);
			}, errorHandler);

		}

		/// <summary>
		/// Returns false when the field has no quick filter in the spec (negative index), so such
		/// requests are keyed as static.
		/// </summary>
		static bool IsDynamicQuickFilterRequest(TabularDataServiceFieldDataRequest request)
		{
			int qfIndex = TabularQueryPlanner.GetQuickFilterIndex(request.DataSpec.QuickFilters, request.FieldName);
			if (qfIndex < 0)
			{
				return false;
			}

			return request.DataSpec.QuickFilters[qfIndex].IsDynamic;
		}

		/// <summary>
		/// XMLA quick-filter key, prefixed with "xqfr:". The spec and bound global filters are
		/// included only for dynamic filters; otherwise both are empty and the key holds "__"
		/// between dsKey and the element part.
		/// </summary>
		public static void GetXmlaQuickFilterCacheKey(IDataLayerContext context, XmlaDataServiceFieldDataRequest request,
			DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			GetDataSourceCacheKey(context, request.DataSource, request.DataSourceItem, request.RequestContext.DataSources, request.RequestContext,
				(string dsKey, DateTime? r) =>
			{
				bool isDynamic = request.XmlaElement.XmlaFilter != null && request.XmlaElement.XmlaFilter.IsDynamic;

				string spec = isDynamic ? GetXmlaDataSpecCacheKey(context, request.DataSpec, false, false, request.RequestContext) : "";
				string globalFilters = isDynamic ? GetGlobalFiltersCacheKey(context, request.RequestContext, request.DataSpec.Bindings) : "";
				StringBuilder builder = new StringBuilder();
				builder.Append("_xf:"); builder.Append(request.XmlaElement.UniqueName);
				builder.Append("_st:"); builder.Append(request.SearchTerm == null ? "" : request.SearchTerm);
				builder.Append("_xp:"); builder.Append(request.UniqueNameToExpand == null ? "" : request.UniqueNameToExpand);

				// When selected values are requested, the element's filter definition is
				// serialized; "n" marks an element without a filter, so it stays distinct from a
				// filter that adds nothing.
				if (request.ReturnSelectedValues)
				{
					builder.Append("_sv:");
					XmlaFilter filter = request.XmlaElement.XmlaFilter;
					if (filter != null && filter.Filter != null)
					{
						AppendFilterCacheKey(filter.Filter, builder, context, request.RequestContext);
					}
					else
					{
						builder.Append("n");
					}

				}

				string cacheKey = "xqfr:" + dsKey + "_" + spec + "_" + globalFilters + NativeDataLayerUtility.GetStringFromBuilder(builder);
				handler(cacheKey);

			}, errorHandler);
		}

		/// <summary>
		/// XMLA global filter key built from the dimension, hierarchy, level and measure names, the
		/// expansion member, the search term and the selected-values flag, followed by selections
		/// and the sort-by-label flag.
		/// </summary>
		public static void GetXmlaGlobalFilterCacheKey(IDataLayerContext context, XmlaDataServiceGlobalFilterDataRequest request,
			DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			XmlaGlobalFilter gf = request.GlobalFilter;

			GetDataSourceCacheKey(context, request.DataSource, gf.DataSourceItem, request.RequestContext.DataSources, request.RequestContext,
				(string dsKey, DateTime? r) =>
			{
				StringBuilder builder = new StringBuilder();
				builder.Append("d:"); builder.Append(gf.DimensionUniqueName == null ? "" : gf.DimensionUniqueName);
				builder.Append("_h:"); builder.Append(gf.HierarchyUniqueName == null ? "" : gf.HierarchyUniqueName);
				builder.Append("_l:"); builder.Append(gf.LevelUniqueName == null ? "" : gf.LevelUniqueName);
				// A missing measure is written as "nm" rather than an empty string, so the key
				// records whether a measure was set.
				builder.Append("_m:"); builder.Append(gf.MeasureUniqueName == null ? "nm" : gf.MeasureUniqueName);
				builder.Append("_xp:"); builder.Append(request.UniqueNameToExpand == null ? "" : request.UniqueNameToExpand);
				builder.Append("_st:"); builder.Append(request.SearchTerm == null ? "" : request.SearchTerm);
				builder.Append("_sv:"); builder.Append(BoolToString(request.ReturnSelectedValues));
				if (request.ReturnSelectedValues)
				{
					builder.Append("_");
					AppendSelectedItems(builder, gf.SelectedItems);
				}
				else if (gf.IsDynamic && request.GlobalFilterContext != null && request.GlobalFilterContext.GlobalFilters != null)
				{
					List<GlobalFilter> previousCompatibleFilters = DashboardModelUtils.GetPreviousCompatibleGlobalFilters
						(request.GlobalFilterContext.GlobalFilters, gf);
					for (int i = 0; i < previousCompatibleFilters.Count; i++)
					{
						GlobalFilter cf = previousCompatibleFilters[i];
						builder.Append("pf_");
						builder.Append(cf.Id);
						builder.Append(":");

						if (cf is DataSourceBasedGlobalFilter)
						{
							AppendSelectedItems(builder, ((DataSourceBasedGlobalFilter)cf).SelectedItems);
						}
					}
				}

				builder.Append("_sbl:"); builder.Append(gf.SortByLabel ? "T" : "F");
				string cacheKey = dsKey + "_" + NativeDataLayerUtility.GetStringFromBuilder(builder);
				handler(cacheKey);
			}, errorHandler);

		}

		/// <summary>
		/// Serializes the global filters and variables that a spec's bindings point at, using their
		/// current values in the widget context. It returns "" when there are no bindings and "GF"
		/// plus nothing when none of the targets are active.
		/// </summary>
		static string GetGlobalFiltersCacheKey(IDataLayerContext context, DashboardContext widgetContext, DataSpecBindings bindings)
		{
			if(bindings == null || bindings.Bindings == null)
			{
				return "";
			}

			StringBuilder builder = new StringBuilder();
			builder.Append("GF");

			foreach(Binding b in bindings.Bindings)
			{
				// Every binding source must be a FieldBindingSource; the direct cast throws
				// InvalidCastException for any other source type.
				FieldBindingSource fs = (FieldBindingSource)b.Source;
				if(b.Target is DataBasedGlobalFilterBindingTarget)
				{
					DataBasedGlobalFilterBindingTarget gft = (DataBasedGlobalFilterBindingTarget)b.Target;
					// A data-based global filter is included only when the context holds a
					// selection for its id.
					if (widgetContext.GlobalFiltersContext.ContainsKey(gft.GlobalFilterId))
					{
						builder.Append("_");
						builder.Append(gft.GlobalFilterId);
						builder.Append("_gfn:"); builder.Append(gft.GlobalFilterFieldName);
						builder.Append("_fn:"); builder.Append(fs.FieldName);
						builder.Append("_op:"); builder.Append(GetOperatorName(b.Operator));
						builder.Append("_v:");
						// Selected items are written in list order and only when they carry a
						// value for the bound field, so the same selection in a different order
						// gives a different key.
						foreach (GlobalFilterSelectedItem si in (List<GlobalFilterSelectedItem>)widgetContext.GlobalFiltersContext[gft.GlobalFilterId])
						{
							if (si.FieldValues.ContainsKey(gft.GlobalFilterFieldName))
							{
								builder.Append("_");
								builder.Append(NativeStringUtility.ToString(si.FieldValues.GetObjectValue(gft.GlobalFilterFieldName)));
							}
						}
					}
				}
				else if(b.Target is DateGlobalFilterBindingTarget)
				{
					DateGlobalFilterBindingTarget gdt = (DateGlobalFilterBindingTarget)b.Target;
					if (widgetContext.DateGlobalFilters != null)
					{
						// The date filter is found by the binding's filter id; a missing filter or
						// a null date filter list adds nothing for this binding.
						DateGlobalFilter gf = BindingSupport.GetDateGlobalFilterById(widgetContext.DateGlobalFilters, b.Target.GlobalFilterId);
						if (gf != null)
						{
							builder.Append("date");
							builder.Append("_gfn:"); builder.Append(gdt.GlobalFilterFieldName);
							builder.Append("_fn:"); builder.Append(fs.FieldName);
							builder.Append("_op:"); builder.Append(GetOperatorName(b.Operator));
							builder.Append("_v:");
							// For relative date rules this writes today's date, so keys for
							// widgets bound to such filters change from one day to the next.
							AppendDateTimeFilterCacheKey(builder, gf, context, widgetContext);
						}
					}
				}
				else if(b.Target is GlobalVariableBindingTarget)
				{
					GlobalVariableBindingTarget vt = (GlobalVariableBindingTarget)b.Target;
					if (widgetContext.GlobalVariablesContext != null)
					{
						builder.Append("_gvn:"); builder.Append(vt.GlobalVariableName);

						builder.Append("_fn:"); builder.Append(fs.FieldName);
						builder.Append("_op:"); builder.Append(GetOperatorName(b.Operator));
												
						builder.Append("_v:");
						// The "_v:" marker is written even when the variable has no value in the
						// context, which keeps "no value" distinct from any written value.
						if (widgetContext.GlobalVariablesContext.ContainsKey(vt.GlobalVariableName))
						{
							builder.Append(ValueToString(widgetContext.GlobalVariablesContext[vt.GlobalVariableName]));
						}

					}
				}
			}

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		/// <summary>
		/// Each selected item writes "_si:" and then the values of all its field keys, in
		/// GetAllKeys order; key names are not written. An item without values still writes "_si:",
		/// so the number of items always shows in the key.
		/// </summary>
		static void AppendSelectedItems(StringBuilder builder, List<GlobalFilterSelectedItem> selectedItems)
		{
			foreach(GlobalFilterSelectedItem si in selectedItems)
			{
				builder.Append("_si:");
				if(si.FieldValues != null && si.FieldValues.Count > 0)
				{
					foreach(string k in si.FieldValues.GetAllKeys())
					{
						builder.Append("_");
						builder.Append(NativeStringUtility.ToString(si.FieldValues.GetObjectValue(k)));
					}
				}
			}
		}

		/// <summary>
		/// Central asynchronous builder: "DS:" + data source part, "_" + resource item data source
		/// part when present, and "_DSI&lt;id&gt;_props_params", plus the resource item's props and
		/// params. The result then goes through user association with includeResource true. The
		/// shared StringBuilder is appended only from callbacks that run one after another, which
		/// keeps its segments in this order.
		/// </summary>
		static void GetDataSourceCacheKey(IDataLayerContext context, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem,
			List<BaseDataSource> dataSources, RequestContext requestContext, DataLayerCacheKeySuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			StringBuilder sb = new StringBuilder();
			GetCacheKey(context, dataSource, dataSources, requestContext, (string dsKey0) =>
			{
				sb.Append("DS:");
				sb.Append(dsKey0);
				GetResourceItemDataSourceCacheKey(context, dataSourceItem, dataSources, requestContext, (string resDSKey) =>
				{
					if (resDSKey != null)
					{
						sb.Append("_");
						sb.Append(resDSKey);
					}
					// Unlike the download key, no item property is skipped here; the resource
					// item's own properties and parameters are appended when it exists.
					string cacheKey = "DSI" + dataSourceItem.Id + "_" + GetCacheKey(dataSourceItem.Properties.GetValuesDictionary()) +
						"_" + GetCacheKey(dataSourceItem.Parameters.GetValuesDictionary());

					if (dataSourceItem.ResourceItem != null)
					{
						BaseDataSourceItem ri = dataSourceItem.ResourceItem;
						cacheKey = cacheKey + "_" + GetCacheKey(ri.Properties.GetValuesDictionary()) + "_" + GetCacheKey(ri.Parameters.GetValuesDictionary());
					}
					sb.Append("_");
					sb.Append(cacheKey);

					AssociateCacheKeyWithUser(NativeDataLayerUtility.GetStringFromBuilder(sb), context, requestContext, dataSource, dataSourceItem, dataSources, true, handler, errorHandler);
				}, errorHandler);

			}, errorHandler);
		}

		/// <summary>
		/// Returns null when the item has no resource item, and a random id when the resource
		/// item's data source is not in dataSources. Otherwise it returns that data source's key,
		/// including any composite part.
		/// </summary>
		static void GetResourceItemDataSourceCacheKey(IDataLayerContext context, BaseDataSourceItem dataSourceItem,
			List<BaseDataSource> dataSources, RequestContext requestContext, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			if (dataSourceItem.ResourceItem != null)
			{
				BaseDataSource rds = DashboardModelUtils.GetDataSource(dataSources, dataSourceItem.ResourceItem.DataSourceId);
				if (rds != null)
				{
					GetCacheKey(context, rds, dataSources, requestContext, (string k) => handler(k), errorHandler);
				}
				else
				{
					logger.Error("DataSource {} not found. Cache will NOT be hit.", dataSourceItem.ResourceItem.DataSourceId);
					// generate a unique cache key to guarantee a cache miss
					handler(NativeDataLayerUtility.NewUuid());
				}

			}
			else
			{
				handler(null);
			}
		}

		/// <summary>
		/// Composite sources add "_CDS:&lt;join expression&gt;(...)" with one segment for each data
		/// set; every other source adds "".
		/// </summary>
		static void GetCompositeDataSourceCacheKeyPart(IDataLayerContext context, BaseDataSource dataSource,
			List<BaseDataSource> dataSources, RequestContext requestContext, DataLayerStringSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			if (!(dataSource is CompositeDataSource))
			{
				handler("");
				return;
			}

			CompositeDataSource cds = (CompositeDataSource)dataSource;
			StringBuilder sb = new StringBuilder();
			sb.Append("_CDS:" + cds.JoinExpression + "(");

			List<DataSetItem> dataSets = cds.DataSetItems;
			// The closing parenthesis is appended only after the last data set's asynchronous key
			// has completed.
			AppendCompositeDataSetDataSourceCacheKeyPart(sb, dataSets, 0, dataSources, context, requestContext, () =>
			{
				sb.Append(")");

				handler(NativeDataLayerUtility.GetStringFromBuilder(sb));

			}, errorHandler);
		}

		/// <summary>
		/// Walks the data sets by index, starting the next one only inside the previous one's
		/// callback, so segments always follow list order even when providers answer
		/// asynchronously. An index past the end calls handler, so an empty list yields
		/// "_CDS:&lt;join&gt;()".
		/// </summary>
		static void AppendCompositeDataSetDataSourceCacheKeyPart(StringBuilder sb, List<DataSetItem> dataSets, int dataSetIndex,
			List<BaseDataSource> dataSources, IDataLayerContext context, RequestContext requestContext, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			if (dataSetIndex >= dataSets.Count)
			{
				handler();
				return;
			}

			DataSetItem dataSet = dataSets[dataSetIndex];
			BaseDataSource ds = DashboardModelUtils.GetDataSource(dataSources, dataSet.DataSpec.DataSourceItem.DataSourceId);
			// A missing data source appends a random id and calls handler at once, so the data
			// sets after it are not visited; the random id already ensures a miss.
			if (ds == null)
			{
				logger.Error("DataSource {} not found. Cache will NOT be hit.", dataSet.DataSpec.DataSourceItem.DataSourceId);
				// generate a unique cache key to guarantee a cache miss
				sb.Append(NativeDataLayerUtility.NewUuid());
				handler();
				return;
			}

			// Each data set's key goes through the full data source path, including its own user
			// association, so the composite key changes when access to any inner source changes.
			GetDataSourceCacheKey(context, ds, dataSet.DataSpec.DataSourceItem, dataSources, requestContext, (string dsKey, DateTime? r) =>
			{
				sb.Append("_" + dataSet.Alias + "_" + dsKey + "_");

				// Inner specs include calculated fields and post-calculated measures but no
				// formatting, since formatting alone does not change the rows a data set provides.
				if (dataSet.DataSpec is TabularDataSpec)
				{
					sb.Append(GetTabularDataSpecCacheKey(context, (TabularDataSpec)dataSet.DataSpec, true, false, requestContext));
				}
				else if (dataSet.DataSpec is XmlaDataSpec)
				{
					sb.Append(GetXmlaDataSpecCacheKey(context, (XmlaDataSpec)dataSet.DataSpec, true, false, requestContext));
				}
				else
				{
					// An unknown spec class gets a random id, after which the walk continues with
					// the next data set.
					logger.Error("DataSpec of class {} not known. Cache will NOT be hit.", dataSet.DataSpec.GetType());
					sb.Append(NativeDataLayerUtility.NewUuid());
				}

				AppendCompositeDataSetDataSourceCacheKeyPart(sb, dataSets, dataSetIndex + 1, dataSources, context, requestContext, handler, errorHandler);

			}, errorHandler);
		}

		/// <summary>
		/// Layout: "transpose:T|F_" + fields + transposed fields + quick filters + summarization.
		/// For example, a non-transposed spec with empty field lists, no quick filters and no
		/// summarization gives "transpose:F_FF".
		/// </summary>
		static string GetTabularDataSpecCacheKey(IDataLayerContext context, TabularDataSpec dataSpec, bool includeCalculatedFields, bool includeFormatting, RequestContext requestContext)
		{
			string fieldsPart = GetFieldListCacheKey(context, dataSpec.Fields, true, includeCalculatedFields, includeFormatting, requestContext);
			string transposedFieldsPart = GetFieldListCacheKey(context, dataSpec.TransposedFields, true, includeCalculatedFields, includeFormatting, requestContext);
			string summarizationSpecPart = GetSummarizationSpecCacheKey(context, dataSpec.SummarizationSpec, includeFormatting, requestContext);
			string qFilterPart = GetQuickFiltersCacheKey(dataSpec.QuickFilters);

			string prefix = "transpose:" + BoolToString(dataSpec.IsTransposed) + "_";
			string dataSpecCacheKey = prefix + fieldsPart + transposedFieldsPart + qFilterPart + summarizationSpecPart;

			return dataSpecCacheKey;
		}

		/// <summary>
		/// Always starts with "F" and then adds "_" plus one segment for each included field; a
		/// null or empty list, or one whose fields are all skipped calculated fields, gives just
		/// "F".
		/// </summary>
		static string GetFieldListCacheKey(IDataLayerContext context, List<Field> fieldList, bool includeFilters, bool includeCalculatedFields, bool includeFormatting, RequestContext requestContext)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("F");
			if (fieldList != null && fieldList.Count > 0)
			{
				foreach (Field f in fieldList)
				{
					// skip calculated field
					if (f.IsCalculated && !includeCalculatedFields)
					{
						continue;
					}

					builder.Append("_");
					AppendFieldCacheKey(context, f, builder, includeFilters, includeFormatting, requestContext);
				}

				return NativeDataLayerUtility.GetStringFromBuilder(builder);
			}
			else
			{
				return NativeDataLayerUtility.GetStringFromBuilder(builder);
			}
		}

		/// <summary>
		/// Each quick filter adds its field name and "_d" or "_nd" with no separator before the
		/// next one; for example, dynamic Region and static City give "QF:Region_dCity_nd". A null
		/// or empty list gives "".
		/// </summary>
		static string GetQuickFiltersCacheKey(List<QuickFilter> qFilters)
		{
			if (qFilters == null || qFilters.Count <= 0)
			{
				return "";
			}

			StringBuilder builder = new StringBuilder();
			builder.Append("QF:");
			foreach (QuickFilter qf in qFilters)
			{
				builder.Append(qf.FieldName);
				builder.Append("_");
				builder.Append(qf.IsDynamic ? "d" : "nd");
			}

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		/// <summary>
		/// Adds row fields, column fields and values under fixed markers, then the ad-hoc field
		/// count and three flags. With a spec whose lists are all empty, no ad-hoc count and all
		/// flags false, the result is "SS:_R:_C:_V:_nadh_tctrnot".
		/// </summary>
		static string GetSummarizationSpecCacheKey(IDataLayerContext context, SummarizationSpec spec, bool includeFormatting, RequestContext requestContext)
		{
			if (spec == null)
			{
				return "";
			}

			StringBuilder builder = new StringBuilder();
			builder.Append("SS:");
			// rows
			AppendSummarizationFields("R:", spec.Rows, builder, includeFormatting);
			// columns
			AppendSummarizationFields("C:", spec.Columns, builder, includeFormatting);
			// values
			AppendSummarizationValues(context, "V:", spec.Values, builder, includeFormatting, requestContext);
			builder.Append("_");
			// adhoc
			if (!NativeDataLayerUtility.IsNullInt(spec.AdHocFields))
			{
				builder.Append("adh:");
				builder.Append(NativeDataLayerUtility.IntToString(NativeDataLayerUtility.UnwrapInt(spec.AdHocFields)));
			}
			else
			{
				builder.Append("nadh");
			}
			builder.Append("_");
			// flags
			builder.Append(spec.HideGrandTotalCol ? "ntc" : "tc");
			builder.Append(spec.HideGrandTotalRow ? "ntr" : "tr");
			builder.Append(spec.OptionalTotals ? "ot" : "not");

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		/// <summary>
		/// Concatenates rows, columns, filters and measures, each empty when absent, plus
		/// grand-total and optional-total flags that are always written.
		/// </summary>
		static string GetXmlaDataSpecCacheKey(IDataLayerContext context, XmlaDataSpec dataSpec, bool includePostCalculatedMeasures, bool includeFormatting, RequestContext requestContext)
		{
			string rowsPart = GetDimensionListCacheKey(dataSpec.Rows, context, requestContext);
			string colsPart = GetDimensionListCacheKey(dataSpec.Columns, context, requestContext);
			string filtersPart = GetFilterListCacheKey(dataSpec.Filters, context, requestContext);
			string measuresPart = GetMeasureListCacheKey(dataSpec.Measures, includePostCalculatedMeasures, includeFormatting, context, requestContext);
			string grandTotalsPart = "_gt:" + BoolToString(dataSpec.ShowGrandTotals);
			string optionalTotalsPart = "_ot:" + BoolToString(dataSpec.OptionalTotals);
			string cacheKey = rowsPart + colsPart + filtersPart + measuresPart + grandTotalsPart + optionalTotalsPart;

			return cacheKey;
		}

		/// <summary>
		/// Each dimension adds its unique name, expanded items, drill-down members, optional
		/// caption, optional filter, sorting and sort-by-label flag; a null or empty list adds ""
		/// so the key loses the "d:" marker entirely.
		/// </summary>
		static string GetDimensionListCacheKey(List<XmlaDimensionElement> dimensionList, IDataLayerContext dataLayerContext, RequestContext requestContext)
		{
			if (dimensionList != null && dimensionList.Count > 0)
			{
				StringBuilder builder = new StringBuilder();
				builder.Append("d:");
				foreach (XmlaDimensionElement de in dimensionList)
				{
					builder.Append("_");
					builder.Append(de.UniqueName);
					builder.Append("_ex:"); // expanded items
					AppendStringListCacheKey(de.ExpandedItems, builder);
					builder.Append("_dd:"); // drill down members
					AppendXmlaMemberListCacheKey(de.DrillDownMembers, builder);
					builder.Append("_");
					// The caption and filter segments are each followed by "_" only when present,
					// so an absent caption adds nothing.
					if (de.UserCaption != null)
					{
						builder.Append(de.UserCaption);
						builder.Append("_");
					}
					if (de.XmlaFilter != null && de.XmlaFilter.Filter != null)
					{
						AppendFilterCacheKey(de.XmlaFilter.Filter, builder, dataLayerContext, requestContext);
						builder.Append("_");
					}
					builder.Append(GetSortingName(de.Sorting));
					builder.Append("_");
					builder.Append(BoolToString(de.FieldSortingByLabel));
				}

				return NativeDataLayerUtility.GetStringFromBuilder(builder);
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Filter dimensions contribute only their unique name and filter definition; a filter
		/// dimension without a filter adds only its name.
		/// </summary>
		static string GetFilterListCacheKey(List<XmlaDimensionElement> filterList, IDataLayerContext dataLayerContext, RequestContext requestContext)
		{
			if (filterList != null && filterList.Count > 0)
			{
				StringBuilder builder = new StringBuilder();
				builder.Append("f:");
				foreach (XmlaDimensionElement de in filterList)
				{
					builder.Append("_");
					builder.Append(de.UniqueName);
					if (de.XmlaFilter != null && de.XmlaFilter.Filter != null)
					{
						builder.Append("_");
						AppendFilterCacheKey(de.XmlaFilter.Filter, builder, dataLayerContext, requestContext);
					}
				}

				return NativeDataLayerUtility.GetStringFromBuilder(builder);
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Measure selection: when includePostCalculatedMeasures is true, every non-hidden measure
		/// counts, calculated or not; when false, every non-calculated measure counts, hidden or
		/// not. For example, a hidden stored measure is included only in the second case.
		/// </summary>
		static string GetMeasureListCacheKey(List<XmlaMeasure> measureList, bool includePostCalculatedMeasures, bool includeFormatting, IDataLayerContext dataLayerContext, RequestContext requestContext)
		{
			if (measureList != null && measureList.Count > 0)
			{
				StringBuilder builder = new StringBuilder();
				builder.Append("m:");
				foreach (XmlaMeasure me in measureList)
				{
					if ((includePostCalculatedMeasures && !me.IsHidden) || (!includePostCalculatedMeasures && !me.IsCalculated))
					{
						builder.Append("_");
						builder.Append(me.UniqueName);
						builder.Append("_");
						if (me.UserCaption != null)
						{
							builder.Append(me.UserCaption);
							builder.Append("_");
						}
						if (me.IsCalculated)
						{
							builder.Append("calc:");
							// A calculated measure without an expression still writes "calc:",
							// which keeps it distinct from "ncalc".
							builder.Append(me.Expression == null ? "" : CacheKeyForExpression(me.Expression, dataLayerContext, requestContext));
						}
						else
						{
							builder.Append("ncalc");
						}
						// Formatting and conditional formatting are written with "n" placeholders
						// when missing, so "no formatting" is recorded as its own state rather
						// than as an omission.
						if (includeFormatting)
						{
							if (me.Formatting == null)
							{
								builder.Append("fmt:n");
							}
							else
							{
								AppendFormattingCacheKey(me.Formatting, builder);
							}
							builder.Append("_");
							if (me.ConditionalFormatting == null)
							{
								builder.Append("cfmt:n");
							}
							else
							{
								AppendConditionalFormattingCacheKey(me.ConditionalFormatting, builder);
							}
						}
					}
				}

				return NativeDataLayerUtility.GetStringFromBuilder(builder);
			}
			else
			{
				return "";
			}
		}
		#endregion xmla

		#region util
		/// <summary>
		/// The "_" and prefix are written even for null or empty lists, so rows and columns keep
		/// fixed positions in the summarization key.
		/// </summary>
		static void AppendSummarizationFields(string prefix, List<SummarizationDimensionField> fields, StringBuilder builder, bool includeFormatting)
		{
			builder.Append("_");
			builder.Append(prefix);
			if (fields == null || fields.Count == 0)
			{
				return;
			}

			foreach (SummarizationDimensionField f in fields)
			{
				builder.Append(f.FieldName);
				builder.Append("_");
				AppendStringListCacheKey(f.DrillDownElements, builder);
				builder.Append("_");
				// Date aggregation is written only for date fields; other dimension fields go
				// straight to the sort-by-field part.
				if (f is SummarizationDateField)
				{
					SummarizationDateField sdf = (SummarizationDateField)f;
					builder.Append(GetDateAggregationName(sdf.DateAggregationType));
					builder.Append("_");
				}
				builder.Append("sbf:");
				builder.Append(f.SortByField == null ? "" : f.SortByField);
				// Only date fields carry formatting here, and only when the caller includes
				// formatting.
				if (includeFormatting && f is SummarizationDateField)
				{
					SummarizationDateField sdf = (SummarizationDateField)f;
					builder.Append("_");
					if (sdf.DateFormatting == null)
					{
						builder.Append("fmt:n");
					}
					else
					{
						AppendFormattingCacheKey(sdf.DateFormatting, builder);
					}
				}

				builder.Append("_");
			}
		}

		/// <summary>
		/// Each value field adds its name, label, optional caption, calculated expression or
		/// "ncalc", aggregation, optional filter, hidden flag and sorting, plus formatting when
		/// requested.
		/// </summary>
		static void AppendSummarizationValues(IDataLayerContext context, string prefix, List<SummarizationValueField> fields, StringBuilder builder, bool includeFormatting, RequestContext requestContext)
		{
			builder.Append("_");
			builder.Append(prefix);
			if (fields == null || fields.Count == 0)
			{
				return;
			}

			foreach (SummarizationValueField f in fields)
			{
				builder.Append(f.FieldName);
				builder.Append("_lb:");
				if (f.FieldLabel != null)
				{
					builder.Append(f.FieldLabel);
				}
				if (f.UserCaption != null)
				{
					builder.Append("_uc:");
					builder.Append(f.UserCaption);
				}
				builder.Append("_");
				if (f.IsCalculated)
				{
					builder.Append("calc:");
					builder.Append(f.Expression == null ? "" : CacheKeyForExpression(f.Expression, context, requestContext));
				}
				else
				{
					builder.Append("ncalc");
				}
				builder.Append("_");
				builder.Append(GetAggregationName(f.AggregationType));
				builder.Append("_");
				// A missing filter writes nothing between the aggregation and "_h:", so the key
				// reads "..._s__h:F..." for a Sum with no filter.
				if (f.Filter != null)
				{
					AppendFilterCacheKey(f.Filter, builder, context, requestContext);
				}
				builder.Append("_h:");
				builder.Append(BoolToString(f.IsHidden));
				builder.Append("_");
				builder.Append(GetSortingName(f.Sorting));
				if (includeFormatting)
				{
					builder.Append("_");
					if (f.Formatting == null)
					{
						builder.Append("fmt:n");
					}
					else
					{
						AppendFormattingCacheKey(f.Formatting, builder);
					}
					builder.Append("_");
					if (f.ConditionalFormatting == null)
					{
						builder.Append("cfmt:n");
					}
					else
					{
						AppendConditionalFormattingCacheKey(f.ConditionalFormatting, builder);
					}
				}
			}
		}

		/// <summary>
		/// Layout: name_type_sorting_h:t|f, then the optional label, caption (_uc:), metadata label
		/// (_mc:), filter, expression (_ex:), formatting and settings, each with its own marker so
		/// that absent parts are not confused with present ones.
		/// </summary>
		static void AppendFieldCacheKey(IDataLayerContext context, Field field, StringBuilder builder, bool includeFilter, bool includeFormatting, RequestContext requestContext)
		{
			builder.Append(field.FieldName);
			builder.Append("_");
			builder.Append(GetTypeName(field.FieldType));
			builder.Append("_");
			builder.Append(GetSortingName(field.Sorting));
			builder.Append("_h:"); builder.Append(field.IsHidden ? "t" : "f");
			if (field.FieldLabel != null)
			{
				builder.Append("_");
				builder.Append(field.FieldLabel);
			}
			if (field.UserCaption != null)
			{
				builder.Append("_uc:");
				builder.Append(field.UserCaption);
			}
			if (field.Metadata != null && field.Metadata.Label != null)
			{
				builder.Append("_mc:");
				builder.Append(field.Metadata.Label);
			}
			// The filter is written only when the caller asks for filters; GetCacheKeyWithFilters
			// relies on this to leave filters out of the selected-field list.
			if (field.Filter != null & includeFilter)
			{
				builder.Append("_");
				AppendFilterCacheKey(field.Filter, builder, context, requestContext);
			}
			// The expression is written whenever it exists, independent of
			// includeCalculatedFields, so it can carry the now()/today()/time zone prefixes.
			if (field.Expression != null)
			{
				builder.Append("_ex:");
				builder.Append(CacheKeyForExpression(field.Expression, context, requestContext));
			}
			if (includeFormatting)
			{
				builder.Append("_");
				if (field.Formatting == null)
				{
					builder.Append("fmt:n");
				}
				else
				{
					AppendFormattingCacheKey(field.Formatting, builder);
				}
				builder.Append("_");
				if (field.ConditionalFormatting == null)
				{
					builder.Append("cfmt:n");
				}
				else
				{
					AppendConditionalFormattingCacheKey(field.ConditionalFormatting, builder);
				}
			}
			if (field.Settings != null)
			{
				builder.Append("_");
				AppendFieldSettingsCacheKey(field.Settings, builder);
			}
		}

		/// <summary>
		/// Writes a marker chosen by filter type. Selected values add each name and value in list
		/// order. Rule filters add their concrete class and rule, and a class not listed logs an
		/// error and adds only "_rule_". A filter type outside the four checked adds nothing.
		/// </summary>
		static void AppendFilterCacheKey(Filter filter, StringBuilder builder, IDataLayerContext dataLayerContext, RequestContext requestContext)
		{
			if (filter.FilterType == DashboardFilterEnumType.AllValues)
			{
				builder.Append("_all");
			}
			else if (filter.FilterType == DashboardFilterEnumType.FilterEmptyValues)
			{
				builder.Append("_empty");
			}
			else if (filter.FilterType == DashboardFilterEnumType.SelectedValues)
			{
				builder.Append("_svalues");
				if (filter.SelectedValues != null && filter.SelectedValues.Count > 0)
				{
					foreach (FilterValue value in filter.SelectedValues)
					{
						builder.Append("_");
						builder.Append(value.Name == null ? "" : value.Name);
						builder.Append("_");
						builder.Append(NativeDataLayerUtility.FilterValueToString(value.Value));
					}
				}
			}
			else if (filter.FilterType == DashboardFilterEnumType.FilterByRule)
			{
				builder.Append("_rule_");
				if (filter is NumberFilter)
				{
					builder.Append("number_");
					NumberFilter nFilter = (NumberFilter)filter;
					builder.Append(GetNumberRuleName(nFilter.RuleType));
					builder.Append("_");
					builder.Append(NativeDataLayerUtility.FilterValueToString(nFilter.Value));
				}
				else if (filter is StringFilter)
				{
					builder.Append("string_");
					StringFilter sFilter = (StringFilter)filter;
					builder.Append(GetStringRuleName(sFilter.RuleType));
					builder.Append("_");
					// String rule values are lower-cased, so rules that differ only in letter case
					// share a key.
					builder.Append(NativeDataLayerUtility.FilterValueToString(sFilter.Value == null ? null : sFilter.Value.ToLowerInvariant()));
				}
				else if (filter is DateTimeFilter)
				{
					builder.Append("dtime_");
					IDateRangeSpec dFilter = (IDateRangeSpec)filter;
					// Date-time and XMLA date filters share the date serializer, differing only by
					// their "dtime_" or "xdate_" marker.
					AppendDateTimeFilterCacheKey(builder, dFilter, dataLayerContext, requestContext);
				}
				else if (filter is TimeFilter)
				{
					builder.Append("time_");
					TimeFilter tFilter = (TimeFilter)filter;
					builder.Append(GetTimeRuleName(tFilter.RuleType));
					// The range bounds are written only for a custom range that actually has one;
					// other time rules add only their rule name.
					if (tFilter.RuleType == DashboardTimeRuleType.CustomRange && tFilter.CustomTimeRange != null)
					{
						builder.Append("_");
						builder.Append(NativeDataLayerUtility.FilterValueToString(tFilter.CustomTimeRange.From));
						builder.Append("_");
						builder.Append(NativeDataLayerUtility.FilterValueToString(tFilter.CustomTimeRange.To));
					}
				}
				else if (filter is XmlaRegularFilter)
				{
					builder.Append("xmla_");
					XmlaRegularFilter xRFilter = (XmlaRegularFilter)filter;
					if (xRFilter.FilterRule != null)
					{
						if (xRFilter.FilterRule is XmlaStringFilterRule)
						{
							XmlaStringFilterRule sFilterRule = (XmlaStringFilterRule)xRFilter.FilterRule;
							builder.Append("str_");
							builder.Append(GetStringRuleName(sFilterRule.RuleType));
							builder.Append("_");
							builder.Append(NativeDataLayerUtility.FilterValueToString(sFilterRule.Value == null ? null : sFilterRule.Value.ToLowerInvariant()));
						}
						else if (xRFilter.FilterRule is XmlaNumberFilterRule)
						{
							builder.Append("num_");
							XmlaNumberFilterRule nFilterRule = (XmlaNumberFilterRule)xRFilter.FilterRule;
							builder.Append(GetNumberRuleName(nFilterRule.RuleType));
							builder.Append("_");
							builder.Append(NativeDataLayerUtility.FilterValueToString(nFilterRule.Value));
						}
						else
						{
							// An unknown XMLA rule class logs an error and adds only "xmla_" to
							// the key.
							logger.Error("Invalid XMLA filter rule {}", xRFilter.FilterRule);
						}
					}
				}
				else if (filter is XmlaDateFilter)
				{
					builder.Append("xdate_");
					IDateRangeSpec dFilter = (IDateRangeSpec)filter;
					AppendDateTimeFilterCacheKey(builder, dFilter, dataLayerContext, requestContext);
				}
				else
				{
					logger.Error("Invalid filter type {}", filter);
				}
			}
		}

		/// <summary>
		/// Writes the rule name, then today's date and the include-today flag for relative rules,
		/// the bounds for a custom range, or relation, count, period and optional include-today for
		/// a custom rule. Keys for relative rules therefore change when the date returned by
		/// DataLayerUtility.GetToday changes.
		/// </summary>
		static void AppendDateTimeFilterCacheKey(StringBuilder builder, IDateRangeSpec dtFilter, IDataLayerContext dataLayerContext, RequestContext requestContext)
		{
			DashboardDateRuleType ruleType = dtFilter.RuleType;
			string ruleTypeName = DashboardEnumSerialization.WriteDateRuleType(ruleType);
			builder.Append(ruleTypeName);
			// AllTime, None and CustomRange do not depend on the current day, so only the other
			// rules get the date.
			if (ruleType != DashboardDateRuleType.AllTime && ruleType != DashboardDateRuleType.None && ruleType != DashboardDateRuleType.CustomRange)
			{
				DateTime today = DataLayerUtility.GetToday(dataLayerContext, requestContext);
				string todayStr = NativeDataLayerUtility.FormatDate(today);
				builder.Append("_"); builder.Append(todayStr);
				// A custom rule carries its own optional include-today value, written further
				// down, so the filter-level flag is skipped for it.
				if (ruleType != DashboardDateRuleType.CustomRule)
				{
					builder.Append(dtFilter.IncludeToday ? "_T_" : "_F_");
				}
			}
			if (ruleType == DashboardDateRuleType.CustomRange)
			{
				if (dtFilter.CustomDateRange != null)
				{
					builder.Append("_");
					builder.Append(NativeDataLayerUtility.FilterValueToString(dtFilter.CustomDateRange.From));
					builder.Append("_");
					builder.Append(NativeDataLayerUtility.FilterValueToString(dtFilter.CustomDateRange.To));
				}
			}
			else if (ruleType == DashboardDateRuleType.CustomRule)
			{
				DateRule rule = dtFilter.CustomRule;
				if (rule != null)
				{
					builder.Append("_");
					builder.Append(DashboardEnumSerialization.WritePeriodRelation(rule.Relation));
					// A count of 0 or less is not written, so such rules are keyed by relation and
					// period only.
					if (rule.Count > 0)
					{
						builder.Append("_");
						builder.Append(rule.Count.ToString() ?? "");
					}
					builder.Append("_");
					builder.Append(DashboardEnumSerialization.WritePeriodType(rule.Period));
					if (!NativeNullableUtility.IsNull(rule.IncludeToday))
					{
						builder.Append("_");
						builder.Append(NativeNullableUtility.UnwrapBool(rule.IncludeToday) ? "_T_" : "_F_");
					}
				}
			}
		}

		/// <summary>
		/// Only date-time settings add content after "st:"; any other settings type adds just that
		/// marker.
		/// </summary>
		static void AppendFieldSettingsCacheKey(FieldSettings settings, StringBuilder builder)
		{
			builder.Append("st:");
			if (settings is DateTimeFieldSettings)
			{
				DateTimeFieldSettings fa = (DateTimeFieldSettings)settings;
				builder.Append("fy:");
				builder.Append(NativeDataLayerUtility.IntToString(fa.DateFiscalYearStartMonth));
				builder.Append("_tz:");
				builder.Append(fa.DisplayInLocalTimeZone ? "t" : "f");
				// The week flag is written only when enabled, so a disabled week level is keyed
				// the same as older settings without the flag.
				if (fa.WeekLevelEnabled)
				{
					builder.Append("_week:t");
				}
			}
		}

		/// <summary>
		/// Number formats write their type, the currency symbol (currency only), decimal digits,
		/// M/K format, grouping, negative format and chart-label flags in a fixed order. Date
		/// formats write their pattern or "_". The locale is appended for any formatting that has
		/// one.
		/// </summary>
		static void AppendFormattingCacheKey(FormattingSpec formatting, StringBuilder builder)
		{
			builder.Append("fmt:");
			if (formatting is NumberFormattingSpec)
			{
				builder.Append("n_");
				NumberFormattingSpec nFormat = (NumberFormattingSpec)formatting;
				builder.Append(GetFormattingTypeName(nFormat.FormatType));
				builder.Append("_");

				if (nFormat.FormatType == DashboardNumberFormattingType.Currency)
				{
					// An empty or null symbol is written as "_" so the decimal digits that follow
					// do not join the previous segment.
					builder.Append(string.IsNullOrEmpty(nFormat.CurrencySymbol) ? "_" : nFormat.CurrencySymbol);
				}

				builder.Append(NativeDataLayerUtility.IntToString(nFormat.DecimalDigits));
				builder.Append(DashboardEnumSerialization.WriteMKFormattingType(nFormat.MKFormat));
				builder.Append(nFormat.ShowGroupingSeparator ? "T" : "F");
				builder.Append(GetNegativeFormatTypeName(nFormat.NegativeFormat));
				builder.Append(nFormat.ShowDataLabelsInChart ? "T" : "F");

			}
			else if (formatting is DateFormattingSpec)
			{
				builder.Append("d_");
				DateFormattingSpec dFormat = (DateFormattingSpec)formatting;
				builder.Append(string.IsNullOrEmpty(dFormat.DateFormat) ? "_" : dFormat.DateFormat);
			}
			if (formatting != null && formatting.Locale != null)
			{
				builder.Append("_locale_");
				builder.Append(formatting.Locale);
			}
		}

		/// <summary>
		/// Writes the minimum and maximum bounds, then each rule definition as "rule&lt;i&gt;_"
		/// followed by its JSON, so rule order and every serialized rule property affect the key.
		/// </summary>
		static void AppendConditionalFormattingCacheKey(ConditionalFormattingSpec formatting, StringBuilder builder)
		{
			builder.Append("cfmt:min:");
			AppendBound(formatting.Minimum, builder);
			builder.Append("_max:");
			AppendBound(formatting.Maximum, builder);
			if (formatting.Definitions != null)
			{
				builder.Append("_definitions:");
				for (int i = 0; i < formatting.Definitions.Count; i++)
				{
					ConditionalFormattingRuleDefinition cfrd = (ConditionalFormattingRuleDefinition)formatting.Definitions[i];
					builder.Append("rule" + i);
					builder.Append("_");
					string serializedRuleDefinition = NativeDataLayerUtility.SerializeToJson(cfrd.ToJson(), null);
					builder.Append(serializedRuleDefinition);
				}
			}
		}

		/// <summary>
		/// A null bound or a numeric bound without a value writes "n"; highest and lowest write "h"
		/// and "l"; numbers are formatted with FormatDecimal. Any other ValueType writes nothing.
		/// </summary>
		static void AppendBound(Bound bound, StringBuilder builder)
		{
			if (bound == null)
			{
				builder.Append("n");
			}
			else
			{
				switch (bound.ValueType)
				{
					case DashboardBoundValueType.HighestValue: builder.Append("h"); break;
					case DashboardBoundValueType.LowestValue: builder.Append("l"); break;
					case DashboardBoundValueType.NumberValue:
						{
							double? value = bound.Value;
							if (NativeDataLayerUtility.IsNullDouble(value))
							{
								builder.Append("n");
							}
							else
							{
								builder.Append(NativeDataLayerUtility.FormatDecimal(NativeDataLayerUtility.UnwrapDouble(value), 0, 2));
							}
							break;
						}

				}
			}
		}

		/// <summary>
		/// Empty and unknown negative formats both map to "_".
		/// </summary>
		static string GetNegativeFormatTypeName(DashboardNegativeFormatType type)
		{
			switch (type)
			{
				case DashboardNegativeFormatType.Empty: return "_";
				case DashboardNegativeFormatType.MinusSign: return "-";
				case DashboardNegativeFormatType.Parenthesis: return "()";
				default: return "_";
			}
		}

		/// <summary>
		/// None and unknown format types both map to "_", so they share a key.
		/// </summary>
		static string GetFormattingTypeName(DashboardNumberFormattingType type)
		{
			switch (type)
			{
				case DashboardNumberFormattingType.Currency: return "c";
				case DashboardNumberFormattingType.None: return "_";
				case DashboardNumberFormattingType.Number: return "n";
				case DashboardNumberFormattingType.Percent: return "%";
				default: return "_";
			}
		}

		/// <summary>
		/// Unknown data types log an error and write "?", so all unknown types share one code.
		/// </summary>
		static string GetTypeName(DashboardDataType type)
		{
			switch (type)
			{
				case DashboardDataType.Date: return "date";
				case DashboardDataType.DateTime: return "datetime";
				case DashboardDataType.Time: return "time";
				case DashboardDataType.Number: return "number";
				case DashboardDataType.String: return "string";
				default:
					logger.Error("Unexpected data type {}", type);
					return "?";
			}
		}

		/// <summary>
		/// Unknown operators write an empty string without logging.
		/// </summary>
		static string GetOperatorName(DashboardGlobalFilterBindingOperatorType value)
		{
			switch (value)
			{
				case DashboardGlobalFilterBindingOperatorType.Between: return "BW";
				case DashboardGlobalFilterBindingOperatorType.Contains: return "CT";
				case DashboardGlobalFilterBindingOperatorType.Equals: return "EQ";

				default: return "";
			}
		}

		/// <summary>
		/// Unknown sorting values log an error and write "?".
		/// </summary>
		static string GetSortingName(DashboardSortingType sorting)
		{
			switch (sorting)
			{
				case DashboardSortingType.Asc: return "asc";
				case DashboardSortingType.Desc: return "desc";
				case DashboardSortingType.None: return "nsort";

				default:
					logger.Error("Unexpected sorting type {}", sorting);
					return "?";
			}
		}

		/// <summary>
		/// Short codes keep rule names compact in the key; unknown rules log an error and write
		/// "?".
		/// </summary>
		static string GetNumberRuleName(DashboardNumberRuleType rule)
		{
			switch (rule)
			{
				case DashboardNumberRuleType.AboveAverage: return "aavg";
				case DashboardNumberRuleType.AboveEqualsValue: return "aev";
				case DashboardNumberRuleType.AboveValue: return "av";
				case DashboardNumberRuleType.BelowAverage: return "bavg";
				case DashboardNumberRuleType.BelowEqualsValue: return "bev";
				case DashboardNumberRuleType.BelowValue: return "bv";
				case DashboardNumberRuleType.BottomItems: return "bi";
				case DashboardNumberRuleType.BottomPercent: return "bp";
				case DashboardNumberRuleType.TopItems: return "ti";
				case DashboardNumberRuleType.TopPercent: return "tp";
				case DashboardNumberRuleType.None: return "none";
				default:
					logger.Error("Invalid number rule type {}", rule);
					return "?";
			}
		}

		/// <summary>
		/// Shared by tabular string filters and XMLA string rules, so equal rules get the same code
		/// in both.
		/// </summary>
		static string GetStringRuleName(DashboardStringRuleType rule)
		{
			switch (rule)
			{
				case DashboardStringRuleType.Contains: return "cnt";
				case DashboardStringRuleType.EndsWith: return "ew";
				case DashboardStringRuleType.Equals: return "eq";
				case DashboardStringRuleType.NotContains: return "nc";
				case DashboardStringRuleType.NotEquals: return "ne";
				case DashboardStringRuleType.StartsWith: return "sw";
				case DashboardStringRuleType.None: return "nn";
				default:
					logger.Error("Invalid string rule type {}", rule);
					return "?";
			}
		}

		/// <summary>
		/// Only AllTime, CustomRange and None have codes; any other time rule logs an error and
		/// writes "?".
		/// </summary>
		static string GetTimeRuleName(DashboardTimeRuleType rule)
		{
			switch (rule)
			{
				case DashboardTimeRuleType.AllTime: return "all";
				case DashboardTimeRuleType.CustomRange: return "cr";
				case DashboardTimeRuleType.None: return "none";
				default:
					logger.Error("Invalid time rule type {}", rule);
					return "?";
			}
		}

		/// <summary>
		/// Joins the strings with "_" and writes nothing for a null or empty list, so both give the
		/// same output.
		/// </summary>
		static void AppendStringListCacheKey(List<string> list, StringBuilder builder)
		{
			if (list == null || list.Count == 0)
			{
				return;
			}

			bool first = true;
			foreach (string s in list)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append("_");
				}
				builder.Append(s);
			}
		}

		/// <summary>
		/// Same joining rule as for strings, using each member's unique name.
		/// </summary>
		static void AppendXmlaMemberListCacheKey(List<XmlaMember> list, StringBuilder builder)
		{
			if (list == null || list.Count == 0)
			{
				return;
			}

			bool first = true;
			foreach (XmlaMember m in list)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append("_");
				}
				builder.Append(m.UniqueName);
			}
		}

		/// <summary>
		/// The codes are case-sensitive: Minute/Month and Week/Semester differ only by letter case.
		/// </summary>
		static string GetDateAggregationName(DashboardDateAggregationType aggType)
		{
			switch (aggType)
			{
				case DashboardDateAggregationType.Minute: return "mm";
				case DashboardDateAggregationType.Hour: return "hh";
				case DashboardDateAggregationType.Day: return "dd";
				case DashboardDateAggregationType.Week: return "ww";
				case DashboardDateAggregationType.Month: return "MM";
				case DashboardDateAggregationType.Quarter: return "QQ";
				case DashboardDateAggregationType.Semester: return "WW";
				case DashboardDateAggregationType.Year: return "yy";
				default:
					logger.Error("Invalid date aggregation type {}", aggType);
					return "?";
			}
		}

		/// <summary>
		/// Unknown aggregations log an error and write "?".
		/// </summary>
		static string GetAggregationName(DashboardAggregationType aggType)
		{
			switch (aggType)
			{
				case DashboardAggregationType.Auto: return "au";
				case DashboardAggregationType.Avg: return "a";
				case DashboardAggregationType.CountDistinct: return "cd";
				case DashboardAggregationType.CountNonEmpty: return "cne";
				case DashboardAggregationType.CountRows: return "c";
				case DashboardAggregationType.Max: return "ma";
				case DashboardAggregationType.Min: return "mi";
				case DashboardAggregationType.StDev: return "sd";
				case DashboardAggregationType.Sum: return "s";
				case DashboardAggregationType.Variance: return "v";
				default:
					logger.Error("Invalid aggregation type {}", aggType);
					return "?";
			}
		}

		/// <summary>
		/// Convenience overload that serializes every key, skipping none.
		/// </summary>
		public static string GetCacheKey(Dictionary<string, object> dictionary)
		{
			return GetCacheKey(dictionary, null);
		}

		/// <summary>
		/// Sorts the keys case-insensitively before writing, so insertion order does not matter;
		/// for example {b:2, A:1} gives "A:1_b:2". Null values write "&lt;null&gt;", and a null or
		/// empty dictionary gives "". Keys in skipKeyList are removed before sorting.
		/// </summary>
		public static string GetCacheKey(Dictionary<string, object> dictionary, CPList skipKeyList)
		{
			if (dictionary == null || dictionary.Count == 0)
			{
				return "";
			}

			StringBuilder builder = new StringBuilder();
			CPList keyList = NativeDataLayerUtility.GetKeysList(dictionary);
			// skip these keys eg. providerId is used in the name of the caches
			if (skipKeyList != null)
			{
				keyList.RemoveAllInList(skipKeyList);
			}

			NativeDataLayerUtility.SortList(keyList, (object a, object b) => NativeDataLayerUtility.CompareLiteralCaseInsensitive((string)a, (string)b));
			int count = keyList.Count;
			for (int i = 0; i < count; i++)
			{
				string key = (string)keyList[i];

				if (i > 0)
				{
					builder.Append("_");
				}

				// Values are read by the sorted key names, which come from this same dictionary,
				// so every lookup finds its entry.
				object value = dictionary[key];

				// append key
				builder.Append(key);
				builder.Append(":");

				// append value
				builder.Append(value == null ? "<null>" : ValueToString(value));
			}

			return NativeDataLayerUtility.GetStringFromBuilder(builder);
		}

		/// <summary>
		/// Model objects are converted with ToJson and passed back through this method.
		/// Dictionaries become JSON, DateTime values are formatted, and string lists are written as
		/// "[a,b]". Anything else uses ToString, and null gives "&lt;null&gt;".
		/// </summary>
		static string ValueToString(object value)
		{
			if (value is IDashboardModelObject)
			{
				return ValueToString(((IDashboardModelObject)value).ToJson());
			}
			else if (value is Dictionary<string, object>)
			{
				string jsonValue = NativeDataLayerUtility.SerializeToJson((Dictionary<string, object>)value, (ReportPlusError error) =>
				{
					logger.Error("Failed to serialize to JSON in the cache key generation: {}", error);
				});
				// When serialization fails and returns null, control falls through to
				// value.ToString() below instead of returning.
				if (jsonValue != null)
				{
					return jsonValue;
				}
			}
			else if (value is DateTime)
			{
				return NativeDataLayerUtility.FormatDateTime((DateTime)value);
			}
			else if (NativeDataLayerUtility.IsStringList(value))
			{
				List<string> list = (List<string>)value;
				int count = list.Count;
				StringBuilder builder = new StringBuilder();
				builder.Append("[");
				for (int i = 0; i < count; i++)
				{
					if (i > 0)
					{
						builder.Append(",");
					}
					builder.Append(list[i]);
				}
				builder.Append("]");
				return NativeDataLayerUtility.GetStringFromBuilder(builder);
			}

			if (value != null)
			{
				return value.ToString();
			}
			else
			{
				return "<null>";
			}
		}

		static string BoolToString(bool value)
		{
			return value ? "T" : "F";
		}

		/// <summary>
		/// Returns null for a null expression. An expression calling now() is prefixed with the
		/// current UTC time in Unix milliseconds, so its key differs on almost every call, while
		/// today() gets the UTC day's milliseconds and changes once a day.
		/// </summary>
		static string CacheKeyForExpression(string expression, IDataLayerContext dataLayerContext, RequestContext requestContext)
		{
			if (expression == null)
			{
				return null;
			}
			else
			{
				// Only the lower-cased copy is matched; the key keeps the expression in its
				// original case.
				string expression_ = NativeStringUtility.ToLowerInvariant(expression);
				if (nowExprRegex.Matches(expression_).Count > 0)
				{
					expression = "(" + NativeDateUtility.ToUnixTimeMillis(dataLayerContext.DateTime.UtcNow) + ")" + expression;
				}
				else if (todayExprRegex.Matches(expression_).Count > 0)
				{
					expression = "(" + NativeDateUtility.ToUnixTimeMillis(dataLayerContext.DateTime.UtcToday) + ")" + expression;
				}

				// Expressions that use the user's time zone get it as a prefix, so users in
				// different time zones never share a key. This step is skipped when requestContext
				// is null.
				if (requestContext != null && NativeStringUtility.Contains(NativeStringUtility.ToLowerInvariant(expression), "currenttimezone"))
				{
					return "(" + requestContext.UserTimeZone + ")" + expression;
				}

				return expression;
			}
		}
		#endregion util
	}
}
