using System;
using System.Collections.Generic;

using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    /// <summary>
    /// Splits a request whose date field is grouped coarser than day and which selects a
    /// non-aggregatable metric into one query per date period, since such metrics cannot be summed
    /// across periods.
    /// </summary>
    public class DateAggregationNonAggregableMetricResolver
    {
        private readonly string dateFieldName;
        private readonly CPDictionary fieldNameToAggregation;

        public DateAggregationNonAggregableMetricResolver(string dateFieldName)
        {
            this.dateFieldName = dateFieldName;
            // The field-to-aggregation map is built once per resolver, keyed off the date field
            // name given here.
            this.fieldNameToAggregation = XmlaPretenderUtils.FieldNameToAggregation(dateFieldName);
        }

        /// <summary>
        /// Returns the provider's own handle on the passthrough path; on the split path returns a
        /// fresh handle whose InternalTask is replaced by each period's query.
        /// </summary>
        public TaskHandle LoadData(IDataLayerContext context, ProviderDataRequest request, IDataLoader loader,
                                   DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler,
                                   Func<IDataLayerContext, ProviderDataRequest, IDataLoader, DataLayerSuccessBlock, DataLayerErrorBlock, TaskHandle> performLoadData,
                                   Func<string, bool> isNonAggregatableMetric)
        {
            // step0: determine if step1 applies
            bool doMultipReqWorkaround = false;
            // Only a date field aggregated coarser than Day qualifies; a Day or finer grouping
            // returns null and the request passes through unchanged.
            Field dateField =
                FindDateFieldAggregation(request.SelectedFields, DashboardDateAggregationType.Day,
                    fieldNameToAggregation);
            // Both conditions are needed: without a non-aggregatable metric the provider's own
            // grouping gives correct totals in one query.
            if (dateField != null && ContainsNonAggregatableMetrics(request.SelectedFields, isNonAggregatableMetric))
            {
                doMultipReqWorkaround = true;
            }

            // step1: else-branch: direct passthrough
            if (!doMultipReqWorkaround)
            {
                return performLoadData(context, request, loader, handler, errorHandler);
            }
            // step1: if-branch: implement multiple queries, as follows
            else
            {
                // (a) just take the built query from the provider
                ProviderDataRequest wrappedRequest = request;

                // (b) remove the date column from the query (find the index)
                int dateFieldIndex = DashboardModelUtils.GetFieldIndex(wrappedRequest.SelectedFields, dateField.FieldName);

                // (c) wrap the data loader in an implementation that will insert the date value automatically
                InsertDateFieldDataLoaderWrapper customLoader =
                    new InsertDateFieldDataLoaderWrapper(loader, dateFieldIndex,
                        new TableSchemaColumn(dateField.FieldName, dateField.FieldLabel,
                            DashboardModelUtils.GetField(request.SelectedFields, dateField.FieldName).FieldType));

                // Created before the filter check so the caller always gets a handle, even when
                // the error path returns early.
                TaskHandle th = new TaskHandle();

                // (d) clone the request, with the date field removed from the selected columns
                //     (this will be done for each date range)
                List<Field> selFields = DashboardModelUtils.CloneFieldList(request.SelectedFields);
                // The index comes from the original field list, so removing it here keeps the
                // remaining fields in their original order, which the wrapper's mapping relies on.
                selFields.RemoveAt(dateFieldIndex);

                // (e) filters (!) also need to be cloned, as if we modify a filter here we modify the model
                List<Field> filtersFields = DashboardModelUtils.CloneFieldList(wrappedRequest.Filters);

                // Built from the cloned field and filter lists, so narrowing the date filter per
                // period never touches the dashboard model.
                ProviderDataRequest customRequest = new ProviderDataRequest(request.RequestContext, null,
                    request.DataSource, request.DataSourceItem, null, selFields, filtersFields);

                // Copied so the per-period loop can reduce it as rows arrive.
                customRequest.MaxRows = request.MaxRows;

                // (f) get the filter range and stride
                Field dateFilterField = DashboardModelUtils.GetField(customRequest.Filters, dateFieldName);

                // The split needs a date filter to know which periods to query; without one there
                // is no range to walk.
                if (dateFilterField == null)
                {
                    errorHandler(new ReportPlusError("The date filter is missing"));
                    return th;
                }

                // Assumes the date filter is a DateTimeFilter; any other filter type throws here.
                DateTimeFilter filter = (DateTimeFilter) dateFilterField.Filter;
                // The range is resolved from the filter's rule before the rule is overwritten
                // below, so relative rules are evaluated against the request context first.
                DateRange range = filter.FilterByRuleDateRange(context, request.RequestContext);

                DateTime? from = range.From;
                DateTime? to = range.To;

                // Switched to a custom range so each query can set an explicit From and To for its
                // period.
                filter.RuleType = DashboardDateRuleType.CustomRange;
                filter.CustomDateRange = new DateRange();

                // (g) from the filter range, generate separate queries by the stride using multiple requests to the provider
                DateTime initialRangeTo = NativeDateUtility.AddToUTCDate(NativeNullableUtility.UnwrapDateTime(from), 0, 0, -1, 0, 0, 0);
                ProcessNextRange(context, initialRangeTo, NativeNullableUtility.UnwrapDateTime(to), 
                                   XmlaPretenderUtils.DateAggregation(fieldNameToAggregation, dateField.FieldName), 
                                   customLoader, customRequest, th, handler, errorHandler, performLoadData);

                // the done callback adds the data from the secondary loader to the provider loader

                return th;
            }
        }


        /// <summary>
        /// True as soon as any selected field is reported as non-aggregatable; an empty list gives
        /// false.
        /// </summary>
        private static bool ContainsNonAggregatableMetrics(List<Field> fields, Func<string, bool> isNonAggregatableMetric)
        {
            foreach (var fl in fields)
            {
                if (isNonAggregatableMetric(fl.FieldName))
                {
                    return true;
                }
            }

            return false;
        }

        // finds the first date field that is aggregated to a "worse" aggregation like year instead of day
        private static Field FindDateFieldAggregation(List<Field> fieldList, DashboardDateAggregationType aggregationType, CPDictionary fieldNameToAggregation)
        {
            if (fieldList == null)
            {
                return null;
            }

            Field dateField = XmlaPretenderUtils.DateField(fieldList, fieldNameToAggregation);

            if (dateField == null)
            {
                return null;
            }

            DashboardDateAggregationType aggregation = XmlaPretenderUtils.DateAggregation(fieldNameToAggregation, dateField.FieldName);

            // Enum order is taken to run from coarse to fine, so a value at or past Day means no
            // split is needed.
            if (aggregation >= aggregationType)
            {
                return null;
            }

            return dateField;
        }


        /// <summary>
        /// Recursive step run from each query's success callback, so periods load one after
        /// another, never in parallel.
        /// </summary>
        private void ProcessNextRange(IDataLayerContext context, DateTime previousRangeTo, DateTime fullRangeTo, 
                                      DashboardDateAggregationType dateAggregationType,
                                      InsertDateFieldDataLoaderWrapper customLoader, ProviderDataRequest customRequest, TaskHandle th, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler,
                                      Func<IDataLayerContext, ProviderDataRequest, IDataLoader, DataLayerSuccessBlock, DataLayerErrorBlock, TaskHandle> performLoadData)
        {
            // The next period starts the day after the previous one ended, e.g. end Jan 31 gives
            // start Feb 1.
            DateTime currentRangeFrom = NativeDateUtility.AddToUTCDate(previousRangeTo, 0, 0, 1, 0, 0, 0);

            // if we're done, move on to the next phase, which is feeding data from the secondary loader
            if (NativeDataLayerUtility.CompareDates(currentRangeFrom, fullRangeTo) >= 0)
            {
                // make sure last data has processed
                if (!customLoader.Finished(moreRows: false, errorHandler: errorHandler))
                {
                    // If the loader reports it is not finished, the success handler is not called.
                    return;
                }

                handler();
                return;
            }

            // Set before the query so every row this period appends gets stamped with the period's
            // first day.
            customLoader.DateDimensionValue = currentRangeFrom;

            DateTime periodEnd = Infragistics.ReportPlus.DataLayer.Api.DataLayerUtility.LastDateForPeriod(currentRangeFrom, dateAggregationType);
            // The last period is clipped to the full range end; e.g. a month starting Mar 1 with
            // range end Mar 15 queries Mar 1 to Mar 15.
            DateTime currentRangeTo = NativeDataLayerUtility.CompareDates(periodEnd, fullRangeTo) < 0 ? periodEnd : fullRangeTo;

            // the data service caps the number of rows to return
            var maxRowsBeforePeriod = customRequest.MaxRows;
            if (!NativeNullableUtility.IsNullInt(customRequest.MaxRows))
            {
                // Reduces the row cap by the rows already appended, so the total across all
                // periods stays within the original MaxRows.
                customRequest.MaxRows = NativeNullableUtility.UnwrapInt(customRequest.MaxRows) -
                                        customLoader.WrappedLoader.GetRowCount();
            }

            // The filter is changed in place on the cloned request, so each period reuses the same
            // request object.
            Field customRequestDateFilterField = DashboardModelUtils.GetField(customRequest.Filters, dateFieldName);
            ((DateTimeFilter) customRequestDateFilterField.Filter).CustomDateRange.From = currentRangeFrom;
            ((DateTimeFilter) customRequestDateFilterField.Filter).CustomDateRange.To = currentRangeTo;

            // Each period's task replaces the previous one on the shared handle, so the handle
            // always tracks the query currently running.
            th.InternalTask = performLoadData(context, customRequest, customLoader,
                () =>
                        {                                            
                            customRequest.MaxRows = maxRowsBeforePeriod;
                            ProcessNextRange(context, currentRangeTo, fullRangeTo, dateAggregationType, customLoader, 
                                customRequest, th, handler, errorHandler, performLoadData);
                        }, errorHandler);
        }
    }
}
