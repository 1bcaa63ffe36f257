/*
 * Serves dimension-and-measure style requests from a single SQL table. Metadata calls go to a
 * dimensions-and-measures helper, while LoadData rewrites the request and runs it as one SQL
 * query. TransformDateFilters replaces a filter on the configured date field with filters on
 * range-start and range-end columns. TransformDateProjection swaps the selected date field for the
 * configured special field, may add a time-granularity filter, and wraps the loader so output
 * columns keep the names the client asked for. Both steps read per-item DateHandlingProperties
 * from a resolver delegate and change the request's Filters and SelectedFields in place.
 */
using Infragistics.Reveal.Core.Sql;
using Infragistics.Reveal.Core.Mdm;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Api.Dataset;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DataLayer.Providers;
using System;
using System.Collections.Generic;
using Infragistics.Reveal.E2Adapter.Sql;

namespace Infragistics.Reveal.E2Adapter.XmlaPretender
{
    public class XmlaPretenderAdapter : MoreBasicXmlaPretenderProvider
    {
        private readonly SqlDialect sqlDialect;
        private readonly ISqlQueryLoader sqlQueryLoader;
        /// <summary>
        /// Names of metrics that cannot be aggregated. They are used when a date aggregation has no
        /// granularity mapping, when reporting aggregation info, and as the predicate passed to the
        /// date-aggregation resolver.
        /// </summary>
        private readonly CPList nonAggregatableMetrics;

        private readonly XmlaPretenderDimensionsAndMeasuresHelper dimensionsMeasuresHelper;
        private readonly DateAggregationNonAggregableMetricResolver dateAggregationNonAggregableMetricResolver;

        private readonly CPDictionary disabilities;

        /// <summary>
        /// Maps a data source item to its DateHandlingProperties. A null result switches off all
        /// date rewriting for that item.
        /// </summary>
        protected readonly ObjectForObjectBlock dateHandingPropertiesResolver;

        public XmlaPretenderAdapter(string connectorId, SqlDialect sqlDialect, ISqlQueryLoader sqlQueryLoader,
            IMdmMetadataProvider mdmMetadataProvider, IMetadataProvider metadataProvider,
            ObjectForObjectBlock dateHandingPropertiesResolver,
            CPList nonAggregatableMetrics,
            string dimensionRootName)
            : base(connectorId, metadataProvider)
        {
            this.sqlDialect = sqlDialect;
            this.sqlQueryLoader = sqlQueryLoader;
            this.dateHandingPropertiesResolver = dateHandingPropertiesResolver;
            this.nonAggregatableMetrics = nonAggregatableMetrics;

            // The helper is given a list holding only the one dimension root name.
            dimensionsMeasuresHelper = new XmlaPretenderDimensionsAndMeasuresHelper(
                new CPList { dimensionRootName }, mdmMetadataProvider
            );
            dateAggregationNonAggregableMetricResolver = new DateAggregationNonAggregableMetricResolver("TODO");
        }

        public override bool IsColumnSelectionSupported(BaseDataSource ds, BaseDataSourceItem dsItem)
        {
            return true;
        }

        public override bool IsFilterSupported(BaseDataSource ds, BaseDataSourceItem dsItem, Field field, Filter filter)
        {
            return true;
        }

        public override TaskHandle GetDimensions(IDataLayerContext context, BaseXmlaEditorRequest request, bool skipCache, DataLayerXmlaDimensionListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return dimensionsMeasuresHelper.GetDimensions(context, request, skipCache, handler, errorHandler);
        }

        public override TaskHandle GetHierarchies(IDataLayerContext context, XmlaEditorHierarchiesRequest request, bool skipCache, DataLayerXmlaHierarchyListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return dimensionsMeasuresHelper.GetHierarchies(context, request, skipCache, handler, errorHandler);
        }

        public override TaskHandle GetHierarchyLevels(IDataLayerContext context, XmlaEditorHierarchyLevelsRequest request, bool skipCache, DataLayerXmlaLevelListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return dimensionsMeasuresHelper.GetHierarchyLevels(context, request, skipCache, handler, errorHandler);
        }

        public override TaskHandle GetMeasures(IDataLayerContext context, XmlaEditorMeasuresRequest request, bool skipCache, DataLayerXmlaMeasureListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return dimensionsMeasuresHelper.GetMeasures(context, request, skipCache, handler, errorHandler);
        }

        public override TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Filters are rewritten before the projection, so the date-filter search only sees the
            // caller's filters and not the granularity filter the projection may add.
            TransformDateFilters(context, request);

            loader = TransformDateProjection(context, request, loader, errorHandler);
            // TransformDateProjection returns null only after it has already called the error
            // handler, so a bare handle is returned here without running a query.
            if (loader == null)
                return new TaskHandle();

            if (XmlaPretenderDisabilities.HasDisability(disabilities, XmlaPretenderDisabilities.DateAggregationWithNonAggregableMetrics))
            {
                // The resolver receives PerformQuery as its query callback, plus a test that
                // checks a field name against the non-aggregatable list.
                return dateAggregationNonAggregableMetricResolver.LoadData(context, request, loader, handler, errorHandler,
                    PerformQuery, fieldName => nonAggregatableMetrics.Contains(fieldName));
            }
            else return PerformQuery(context, request, loader, handler, errorHandler);
        }

        /// <summary>
        /// Builds SQL from the item's table property, the request filters and the selected fields,
        /// then runs it through a SqlClientAdapter with the loader it was given, which may be the
        /// renaming wrapper.
        /// </summary>
        protected TaskHandle PerformQuery(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            DefaultSqlQueryBuilder converter = new DefaultSqlQueryBuilder(
                (string)request.DataSourceItem.Properties.GetObjectValue(EngineConstants.TablePropertyName),
                request.Filters, sqlDialect, context, request.RequestContext, null, null)
            { SelectedFields = request.SelectedFields };

            string sql = converter.GetQuery(0);

            SqlClientAdapter sqlClientAdapter = new SqlClientAdapter(sqlQueryLoader);
            return sqlClientAdapter.RunDataQuery(context, request.RequestContext, request.DataSource,
                request.DataSourceItem, sql, request.SelectedFields, loader, handler, errorHandler);
        }

        /// <summary>
        /// Rewrites the date projection. The selected date field is replaced by the configured
        /// special field, a granularity filter may be added, and the original column names are
        /// restored through a wrapping loader. It returns the loader unchanged when no rewriting
        /// applies, and null after reporting an error.
        /// </summary>
        protected IDataLoader TransformDateProjection(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader,
            DataLayerErrorBlock errorHandler)
        {
            DateHandlingProperties dhp = (DateHandlingProperties)dateHandingPropertiesResolver(request.DataSourceItem);
            // Without a granularity map nothing is changed, including the selected fields.
            if (dhp == null || dhp.GranularityForAggregation == null)
                return loader;

            string specialFieldName = dhp.DateFieldName;
            Field dateField = XmlaPretenderUtils.DateField(request.SelectedFields, specialFieldName);
            // If no selected field matches the special field, the request stays as it was.
            if (dateField == null)
                return loader;

            DashboardDateAggregationType da = XmlaPretenderUtils.DateAggregation(
                XmlaPretenderUtils.FieldNameToAggregation(specialFieldName),
                dateField.FieldName
            );

            // Find how the granularity for this date aggregation was configured (e.g. Month_in_Year). If not found
            // see if any of the other DateAggregations are available (e.g. MONTHOFYEAR)
            string timeGranularityValue =
                (string)dhp.GranularityForAggregation.Get(DashboardEnumSerialization.WriteDateAggregationType(da));

            if (timeGranularityValue == null)
            {
                CPList nonAggregMetrics = GetNonAggregatableMetrics(request.SelectedFields);
                if (nonAggregMetrics.Count > 0)
                {
                    errorHandler(new ReportPlusError($"The metric '{((Field)nonAggregMetrics[0]).FieldName}' cannot be calculated with the given dimensions"));
                    return null;
                }

                // if aggregating by month and month-of-year is not 'mapped', try day-of-month, day-of-year day-of-week, etc.
                Array values = typeof(DashboardDateAggregationType).GetEnumValues();
                // The search walks the enum values that come after da, in declaration order. For
                // example, if da is at position 2, positions 3, 4 and so on are tried, and the
                // first one with a mapping wins. If none is mapped, the value stays null and no
                // granularity filter is added.
                for (int i = Array.IndexOf(values, da) + 1; i < values.Length; i++)
                {
                    timeGranularityValue = (string)dhp.GranularityForAggregation.Get(DashboardEnumSerialization.WriteDateAggregationType((DashboardDateAggregationType)values.GetValue(i)));
                    if (timeGranularityValue != null)
                        break;
                }
            }

            // The granularity filter is a selected-values string filter holding the one mapped
            // value. It is added only when both the value and its column name are known.
            if (timeGranularityValue != null && dhp.TimeGranularityFieldName != null)
            {
                Field granularityField = new Field(dhp.TimeGranularityFieldName, null, DashboardDataType.String);
                StringFilter timeGranularityFilter = new StringFilter();
                timeGranularityFilter.FilterType = DashboardFilterEnumType.SelectedValues;
                timeGranularityFilter.SelectedValues.Add(new FilterValue(timeGranularityValue, timeGranularityValue));

                granularityField.Filter = timeGranularityFilter;
                request.Filters.Add(granularityField);
            }

            // The query selects the special field in the date field's position and keeps the date
            // field's type. The original dateField is kept so its name can be restored below.
            int dateIndex = request.SelectedFields.IndexOf(dateField);
            request.SelectedFields[dateIndex] = new Field(specialFieldName, null, dateField.FieldType);

            // rename back to what the client expects the column name to be - this will help with matching visible cols
            List<TableSchemaColumn> columnPresentation = new List<TableSchemaColumn>();
            // The presentation list runs parallel to SelectedFields. Only the entry at dateIndex
            // takes the client's original date field name.
            for (int i = 0; i < request.SelectedFields.Count; i++)
            {
                Field field = request.SelectedFields[i];
                string fieldName = (i == dateIndex) ? dateField.FieldName : field.FieldName;
                columnPresentation.Add(new TableSchemaColumn(fieldName, null, field.FieldType));
            }

            return new ColumnRenamingDataLoaderAdapter(loader, columnPresentation);
        }

        /// <summary>
        /// Returns the selected Field objects, in selection order, whose names appear in the
        /// non-aggregatable list.
        /// </summary>
        private CPList GetNonAggregatableMetrics(List<Field> selectedFields)
        {
            CPList res = new CPList();
            foreach (Field field in selectedFields)
            {
                if (nonAggregatableMetrics.Contains(field.FieldName))
                {
                    res.Add(field);
                }
            }
            return res;
        }

        /// <summary>
        /// Replaces the first filter on the configured date field with two single-value date
        /// filters, one on the range-start column and one on the range-end column. It does nothing
        /// unless both column names are configured and such a filter is present.
        /// </summary>
        protected void TransformDateFilters(IDataLayerContext context, ProviderDataRequest request)
        {
            DateHandlingProperties dhp = (DateHandlingProperties)dateHandingPropertiesResolver(request.DataSourceItem);
            if (dhp == null || dhp.RangeStartFieldName == null || dhp.RangeEndFieldName == null)
                return;

            Field dateFilterField = null;
            foreach (Field field in request.Filters)
            {
                if (field.FieldName == dhp.DateFieldName)
                {
                    dateFilterField = field;
                    break;
                }
            }

            if (dateFilterField == null)
                return;

            // The matched filter must be a DateTimeFilter, or the cast throws. Its rule is
            // resolved to a concrete range using the request context.
            DateRange dr = ((DateTimeFilter)dateFilterField.Filter).FilterByRuleDateRange(context, request.RequestContext);

            DateTime from = NativeNullableUtility.UnwrapDateTime(dr.From);
            DateTime to = NativeNullableUtility.UnwrapDateTime(dr.To);

            // An exclusive bound is moved outward by one step, the start earlier and the end
            // later, so the adjusted range still covers the boundary value.
            if (!dhp.RangeStartInclusive)
                from = NativeDateUtility.AddToUTCDate(from, 0, 0, -1, 0, 0, 0);

            if (!dhp.RangeEndInclusive)
                to = NativeDateUtility.AddToUTCDate(to, 0, 0, 1, 0, 0, 0);

            // The start column is given the from value and the end column the to value, each as a
            // selected-values filter.
            request.Filters.Remove(dateFilterField);
            // rather constrain the date filter over the RangeStart & RangeEnd columns, which are expected to be
            // mapped within the data source.
            request.Filters.Add(CreateSelectedValueFilter(dateFilterField, from, dhp.RangeStartFieldName));
            request.Filters.Add(CreateSelectedValueFilter(dateFilterField, to, dhp.RangeEndFieldName));
        }

        /// <summary>
        /// Builds a field with the given column name and the original field's type. Its filter
        /// selects one date, labelled with the formatted date and carrying the DateTime as its
        /// value.
        /// </summary>
        private static Field CreateSelectedValueFilter(Field dateFilterField, DateTime dateTime, string fieldName)
        {
            Field filterDateField = new Field(fieldName, null, dateFilterField.FieldType);
            DateTimeFilter filter = new DateTimeFilter();
            filter.FilterType = DashboardFilterEnumType.SelectedValues;
            string stringRepresentation = NativeDataLayerUtility.FormatDate(dateTime);
            filter.SelectedValues.Add(new FilterValue(stringRepresentation, dateTime));

            filterDateField.Filter = filter;
            return filterDateField;
        }

        public override TaskHandle SearchDimensionElements(IDataLayerContext context, XmlaEditorSearchRequest request, bool skipCache, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            return dimensionsMeasuresHelper.SearchDimensionElements(context, request, skipCache, handler, errorHandler);
        }

        public override TaskHandle ToTabularDataSpec(IDataLayerContext context, WidgetDataRequest request, bool pivotTableSourceDataRequest, DataLayerObjectSuccessBlock handler,
                                                     DataLayerErrorBlock errorHandler)
        {
            return new XmlaToTabularDataSpecConverter().GetTabularDataSpecForRequest(context, request, null,
                tdsO =>
                {
                    TabularDataSpec tds = (TabularDataSpec)tdsO;
                    tds.DataSourceItem = new DataSourceItem((IReadOnlyDictionary<string, object>)tds.DataSourceItem.ToJson()); // fresh copy, so we don't modify the dashboard
                    // The pivot flag is set on the copy before the spec is handed on.
                    tds.DataSourceItem.Parameters.SetBoolValue(EngineConstants.PIVOT_TABLE_SOURCE_DATA_REQUEST, pivotTableSourceDataRequest);
                    handler(tds);
                }, errorHandler);
        }

        public override TaskHandle InitializeDataSpec(IDataLayerContext context, RequestContext requestContext, XmlaDataSpec xmlaSpec, DataLayerSuccessBlock handler,
            DataLayerErrorBlock errorHandler)
        {
            // When date handling is configured, the spec starts with a last-month filter on the
            // special date field. The method completes synchronously.
            DateHandlingProperties dhp = (DateHandlingProperties)dateHandingPropertiesResolver(xmlaSpec.DataSourceItem);
            if (dhp != null)
            {
                string specialFieldName = dhp.DateFieldName;
                xmlaSpec.DataFilters.Add(DashboardModelUtils.CreateXmlaDateFilter(specialFieldName, specialFieldName, DashboardDateRuleType.LastMonth));
            }
            handler();
            return new TaskHandle();
        }

        public override TaskHandle VerifyConnection(IDataLayerContext context, ProviderVerifyConnectionRequest request, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Reports success at once and returns a fresh handle, without contacting the source.
            handler();
            return new TaskHandle();
        }

        public override FieldAggregationInfo GetFieldAggregationInfo(BaseDataSourceItem dsi, string valueFieldName)
        {
            // A field is aggregatable unless its name is in the non-aggregatable list.
            bool aggregatable = !nonAggregatableMetrics.Contains(valueFieldName);
            return new FieldAggregationInfo(valueFieldName, aggregatable, null);
        }
    }

    /// <summary>
    /// Per-item settings that drive the date rewrites in LoadData and InitializeDataSpec.
    /// </summary>
    public class DateHandlingProperties
    {
        public string DateFieldName { get; set; }
        public string RangeStartFieldName { get; set; }
        /// <summary>
        /// When a Inclusive flag is false, the matching bound is widened by one step before
        /// filtering.
        /// </summary>
        public bool RangeStartInclusive { get; set; }
        public string RangeEndFieldName { get; set; }
        public bool RangeEndInclusive { get; set; }

        /// <summary>
        /// Column that receives the selected-values filter holding the mapped granularity string.
        /// </summary>
        public string TimeGranularityFieldName { get; set; }
        /// <summary>
        /// Keys are serialized date aggregation type names, and values are the granularity strings
        /// matched against TimeGranularityFieldName.
        /// </summary>
        public CPDictionary GranularityForAggregation { get; set; }
    }
}
