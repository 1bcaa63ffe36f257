/*
 * Combines several sub-providers into one XMLA-style provider, with the sub-providers grouped
 * under a key that is chosen per data source item. Dimension, hierarchy, level, measure, schema
 * and search requests go to each sub-provider of the item's group in list order, one after the
 * other. The results are merged, and the handler is called once after the last one succeeds.
 * Capability and aggregation questions go to the sub-provider named in the item's "Subprovider"
 * property or to the one that owns the field. LoadData splits the requested fields and filters by
 * owning sub-provider. With one owner it sends a single widget request. With several, it joins
 * each extra sub-provider to a main table on foreign key and id fields through
 * CompositeDataSourceBuilder, then copies the resulting dataset into the loader. The first
 * sub-provider of a group is treated as the main ("insights") provider throughout.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    /// <summary>
    /// Subclasses can override GetSubProvidersGroup to pick a group per item and
    /// PreProcessLoadDataRequest to adjust or cancel a load; everything else is shared composition
    /// logic.
    /// </summary>
    public abstract class BaseXmlaPretenderProvider : MoreBasicXmlaPretenderProvider
    {
        /// <summary>
        /// Takes ready-made group maps: group key to a CPList of IComposableXmlaPretender, and
        /// group key to that group's date field name.
        /// </summary>
        public BaseXmlaPretenderProvider(Api.IMetadataProvider metadataProvider, String providerKey, CPDictionary subProvidersByGroup, CPDictionary dateFieldNameByGroup,
            bool dateFilterPassedInParams) : 
            base(providerKey, metadataProvider)
        {
            this.subProvidersByGroup = subProvidersByGroup;
            this.dateFieldNameByGroup = dateFieldNameByGroup;
            this.dateFilterPassedInParams = dateFilterPassedInParams;
            // Built once from every group, so SubProviderImpl can find a sub-provider by entity
            // name whatever group the current item uses.
            subProvidersByName = CreateSubProvidersByName(this.subProvidersByGroup);
        }

        /// <summary>
        /// Flattens every group's list into one entity-name index; each element must be an
        /// IComposableXmlaPretender or the cast throws.
        /// </summary>
        private static CPDictionary CreateSubProvidersByName(CPDictionary subProvidersByRoot)
        {
            var result = new CPDictionary();
            foreach (CPList subProviders in subProvidersByRoot.Values)
            {
                for (int i = 0; i < subProviders.Count; i++)
                {
                    IComposableXmlaPretender subProvider = (IComposableXmlaPretender)subProviders[i];
                    result[subProvider.EntityName] = subProvider;
                }
            }
            return result;
        }

        /// <summary>
        /// Single-group form: the list and the date field name are stored under DEFAULT_GROUP,
        /// which matches the default GetSubProvidersGroup.
        /// </summary>
        public BaseXmlaPretenderProvider(Api.IMetadataProvider metadataProvider, String providerKey, CPList subProviders, string dateFieldName,
            bool dateFilterPassedInParams) : 
            this(metadataProvider, providerKey, CreateSubProvidersByDefaultRoot(subProviders), CreateDateFieldNameByDefaultRoot(dateFieldName), dateFilterPassedInParams)
        {}

        private static CPDictionary CreateSubProvidersByDefaultRoot(CPList subProviders)
        {
            var result = new CPDictionary();
            result[DEFAULT_GROUP] = subProviders;
            return result;
        }

        /// <summary>
        /// A null date field name stores no entry, so date lookups for the default group find
        /// nothing and no filter is treated as the date filter.
        /// </summary>
        private static CPDictionary CreateDateFieldNameByDefaultRoot(string dateFieldName)
        {
            var result = new CPDictionary();
            if (dateFieldName != null)
                result[DEFAULT_GROUP] = dateFieldName;
            return result;
        }

        /// <summary>
        /// Every item maps to DEFAULT_GROUP here; a subclass built with the dictionary constructor
        /// and other group keys must override this so lookups hit an existing group.
        /// </summary>
        protected virtual string GetSubProvidersGroup(BaseDataSourceItem dsi)
        {
            return DEFAULT_GROUP;
        }

        /// <summary>
        /// Callers index into the returned list directly, so the item's group is expected to hold
        /// at least one sub-provider.
        /// </summary>
        protected CPList GetSubProviders(Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem dsi)
        {
            string subProvidersGroup = GetSubProvidersGroup(dsi);
            return (CPList)subProvidersByGroup[subProvidersGroup];
        }

        /// <summary>
        /// Returns entity names in the group's list order; LoadData and RequiresId intersect this
        /// with the owning providers to pick the main table.
        /// </summary>
        private CPList GetSubProvidersNames(BaseDataSourceItem dsi)
        {
            CPList result = new CPList();
            CPList subProviders = GetSubProviders(dsi);
            for (int i = 0; i < subProviders.Count; i++)
            {
                IComposableXmlaPretender subProvider = (IComposableXmlaPretender)subProviders[i];
                result.Add(subProvider.EntityName);
            }
            return result;
        }

        /// <summary>
        /// Position 0 of the group list defines the main provider; sets, data-spec initialization
        /// and the non-aggregatable measure checks all use it.
        /// </summary>
        protected IComposableXmlaPretender GetInsightsDataProvider(Infragistics.ReportPlus.DashboardModel.BaseDataSourceItem dsi)
        {
            CPList subProviders = GetSubProviders(dsi);
            return (IComposableXmlaPretender)subProviders[0];
        }

        protected String GetDateFieldName(BaseDataSourceItem dsi)
        {
            string subProvidersGroup = GetSubProvidersGroup(dsi);
            return (string)dateFieldNameByGroup.Get(subProvidersGroup);
        }

        /// <summary>
        /// Starts the chain at index 0 with an empty accumulator; the returned TaskHandle is new
        /// and is not linked to the sub-provider calls.
        /// </summary>
        public override Api.TaskHandle GetDimensions(IDataLayerContext context, Api.BaseXmlaEditorRequest request, bool skipCache, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			List<Infragistics.ReportPlus.DashboardModel.XmlaDimension> result = new List<Infragistics.ReportPlus.DashboardModel.XmlaDimension>();
			GetSubProviderDimensions(0, request, result, context, skipCache, handler, errorHandler);
            return new Api.TaskHandle();
        }

        /// <summary>
        /// Each step calls the next sub-provider only from the previous one's success callback.
        /// With sub-providers A, B and C, the handler gets A's, then B's, then C's dimensions in
        /// one list. The error handler is passed through unchanged, so the first failure ends the
        /// chain and the success handler is never called.
        /// </summary>
        private void GetSubProviderDimensions(int index, Api.BaseXmlaEditorRequest request, List<XmlaDimension> list, IDataLayerContext context, bool skipCache, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            CPList subProviders = GetSubProviders(request.DataSourceItem);
            ((IComposableXmlaPretender)subProviders[index]).GetDimensions(context, request, skipCache, new DataLayerXmlaDimensionListSuccessBlock(((List<XmlaDimension> dimsAds) => {
                list.AddRange(dimsAds);
                if (index < subProviders.Count - 1)
                    GetSubProviderDimensions(index + 1, request, list, context, skipCache, handler, errorHandler);
                else
                    handler.Invoke(list);
            })), errorHandler);
        }
        /// <summary>
        /// Same chained pattern as GetDimensions, collecting hierarchies from every sub-provider in
        /// list order.
        /// </summary>
        public override Api.TaskHandle GetHierarchies(IDataLayerContext context, Api.XmlaEditorHierarchiesRequest request, bool skipCache, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			List<Infragistics.ReportPlus.DashboardModel.XmlaHierarchy> result = new List<Infragistics.ReportPlus.DashboardModel.XmlaHierarchy>();
			GetSubProviderHierarchies(0, request, result, context, skipCache, handler, errorHandler);
            return new Api.TaskHandle();
        }

        /// <summary>
        /// Appends this sub-provider's hierarchies and moves to the next index, or delivers the
        /// full list after the last one.
        /// </summary>
        private void GetSubProviderHierarchies(int index, Api.XmlaEditorHierarchiesRequest request, List<XmlaHierarchy> list, IDataLayerContext context, bool skipCache, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			CPList subProviders = GetSubProviders(request.DataSourceItem);
			((IComposableXmlaPretender)subProviders[index]).GetHierarchies(context, request, skipCache, new DataLayerXmlaHierarchyListSuccessBlock((hh =>
				{
					list.AddRange(hh);
					if (index < subProviders.Count - 1)
						GetSubProviderHierarchies(index + 1, request, list, context, skipCache, handler, errorHandler);
					else
						handler.Invoke(list);
				}
			)), errorHandler);
        }

        /// <summary>
        /// Same chained pattern, collecting hierarchy levels.
        /// </summary>
        public override Api.TaskHandle GetHierarchyLevels(IDataLayerContext context, Api.XmlaEditorHierarchyLevelsRequest request, bool skipCache, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			List<Infragistics.ReportPlus.DashboardModel.XmlaHierarchyLevel> result = new List<Infragistics.ReportPlus.DashboardModel.XmlaHierarchyLevel>();
			GetSubProviderHierarchyLevels(0, request, result, context, skipCache, handler, errorHandler);
            return new Api.TaskHandle();
        }

        /// <summary>
        /// Appends this sub-provider's levels and moves to the next index, or delivers the full
        /// list after the last one.
        /// </summary>
        private void GetSubProviderHierarchyLevels(int index, Api.XmlaEditorHierarchyLevelsRequest request, List<XmlaHierarchyLevel> list, IDataLayerContext context, bool skipCache, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			CPList subProviders = GetSubProviders(request.DataSourceItem);
			((IComposableXmlaPretender)subProviders[index]).GetHierarchyLevels(context, request, skipCache, new DataLayerXmlaLevelListSuccessBlock((hh =>
				{
					list.AddRange(hh);
					if (index < subProviders.Count - 1)
						GetSubProviderHierarchyLevels(index + 1, request, list, context, skipCache, handler, errorHandler);
					else
						handler.Invoke(list);
				}
			)), errorHandler);
        }

        /// <summary>
        /// Same chained pattern, collecting measures.
        /// </summary>
        public override Api.TaskHandle GetMeasures(IDataLayerContext context, Api.XmlaEditorMeasuresRequest request, bool skipCache, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			List<Infragistics.ReportPlus.DashboardModel.XmlaMeasure> result = new List<Infragistics.ReportPlus.DashboardModel.XmlaMeasure>();
			GetSubProviderMeasures(0, request, result, context, skipCache, handler, errorHandler);
            return new Api.TaskHandle();
        }

        /// <summary>
        /// Appends this sub-provider's measures and moves to the next index, or delivers the full
        /// list after the last one.
        /// </summary>
        private void GetSubProviderMeasures(int index, Api.XmlaEditorMeasuresRequest request, List<XmlaMeasure> list, IDataLayerContext context, bool skipCache, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			CPList subProviders = GetSubProviders(request.DataSourceItem);
			((IComposableXmlaPretender)subProviders[index]).GetMeasures(context, request, skipCache, new DataLayerXmlaMeasureListSuccessBlock((hh =>
				{
					list.AddRange(hh);
					if (index < subProviders.Count - 1)
						GetSubProviderMeasures(index + 1, request, list, context, skipCache, handler, errorHandler);
					else
						handler.Invoke(list);
				}
			)), errorHandler);
        }

        /// <summary>
        /// Builds one schema by concatenating every sub-provider's columns in list order.
        /// </summary>
        public override Api.TaskHandle GetSchema(IDataLayerContext context, ProviderSchemaRequest request, DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			List<Infragistics.ReportPlus.DataLayer.TableSchemaColumn> result = new List<TableSchemaColumn>();
			GetSchema(0, result, context, request, handler, errorHandler);
            return new Api.TaskHandle();
        }

        /// <summary>
        /// Casts to ITableDataProvider instead of IComposableXmlaPretender, so every sub-provider
        /// in the group must also implement that interface.
        /// </summary>
        private void GetSchema(int subProviderIndex, List<TableSchemaColumn> schema, IDataLayerContext context, ProviderSchemaRequest request, DataLayerSchemaSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            CPList subProviders = GetSubProviders(request.DataSourceItem);
            ((ITableDataProvider)subProviders[subProviderIndex]).GetSchema(context, request, new DataLayerSchemaSuccessBlock(((List<TableSchemaColumn> r) =>
            {
                schema.AddRange(r);
                if (subProviderIndex < subProviders.Count - 1)
                    GetSchema(subProviderIndex + 1, schema, context, request, handler, errorHandler);
                else
                    handler.Invoke(schema);
            }
            )), errorHandler);
        }

        /// <summary>
        /// Sets come only from the main provider; the other sub-providers are not asked.
        /// </summary>
        public override Api.TaskHandle GetSets(IDataLayerContext context, Api.XmlaEditorSetsRequest request, bool skipCache, DataLayerXmlaSetListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
			return GetInsightsDataProvider(request.DataSourceItem).GetSets(context, request, skipCache, handler, errorHandler);
        }

        /// <summary>
        /// Without a Subprovider property the item refers to the composite itself, and column
        /// selection is reported as supported.
        /// </summary>
        public override bool IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            string subProviderName = (string)dsItem.Properties.GetObjectValue(SUBPROVIDER_PROPERTY);
            if (subProviderName == null)
                return true;
            return SubProviderImpl(subProviderName).IsColumnSelectionSupported(ds, dsItem);
        }

        /// <summary>
        /// Looks up by entity name across all groups; the name comes from the item's Subprovider
        /// property or from SubProviderForField.
        /// </summary>
        protected IComposableXmlaPretender SubProviderImpl(string name)
        {
            return (IComposableXmlaPretender)subProvidersByName.Get(name);
        }

        /// <summary>
        /// The composite item itself reports distinct as unsupported; a targeted item defers to its
        /// sub-provider.
        /// </summary>
        public override bool IsDistinctSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field)
        {
            string subProviderName = (string)dsItem.Properties.GetObjectValue(SUBPROVIDER_PROPERTY);
            if (subProviderName == null)
                return false;
            return SubProviderImpl(subProviderName).IsDistinctSupported(ds, dsItem, field);
        }

        /// <summary>
        /// Same rule as IsDistinctSupported: false for the composite item, otherwise the
        /// sub-provider decides.
        /// </summary>
        public override bool IsDistinctWithAdditionalFieldsSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            string subProviderName = (string)dsItem.Properties.GetObjectValue(SUBPROVIDER_PROPERTY);
            if (subProviderName == null)
                return false;
            return SubProviderImpl(subProviderName).IsDistinctWithAdditionalFieldsSupported(ds, dsItem);
        }

        /// <summary>
        /// Filters are allowed on the composite item; a targeted item defers to its sub-provider.
        /// </summary>
        public override bool IsFilterSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field, Filter filter)
        {
            string subProviderName = (string)dsItem.Properties.GetObjectValue(SUBPROVIDER_PROPERTY);
            if (subProviderName == null)
                return true;
            return SubProviderImpl(subProviderName).IsFilterSupported(ds, dsItem, field, filter);
        }

        /// <summary>
        /// The first sub-provider in list order whose OwnsField accepts the name wins, so with
        /// overlapping ownership the earlier one in the group takes the field.
        /// </summary>
        protected String SubProviderForField(BaseDataSourceItem dsi, String fieldName, DataLayerErrorBlock errorHandler)
        {
            CPList subProviders = GetSubProviders(dsi);
            for (int i = 0; i < subProviders.Count; i++)
            {
                IComposableXmlaPretender subProvider = (IComposableXmlaPretender)subProviders[i];
                if (subProvider.OwnsField(fieldName))
                {
                    return subProvider.EntityName;
                }
            }
            // A null handler lets callers probe ownership quietly; with a handler the failure is
            // reported and null still returned.
            if (errorHandler != null)
            {
                errorHandler.Invoke(new ReportPlusError("Uknown field " + fieldName));
            }
            return null;
        }

        /// <summary>
        /// Merges each sub-provider's search result dictionary into one before calling the handler.
        /// </summary>
        public override Api.TaskHandle SearchDimensionElements(IDataLayerContext context, Api.XmlaEditorSearchRequest request, bool skipCache, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            CPDictionary result = new CPDictionary();
            SearchSubProviderDimensionElements(0, result, context, request, skipCache, handler, errorHandler);
            return new Api.TaskHandle();
        }

        private void SearchSubProviderDimensionElements(int index, CPDictionary result, IDataLayerContext context, Api.XmlaEditorSearchRequest request, bool skipCache, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            CPList subProviders = GetSubProviders(request.DataSourceItem);
            ((IComposableXmlaPretender)subProviders[index]).SearchDimensionElements(context, request, skipCache, new DataLayerObjectSuccessBlock((r =>
            {
                // Each sub-provider's result must be a CPDictionary; it is merged into the shared
                // result before the next sub-provider is asked.
                result.AddAll((CPDictionary)r);
                if (index < subProviders.Count - 1)
                {
                    SearchSubProviderDimensionElements(index + 1, result, context, request, skipCache, handler, errorHandler);
                }
                else
                {
                    handler.Invoke(result);
                }
            })), errorHandler);
        }

        /// <summary>
        /// Only a main provider that also implements IXmlaDataServicePretender prepares the spec;
        /// otherwise the handler is called at once.
        /// </summary>
        public override Api.TaskHandle InitializeDataSpec(IDataLayerContext context, RequestContext requestContext, XmlaDataSpec xmlaSpec, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            IComposableXmlaPretender insightsDataProvider = GetInsightsDataProvider(xmlaSpec.DataSourceItem);
            if (insightsDataProvider is IXmlaDataServicePretender)
                return ((IXmlaDataServicePretender)insightsDataProvider).InitializeDataSpec(context, requestContext, xmlaSpec, handler, errorHandler);
            handler.Invoke();
            return new Api.TaskHandle();
        }

        public override Api.TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            errorHandler.Invoke(new ReportPlusError("Not implemented"));
            return new Api.TaskHandle();
        }

        public override Api.TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Items carrying a Subprovider property, such as the ones this method builds below for
            // its sub-requests, are sent straight to that sub-provider with no splitting.
            string recursive = (string)request.DataSourceItem.Properties.GetObjectValue(SUBPROVIDER_PROPERTY);
            if (recursive != null)
                return SubProviderImpl(recursive).LoadData(context, request, loader, handler, errorHandler);

            // Makes sure FieldsByOwningProvider and the filter lookups get a list to iterate.
            if (request.SelectedFields == null)
                request.SelectedFields = new List<Field>();
            // A null result from the hook stops loading without calling either handler here.
            request = PreProcessLoadDataRequest(context, request, loader, errorHandler);
            if (request == null)
                return new Api.TaskHandle();
            // Null means some selected field has no owner; SubProviderForField has already
            // reported it.
            CPDictionary subProviderFields = FieldsByOwningProvider(request.DataSourceItem,
                    request.SelectedFields, errorHandler);
            if (subProviderFields == null)
                return new Api.TaskHandle();

            // Copies each filter onto a selected field of the same name before hidden filter-only
            // fields are added below.
            FixFilterInSelectedFields(request);

            // Checked before filters are added, so a request with only filters and no selected
            // fields is rejected.
            if (subProviderFields.Count == 0)
            {
                errorHandler.Invoke(new ReportPlusError("No data has been requested"));
                return new Api.TaskHandle();
            }
            // A filter on a field that is not selected is added as a hidden field to its owning
            // provider, so the sub-request can still apply it. When dateFilterPassedInParams is
            // set, the group's date field is skipped because the date travels in the item
            // parameters instead.
            foreach (Field filter in request.Filters)
            {
                if (DashboardModelUtils.GetField(request.SelectedFields, filter.FieldName) == null)
                {
                    String dateFieldName = GetDateFieldName(request.DataSourceItem);
                    if (!dateFilterPassedInParams || dateFieldName != filter.FieldName)
                    {
                        // The hidden field is rebuilt from the filter's JSON, so the filter object
                        // itself is not changed.
                        var fie = new Field(filter.ToJson());
                        fie.IsHidden = true; // don't show it to the user
                        String owningProvider = SubProviderForField(request.DataSourceItem, filter.FieldName, errorHandler);
                        if (!subProviderFields.ContainsKey(owningProvider))
                        {
                            subProviderFields[owningProvider] = new List<Field>();
                        }
                        ((List<Field>)subProviderFields[owningProvider]).Add(fie);
                    }
                }
            }


            IComposableXmlaPretender insightsDataProvider = GetInsightsDataProvider(request.DataSourceItem);
            RequestContext requestContext = request.RequestContext;
            // With one owning provider there is nothing to join: a single synthetic widget request
            // targets that provider.
            if (subProviderFields.Count == 1)
            {
                string subProvider = (string)NativeDictionaryUtility.GetKeys(subProviderFields)[0];
                // Copied through JSON so that removing parameters and setting the property do not
                // touch the request's own item.
                DataSourceItem dsi = new DataSourceItem(request.DataSourceItem.ToJson());
                // If only a subProvider other than the main table has been requested then we don't need the filter or date.
                if (subProvider != insightsDataProvider.EntityName && dateFilterPassedInParams)
                {
                    dsi.Parameters.RemoveKey(XmlaPretenderUtils.START_DATE);
                    dsi.Parameters.RemoveKey(XmlaPretenderUtils.END_DATE);
                }
                // Marks the copy so that, when the data layer sends it back to this provider, the
                // check at the top of LoadData routes it directly to the sub-provider.
                dsi.Properties.SetObjectValue(SUBPROVIDER_PROPERTY, subProvider);

                WidgetContext subContext = new WidgetContext();
                subContext.DataSources = request.RequestContext.DataSources;
                subContext.ProgressMonitor = request.RequestContext.ProgressMonitor;
                subContext.CopyFromContext(request.RequestContext);
                Infragistics.ReportPlus.DashboardModel.TabularDataSpec dataSpec = new Infragistics.ReportPlus.DashboardModel.TabularDataSpec();
                dataSpec.Fields = (List<Field>)subProviderFields[subProvider];
                dataSpec.DataSourceItem = dsi;

                // A throwaway widget with a new id carries the sub-provider's fields and item
                // through GetWidgetDataset.
                Infragistics.ReportPlus.DashboardModel.Widget w = new Infragistics.ReportPlus.DashboardModel.Widget { DataSpec = dataSpec, Id = NativeDataLayerUtility.NewUuid() };
                WidgetDataRequest subReq = new WidgetDataRequest(w, subContext, request.CacheSettings);
                // The resulting TransformDataset is copied into the caller's loader, and that copy
                // calls the original handlers.
                return context.DataLayerService.GetWidgetDataset(context, subReq, new DataLayerTransformDatasetSuccessBlock((result =>
                    ((Engine.TransformDataset)result).Dataset.CopyToLoader(context, requestContext, loader, handler, errorHandler)
                )), errorHandler);
            }
            // Several owners: the group's names are intersected with the owning provider names,
            // and the first entry becomes the main table that every other provider joins to.
            CPList sorted = ArrayUtility.Intersect(GetSubProvidersNames(request.DataSourceItem), NativeDictionaryUtility.GetKeys(subProviderFields));
            string t = (string)sorted[0];
            // mainSubProvider supplies the foreign key field for each joined entity.
            IComposableXmlaPretender mainSubProvider = SubProviderImpl(t);
            List<Field> currentFields = (List<Field>)subProviderFields[t];
            CompositeDataSourceBuilder builder = new CompositeDataSourceBuilder();
            DataSourceItem mainTableItem = new DataSourceItem(request.DataSourceItem.ToJson());
            if (t != insightsDataProvider.EntityName)
            {
                // The main table has no filter or date, we must be discriminating by a subprovider first, so we don't need those.
                mainTableItem.Parameters = new NativeTypedDictionary();
                mainTableItem.Properties = new NativeTypedDictionary();
            }
            // The main table item is tagged so its query goes to that sub-provider.
            mainTableItem.Properties.SetObjectValue(SUBPROVIDER_PROPERTY, t);
            // The main table has no parent, so the join table and key names are null.
            builder.Join(mainTableItem, MAIN_TABLE, currentFields, null, null, null);
            List<Field> addedFieldsMainTable = new List<Field>();
            // Starts at 1 because entry 0 is already the main table.
            for (int i = 1; i < sorted.Count; i++)
            {
                String subP = (String)sorted[i];
                IComposableXmlaPretender sp = SubProviderImpl(subP);
                // No foreign key from the main table to this entity means the two cannot be
                // joined, and the whole load fails with an error.
                Field fieldInMainTable = mainSubProvider.ForeignKeyFieldForEntity(subP);
                if (fieldInMainTable == null)
                {
                    errorHandler.Invoke(new ReportPlusError("Dimensions and Measures from " + t + " and " + subP + " cannot be used together."));
                    return new Api.TaskHandle();
                }
                Field fieldInSubTable = sp.IdField();
                List<Field> subProviderFieldsList = (List<Field>)subProviderFields[subP];
                // Each flag is true when the key field is absent from its side's requested fields,
                // meaning it has to be added for the join.
                bool inMainTable = DashboardModelUtils.GetField(currentFields, fieldInMainTable.FieldName) == null;
                bool inTableTable = DashboardModelUtils.GetField(subProviderFieldsList, fieldInSubTable.FieldName) == null;
                // Joining on a key the user did not select would aggregate a non-aggregatable
                // measure of the main provider at the wrong level. So when both keys are missing,
                // the main table is the main provider, this is the first joined entity and
                // IsMoreSpecific holds, loading stops. The error names the key field the user must
                // add to rows or columns.
                if (inMainTable && inTableTable && t == insightsDataProvider.EntityName && i == 1 && IsMoreSpecific(request.DataSourceItem, subP, currentFields) && HasNonAggregatableMeasure(request.DataSourceItem, currentFields))
                {
                    ReportPlusError error = new ReportPlusError(ReportPlusErrorCode.AggregationOfNonAggregatableMeasure, "This query requires the field '" + fieldInMainTable.FieldLabel + "' to be present in either rows or columns.", null);
                    error.AddAdditionalInfo(ReportPlusError.ADDITIONAL_INFO_TUPLE_IDENTITY_FIELD_NAME, fieldInMainTable.FieldName);
                    errorHandler.Invoke(error);
                    return new Api.TaskHandle();
                }
                // Keys for the main table are collected separately and added after the loop, so
                // the checks against currentFields above see only the requested fields.
                if (inMainTable)
                {
                    addedFieldsMainTable.Add(fieldInMainTable);
                }
                // The id field is appended directly to the sub-provider's list, which the Join
                // call below receives.
                if (inTableTable)
                {
                    subProviderFieldsList.Add(fieldInSubTable);
                }
                // Joined sub-tables get empty parameters and properties, so date parameters and
                // other item properties do not reach them; only the Subprovider tag is set.
                DataSourceItem dsi = new DataSourceItem(request.DataSourceItem.ToJson());
                dsi.Parameters = new NativeTypedDictionary();
                dsi.Properties = new NativeTypedDictionary();
                dsi.Properties.SetObjectValue(SUBPROVIDER_PROPERTY, subP);
                // Each sub-table is named RVL plus its entity name and joined on main-table
                // foreign key equals sub-table id.
                builder.Join(dsi, RVL_PREFIX + subP, subProviderFieldsList, MAIN_TABLE, fieldInMainTable.FieldName,
                        fieldInSubTable.FieldName);
            }
            builder.AddMoreFields(MAIN_TABLE, addedFieldsMainTable);
            // The builder produces a dashboard model whose first widget describes the joined
            // query.
            Infragistics.ReportPlus.DashboardModel.DashboardModel dm = builder.Build();
            Infragistics.ReportPlus.DashboardModel.Widget fakeW = dm.Widgets[0];
            // The composite model's data sources are added to a copy of the request context so the
            // widget's joins can resolve them.
            WidgetContext widgetContext = WidgetContext(request);
            widgetContext.DataSources.AddRange(dm.DataSources);
            WidgetDataRequest compositeRequest = new WidgetDataRequest(fakeW, widgetContext, request.CacheSettings);
            return context.DataLayerService.GetWidgetDataset(context, compositeRequest, new DataLayerTransformDatasetSuccessBlock((result =>
                ((Engine.TransformDataset)result).Dataset.CopyToLoader(context, requestContext, loader, handler, errorHandler)
            )), errorHandler);
        }

        /// <summary>
        /// Walks the group's entity names after the main one, in list order. It returns true on
        /// reaching entityName before any earlier entity whose foreign key is among the fields, and
        /// false as soon as such a key is found. For names [Main, Region, Store], entity Store and
        /// fields holding Region's key, the result is false. If entityName is never reached, the
        /// result is true.
        /// </summary>
        bool IsMoreSpecific(BaseDataSourceItem dsi, string entityName, List<Field> fields)
        {
            IComposableXmlaPretender mainTable = GetInsightsDataProvider(dsi);
            CPList sorted = GetSubProvidersNames(dsi);
            for (int i = 1; i < sorted.Count; i++)
            {
                String subName = (String)sorted[i];
                if (subName == entityName)
                    return true;
                Field fieldInMainTable = mainTable.ForeignKeyFieldForEntity(subName);
                if (fieldInMainTable != null && DashboardModelUtils.GetField(fields, fieldInMainTable.FieldName) != null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Only the main provider's aggregation info is consulted; fields it reports no info for
        /// are ignored.
        /// </summary>
        private bool HasNonAggregatableMeasure(BaseDataSourceItem dsi, List<Field> fields)
        {
            IComposableXmlaPretender mainTable = GetInsightsDataProvider(dsi);
            foreach (Field field in fields)
            {
                var fieldInfo = mainTable.GetFieldAggregationInfo(field.FieldName);
                if (fieldInfo != null && !fieldInfo.Aggregatable)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True as soon as any non-calculated value field's owning sub-provider marks it
        /// aggregatable. Ownership lookups pass a null error handler, so unknown fields raise no
        /// error here.
        /// </summary>
        private bool HasAggregatableMeasure(BaseDataSourceItem dsi, Infragistics.ReportPlus.DashboardModel.SummarizationSpec sspec)
        {
            foreach (Infragistics.ReportPlus.DashboardModel.SummarizationValueField field in sspec.NonCalculatedValueFields)
            {
                String subProvider = SubProviderForField(dsi, field.FieldName, null);
                IComposableXmlaPretender subProviderInstance = SubProviderImpl(subProvider);
                var fieldInfo = subProviderInstance.GetFieldAggregationInfo(field.FieldName);
                if (fieldInfo != null && fieldInfo.Aggregatable)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Default hook returns the request unchanged; returning null makes LoadData stop without
        /// invoking any handler.
        /// </summary>
        protected virtual ProviderDataRequest PreProcessLoadDataRequest(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerErrorBlock errorHandler)
        {
            return request;
        }

        /// <summary>
        /// DataSources starts as a new list filled from the request, so LoadData can add the
        /// composite model's sources to it.
        /// </summary>
        private static WidgetContext WidgetContext(ProviderDataRequest request)
        {
            WidgetContext ctxt = new WidgetContext{ DataSources = new List<BaseDataSource>()};
            ctxt.DataSources.AddRange(request.RequestContext.DataSources);
            ctxt.ProgressMonitor = request.RequestContext.ProgressMonitor;
			ctxt.CopyFromContext(request.RequestContext);
            return ctxt;
        }

        /// <summary>
        /// Groups fields by owning entity name, keeping the fields' order within each list. An
        /// empty input gives an empty dictionary; any unowned field makes the whole result null.
        /// The lists are new, so callers may append to them without changing the request.
        /// </summary>
        protected CPDictionary FieldsByOwningProvider(BaseDataSourceItem dsi, List<Field> fields, DataLayerErrorBlock errorHandler)
        {
            CPDictionary result = new CPDictionary();
            foreach (Field field in fields)
            {
                String owningProvider = SubProviderForField(dsi, field.FieldName, errorHandler);
                if (owningProvider == null)
                    return null;
                List<Field> subProviderFieldsList = (List<Field>)result.Get(owningProvider);
                if (subProviderFieldsList == null)
                {
                    subProviderFieldsList = new List<Field>();
                    result[owningProvider] = subProviderFieldsList;
                }
                subProviderFieldsList.Add(field);
            }

            return result;
        }

        /// <summary>
        /// Changes the request's selected fields in place, overwriting their Filter with the filter
        /// of the same name.
        /// </summary>
        private static void FixFilterInSelectedFields(ProviderDataRequest request)
        {
            foreach (Field filter in request.Filters)
            {
                Field sf = DashboardModelUtils.GetField(request.SelectedFields, filter.FieldName);
                if (sf != null)
                    sf.Filter = filter.Filter;
            }
        }


        /// <summary>
        /// Resolves the owner silently (null error handler) and returns null when no sub-provider
        /// owns the field.
        /// </summary>
        public override FieldAggregationInfo GetFieldAggregationInfo(BaseDataSourceItem dsi, string valueFieldName)
        {
            String subProvider = SubProviderForField(dsi, valueFieldName, null);
            if (subProvider == null)
                return null;
            return SubProviderImpl(subProvider).GetFieldAggregationInfo(valueFieldName);
        }

        /// <summary>
        /// Reports a localized error and returns false when no value field is aggregatable, so no
        /// grand total is shown.
        /// </summary>
        public override bool AreTotalsSupported(BaseDataSource ds, TabularDataSpec dataSpec, List<Field> selectedFields, DataLayerErrorBlock errorHandler)
        {
            if (HasAggregatableMeasure(dataSpec.DataSourceItem, dataSpec.SummarizationSpec))
                return true;
            errorHandler.Invoke(new ReportPlusError(NativeDataLayerLocalizeUtil.LocalizeWithContext(this, "XmlaPretenderProviderNoGrandTotalToShow")));
            return false;
        }

        /// <summary>
        /// Mirrors LoadData's split but looks only at the main table and the first joined entity.
        /// It returns null when fields cannot be assigned, the main table is not the main provider,
        /// or no foreign key exists. Otherwise it returns the main provider's tuple id field, or
        /// else the join key when a non-aggregatable measure needs it; the list can be empty.
        /// </summary>
        public override List<Field> RequiresId(ProviderDataRequest request)
        {

            List<Field> fields = request.SelectedFields;
            List<Field> filters = request.Filters;
            List<Field> sf = new List<Field>();
            sf.AddRange(fields);
            // Unlike LoadData, the date field's filter is always left out here, whatever
            // dateFilterPassedInParams holds.
            String dateFieldName = GetDateFieldName(request.DataSourceItem);

            foreach (Field filter in filters)
            {
                if (DashboardModelUtils.GetField(fields, filter.FieldName) == null && filter.FieldName != dateFieldName)
                {
                    sf.Add(filter);
                }
            }
            CPDictionary subProviderFields = FieldsByOwningProvider(request.DataSourceItem, sf, null);
            if (subProviderFields == null)
                return null;

            CPList sorted = ArrayUtility.Intersect(GetSubProvidersNames(request.DataSourceItem), NativeDictionaryUtility.GetKeys(subProviderFields));
            String t = (String)sorted[0];
            IComposableXmlaPretender provider = SubProviderImpl(t);
            IComposableXmlaPretender main = GetInsightsDataProvider(request.DataSourceItem);

            if (t != main.EntityName)
            {
                return null;
            }

            List<Field> currentfields = (List<Field>)subProviderFields[t];
            Field nonAggregatableField = null;

            if (sorted.Count > 1)
            {
                String subP = (String)sorted[1];
                IComposableXmlaPretender sp = SubProviderImpl(subP);
                Field fieldInMainTable = provider.ForeignKeyFieldForEntity(subP);
                if (fieldInMainTable == null)
                    return null;
                Field fieldInSubTable = sp.IdField();
                List<Field> subProviderFieldsList = (List<Field>)subProviderFields[subP];
                bool inMainTable = DashboardModelUtils.GetField(currentfields, fieldInMainTable.FieldName) == null;
                bool inTableTable = DashboardModelUtils.GetField(subProviderFieldsList, fieldInSubTable.FieldName) == null;

                if (inMainTable && inTableTable && HasNonAggregatableMeasure(request.DataSourceItem, currentfields))
                    nonAggregatableField = fieldInMainTable;
                // The foreign key is added so RequiresTupleId sees the fields the join would
                // request; this list came from FieldsByOwningProvider, so the request is
                // unchanged.
                currentfields.Add(fieldInMainTable);
            }
            List<Field> idsRequired = new List<Field>();
            Field idInMainT = main.RequiresTupleId(currentfields);
            if (idInMainT != null)
                idsRequired.Add(idInMainT);
            else if (nonAggregatableField != null)
                idsRequired.Add(nonAggregatableField);
            return idsRequired;
        }

        /// <summary>
        /// When true, the group's date field is filtered through START_DATE and END_DATE item
        /// parameters rather than as a field filter.
        /// </summary>
        private readonly bool dateFilterPassedInParams;
        /// <summary>
        /// Key in a data source item's properties naming the sub-provider that should serve it.
        /// </summary>
        protected static readonly String SUBPROVIDER_PROPERTY = "Subprovider";
        /// <summary>
        /// Prefix of the table names given to joined sub-providers inside the composite model.
        /// </summary>
        private const String RVL_PREFIX = "RVL";
        /// <summary>
        /// Name of the table every joined sub-table links back to.
        /// </summary>
        private const String MAIN_TABLE = "MainTable";
        /// <summary>
        /// Group key used by the single-list constructor and the default GetSubProvidersGroup.
        /// </summary>
        private const String DEFAULT_GROUP = "defaultGroup";
        /// <summary>
        /// Group key to CPList of sub-providers; the first element of each list is that group's
        /// main provider.
        /// </summary>
        private CPDictionary subProvidersByGroup;
        /// <summary>
        /// Group key to the date field name for that group.
        /// </summary>
        private CPDictionary dateFieldNameByGroup;
        /// <summary>
        /// Entity name to sub-provider across all groups, filled once in the constructor.
        /// </summary>
        private CPDictionary subProvidersByName;
    }

}
