/*
 * Builds execution plans for tabular data requests: ordered lists of transformation objects that
 * first fetch from a provider and then calculate, filter, pivot or transpose the rows locally.
 * Plan handles full table requests. PlanQuickFilter and PlanGlobalFilter build field-value plans
 * that either send a distinct-values request straight to the provider or fall back to a
 * fetch-and-filter pipeline. The static helpers decide, field by field, whether a filter or sort
 * runs in the provider or locally, merge spec and binding fields by name, and pull in the fields
 * that summarizations and calculated-field expressions need. Some planning paths write into the
 * request, its spec or its fields (row caps, parameters, filters, grand-total flags), so planning
 * changes the objects passed in.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Transformations;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// A service responsible for planning the data transformations that the data layer should use
    /// when executing a request.
    /// </summary>
    ///
    public class TabularQueryPlanner
    {
        /// <summary>
        /// Static logger shared by every planner; in the code shown it only reports summarization
        /// field names that cannot be found among the spec fields.
        /// </summary>
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("TabularQueryPlanner");

        /// <summary>
        /// Retrieves the plan for a specific tabular request. The plan informs the data layer service on the transformations
        /// that should be executed to respond based on the information defined in the provided <code>TabularDataServiceRequest</code>.
        /// </summary>
        public TabularQueryPlan Plan(IDataLayerContext context, TabularDataServiceRequest request, DataLayerErrorBlock errorHandler)
        {
            // Validate spec

            int maxRows = NativeNullableUtility.UnwrapInt(request.MaxRows, 0);
            // A null MaxRows or MaxCells unwraps to 0, which means no cap; for example MaxRows 500
            // with MaxCells unset gives maxRows 500 and maxCells 0.
            int maxCells = NativeNullableUtility.UnwrapInt(request.MaxCells, 0);

            // True only for non-summarized views with a row or cell cap. It is passed as
            // requiresRemoteSorting to GetFilteredFields, so an unfiltered sorted field goes to
            // the provider list when the provider can sort, instead of to the local lists.
            bool applyPreFilterMaxRows = (!DashboardModelUtils.IsSummarized(request.DataSpec.SummarizationSpec)) && (maxRows > 0 || maxCells > 0);

            // Initialize plan

            ITableDataProvider provider = request.DataProvider;
            // Ordered pipeline: the fetch step comes first, then calculations or the external
            // service step, then a local filter, pivot or transpose step, in the order they must
            // run.
            List<object> transformations = new List<object>();

            // Null unless the spec has a service additional table whose task is not a BigQuery ML
            // task; such ML tasks become request transformations when the plan is returned.
            ExternalServiceTransformation externalServiceTransformation = GetExternalServiceTransformation(request);
            // The untransposed layout fields drive selection, calculations and filters in every
            // branch until the transposed branch takes over with transposedFields.
            List<Field> fields = request.DataSpec.Fields;
            // Read only by the all-hidden check and by the transposed branch, which plans its own
            // selection, calculations and filters over this list.
            List<Field> transposedFields = request.DataSpec.TransposedFields;

            // If all fields in a configuration are hidden, we don't need to fetch from the provider
            if (AllFieldsHidden(fields) && !request.DataSpec.IsTransposed || AllFieldsHidden(transposedFields) && request.DataSpec.IsTransposed)
            {
                // Only in summary option-- In other cases we keep processing the request because giving a data table to the consumer is still required
                if (!DashboardModelUtils.IsSummarized(request.DataSpec.SummarizationSpec))
                {
                    // Reached when every field of the active layout (transposed or not) is hidden.
                    // A non-summarized view returns an empty result with no fetch, while a
                    // summarized view goes on to build a plan. A null or empty field list does not
                    // count as all hidden.
                    return new TabularQueryPlan { EmptyResult = true };
                }
            }

            // Calculations are detected on the untransposed fields here; the transposed branch
            // repeats the detection for transposedFields.
            bool hasCalculatedFields = DashboardModelUtils.HasCalculatedFields(fields);
            // validate calcs
            List<Field> sortedCalculatedFields = hasCalculatedFields ? GetSortedCalculatedFieldList(fields, externalServiceTransformation, errorHandler) : null;
            // A null sorted list means the calculated fields, together with any external service
            // outputs, could not be ordered by dependency, so Plan produces no plan and returns
            // null.
            if (hasCalculatedFields && sortedCalculatedFields == null)
            {
                return null;
            }

            BaseDataSourceItem dataSet = request.DataSpec.DataSourceItem;
            List<Field> bindingFields = request.BindingFields;
            // Providers that can select columns are asked only for the columns later steps need;
            // for the others dataTransformation.SelectedFields stays unset.
            bool columnSelectionSupported = provider.IsColumnSelectionSupported(request.DataSource, dataSet);
            SummarizationSpec summarization = request.DataSpec.SummarizationSpec;
            bool isViewSummarized = DashboardModelUtils.IsSummarized(summarization); 

            bool aggregationInProvider = false;
            // Aggregations only if column selection is supported, and if there aren't sorting 
            // in summarized fields
            if (isViewSummarized && IsAggregationSupported(provider, request.DataSource, dataSet, summarization)
                    && !summarization.IsSortByFieldUsed())
            {

                // In-provider aggregation needs a summarized view, a provider implementing
                // ITableAggregationDataProvider that accepts this summarization, and no sort-by
                // field in the summarization. The choice is also recorded in the request's
                // execution info.
                aggregationInProvider = true;
                request.RequestContext.ExecutionInfo.AggregationsInProvider = aggregationInProvider;
            }
            // The aggregated subtype is used when the provider aggregates; either way it is the
            // single fetch step of the plan.
            GetDataTransformation dataTransformation = aggregationInProvider ? new GetAggregatedDataTransformation() : new GetDataTransformation();
            // The same object as dataTransformation when aggregating in the provider, typed as the
            // subclass so calculated-field lists can be set on it; null otherwise.
            GetAggregatedDataTransformation getAggregatedDataTransformation = aggregationInProvider ? (GetAggregatedDataTransformation) dataTransformation : null;

            // Selection
            List<Field> selectedCalculatedFields;
            List<Field> nonCalculatedFields;

            // In non transposed we'll select all the data in case of having a calculation in the request
            if (columnSelectionSupported)
            {
                // Compute what columns should we select (we select extra columns for filters, sorting, summarization, calcs...)
                List<Field> selectedFields = GetSelectedFields(provider, request.DataSource, dataSet, fields, bindingFields, request.DataSpec.IsTransposed ? null : request.DataSpec.SummarizationSpec, context,
                        request.RequestContext, errorHandler);
                // Only non-calculated columns are requested from the provider, since calculated
                // ones are produced after the fetch. Transposed requests pass no summarization to
                // GetSelectedFields, so summarization fields are not added to this selection.
                dataTransformation.SelectedFields = DashboardModelUtils.GetNonCalculatedFields(selectedFields);
                selectedCalculatedFields = hasCalculatedFields ? DashboardModelUtils.GetCalculatedFields(selectedFields) : null;
                //if there are calculated fields, we'll fetch all the data
                if (hasCalculatedFields)
                {
                    // Calculations need at least one fetched column to have rows to run on; when
                    // the selection came out empty, the first non-calculated spec field is added.
                    EnsureFieldForCalcs(dataTransformation, request.DataSpec);
                }

            }
            else
            {
                // Without column selection, every calculated field of the spec counts as selected.
                selectedCalculatedFields = hasCalculatedFields ? DashboardModelUtils.GetCalculatedFields(fields) : null;
            }
            // Calculated fields are kept out of the provider filter computation below, since their
            // values do not exist until after the fetch.
            nonCalculatedFields = hasCalculatedFields ? DashboardModelUtils.GetNonCalculatedFields(fields) : fields;

            // Filters
            dataTransformation.Filters = GetFilteredFields(provider, request.DataSource, dataSet, nonCalculatedFields,
                    bindingFields, false, context, request.RequestContext, applyPreFilterMaxRows);

            // The fetch step is added before any calculation, external, filter, pivot or transpose
            // step, whichever branch runs.
            transformations.Add(dataTransformation);

            // Calculations
            if (aggregationInProvider)
            {
                if (hasCalculatedFields && selectedCalculatedFields != null && selectedCalculatedFields.Count > 0) // we need to check selectedCalculatedFields because summarizations may require all calculations but the user may not be using them
                {
                    // With provider aggregation the calculations travel on the aggregated fetch
                    // step instead of becoming separate transformations.
                    getAggregatedDataTransformation.SelectedCalculatedFields = selectedCalculatedFields;
                    // The dependency-sorted list is cut down to the selected calculations while
                    // keeping its order, so a calc still runs after the calcs it reads.
                    getAggregatedDataTransformation.SortedCalculatedFields = FilterFields(sortedCalculatedFields, selectedCalculatedFields);
                }

            }
            else if (!AddCalcAndExternalTransformations(transformations, hasCalculatedFields, selectedCalculatedFields, sortedCalculatedFields, externalServiceTransformation, errorHandler))
            {
                // AddCalcAndExternalTransformations fails only when a calculated expression's
                // referenced columns cannot be parsed while splitting the calcs around the
                // external step.
                return null;
            }

            // Summarization

            if (isViewSummarized)
            {
                if (!aggregationInProvider)
                {
                    // A local pivot aggregates every fetched row, so the fetch is not row-capped;
                    // with provider aggregation the cap stays in force.
                    dataTransformation.IgnoreMaxRows = true;
                }

                // Grand totals are checked only for local pivots. Errors from the provider's check
                // are wrapped: with OptionalTotals they are dropped, otherwise they reach the
                // caller's handler before planning stops.
                if (!aggregationInProvider && summarization.HasGrandTotals() && 
                    !provider.AreTotalsSupported(request.DataSource, request.DataSpec, dataTransformation.SelectedFields, new DataLayerErrorBlock(
                        delegate (ReportPlusError e) {
                            if (!summarization.OptionalTotals)
                            {
                                errorHandler(e);
                            }
                        })
                    ))
                {
                    // Optional totals fall back to hidden grand totals instead of failing, and
                    // this writes into the request's summarization spec. Mandatory totals the
                    // provider cannot supply end planning with null.
                    if (summarization.OptionalTotals)
                    {
                        // setting this makes the pivot table transformation to generate
                        // 0s where it would otherwise generate totals
                        summarization.HideGrandTotalCol = summarization.HideGrandTotalRow = true;
                    }
                    else
                    {
                        return null;
                    }
                }

            }
            else
            {
                FilterTransformation filterTransformation;
                // Non-summarized views get a local filter step that also drops the columns fetched
                // only for filtering, sorting or calculations.
                filterTransformation = new FilterTransformation();
                // Only visible fields leave the local filter step, so hidden fields fetched for
                // filters or calculations are dropped after filtering.
                filterTransformation.SelectedFields = DashboardModelUtils.GetVisibleFields(fields);
                // Local entries are filtered fields the provider cannot apply, sorted fields whose
                // sorting stays local, and filterless copies of fiscal-year date fields.
                filterTransformation.Filters = GetFilteredFields(provider, request.DataSource, dataSet, fields, bindingFields, true, context,
                        request.RequestContext, applyPreFilterMaxRows);
                // The recorded count includes sorted and fiscal-year entries as well as real
                // filters, because all of them come from the same local list.
                request.RequestContext.ExecutionInfo.CountOfLocalFilterFields = filterTransformation.Filters.Count;
                // to keep old behavior about resulting error, if there are local filters (like using
                // slicer) we can't ignore the max rows
                if (filterTransformation.Filters.Count > 0)
                {
                    dataTransformation.IgnoreMaxRows = true;
                }
                transformations.Add(filterTransformation);
            }

            // Local

            RequestContext requestContext = request.RequestContext;

            // Non-transposed, non-summarized requests end with the filter step above; only
            // summarized views add a pivot here.
            if (!request.DataSpec.IsTransposed)
            {
                if (isViewSummarized)
                {
                    PivotTableTransformation pivotTransformation = new PivotTableTransformation();

                    // When the provider aggregates, the rows reaching the pivot are already
                    // grouped, so no local filter may remain.
                    if (aggregationInProvider)
                    {
                        // This call ignores local sorting, treats calculated filters as
                        // provider-supported and skips fiscal-year copies; any field still left
                        // for local filtering cannot be applied after the provider has aggregated,
                        // so planning fails.
                        if (GetFilteredFields(provider, request.DataSource, dataSet, fields, bindingFields, true, false, true, true, context, requestContext, applyPreFilterMaxRows).Count > 0)
                        {
                            errorHandler(new ReportPlusError("Local filters not supported for providers with aggregations"));
                            return null;
                        }
                        // With provider aggregation the pivot receives every spec field merged
                        // with the binding fields, binding filters taking priority on name
                        // clashes, instead of a local filter subset.
                        pivotTransformation.Filters = MergeFieldLists(fields, bindingFields, context, requestContext);
                    }
                    else
                    {
                        // For a local pivot the filters are the locally applied ones only; passing
                        // local sorting as unsupported keeps sorted-only fields out of this list.
                        pivotTransformation.Filters = GetFilteredFields(provider, request.DataSource, dataSet, fields, bindingFields, true, false, false, false, context, requestContext, applyPreFilterMaxRows);
                    }

                    // Binding fields are left out, so the pivot's required fields are the spec's
                    // locally filtered fields plus every summarization row, column, sort-by and
                    // non-calculated value field and the fields their calculations reference, in
                    // spec order.
                    pivotTransformation.RequiredFields = GetSelectedFields(provider, request.DataSource, dataSet, fields, null, request.DataSpec.SummarizationSpec, context, requestContext, errorHandler);
                    // Positions of value fields that cannot be re-aggregated, as reported by
                    // providers implementing IXmlaDataServicePretender; empty for every other
                    // provider.
                    pivotTransformation.NonAggregatableMeasures = GetNonAggregatableMeasures(provider, request.DataSpec.SummarizationSpec, dataSet);
                    transformations.Add(pivotTransformation);
                }
                // Nothing else to do (if not fields selection, this will be unnecessary)
            }
            else
            {
                TransposeTransformation transpose = new TransposeTransformation();
                // The transpose step keeps the caller's row cap, while the request's own MaxRows
                // is overwritten with one past TransposeTransformation.MAX_ROWS; the request
                // object passed in is changed by this.
                transpose.MaxRows = request.MaxRows;
                request.MaxRows = TransposeTransformation.MAX_ROWS + 1;
                transformations.Add(transpose);

                // Transposed calculations
                hasCalculatedFields = DashboardModelUtils.HasCalculatedFields(transposedFields);
                // Transposed calculations are sorted without the external service outputs that the
                // untransposed list includes.
                sortedCalculatedFields = hasCalculatedFields ? CalculatedFieldsTransformation.SortCalculatedFields(DashboardModelUtils.GetCalculatedFields(transposedFields), errorHandler) : null;
                if (hasCalculatedFields && sortedCalculatedFields == null)
                {
                    return null;
                }

                // Selection
                if (columnSelectionSupported)
                {
                    // Compute what columns should we select (we select extra columns for filters, sorting, summarization, calcs...)
                    List<Field> selectedFields = GetSelectedFields(provider, request.DataSource, dataSet, transposedFields, bindingFields, request.DataSpec.IsTransposed ? null : request.DataSpec.SummarizationSpec, context, requestContext,
                            errorHandler);
                    // Inside this branch IsTransposed is true, so the GetSelectedFields call above
                    // receives a null summarization; its result is used only to pick the selected
                    // calculated fields.
                    selectedCalculatedFields = hasCalculatedFields ? DashboardModelUtils.GetCalculatedFields(selectedFields) : null;
                }
                else
                {
                    // Without column selection, every calculated transposed field counts as
                    // selected.
                    selectedCalculatedFields = hasCalculatedFields ? DashboardModelUtils.GetCalculatedFields(transposedFields) : null;
                }

                if (hasCalculatedFields && selectedCalculatedFields != null && selectedCalculatedFields.Count > 0)
                {
                    // Added after the transpose step, so these calculations run on the transposed
                    // columns.
                    CalculatedFieldsTransformation transposedCalcs = new CalculatedFieldsTransformation(selectedCalculatedFields, FilterFields(sortedCalculatedFields, selectedCalculatedFields));
                    transformations.Add(transposedCalcs);
                }

                if (!isViewSummarized && transposedFields != null)
                {
                    FilterTransformation filterTransformation = new FilterTransformation();
                    // Only visible transposed fields are output by this filter step.
                    filterTransformation.SelectedFields = DashboardModelUtils.GetVisibleFields(transposedFields);

                    // Starts as an empty list so the count check below works when no local filter
                    // matches a transposed field.
                    filterTransformation.Filters = new List<Field>();
                    
                    //Filter the local fields that are in the transposition
                    List<Field> localFilters = GetFilteredFields(provider, request.DataSource, dataSet, transposedFields, bindingFields, true, context,
                        requestContext, applyPreFilterMaxRows);
                    if (localFilters.Count != 0)
                    {
                        // Keeps only local filters whose name matches a transposed field; for
                        // example local filters on Region and Year with transposed fields Year and
                        // Total keep just Year.
                        List<Field> transposedFilters = new List<Field>();
                        //Only filter the fields included in the localFilters list
                        for (int i = 0; i < localFilters.Count; i++)
                        {
                            Field filter = localFilters[i];
                            for (int j = 0; j < transposedFields.Count; j++)
                            {
                                Field transposedField = transposedFields[j];
                                if (filter.FieldName == transposedField.FieldName)
                                {
                                    transposedFilters.Add(filter);
                                }
                            }
                        }
                        if (transposedFilters.Count > 0)
                        {
                            filterTransformation.Filters = transposedFilters;
                        }
                    }

                    // The filter step is added only when it changes the output: hiding at least
                    // one transposed field or applying at least one filter.
                    if (filterTransformation.SelectedFields.Count < transposedFields.Count
                        || filterTransformation.Filters.Count > 0)
                    {
                        transformations.Add(filterTransformation);
                    }
                }
                else if (isViewSummarized && transposedFields != null)
                {
                    PivotTableTransformation pivot = new PivotTableTransformation();
                    // The transposed pivot takes its filters and required fields from
                    // transposedFields and, unlike the untransposed pivot, sets no
                    // non-aggregatable measures.
                    pivot.Filters = GetFilteredFields(provider, request.DataSource, dataSet, transposedFields, bindingFields, true, context, requestContext, applyPreFilterMaxRows);
                    pivot.RequiredFields = GetSelectedFields(provider, request.DataSource, dataSet, transposedFields, null, request.DataSpec.SummarizationSpec, context, requestContext, errorHandler);
                    transformations.Add(pivot);
                }
            }

            // RequestTransformations is null unless the first service additional table carries a
            // BigQuery ML task.
            return new TabularQueryPlan
            {
                Transformations = transformations,
                RequestTransformations = GetRequestTransformations(request)
            };
        }

        /// <summary>
        /// Returns the positions, within summarizationSpec.NonCalculatedValueFields, of measures
        /// that cannot be re-aggregated, not the fields themselves. For example with values Sales,
        /// Ratio and Count where only Ratio is non-aggregatable, the result holds the single index
        /// 1. Providers not implementing IXmlaDataServicePretender yield an empty list.
        /// </summary>
        public static List<object> GetNonAggregatableMeasures(ITableDataProvider provider, SummarizationSpec summarizationSpec, BaseDataSourceItem dsi)
        {
            if(!(provider is IXmlaDataServicePretender)){
                return new List<object>();
            }

            List<object> nonAggregatableMeasures = new List<object>();
            IXmlaDataServicePretender tp = (IXmlaDataServicePretender)provider;

            // for each measure that is not calculated
            List<SummarizationValueField>  allMeasures = summarizationSpec.NonCalculatedValueFields;
            for (int i = 0; i < allMeasures.Count; i++)
            {
                SummarizationValueField m = allMeasures[i];
                if (IsNonAggregatableMeasure(tp, dsi, m.FieldName))
                {
                    nonAggregatableMeasures.Add(i);
                }
            }
            return nonAggregatableMeasures;
        }

        /// <summary>
        /// True when the provider reports no aggregation info for the field, or reports it as not
        /// aggregatable; an unknown measure is treated as non-aggregatable.
        /// </summary>
        private static bool IsNonAggregatableMeasure(IXmlaDataServicePretender provider, BaseDataSourceItem dsi, string fieldName)
        {
            FieldAggregationInfo fai = provider.GetFieldAggregationInfo(dsi, fieldName);
            return fai == null || !fai.Aggregatable;
        }

        /// <summary>
        /// Stops at the first non-aggregatable measure; an empty list gives false.
        /// </summary>
        public static bool ContainsNonAggregatableMeasure(IXmlaDataServicePretender provider, List<Field> measureList, BaseDataSourceItem dsi)
        {
            foreach (var measure in measureList)
            {
                if (IsNonAggregatableMeasure(provider, dsi, measure.FieldName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Appends calculation and external service steps in execution order and returns false only
        /// when splitting around the external step fails. With an external step, calcs that
        /// reference none of its output columns run before it and the rest after it; for example
        /// calc A reading Price and calc B reading t.Score with alias t give A, external step, B.
        /// With no selected calcs the external step is appended alone.
        /// </summary>
        private bool AddCalcAndExternalTransformations(List<object> transformations, bool hasCalculatedFields, List<Field> selectedCalculatedFields, List<Field> sortedCalculatedFields,
                ExternalServiceTransformation externalServiceTransformation, DataLayerErrorBlock errorHandler)
        {
            if (hasCalculatedFields && selectedCalculatedFields != null && selectedCalculatedFields.Count > 0) // we need to check selectedCalculatedFields because summarizations may require all calculations but the user may not be using them
            {
                // if there's an external service transformation, we need to split the calcs that are affected by its execution
                if (externalServiceTransformation != null)
                {
                    // Index 0 holds the calcs that do not read external outputs and index 1 those
                    // that do; the two casts below depend on that order.
                    List<object> splitFieldLists = SplitCalculatedFieldsForExternalTransformation(selectedCalculatedFields, externalServiceTransformation, errorHandler);
                    if (splitFieldLists == null)
                    {
                        return false;
                    }

                    List<Field> beforeExternalCalcs = (List<Field>)splitFieldLists[0];
                    List<Field> afterExternalCalcs = (List<Field>)splitFieldLists[1];

                    if (beforeExternalCalcs.Count > 0)
                    {
                        // Each calc step receives its own calc list plus the dependency-sorted
                        // order cut down to those calcs.
                        CalculatedFieldsTransformation beforeExternalCalcTransformation = new CalculatedFieldsTransformation(beforeExternalCalcs, FilterFields(sortedCalculatedFields, beforeExternalCalcs));
                        transformations.Add(beforeExternalCalcTransformation);
                    }

                    // Add the external transformation to the transformations list
                    transformations.Add(externalServiceTransformation);

                    // Calcs reading the external outputs run after the external step has produced
                    // those columns.
                    if (afterExternalCalcs.Count > 0)
                    {
                        CalculatedFieldsTransformation afterExternalCalcTransformation = new CalculatedFieldsTransformation(afterExternalCalcs, FilterFields(sortedCalculatedFields, afterExternalCalcs));
                        transformations.Add(afterExternalCalcTransformation);
                    }
                }
                else
                {
                    CalculatedFieldsTransformation calcTransformation = new CalculatedFieldsTransformation(selectedCalculatedFields, FilterFields(sortedCalculatedFields, selectedCalculatedFields));
                    transformations.Add(calcTransformation);
                }
            }
            else if (externalServiceTransformation != null)
            {
                // With no selected calcs, the external step still runs directly after the fetch.
                transformations.Add(externalServiceTransformation);
            }

            return true;
        }

        /// <summary>
        /// Builds alias.ResultColumnName names for the external task's outputs and partitions the
        /// given calcs by whether their expression references any of them. Index 0 of the result
        /// holds calcs referencing no output and index 1 calcs referencing at least one. Returns
        /// null as soon as any expression cannot be parsed.
        /// </summary>
        private List<object> SplitCalculatedFieldsForExternalTransformation(List<Field> fields, ExternalServiceTransformation externalServiceTransformation, DataLayerErrorBlock errorHandler)
        {
            var alias = externalServiceTransformation.TableAlias;
            List<string> generatedColumns = new List<string>();
            foreach (var field in externalServiceTransformation.DataProcessingTask.OutputFields)
            {
                generatedColumns.Add(alias + '.' + field.ResultColumnName);
            }

            List<Field> afterExternalCalcs = new List<Field>();
            List<Field> beforeExternalCalcs = new List<Field>();
            foreach (var field in fields)
            {
                // A null list from the parser means the expression could not be parsed, and the
                // whole split is abandoned.
                List<string> referencedColumns = ExpressionParser.GetReferencedColumns(field.Expression, errorHandler);
                if (referencedColumns == null)
                {
                    return null;
                }
                else if (IsIntersected(referencedColumns, generatedColumns))
                {
                    beforeExternalCalcs.Add(field);
                }
                else
                {
                    afterExternalCalcs.Add(field);
                }
            }

            return new List<object> { afterExternalCalcs, beforeExternalCalcs };
        }

        /// <summary>
        /// Compares every pair with string equality; an empty list on either side gives false.
        /// </summary>
        private static bool IsIntersected(List<string> a, List<string> b)
        {
            foreach (var itemA in a)
            {
                foreach (var itemB in b)
                {
                    if (itemA == itemB)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Retrieves the list of calculated fields presented on the table, sorted in order
        /// of dependency.
        /// </summary>
        private List<Field> GetSortedCalculatedFieldList(List<Field> specFields, ExternalServiceTransformation externalTransformation, DataLayerErrorBlock errorHandler)
        {
            // The external task's outputs are added as synthetic calcs that depend on all of the
            // task's inputs, so the dependency sort places calcs reading those outputs after the
            // calcs that feed the inputs.
            List<Field> calcFields = DashboardModelUtils.GetCalculatedFields(specFields);

            // Calculations will be executed before the external transformation so the results will not be influenced by columns with alias
            if (externalTransformation != null)
            {
                AddExternalServiceOutputAsCalcFields(calcFields, externalTransformation.DataProcessingTask, externalTransformation.TableAlias);
            }

            // A null result means the calcs could not be ordered by dependency; the caller treats
            // it as a planning failure.
            var sortedFields = CalculatedFieldsTransformation.SortCalculatedFields(calcFields, errorHandler);
            if (sortedFields == null)
            {
                return null;
            }

            // The synthetic output fields are removed again after sorting by dropping every field
            // whose TableAlias equals the external alias; fields without an alias are kept.
            if (externalTransformation != null)
            {
                string alias = externalTransformation.TableAlias;
                List<Field> filteredFields = new List<Field>();
                foreach (var field in sortedFields)
                {
                    if (field.TableAlias == null || field.TableAlias != alias)
                    {
                        filteredFields.Add(field);
                    }

                }
                return filteredFields;
            }

            return sortedFields;

        }

        /// <summary>
        /// Adds the external transformation output columns as calculated fields with the whole output as the expression.
        /// Necessary for calculating the dependency of the other fields
        /// </summary>
        private void AddExternalServiceOutputAsCalcFields(List<Field> calcFields, DataProcessingTask dataTask, string alias)
        {
            // Builds one expression referencing every task input, for example inputs Age and
            // Income give [Age]+[Income]; it only creates dependency edges for sorting, since
            // these fields are removed after the sort. With no inputs it stays null.
            string expression = null;
            foreach (var field in dataTask.InputFields)
            {
                string fieldName = "[" + field.ResultColumnName + "]";
                if (expression == null)
                {
                    expression = fieldName;
                }
                else
                {
                    expression = expression + '+' + fieldName;
                }
            }

            foreach (var field in dataTask.OutputFields)
            {
                Field outputField = new Field();
                // Each output becomes a calculated field named alias.ResultColumnName, for example
                // alias t and output Score give t.Score, the same form
                // SplitCalculatedFieldsForExternalTransformation compares against.
                outputField.FieldName = alias + '.' + field.ResultColumnName;
                outputField.FieldType = field.DataType;
                outputField.IsCalculated = true;
                outputField.Expression = expression;
                outputField.TableAlias = alias;
                calcFields.Add(outputField);
            }
        }

        /// <summary>
        /// Retrieves the execution plan for a specific field grab. The plan informs the data layer service on the transformations that should be executed to respond.
        /// </summary>
        public TabularFieldValuesQueryPlan PlanQuickFilter(IDataLayerContext context, TabularDataServiceFieldDataRequest request, int maxRows, DataLayerErrorBlock errorHandler)
        {
            // Plans a field-values query for a quick filter or a field-data request. When the
            // field is not calculated, no filter must run locally and the provider supports
            // distinct values, the provider answers directly with a ProviderFieldDataRequest.
            // Otherwise a local pipeline fetches, optionally transposes, calculates and filters,
            // then outputs only the requested field.
            ITableDataProvider provider = request.DataProvider;
            string fieldName = request.FieldName;
            string searchTerm = request.SearchTerm;
            // Binding fields apply only to quick filters; other field-data requests ignore them.
            List<Field> bindingFields = request.IsQuickFilter ? request.BindingFields : null;

            TabularDataSpec spec = request.DataSpec;
            BaseDataSourceItem dsi = request.DataSpec.DataSourceItem;

            // For a dynamic quick filter these are the active fields ahead of it, whose filters
            // limit the values offered.
            List<Field> dynamicFilters = request.IsQuickFilter ? GetQuickFilterCandidateFilters(spec, fieldName) : new List<Field>();
            List<Field> providerFilters;
            List<Field> localFilters;
            bool hasLocalFilters;

            if (!spec.IsTransposed)
            {
                providerFilters = GetFilteredFields(provider, request.DataSource, dsi, dynamicFilters, bindingFields,
                        false, context, request.RequestContext, false);
                localFilters = GetFilteredFields(provider, request.DataSource, dsi, dynamicFilters, bindingFields,
                        true, context, request.RequestContext, false);
                // Any local filter forces the local pipeline below, because the provider's
                // distinct query could not apply it.
                hasLocalFilters = localFilters != null && localFilters.Count > 0;
            }
            else
            {
                // Transposed specs push no filters to the provider: every candidate filter is
                // treated as local, which forces the local pipeline below.
                providerFilters = null;
                localFilters = dynamicFilters;
                hasLocalFilters = true;
            }

            TabularFieldValuesQueryPlan plan = new TabularFieldValuesQueryPlan();
            // Starts with the caller's cap; the transposed path overwrites it.
            plan.MaxRows = maxRows;
            // The field is looked up among the spec's active fields, so a field missing from them
            // ends planning with an error and a null plan.
            plan.Field = GetField(spec, fieldName);

            if (plan.Field == null)
            {
                errorHandler(new ReportPlusError("Field not found: " + fieldName));
                return null;
            }

            // A calculated field must also have an Expression to be handled as a calculation here.
            bool isCalculatedField = plan.Field.IsCalculated && plan.Field.Expression != null;

            // The local pipeline is used when the field is calculated, when any filter must run
            // locally, or when the provider cannot return distinct values for the field.
            if (isCalculatedField || hasLocalFilters || !provider.IsDistinctSupported(request.DataSource, dsi, plan.Field))
            {
                if (searchTerm != null)
                {
                    // A search term becomes a Contains rule on a copy of the field, only for
                    // String fields present in spec.Fields. It goes to the provider or local
                    // filter list depending on the provider's support, and that list is created
                    // when it is null.
                    Field searchTermFilter = GetSearchTermFilter(spec, fieldName, searchTerm);
                    if (searchTermFilter != null)
                    {
                        dynamicFilters.Add(searchTermFilter);
                        if (provider.IsFilterSupported(request.DataSource, dsi, searchTermFilter, searchTermFilter.Filter))
                        {
                            if (providerFilters == null)
                            {
                                providerFilters = new List<Field>();
                            }
                            providerFilters.Add(searchTermFilter);
                        }
                        else
                        {
                            if (localFilters == null)
                            {
                                localFilters = new List<Field>();
                            }
                            localFilters.Add(searchTermFilter);
                        }
                    }

                }

                // Calculated fields among the local filters must be computed before the local
                // filter step can test them; a calculated target field is computed rather than
                // selected.
                List<Field> calcFields = DashboardModelUtils.GetCalculatedFields(localFilters);
                if (isCalculatedField)
                {
                    calcFields.Add(plan.Field);
                }

                List<Field> selectedFields = new List<Field>();
                if (!isCalculatedField)
                {
                    selectedFields.Add(plan.Field);
                }


                if (calcFields.Count > 0)
                {
                    // Pulls every active spec field that the calcs reference, directly or through
                    // other calcs, into selectedFields; a parse failure ends planning with null.
                    if (!AddCalculationRequiredFields(DashboardModelUtils.GetActiveFields(spec), calcFields, selectedFields, errorHandler))
                    {
                        return null;
                    }

                    // Moves calculated fields from the selection into calcFields, stepping the
                    // index back after each removal so no element is skipped; for example [Region,
                    // Margin, Cost] with Margin calculated leaves [Region, Cost] and adds Margin
                    // to calcFields.
                    for (int i = selectedFields.Count, j = 0; j < i; j++)
                    {
                        Field field = selectedFields[j];
                        if (field.IsCalculated)
                        {
                            calcFields.Add(field);
                            selectedFields.RemoveAt(j);
                            i--;
                            j--;
                        }
                    }
                }

                // The local pipeline outputs only the requested field, even when other fields were
                // fetched for calculations or filters.
                List<Field> outputFields = new List<Field>();
                outputFields.Add(plan.Field);

                List<object> transformations = new List<object>();


                // Data command transformation
                GetDataTransformation dataTransformation = new GetDataTransformation();

                // Column selection is used only for untransposed specs; transposed fetches keep
                // every column.
                if (provider.IsColumnSelectionSupported(request.DataSource, request.DataSpec.DataSourceItem) && !spec.IsTransposed)
                {
                    // Fields used by local filters must be fetched so the local filter step can
                    // test them.
                    if (localFilters != null && localFilters.Count > 0)
                    {
                        foreach (var localFilter in localFilters)
                        {
                            if (DashboardModelUtils.GetField(selectedFields, localFilter.FieldName) == null)
                            {
                                selectedFields.Add(localFilter);
                            }
                        }
                    }

                    // Selected fields whose name is not among providerFilters are replaced by
                    // filterless copies, so the provider applies only the provider filters.
                    RemoveExcessFilters(selectedFields, providerFilters);

                    dataTransformation.SelectedFields = DashboardModelUtils.GetNonCalculatedFields(selectedFields);

                    if (calcFields.Count > 0) // needed to do calcs
                    {
                        // Calculations need at least one fetched column to run on.
                        EnsureFieldForCalcs(dataTransformation, request.DataSpec);
                    }
                }


                // Null for transposed specs, where no filter is pushed to the provider.
                dataTransformation.Filters = providerFilters;

                transformations.Add(dataTransformation);


                if (spec.IsTransposed)
                {
                    TransposeTransformation transposeTransformation = new TransposeTransformation();
                    transposeTransformation.MaxRows = request.MaxRows;

                    // As in Plan, the transpose step keeps the request's cap while the plan's
                    // MaxRows becomes one past TransposeTransformation.MAX_ROWS, replacing the
                    // maxRows argument.
                    plan.MaxRows = TransposeTransformation.MAX_ROWS + 1;
                    transformations.Add(transposeTransformation);
                }

                // Calculations transformation
                if (calcFields.Count > 0)
                {
                    // calcFields was gathered from several sources and need not be in dependency
                    // order; the sorted list gives the run order, and null ends planning.
                    List<Field> calcFieldsSorted = CalculatedFieldsTransformation.SortCalculatedFields(calcFields,
                            errorHandler);
                    if (calcFieldsSorted == null)
                    {
                        return null;
                    }
                    CalculatedFieldsTransformation calcTransformation = new CalculatedFieldsTransformation(calcFields,
                            calcFieldsSorted);
                    transformations.Add(calcTransformation);
                }

                // Local filter transformation
                FilterTransformation filterTransformation = new FilterTransformation();
                filterTransformation.SelectedFields = outputFields;
                // Local filters may be null when the spec is not transposed and no search term
                // reached this list.
                filterTransformation.Filters = localFilters;
                transformations.Add(filterTransformation);

                plan.ResolvedByProvider = false;
                plan.Transformations = transformations;
            }
            else
            {
                // Only provider filters and the search term are sent, with the plan's row cap.
                ProviderFieldDataRequest providerRequest = new ProviderFieldDataRequest(request.RequestContext, request.WidgetId, request.DataSource,
                        spec.DataSourceItem, request.CacheSettings, providerFilters, fieldName, plan.Field.FieldType, searchTerm, true);
                providerRequest.MaxRows = plan.MaxRows;


                plan.ResolvedByProvider = true;
                plan.ProviderRequest = providerRequest;
            }

            return plan;
        }

        /// <summary>
        /// Works in place on the list but does not touch the Field objects it holds: each field
        /// whose name is not in filters, or every field when filters is null, is replaced by a copy
        /// without a filter.
        /// </summary>
        private static void RemoveExcessFilters(List<Field> providerSelectedFields, List<Field> filters)
        {
            for (int i = 0; i < providerSelectedFields.Count; i++)
            {
                Field field = providerSelectedFields[i];
                if (filters == null || DashboardModelUtils.GetField(filters, field.FieldName) == null)
                {
                    field = new Field(field);
                    field.Filter = null;
                    providerSelectedFields[i] = field;
                }
            }
        }

        // Adds a value field to the transformation to let be possible calculations on it
        // Used in the GetFieldData function when there are no selected fields
        private void EnsureFieldForCalcs(GetDataTransformation transformation, TabularDataSpec dataSpec)
        {
            // Does nothing when something is already selected or every spec field is calculated;
            // otherwise the first non-calculated spec field is selected.
            if (transformation.SelectedFields.Count == 0)
            {
                Field firstNonCalcField = null;
                for (int i = 0; i < dataSpec.Fields.Count; i++)
                {
                    if (!dataSpec.Fields[i].IsCalculated)
                    {
                        firstNonCalcField = dataSpec.Fields[i];
                        break;
                    }
                }
                if (firstNonCalcField != null)
                {
                    transformation.SelectedFields.Add(firstNonCalcField);
                }
            }
        }

        /// <summary>
        ///   Retrieves the execution plan for a global filter refresh. The plan informs
        /// the data layer service on the transformations that should be executed to respond.
        /// </summary>
        /// <param name="request">The global filter refresh request to be planned.</param>
        /// <param name="context">The global filter refresh request context.</param>
        /// <param name="maxRows">
        ///   The maximum number of global filter field values being requested by the UI.
        /// </param>
        /// <returns>
        ///   TabularFieldValuesQueryPlan for the supplied request.
        /// </returns>
        public TabularFieldValuesQueryPlan PlanGlobalFilter(IDataLayerContext context, TabularDataServiceGlobalFilterRequest request, int maxRows,  DataLayerErrorBlock errorHandler)
        {
            // Follows the same provider-or-local decision as PlanQuickFilter, but uses no binding
            // fields, takes filters from the global filter's own spec and may carry additional
            // required fields. The spec's fields are changed in place: selected values or earlier
            // selections become their filters, and a search term filter is appended to the field
            // list.
            ITableDataProvider provider = request.DataProvider;

            TabularGlobalFilter globalFilter = request.GlobalFilter;
            String selectedFieldName = globalFilter.SelectedFieldName;
            TabularDataSpec spec = globalFilter.DataSpec;
            String searchTerm = request.SearchTerm;
            List<Field> bindingFields = null;
            BaseDataSourceItem dsi = request.GlobalFilter.DataSpec.DataSourceItem;

            List<Field> specFields = spec.Fields;

            // Required fields other than the displayed one; null when there are none.
            List<string> additionalRequestedFields = GetGlobalFilterAdditionalFields(request.RequiredFields,
                    selectedFieldName);

            TabularFieldValuesQueryPlan plan = new TabularFieldValuesQueryPlan();

            // If this is an expansion query for a hierarchy filter, apply the expansion parameters to the spec
            if (globalFilter is ParameterBasedHierarchyGlobalFilter)
            {
                // Writes expansion values into the spec's data source item parameters before
                // fields are resolved, and marks the plan hierarchical.
                ApplyExpansionParameters(spec, (ParameterBasedHierarchyGlobalFilter)globalFilter, request.ExpansionPath);
                plan.Hierarchical = true;
            }

            if (request.ReturnSelectedValues)
            {
                // Temporally set selections as filters for the Excel filter shape refresh
                Field field = DashboardModelUtils.GetField(specFields, selectedFieldName);
                if (field != null)
                {
                    List<FilterValue> filterValues = BindingSupport.GetFilterValueListFromGlobalFilterSelectedItems(
                            selectedFieldName, globalFilter.SelectedItems);
                    Filter filter = BindingSupport.CreateFilterFromSelectedValues(field.FieldType, filterValues);
                    // The new filter overwrites whatever filter the spec field had.
                    field.Filter = filter;
                }
            }
            else if (globalFilter.IsDynamic)
            {
                // For a dynamic global filter, each earlier compatible global filter's selected
                // items become a filter on the matching spec field, so only values consistent with
                // those selections come back.
                List<GlobalFilter> previousGlobalFilters = GetPreviousGlobalFiltersForDynamicFiltering(
                        globalFilter, request);
                foreach (TabularGlobalFilter previousGlobalFilter in previousGlobalFilters)
                {
                    Field field = DashboardModelUtils.GetField(specFields, previousGlobalFilter.SelectedFieldName);

                    if (field != null)
                    {
                        List<FilterValue> filterValues = BindingSupport.GetFilterValueListFromGlobalFilterSelectedItems(
                            previousGlobalFilter.SelectedFieldName, previousGlobalFilter.SelectedItems);
                        Filter filter = BindingSupport.CreateFilterFromSelectedValues(field.FieldType, filterValues);
                        field.Filter = filter;
                    }
                }
            }

            // Spec fields are split into provider filters and local filters; neither list is null.
            List<Field> providerFilters = GetFilteredFields(provider, request.DataSource, dsi, specFields, bindingFields, false, context, request.RequestContext, false);
            List<Field> localFilters = GetFilteredFields(provider, request.DataSource, dsi, specFields, bindingFields, true, context, request.RequestContext, false);
            bool hasLocalFilters = localFilters != null && localFilters.Count > 0;

            if (!hasLocalFilters && additionalRequestedFields != null && !provider.IsDistinctWithAdditionalFieldsSupported(request.DataSource, spec.DataSourceItem))
            {
                // This query requires a distinct fetch with multiple fields (displayField + additional required fields),
                // and the provider doesn't support distinct with additional fields. We need to fetch with transforms.
                hasLocalFilters = true;
            }

            plan.MaxRows = maxRows;
            plan.Field = GetField(spec, selectedFieldName);

            if (plan.Field == null)
            {
                errorHandler(new ReportPlusError("Field not found: " + selectedFieldName));
                return null;
            }

            // The same decision as PlanQuickFilter without the calculated-field case: local
            // filters, a provider lacking distinct support, or unsupported additional fields
            // select the local pipeline.
            if (hasLocalFilters || !provider.IsDistinctSupported(request.DataSource, dsi, plan.Field))
            {
                if (searchTerm != null)
                {
                    Field searchTermFilter = GetSearchTermFilter(spec, selectedFieldName, searchTerm);
                    if (searchTermFilter != null)
                    {
                        // The search filter is appended to the spec's own field list as well as to
                        // one of the two filter lists.
                        specFields.Add(searchTermFilter);
                        if (provider.IsFilterSupported(request.DataSource, dsi, searchTermFilter, searchTermFilter.Filter))
                        {
                            providerFilters.Add(searchTermFilter);
                        }
                        else
                        {
                            localFilters.Add(searchTermFilter);
                        }
                    }

                }

                List<Field> selectedFields = new List<Field>();
                selectedFields.Add(plan.Field);

                // if there are additional fields, we need to pass them along in the selection, so they have a value in the resulting table
                // in that way will be possible to do the calculations or filtering as if they were passed by the user
                if (additionalRequestedFields != null)
                {
                    foreach (var additionalField in additionalRequestedFields)
                    {
                        // Additional names not found in the spec are skipped without error.
                        Field field = DashboardModelUtils.GetField(specFields, additionalField);
                        if (field != null)
                        {
                            selectedFields.Add(field);
                        }

                    }
                }

                List<object> transformations = new List<object>();

                // Data command transformation
                GetDataTransformation dataTransformation = new GetDataTransformation();

                if (provider.IsColumnSelectionSupported(request.DataSource, spec.DataSourceItem))
                {
                    // A separate list so local filter fields can be added to the provider
                    // selection without changing the output selection.
                    List<Field> providerSelectedFields = new List<Field>();

                    foreach (Field field in selectedFields)
                    {
                        providerSelectedFields.Add(field);
                    }

                    if (localFilters != null && localFilters.Count > 0)
                    {
                        foreach (Field localFilter in localFilters)
                        {
                            if (DashboardModelUtils.GetField(providerSelectedFields, localFilter.FieldName) == null)
                            {
                                providerSelectedFields.Add(localFilter);
                            }
                        }
                    }

                    // Selected fields whose name is not a provider filter lose their filter in the
                    // provider selection, so the provider applies only the provider filters.
                    RemoveExcessFilters(providerSelectedFields, providerFilters);

                    dataTransformation.SelectedFields = DashboardModelUtils.GetNonCalculatedFields(providerSelectedFields);
                }
                dataTransformation.Filters = providerFilters;
                transformations.Add(dataTransformation);

                // Local filter transformation
                FilterTransformation filterTransformation = new FilterTransformation();
                // Output is the displayed field plus the additional fields found in the spec.
                filterTransformation.SelectedFields = selectedFields;
                filterTransformation.Filters = localFilters;
                transformations.Add(filterTransformation);

                plan.ResolvedByProvider = false;
                plan.Transformations = transformations;
                plan.AdditionalSelectedFields = additionalRequestedFields;
            }
            else
            {
                // Sorting follows the global filter's SortByLabel, and additional fields are
                // passed along with the provider request.
                ProviderFieldDataRequest providerRequest = new ProviderFieldDataRequest(request.RequestContext,
                        globalFilter.Id, request.DataSource, spec.DataSourceItem, request.CacheSettings, providerFilters,
                        selectedFieldName, plan.Field.FieldType, searchTerm, globalFilter.SortByLabel);
                providerRequest.MaxRows = plan.MaxRows;
                providerRequest.AdditionalSelectedFields = additionalRequestedFields;

                plan.ResolvedByProvider = true;
                plan.ProviderRequest = providerRequest;
            }



            return plan;
        }

        /// <summary>
        /// Adds a filtering defined as explicity list of values to the specified field. Overriding the filter possibly defined in the spec.
        /// </summary>
        public void AddStringFilterByValueToField(Field field, List<FilterValue> selectedValues)
        {
            // Builds a SelectedValues string filter from the list, replacing any existing filter
            // on the field.
            AddStringFilterToField(field, DashboardFilterEnumType.SelectedValues, DashboardStringRuleType.None, null, selectedValues);
        }

        /// <summary>
        /// A null field is ignored. SelectedValues filters get only the value list; other filter
        /// types get the rule, and the value only when the rule is not None. The new filter
        /// replaces any previous one.
        /// </summary>
        public void AddStringFilterToField(Field field, DashboardFilterEnumType filterType, DashboardStringRuleType ruleType, string value, List<FilterValue> selectedValues)
        {
            if (field != null)
            {
                StringFilter stringFilter = new StringFilter();
                stringFilter.FilterType = filterType;
                if (filterType == DashboardFilterEnumType.SelectedValues)
                {
                    stringFilter.SelectedValues = selectedValues;
                }
                else
                {
                    stringFilter.RuleType = ruleType;
                    if (ruleType != DashboardStringRuleType.None)
                    {
                        stringFilter.Value = value;
                    }
                }

                field.Filter = stringFilter;
            }
        }

        /// <summary>
        /// Requires the provider to implement ITableAggregationDataProvider and to accept this data
        /// source item and summarization.
        /// </summary>
        private static bool IsAggregationSupported(ITableDataProvider provider, BaseDataSource ds, BaseDataSourceItem dsItem, SummarizationSpec summarization)
        {
            return provider is ITableAggregationDataProvider && ((ITableAggregationDataProvider)provider).IsAggregationSupported(ds, dsItem, summarization);
        }

        private List<GlobalFilter> GetPreviousGlobalFiltersForDynamicFiltering(GlobalFilter currentGlobalFilter,
                TabularDataServiceGlobalFilterRequest request)
        {
            return DashboardModelUtils.GetPreviousCompatibleGlobalFilters(request.GlobalFilters, currentGlobalFilter);
        }

        /// <summary>
        /// Uses the last element of the expansion path, which belongs to this filter; an empty path
        /// or no mappings leaves parameters untouched. A field mapping copies that field's value
        /// from the path element and removes the parameter when the value is missing or a NaN
        /// number. A fixed value is used only when the mapping has no field name, and mappings with
        /// neither leave the parameter as it was.
        /// </summary>
        private static void ApplyExpansionParameters(TabularDataSpec spec, ParameterBasedHierarchyGlobalFilter globalFilter, List<GlobalFilterValue> expansionPath)
        {
            if (globalFilter.ExpansionParameters == null || globalFilter.ExpansionParameters.Count == 0)
            {
                return;
            }

            if (expansionPath == null || expansionPath.Count == 0)
            {
                return;
            }

            // Creates and attaches the parameters dictionary when the item has none, so later
            // writes reach the spec.
            NativeTypedDictionary parameters = spec.DataSourceItem.Parameters;
            if (parameters == null)
            {
                parameters = new NativeTypedDictionary();
                spec.DataSourceItem.Parameters = parameters;
            }

            // Each parameterized query in the request specifies an expansion path, which are the path attributes above and including this global filter.
            // The last of these attributes is for this query, so we look up the last element.
            GlobalFilterValue lastAttribute = expansionPath[expansionPath.Count - 1];

            foreach (ParameterMapping mapping in globalFilter.ExpansionParameters)
            {
                string parameter = mapping.ParameterName;
                if (parameter != null)
                {
                    string field = mapping.FieldName;
                    object fixedValue = mapping.FixedValue;
                    if (field != null)
                    {
                        object value = lastAttribute.Values == null ? null : lastAttribute.Values.GetObjectValue(field);
                        // A NaN number counts as a missing value and removes the parameter.
                        if (value != null && NativeDataLayerUtility.IsNumber(value) && double.IsNaN(NativeDataLayerUtility.ToDouble(value)))
                        {
                            value = null;
                        }

                        if (value == null)
                        {
                            parameters.RemoveKey(parameter);
                        }
                        else
                        {
                            parameters.SetObjectValue(parameter, value);
                        }
                    }
                    else if (fixedValue != null)
                    {
                        parameters.SetObjectValue(parameter, fixedValue);
                    }
                }
            }
        }

        /// <summary>
        /// Null or empty lists count as not hidden, so an empty layout still gets a regular plan.
        /// </summary>
        private static bool AllFieldsHidden(List<Field> fields)
        {
            if(fields == null || fields.Count == 0)
            {
                return false;
            }

            foreach (Field field in fields)
            {
                if (!field.IsHidden)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Drops every occurrence of the selected field; for example required [Country, Code] with
        /// selected Country gives [Code], and required [Country] alone gives null rather than an
        /// empty list.
        /// </summary>
        private static List<String> GetGlobalFilterAdditionalFields(List<String> requiredFields,
                string selectedField)
        {
            if (requiredFields == null || requiredFields.Count == 0)
            {
                return null;
            }

            List<String> additionalFields = new List<string>();

            foreach(string requiredField in requiredFields)
            {
                if (!(requiredField == selectedField))
                {
                    additionalFields.Add(requiredField);
                }
            }

            return additionalFields.Count == 0 ? null : additionalFields; 
        }


        /// <summary>
        /// Gets a list of table fields that are required to be in the request, ordered in the same way
        /// as fields in the tabular data spec. The required fields are:
        /// <ul>
        ///     <li>The <code>fields</code> in the original request</li>
        ///     <li>Any fields in the spec that are filtered, which might <b>NOT</b> be in the <code>fields</code></li>
        ///     <li>Any calculated fields that are not explicitly in the <code>fields</code>, as long as one of
        ///         the <code>fields</code> references it</li>
        ///     <li>Any fields that are used in the summarization spec rows, columns and values fields</li>
        /// </ul>
        /// <p>May return empty collection.</p>
        /// <p>Returns null when both field lists are empty.</p>
        /// </summary>
        public static List<Field> GetSelectedFields(ITableDataProvider provider, BaseDataSource ds,
                BaseDataSourceItem dsItem, List<Field> fields, List<Field> bindingFields,
                SummarizationSpec summarizationSpec, IDataLayerContext dataLayerContext,
                IDataLayerRequestContext requestContext, DataLayerErrorBlock errorHandler)
        {
            if (DashboardModelUtils.IsEmptyFieldsArray(fields)
                    && DashboardModelUtils.IsEmptyFieldsArray(bindingFields))
            {
                return null; // E.g. for bulks, to keep the original data source intact
            }

            // A spec that is not summarized is treated as no summarization, which turns on the
            // visible-or-sorted rule below.
            if (!DashboardModelUtils.IsSummarized(summarizationSpec))
            {
                summarizationSpec = null;
            }

            List<Field> requiredFields = new List<Field>();

            if (fields != null && fields.Count > 0)
            {
                foreach (Field field in fields)
                {
                    // Reads as: filtered and not applicable by the provider (calculated, no
                    // provider, or unsupported filter), or, without summarization, visible or
                    // sorted. With a summarization only locally filtered spec fields are taken
                    // here; summarization fields are added below.
                    if (FilterUtility.FieldIsFiltered(field)
                            && (field.IsCalculated || provider == null || !provider.IsFilterSupported(ds, dsItem, field, field.Filter))
                            || (field.IsHidden==false || field.Sorting!= DashboardSortingType.None) && summarizationSpec == null)
                        
                    {
                        requiredFields.Add(field);
                    }
                }
            }

            List<Field> bindingOutputList = new List<Field>();

            if (bindingFields != null && bindingFields.Count > 0)
            {
                foreach (Field field in bindingFields)
                {
                    // Binding fields are taken only when filtered and applied locally, which
                    // includes fiscal-year date fields even when the provider supports their
                    // filter.
                    if (FilterUtility.FieldIsFiltered(field) && (field.IsCalculated || provider == null
                            || IsLocallyFiltered(provider, ds, dsItem, field, field.Filter)))
                    {
                        bindingOutputList.Add(field);
                    }
                }
            }

            // Binding fields win name clashes, and their filters are merged with the spec's
            // filters.
            var merge = MergeFieldLists(requiredFields, bindingOutputList, dataLayerContext, requestContext);

            // If summarized presentation
            AddSummarizationRequiredFields(fields, merge, summarizationSpec);
            // If there are calculated fields
            AddCalculationRequiredFields(fields, DashboardModelUtils.GetCalculatedFields(merge), merge, errorHandler);

            // The result is built from fields in spec order and holds only names present in
            // fields, so names found only in the binding list are not returned.
            return SortFields(merge, fields);
        }

        /// <summary>
        /// Gets a list of table fields that require pushing filters to the provider, ordered in the same way
        /// as fields in the tabular data spec. The local filter fields are:
        /// <ul>
        ///     <li>Any fields in the request that are filtered and are either calculated or in the data source's field list</li>
        ///     <li>Any fields in the spec that are filtered, which might <b>NOT</b> be in the <code>fields</code></li>
        /// </ul>
        /// <p>May return empty collection.</p>
        /// <p>MAY NOT RETURN NULL.</p>
        /// </summary>
        public static List<Field> GetFilteredFields(ITableDataProvider provider, BaseDataSource ds,
                BaseDataSourceItem dsItem, List<Field> fields, List<Field> bindingFields, bool locally,
                IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext,
                bool requiresRemoteSorting)
        {
            // Public form with local sorting allowed, calculated filters treated as unsupported by
            // the provider, and fiscal-year copies included.
            return GetFilteredFields(provider, ds, dsItem, fields, bindingFields, locally, true, false, false,
                    dataLayerContext, requestContext, requiresRemoteSorting);
        }

        private static List<Field> GetFilteredFields(ITableDataProvider provider, BaseDataSource ds,
                BaseDataSourceItem dsItem, List<Field> fields, List<Field> bindingFields, bool locally,
                bool localSortingSupported, bool supportsCalculatedFilters, bool skipFiscalYears,
                IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext,
                bool requiresRemoteSorting)
        {

            // Empty input gives an empty list, never null.
            if (DashboardModelUtils.IsEmptyFieldsArray(fields)
                    && DashboardModelUtils.IsEmptyFieldsArray(bindingFields))
            {
                return new List<Field>();
            }
            List<Field> fieldsList = GetFilteredFields(provider, ds, dsItem, fields, locally, localSortingSupported,
                    supportsCalculatedFilters, skipFiscalYears, requiresRemoteSorting);
            List<Field> fieldsBinding = GetFilteredFields(provider, ds, dsItem, bindingFields, locally, localSortingSupported,
                    supportsCalculatedFilters, skipFiscalYears, requiresRemoteSorting);

            // Binding results take priority over spec results when names match.
            return MergeFieldLists(fieldsList, fieldsBinding, dataLayerContext, requestContext);
        }

        /// <summary>
        /// A filter is applied locally when the provider rejects it, or when the field is a date
        /// with a valid fiscal-year start month, even if the provider accepts the filter.
        /// </summary>
        private static bool IsLocallyFiltered(ITableDataProvider provider, BaseDataSource ds,
                BaseDataSourceItem dsItem, Field field, Filter filter)
        {
            if (!provider.IsFilterSupported(ds, dsItem, field, filter))
            {
                return true;
            }
            return field.Settings is DateTimeFieldSettings
                    && FilterUtility.IsValidFiscalYearStartMonth(
                            ((DateTimeFieldSettings) field.Settings).DateFiscalYearStartMonth);
        }

        /// <summary>
        /// Sorts each field to the provider side (locally false) or the local side (locally true).
        /// A filtered field goes to the side matching its support: supported filters to the
        /// provider side, unsupported ones to the local side. An unfiltered sorted field goes to
        /// the provider side when remote sorting is required and supported, otherwise locally when
        /// local sorting is allowed; for example with sorting supported, requiresRemoteSorting true
        /// sends it to the provider and false sends it locally.
        /// </summary>
        private static List<Field> GetFilteredFields(ITableDataProvider provider, BaseDataSource ds,
                BaseDataSourceItem dsItem, List<Field> fields, bool locally, bool supportsLocalSorting,
                bool supportsCalculatedFilters, bool skipFiscalYears, bool requiresRemoteSorting)
        {
            List<Field> outputList = new List<Field>();

            if (fields != null && fields.Count > 0)
            {
                foreach (Field field in fields)
                {
                    if (FilterUtility.FieldIsFiltered(field))
                    {
                        // Only put filters of data source fields on data runtime... add the server's ones locally
                        bool supported = (supportsCalculatedFilters || !field.IsCalculated)
                                && provider.IsFilterSupported(ds, dsItem, field, field.Filter);
                        if (locally != supported)
                        {
                            outputList.Add(field);
                            continue; // continue to avoid adjusting the filter to get fiscal years
                        }
                    }
                    else if (field.Sorting != DashboardSortingType.None)
                    {
                        if (!locally && requiresRemoteSorting && provider.IsSortingSupported(ds, dsItem))
                        {
                            outputList.Add(field);
                            continue;
                        }
                        else if (locally && (!requiresRemoteSorting || !provider.IsSortingSupported(ds, dsItem))
                                && supportsLocalSorting)
                        {
                            outputList.Add(field);
                            continue;
                        }
                    }

                    // this second bit of the if needs to be like this or else if the the field IsFiltered, 
                    // as in there is a filter defined on the field, and the logic is checking if the field 
                    // is unsupported locally and if the field is a fiscal year field, BUT, because the field IsFiltered
                    // it will not evaluate this second condition and will skip the fiscal year conversion
                    if (locally && !skipFiscalYears && IsFiscalYearField(field))
                    {
                        // Fields not taken above still reach this check; on the local side a
                        // fiscal-year date field, including one whose filter the provider handles,
                        // is added as a filterless copy.
                        outputList.Add(GetFiscalYearOnlyField(field));
                    }
                }
            }

            return outputList;
        }

        private static bool IsFiscalYearField(Field field)
        {
            FieldSettings nullTypeField = field.Settings;
            return nullTypeField != null && nullTypeField is DateTimeFieldSettings
                           && FilterUtility.IsValidFiscalYearStartMonth(
                                   ((DateTimeFieldSettings) field.Settings).DateFiscalYearStartMonth);
        }

        /// <summary>
        /// A copy, so the source field keeps its filter.
        /// </summary>
        private static Field GetFiscalYearOnlyField(Field field)
        {
            Field newField = new Field(field);
            newField.Filter = null;
            return newField;
        }

        /// <summary>
        /// Copies every high-priority field first, then handles each low-priority field: a name
        /// already present has its filter merged into that copy, otherwise a copy is appended. For
        /// example high [Year with f1] and low [Year with f2, Region] give [Year with the merged
        /// filter, Region].
        /// </summary>
        internal static List<Field> MergeFieldLists(List<Field> lowPriorityList, List<Field> highPriorityList,
                IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            List<Field> outputList = new List<Field>();

            bool isHighPriorityEmpty = DashboardModelUtils.IsEmptyFieldsArray(highPriorityList);

            if (!isHighPriorityEmpty)
            {
                foreach (Field field in highPriorityList)
                {
                    outputList.Add(new Field(field));
                }
            }

            if (!DashboardModelUtils.IsEmptyFieldsArray(lowPriorityList))
            {
                foreach (Field field in lowPriorityList)
                {
                    if (!isHighPriorityEmpty && ContainsField(highPriorityList, field.FieldName))
                    {
                        Field mergedField = DashboardModelUtils.GetField(outputList, field.FieldName);
                        mergedField.Filter = MergeFilter(dataLayerContext, requestContext, field, mergedField);
                    }
                    else
                    {
                        outputList.Add(new Field(field));
                    }
                }
            }

            return outputList;
        }

        /// <summary>
        /// Date fields merge the two date filters; for other types an ad hoc low-priority filter
        /// wins, otherwise the high-priority filter is kept.
        /// </summary>
        internal static Filter MergeFilter(IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext,
                Field lowPriorityField, Field highPriorityField)
        {
            if (DashboardModelUtils.IsDateBasedDataType(lowPriorityField.FieldType))
            {
                return MergeDateFilters(highPriorityField.Filter, lowPriorityField.Filter, dataLayerContext, requestContext);
            }
            else if (lowPriorityField.Filter != null && lowPriorityField.Filter.IsAdHocFilter)
            {
                return lowPriorityField.Filter;
            }
            else
            {
                return highPriorityField.Filter;
            }
        }

        /// <summary>
        /// Merges two date filters by intersecting their rule ranges. Unless both are
        /// DateTimeFilter, a is returned; a filter with no usable rule range yields the other
        /// filter; two ranges produce a CustomRange rule over their overlap.
        /// </summary>
        public static Filter MergeDateFilters(Filter a, Filter b, IDataLayerContext dataLayerContext,
                IDataLayerRequestContext requestContext)
        {
            if (!(a is DateTimeFilter && b is DateTimeFilter))
            {
                return a;
            }

            DateTimeFilter aFilter = (DateTimeFilter)a;
            DateTimeFilter bFilter = (DateTimeFilter)b;

            // we only need to consider filter by rule here.
            // filter by range on absolute dates are already
            // considered by the
            // EnhancedNativeColumnDataReader.UpdateFromDateFilters
            // and colOperatorsOnly (only date filter by ranges
            // on absolute dates here)
            DateRange aDateRange = GetDateRange(aFilter, dataLayerContext, requestContext);
            DateRange bDateRange = GetDateRange(bFilter, dataLayerContext, requestContext);

            if (aDateRange == null)
            {
                return b;
            }
            if (bDateRange == null)
            {
                return a;
            }
            return new DateTimeFilter
            {
                FilterType = DashboardFilterEnumType.FilterByRule,
                RuleType = DashboardDateRuleType.CustomRange,
                CustomDateRange = MergeDateRanges(aDateRange, bDateRange)
            };
        }

        /// <summary>
        /// Only rule filters with a concrete rule give a range; value lists, None and AllTime give
        /// null, which MergeDateFilters treats as no constraint.
        /// </summary>
        private static DateRange GetDateRange(DateTimeFilter filter, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            if (filter.FilterType != DashboardFilterEnumType.FilterByRule)
            {
                return null;
            }

            DashboardDateRuleType ruleType = filter.RuleType;


            if (ruleType == DashboardDateRuleType.None || ruleType == DashboardDateRuleType.AllTime)
            {
                return null;
            }

            return filter.FilterByRuleDateRange(dataLayerContext, requestContext);
        }

        /// <summary>
        /// Takes the later start and the earlier end, treating a null bound as open; isFromAOk
        /// records whether the start came from a. For example days 1–10 and 5–20 give 5–10. When
        /// the ranges do not overlap, the end is reset to the end of the range the start came from:
        /// days 1–10 and 15–20 give start 15 from b and end 10, then end 20, so the result is
        /// 15–20.
        /// </summary>
        private static DateRange MergeDateRanges(DateRange a, DateRange b)
        {
            DateTime? from, to;
            bool isFromAOk = true;

            // merging the frmm fields
            if (NativeNullableUtility.IsNullDateTime(a.From))
            {
                from = b.From;
                isFromAOk = false;
            }
            else if (NativeNullableUtility.IsNullDateTime(b.From))
            {
                from = a.From;
            }
            else
            {
                if (NativeDataLayerUtility.CompareDates(NativeNullableUtility.UnwrapDateTime(a.From), NativeNullableUtility.UnwrapDateTime(b.From)) < 0)
                {
                    from = b.From;
                    isFromAOk = false;
                }
                else
                {
                    from = a.From;
                }
            }

            // merging the to fields
            if (NativeNullableUtility.IsNullDateTime(a.To))
            {
                // An open end on a takes b's end, which may itself be open.
                to = b.To;
            }
            else if (NativeNullableUtility.IsNullDateTime(b.To))
            {
                to = a.To;
            }
            else
            {
                if (NativeDataLayerUtility.CompareDates(NativeNullableUtility.UnwrapDateTime(a.To), NativeNullableUtility.UnwrapDateTime(b.To)) <= 0)
                {
                    to = a.To;
                }
                else
                {
                    to = b.To;
                }
            }

            // invalid dateRange if from is greater than to.
            if (!NativeNullableUtility.IsNullDateTime(from) && !NativeNullableUtility.IsNullDateTime(to) && NativeDataLayerUtility.CompareDates(NativeNullableUtility.UnwrapDateTime(to), NativeNullableUtility.UnwrapDateTime(from)) < 0)
            {
                to = isFromAOk ? a.To : b.To;
            }

            return CreateDateRange(from, to);
        }

        private static DateRange CreateDateRange(DateTime? from, DateTime? to)
        {
            return new DateRange
            {
                From = from,
                To = to
            };
        }

        /// <summary>
        /// For a dynamic quick filter, returns active fields whose quick-filter position is lower
        /// than the requested one. Fields with no quick filter have position -1 and are always
        /// included; for example quick filters [Country, City] requesting City include Country and
        /// any field without a quick filter, but not City. Unknown or non-dynamic quick filters
        /// give an empty list.
        /// </summary>
        public static List<Field> GetQuickFilterCandidateFilters(TabularDataSpec spec, string fieldName)
        {
            int index = GetQuickFilterIndex(spec.QuickFilters, fieldName);

            if (index < 0)
            {
                return new List<Field>();
            }

            if (spec.QuickFilters[index].IsDynamic)
            {
                List<Field> previousFields = new List<Field>();
                foreach (Field field in DashboardModelUtils.GetActiveFields(spec))
                {
                    if (GetQuickFilterIndex(spec.QuickFilters, field.FieldName) < index)
                    {
                        previousFields.Add(field);
                    }
                }
                return previousFields;
            }
            return new List<Field>();
        }

        /// <summary>
        /// Returns null for a field absent from spec.Fields or not of String type; otherwise a copy
        /// carrying a Contains rule on the search term, leaving the spec field untouched.
        /// </summary>
        private static Field GetSearchTermFilter(TabularDataSpec spec, string fieldName, string searchTerm)
        {
            List<Field> fields = spec.Fields;
            int index = GetIndexForField(fields, fieldName);
            Field originalQuickFilterField = index < 0 ? null : fields[index];

            if (originalQuickFilterField == null || originalQuickFilterField.FieldType != DashboardDataType.String)
            {
                return null;
            }

            Field quickFilterField = new Field(originalQuickFilterField);

            StringFilter stringFilter = new StringFilter();
            stringFilter.FilterType = DashboardFilterEnumType.FilterByRule;
            stringFilter.RuleType = DashboardStringRuleType.Contains;
            stringFilter.Value = searchTerm;

            quickFilterField.Filter = stringFilter;
            return quickFilterField;
        }

        /// <summary>
        /// Searches active fields only and returns the first match by name, or null.
        /// </summary>
        private static Field GetField(TabularDataSpec spec, string fieldName)
        {
            List<Field> activeFields = DashboardModelUtils.GetActiveFields(spec);
            int index = GetIndexForField(activeFields, fieldName);

            return index < 0 ? null : activeFields[index];
        }

        /// <summary>
        /// First index with the name, or -1 when the name is absent or the list is null.
        /// </summary>
        public static int GetQuickFilterIndex(List<QuickFilter> quickFilters, string fieldName)
        {
            int count = quickFilters == null ? 0 : quickFilters.Count;

            for (int i = 0; i < count; i++)
            {
                if (quickFilters[i].FieldName == fieldName)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Appends spec fields for every row and column dimension, each dimension's sort-by field
        /// and the non-calculated value fields, skipping names already present; nothing happens
        /// without a summarization.
        /// </summary>
        private static void AddSummarizationRequiredFields(List<Field> specFields, List<Field> outputList,
                SummarizationSpec summarization)
        {
            if (summarization == null)
            {
                return;
            }

            List<SummarizationDimensionField> rows = summarization.Rows;
            List<SummarizationValueField> values = summarization.Values;
            List<SummarizationDimensionField> columns = summarization.Columns;

            if (!DashboardModelUtils.IsEmptySummarizationFieldsArray(rows))
            {
                AddRequiredDimensionFields(specFields, outputList, rows);
            }

            if (!DashboardModelUtils.IsEmptySummarizationFieldsArray(columns))
            {
                AddRequiredDimensionFields(specFields, outputList, columns);
            }

            if (!DashboardModelUtils.IsEmptySummarizationValuesArray(values))
            {
                AddRequiredValueFields(specFields, outputList, values);
            }
        }

        /// <summary>
        /// Indexes spec fields by name, a later duplicate replacing an earlier one, then adds each
        /// calc's references to outputList. processedFields is shared, so a field is expanded once
        /// across all calcs. Returns false on the first unparsable expression.
        /// </summary>
        private static bool AddCalculationRequiredFields(List<Field> specFields, List<Field> calcFields,
                List<Field> outputList, DataLayerErrorBlock errorHandler)
        {
            HashSet<Object> processedFields = new HashSet<object>();

            Dictionary<String, Object> specFieldsDictionary = new Dictionary<string, object>();
            foreach (Field rowField in specFields)
            {
                specFieldsDictionary[rowField.FieldName] = rowField;
            }

            foreach (Field calcField in calcFields)
            {
                if (!AddReferences(specFieldsDictionary, outputList, calcField, processedFields, errorHandler))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds spec fields named by the expression that are not yet in outputList, and recurses
        /// into calculated ones; marking a name before recursing stops loops between calcs. For
        /// example Margin reading Revenue and Cost, with Revenue reading Price and Qty, adds
        /// Revenue and Cost, and through Revenue also Price and Qty. Names not in the spec are
        /// ignored.
        /// </summary>
        private static bool AddReferences(Dictionary<string, object> specFieldsDictionary, List<Field> outputList, 
                Field field, HashSet<object> processedFields, DataLayerErrorBlock errorHandler)
        {
             List<string> referencedColumns = ExpressionParser.GetReferencedColumns(field.Expression, errorHandler);
            if (referencedColumns == null)
            {
                return false;
            }

            foreach (string column in referencedColumns)
            {
                Field referencingField = specFieldsDictionary.ContainsKey(column)? (Field)specFieldsDictionary[column] : null;
                if (referencingField != null && !processedFields.Contains(column))
                {
                    // Add references only if there's a not processed row
                    if (!ContainsField(outputList, column))
                    {
                        outputList.Add(referencingField);
                    }
                    processedFields.Add(column);
                    if (referencingField.IsCalculated && !AddReferences(specFieldsDictionary, outputList, referencingField, processedFields, errorHandler))
                    {
                        return false; // recursivity
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Both the dimension field and its sort-by field must be fetched.
        /// </summary>
        private static void AddRequiredDimensionFields(List<Field> specFields, List<Field> outputList,
                List<SummarizationDimensionField> dimensionFields)
        {
            foreach (SummarizationDimensionField dimensionField in dimensionFields)
            {
                AddRequiredFieldWithName(specFields, outputList, dimensionField.FieldName);

                if (dimensionField.SortByField != null)
                {
                    AddRequiredFieldWithName(specFields, outputList, dimensionField.SortByField);
                }
            }
        }

        private static void AddRequiredValueFields(List<Field> specFields, List<Field> outputList,
                List<SummarizationValueField> valueFields)
        {
            foreach (SummarizationValueField valueField in valueFields)
            {
                if(!valueField.IsCalculated){
                    AddRequiredFieldWithName(specFields, outputList, valueField.FieldName);
                }
                
            }
        }

        /// <summary>
        /// Adds the spec field with that name unless one is already present; a missing name is
        /// logged and skipped rather than failing.
        /// </summary>
        private static void AddRequiredFieldWithName(List<Field> specFields, List<Field> outputList,
                string fieldName)
        {
            if (!ContainsField(outputList, fieldName))
            {
                Field field = DashboardModelUtils.GetField(specFields, fieldName);
                if (field == null)
                {
                    logger.Error("Field not found: {}", fieldName);
                    return;
                }
                outputList.Add(field);
            }
        }

        private static bool ContainsField(List<Field> list, string fieldName)
        {
            return GetIndexForField(list, fieldName) >= 0;
        }

        /// <summary>
        /// Keeps the order of list, so a dependency-sorted list stays sorted after being cut down
        /// to the names in containedIn.
        /// </summary>
        private static List<Field> FilterFields(List<Field> list, List<Field> containedIn)
        {
            List<Field> outputList = new List<Field>();

            foreach (Field field in list)
            {
                if (ContainsField(containedIn, field.FieldName))
                {
                    outputList.Add(field);
                }
            }

            return outputList;
        }

        // Returns the list of all fields that are in the list, in the appropriate order, and where already exists
        private static List<Field> SortFields(List<Field> list, List<Field> sortedList)
        {
            // Returns the entries of sortedList whose names occur in list, in sortedList's order;
            // for example list [Cost, Region] and sortedList [Region, Sales, Cost] give [Region,
            // Cost].
            HashSet<Object> used = new HashSet<object>();

            foreach (Field field in list)
            {
                used.Add(field.FieldName);
            }

            List<Field> result = new List<Field>();

            foreach (Field field in sortedList)
            {
                if (used.Contains(field.FieldName))
                {
                    result.Add(field);
                }
            }
            return result;
        }

        /// <summary>
        /// Linear search by exact name; the list must not be null.
        /// </summary>
        private static int GetIndexForField(List<Field> list, string fieldName)
        {
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                if (list[i].FieldName == fieldName)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Only the first service additional table is considered.
        /// </summary>
        private static ExternalServiceTransformation GetExternalServiceTransformation(TabularDataServiceRequest request)
        {
            List<ServiceAdditionalTable> serviceAdditionalTables = request.DataSpec.ServiceAdditionalTables;

            // If view is not based on service table, return null
            if (serviceAdditionalTables != null && serviceAdditionalTables.Count > 0)
            {
                ServiceAdditionalTable serviceAdditionalTable = serviceAdditionalTables[0];

                if (!IsRequestTransformationRequired(serviceAdditionalTable))
                {
                    return new ExternalServiceTransformation(serviceAdditionalTable);
                }
            }

            return null;
        }

        /// <summary>
        /// BigQuery ML tasks are handled as request transformations instead of as an external step
        /// in the pipeline.
        /// </summary>
        private static bool IsRequestTransformationRequired(ServiceAdditionalTable table)
        {
            return table.DataProcessingTask is BigQueryMLDataProcessingTask;
        }

        /// <summary>
        /// Counterpart of GetExternalServiceTransformation: the same first table yields a BigQuery
        /// model request transformation only when its task is a BigQuery ML task.
        /// </summary>
        private List<object> GetRequestTransformations(TabularDataServiceRequest request)
        {
            List<ServiceAdditionalTable> serviceAdditionalTables = request.DataSpec.ServiceAdditionalTables;

            // If view is not based on bigquery ML task, return null
            if (serviceAdditionalTables != null && serviceAdditionalTables.Count > 0)
            {
                ServiceAdditionalTable serviceAdditionalTable = serviceAdditionalTables[0];

                if (serviceAdditionalTable.DataProcessingTask is BigQueryMLDataProcessingTask)
                {
                    List<object> requestTransformations = new List<object>
                    {
                        new BigQueryModelRequestTransformation((BigQueryMLDataProcessingTask)serviceAdditionalTable.DataProcessingTask)
                    };

                    return requestTransformations;
                }
            }

            return null;
        }
    }
}
