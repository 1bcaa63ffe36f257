/*
 * Turns a widget's data-spec bindings into filters and data source parameters, taking values from
 * the dashboard context's global filters, date global filters and global variables. Field bindings
 * become new fields carrying a filter (GetBindingFields), or a single filter for one given field
 * (GetBindingFilterForField). Parameter bindings write the first selected value into a data source
 * item's Parameters (ApplyBindingParameters), recursing through composite data sources.
 * ConvertBindingToFilter picks a date, data-based or global-variable converter by target type,
 * while ConvertBindingToFilterForXmla builds XMLA-specific filters. Missing context, unknown ids
 * or empty selections mostly yield null, but an unknown target type in the XMLA path throws.
 */
using System;
using System.Collections.Generic;
using DM = Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Holds only static helpers; the logger is its only state.
    /// </summary>
    public class BindingSupport
    {
        private static readonly ILogger logger = LoggerFactory.Instance.GetLogger("BindingSupport");

        /// <summary>
        /// Overload that passes the request's widget and context to the main overload.
        /// </summary>
        public static List<DM.Field> GetBindingFields(WidgetDataRequest request)
        {
            return GetBindingFields(request.Widget, request.Context);
        }

        /// <summary>
        /// Returns null when the widget has no bindings, or as soon as any field binding names a
        /// field absent from the data spec, so one unknown field discards the whole list. Otherwise
        /// each field binding whose filter comes out non-null contributes a new field with that
        /// filter. Bindings with a null filter, such as an empty selection, are left out, so the
        /// list can be empty. Non-field sources, for example parameter sources, are skipped here
        /// and handled by ApplyBindingParameters.
        /// </summary>
        public static List<DM.Field> GetBindingFields(DM.Widget widget, WidgetContext context)
        {
            DM.DataSpec widgetDataSpec = widget.DataSpec;
            DM.DataSpecBindings dataSpecBindings = widgetDataSpec.Bindings;
            if (dataSpecBindings == null || dataSpecBindings.Bindings == null || dataSpecBindings.Bindings.Count == 0) return null;
            // Bindings are resolved against the tabular spec's Fields, so the cast throws for any
            // other DataSpec type that has bindings.
            DM.TabularDataSpec dataSpec = (DM.TabularDataSpec) widgetDataSpec;
            List<DM.Binding> bindings = dataSpecBindings.Bindings;
            List<DM.Field> bindingFields = new List<DM.Field>();
            foreach (DM.Binding binding in bindings)
            {
                DM.BindingSource source = binding.Source;
                DM.BindingTarget target = binding.Target;
                if (source is DM.FieldBindingSource)
                {
                    string fieldName = ((DM.FieldBindingSource) source).FieldName;
                    DM.Field dataSpecField = DashboardModelUtils.GetField(dataSpec.Fields, fieldName);
                    if (dataSpecField == null)
                    {
                        return null;
                    }
                    // The filter goes onto this new Field built from the data-spec field, not onto
                    // the data-spec field itself.
                    DM.Field bindingField = new DM.Field(dataSpecField);
                    DM.Filter filter = ConvertBindingToFilter(dataSpecField.FieldType, target, binding.Operator, context);
                    if (filter != null)
                    {
                        bindingField.Filter = filter;                    
                        bindingFields.Add(bindingField);
                    }
                }               
            }
            return bindingFields;
        }

        /// <summary>
        /// Converts only the first field binding whose source field name equals field.FieldName,
        /// using the caller's field type; later bindings for the same field are ignored. Unlike
        /// GetBindingFields it does not look the field up in the data spec. Returns null when there
        /// are no bindings, no match, or the conversion gives null.
        /// </summary>
        public static DM.Filter GetBindingFilterForField(WidgetDataRequest request, DM.Field field)
        {
            DM.DataSpec widgetDataSpec = request.Widget.DataSpec;
            DM.DataSpecBindings dataSpecBindings = widgetDataSpec.Bindings;
            if (dataSpecBindings == null || dataSpecBindings.Bindings == null || dataSpecBindings.Bindings.Count == 0) return null;

            foreach (DM.Binding binding in dataSpecBindings.Bindings)
            {
                DM.BindingSource source = binding.Source;
                DM.BindingTarget target = binding.Target;
                if ((source is DM.FieldBindingSource) && ((DM.FieldBindingSource) source).FieldName == field.FieldName)
                {
                    return ConvertBindingToFilter(field.FieldType, target, binding.Operator, request.Context);
                }
            }
            return null;
        }

        /// <summary>
        /// When the resolved item is composite, it recurses into each data set that has a tabular
        /// spec, applying the same widget bindings to that set's data source item, and then returns
        /// without touching the composite item. Otherwise only parameter-bound bindings with a
        /// non-null parameter name and a non-null first selected value are written.
        /// </summary>
        public static void ApplyBindingParameters(IDataLayerContext context, WidgetDataRequest request, DM.BaseDataSourceItem dsItem)
        {
            // ResourceItem takes precedence as the item whose parameters are read and replaced;
            // dsItem is still the one used to resolve the composite data source and in the log
            // message.
            DM.BaseDataSourceItem dataSourceItem= (dsItem.ResourceItem != null) ? dsItem.ResourceItem : dsItem;
            if (dataSourceItem is DM.CompositeDataSourceItem)
            {
                // request.Context is cast to RequestContext for this lookup, so a context of
                // another type throws here.
                DM.BaseDataSource cds =  DashboardModelUtils.GetDataSource(dsItem, (RequestContext)request.Context);
                DM.CompositeDataSource compositeDataSource = (DM.CompositeDataSource)cds;
                foreach (DM.DataSetItem dataSetItem in compositeDataSource.DataSetItems)
                {
                    if (dataSetItem.DataSpec is DM.TabularDataSpec)
                    {
                        ApplyBindingParameters(context, request, ((DM.TabularDataSpec)dataSetItem.DataSpec).DataSourceItem);
                    }
                }
                return;
            }

            DM.DataSpec widgetDataSpec = request.Widget.DataSpec;
            DM.DataSpecBindings dataSpecBindings = widgetDataSpec.Bindings;
            if (dataSpecBindings == null || dataSpecBindings.Bindings == null || dataSpecBindings.Bindings.Count == 0) return;
            List<DM.Binding> bindings = dataSpecBindings.Bindings;            
            // An existing Parameters dictionary is updated in place, so its values change on the
            // item even before the assignment below runs.
            NativeTypedDictionary parameters = (dataSourceItem.Parameters == null) ? new NativeTypedDictionary() : dataSourceItem.Parameters;
            foreach (DM.Binding binding in bindings)
            {
                DM.BindingSource source = binding.Source;
                DM.BindingTarget target = binding.Target;
                if (source is DM.ParameterBindingSource)
                {
                    string parameterName = ((DM.ParameterBindingSource) source).ParameterName;
                    if (parameterName != null)
                    {
                        // For data-based filters only the first selected item counts; for date
                        // filters the binding's field name chooses the from or to end of the
                        // computed range; for global variables it is the variable's value.
                        object value = GetFirstSelectedValue(request.Context, target, context);
                        if (value != null)
                        {
                            parameters.SetObjectValue(parameterName, value);
                        }
                    }
                }
            }
            // A newly created dictionary that stayed empty is not assigned, so an item without
            // parameters and without usable values keeps a null Parameters.
            if (parameters.Count > 0)
            {
                logger.Debug("ApplyBindingParameters on dsItem {}", dsItem.Id);
                dataSourceItem.Parameters = parameters;
            }
        }

        /// <summary>
        /// XMLA variant of ConvertBindingToFilter. Data-based targets give an XmlaRegularFilter of
        /// selected values, and date targets give an XmlaDateFilter copying the date global
        /// filter's rule. Any other target type throws. Unlike the non-XMLA path it ignores the
        /// field type and still returns a filter when the selection list is empty.
        /// </summary>
        public static DM.Filter ConvertBindingToFilterForXmla(DM.Binding binding, DashboardContext context)
        {
            DM.BindingTarget target = binding.Target;
            if (target is DM.DataBasedGlobalFilterBindingTarget)
            {
                if (context.GlobalFiltersContext == null) return null;
                // Null id, unknown id or a null entry all end the conversion with null on the next
                // line.
                List<DM.GlobalFilterSelectedItem> selectedItems = (target.GlobalFilterId != null) && context.GlobalFiltersContext.ContainsKey(target.GlobalFilterId) ? (List<DM.GlobalFilterSelectedItem>)context.GlobalFiltersContext[target.GlobalFilterId] : null;
                if (selectedItems == null) return null;
                DM.DataBasedGlobalFilterBindingTarget dataBasedGlobalFilterBindingTarget = (DM.DataBasedGlobalFilterBindingTarget)target;
                List<DM.FilterValue> selectedValues = GetFilterValueListFromGlobalFilterSelectedItems(dataBasedGlobalFilterBindingTarget.GlobalFilterFieldName, selectedItems);
                DM.XmlaRegularFilter result = new DM.XmlaRegularFilter();
                result.FilterType = DM.DashboardFilterEnumType.SelectedValues;
                result.SelectedValues = selectedValues;
                // Values from MEMBER_UNIQUE_NAME identify members directly; any other field is
                // matched by member caption, and only in that case does the Contains operator take
                // effect.
                if (dataBasedGlobalFilterBindingTarget.GlobalFilterFieldName != "MEMBER_UNIQUE_NAME")
                {
                    result.SelectedValuesByMemberCaption = true;
                    result.SelectedValuesUsesContainsOperator = binding.Operator == DM.DashboardGlobalFilterBindingOperatorType.Contains;
                }

                return result;
            }
            else if (target is DM.DateGlobalFilterBindingTarget)
            {
                // An id with no matching date global filter is logged as an error and gives null
                // rather than throwing.
                DM.DateGlobalFilter dgf = GetDateGlobalFilterById(context.DateGlobalFilters, target.GlobalFilterId);
                if (dgf == null)
                {
                    logger.Error("When converting a date binding to a filter, the date global filter was null.");
                    return null;
                }
                DM.XmlaDateFilter result = new DM.XmlaDateFilter();
                result.FilterType = DM.DashboardFilterEnumType.FilterByRule;
                result.RuleType = dgf.RuleType;
                result.CustomRule = dgf.CustomRule;
                result.CustomDateRange = dgf.CustomDateRange;
                result.IncludeToday = dgf.IncludeToday;
                return result;
            }
            else
            {
                throw new Exception("do not know how to handle the target type " + target);
            }
        }        

        /// <summary>
        /// Linear search returning the first filter whose Id equals id, or null when none matches;
        /// with string ==, a null id matches only a filter whose Id is also null.
        /// </summary>
        public static DM.DateGlobalFilter GetDateGlobalFilterById(List<DM.DateGlobalFilter> dateGlobalFilters, string id)
        {
            DM.DateGlobalFilter result = null;
            for (int i = 0; i < dateGlobalFilters.Count; i++) 
            {
	            DM.DateGlobalFilter dgf = dateGlobalFilters[i];
                if (dgf.Id == id) {
                    result = dgf;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Dispatches on the target's runtime type. Date targets ignore fieldType and the operator,
        /// and unrecognised targets yield null, whereas the XMLA path throws for them.
        /// </summary>
        public static DM.Filter ConvertBindingToFilter(DM.DashboardDataType fieldType, DM.BindingTarget target, DM.DashboardGlobalFilterBindingOperatorType bindingOperator, DashboardContext context)
        {
            if (target is DM.DateGlobalFilterBindingTarget)
            {
                return ConvertDateBindingToFilter(context.DateGlobalFilters, target);
            }
            else if (target is DM.DataBasedGlobalFilterBindingTarget)
            {
                return ConvertGlobalFilterBindingToFilter(context, fieldType, bindingOperator, (DM.DataBasedGlobalFilterBindingTarget)target);
            }
            else if (target is DM.GlobalVariableBindingTarget)
            {
                return ConvertGlobalVariableBindingToFilter(context, fieldType, bindingOperator, (DM.GlobalVariableBindingTarget) target);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the date global filter's rule, custom rule, custom range and IncludeToday into a
        /// DateTimeFilter; no concrete date range is computed here, unlike
        /// GetDateGlobalFilterSelectedValue.
        /// </summary>
        private static DM.Filter ConvertDateBindingToFilter(List<DM.DateGlobalFilter> dateGlobalFilters, DM.BindingTarget target)
        {
            DM.DateGlobalFilter dgf = GetDateGlobalFilterById(dateGlobalFilters, target.GlobalFilterId);
            if (dgf != null)
            {
                DM.DateTimeFilter filter = new DM.DateTimeFilter();
                filter.FilterType = DM.DashboardFilterEnumType.FilterByRule;
                filter.RuleType = dgf.RuleType;
                filter.CustomRule = dgf.CustomRule;
                filter.CustomDateRange = dgf.CustomDateRange;
                filter.IncludeToday = dgf.IncludeToday;
                return filter;
            }
            return null;
        }

        /// <summary>
        /// Null context, null or unknown filter id, or a null selection list gives null.
        /// </summary>
        private static DM.Filter ConvertGlobalFilterBindingToFilter(DashboardContext context, DM.DashboardDataType fieldType, DM.DashboardGlobalFilterBindingOperatorType bindingOperator, DM.DataBasedGlobalFilterBindingTarget target)
        {
            if (context.GlobalFiltersContext == null) return null;
            List<DM.GlobalFilterSelectedItem> selectedItems = (target.GlobalFilterId != null) && context.GlobalFiltersContext.ContainsKey(target.GlobalFilterId) ? (List<DM.GlobalFilterSelectedItem>)context.GlobalFiltersContext[target.GlobalFilterId] : null;
            if (selectedItems == null) return null;
            List<DM.FilterValue> selectedValues = GetFilterValueListFromGlobalFilterSelectedItems(target.GlobalFilterFieldName, selectedItems);
            // Contains on a string field uses only the first selected value's Name. For example,
            // selections North and South give a Contains North rule and South is dropped. With an
            // empty selection this branch is skipped and CreateFilterFromSelectedValues returns
            // null.
            if (bindingOperator == DM.DashboardGlobalFilterBindingOperatorType.Contains && fieldType == DM.DashboardDataType.String && selectedValues.Count > 0)
            {
                return CreateContainsStringFilter(selectedValues[0].Name);
            }
            else
            {
                return CreateFilterFromSelectedValues(fieldType, selectedValues);
            }
        }

        /// <summary>
        /// An empty list gives null instead of a filter matching nothing, which makes
        /// GetBindingFields drop that binding. Otherwise the type's default filter is switched to
        /// SelectedValues and given this list.
        /// </summary>
        public static DM.Filter CreateFilterFromSelectedValues(DM.DashboardDataType fieldType, List<DM.FilterValue> selectedValues)
        {
            if (selectedValues.Count > 0)
            {
                DM.Filter filter = DashboardModelUtils.CreateDefaultFilterForType(fieldType);
                filter.FilterType = DM.DashboardFilterEnumType.SelectedValues;
                filter.SelectedValues = selectedValues;
                return filter;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Produces one FilterValue per selected item that has FieldValues, in order; items with
        /// null FieldValues are skipped. A null value under selectedFieldName becomes a FilterValue
        /// named with the empty string and holding null.
        /// </summary>
        public static List<DM.FilterValue> GetFilterValueListFromGlobalFilterSelectedItems(string selectedFieldName, List<DM.GlobalFilterSelectedItem> selectedItems)
        {
            List<DM.FilterValue> result = new List<DM.FilterValue>();
            foreach (DM.GlobalFilterSelectedItem selectedItem in selectedItems)
            {
                NativeTypedDictionary fieldValues = selectedItem.FieldValues;
                if (fieldValues != null) {
                    object selectedValue = fieldValues.GetObjectValue(selectedFieldName);
                    result.Add(DashboardModelUtils.CreateFilterValue(selectedValue == null ? "" : selectedValue.ToString(), selectedValue));
                }
            }
            return result;
        }

        /// <summary>
        /// Null variables context or a null value for the name gives null. Contains on a string
        /// field gives a contains rule on the value's ToString; any other case gives a
        /// selected-values filter holding just that one value.
        /// </summary>
        private static DM.Filter ConvertGlobalVariableBindingToFilter(DashboardContext context, DM.DashboardDataType fieldType, DM.DashboardGlobalFilterBindingOperatorType bindingOperator, DM.GlobalVariableBindingTarget target)
        {
            if (context.GlobalVariablesContext == null) return null;
            string globalVariableName = target.GlobalVariableName;
            object selectedValue = context.GlobalVariablesContext.ContainsKey(globalVariableName) ? context.GlobalVariablesContext[globalVariableName] : null;
            if (selectedValue == null) return null;
            if (bindingOperator == DM.DashboardGlobalFilterBindingOperatorType.Contains && fieldType == DM.DashboardDataType.String)
            {
                return CreateContainsStringFilter(selectedValue.ToString());
            }
            else
            {
                DM.Filter filter = DashboardModelUtils.CreateDefaultFilterForType(fieldType);
                filter.FilterType = DM.DashboardFilterEnumType.SelectedValues;
                // Adds to the SelectedValues list of the default filter, so
                // CreateDefaultFilterForType must return a filter whose list is already non-null.
                filter.SelectedValues.Add(DashboardModelUtils.CreateFilterValue(selectedValue.ToString(), selectedValue));
                return filter;
            }
        }

        /// <summary>
        /// Builds a rule-based string filter matching values that contain the given text.
        /// </summary>
        private static DM.Filter CreateContainsStringFilter(string value)
        {
            DM.StringFilter filter = new DM.StringFilter();
            filter.FilterType = DM.DashboardFilterEnumType.FilterByRule;
            filter.RuleType = DM.DashboardStringRuleType.Contains;
            filter.Value = value;
            return filter;
        }

        /// <summary>
        /// Resolves one value for a parameter binding from the widget context, depending on the
        /// target kind, or null when any id, name or context entry is missing. Field values pulled
        /// from the first selected item may themselves be null. The widget context also serves as
        /// the request context for computing date ranges.
        /// </summary>
        private static object GetFirstSelectedValue(WidgetContext widgetContext, DM.BindingTarget target, IDataLayerContext dataLayerContext)
        {
            if (target is DM.DateGlobalFilterBindingTarget)
            {
                string fieldName = ((DM.DateGlobalFilterBindingTarget)target).GlobalFilterFieldName;
                if (fieldName == null) return null;
                return GetDateGlobalFilterSelectedValue(widgetContext.DateGlobalFilters, target.GlobalFilterId, fieldName, dataLayerContext, widgetContext);
            }
            else if (target is DM.DataBasedGlobalFilterBindingTarget)
            {
                string globalFilterId = ((DM.DataBasedGlobalFilterBindingTarget) target).GlobalFilterId;
                string fieldName = ((DM.DataBasedGlobalFilterBindingTarget) target).GlobalFilterFieldName;
                if (globalFilterId == null || fieldName == null) return null;
                if (widgetContext.GlobalFiltersContext != null && widgetContext.GlobalFiltersContext.ContainsKey(globalFilterId))
                {
                    List<DM.GlobalFilterSelectedItem> selectedItems = (List<DM.GlobalFilterSelectedItem>) widgetContext.GlobalFiltersContext[globalFilterId];
                    // An empty selection gives null, so the parameter keeps whatever value it had
                    // before.
                    if (selectedItems.Count == 0) return null;
                    DM.GlobalFilterSelectedItem firstSelectedItem = selectedItems[0];
                    if (firstSelectedItem.FieldValues == null) return null;
                    return firstSelectedItem.FieldValues.GetObjectValue(fieldName);
                }         
            }
            else if (target is DM.GlobalVariableBindingTarget)
            {
                string globalVariableName = ((DM.GlobalVariableBindingTarget)target).GlobalVariableName;
                if (globalVariableName != null && widgetContext.GlobalVariablesContext != null && widgetContext.GlobalVariablesContext.ContainsKey(globalVariableName))
                {
                    return widgetContext.GlobalVariablesContext[globalVariableName];
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the date global filter by id and computes its date range through FilterUtility.
        /// The field name from selects the range's From and to selects its To; any other name, an
        /// unknown id or a null range gives null.
        /// </summary>
        private static object GetDateGlobalFilterSelectedValue(List<DM.DateGlobalFilter> dateGlobalFilters, string filterId, string fieldName, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
        {
            DM.DateGlobalFilter dgf = GetDateGlobalFilterById(dateGlobalFilters, filterId);
            if (dgf == null) return null;
            DM.DateRange dateRange = FilterUtility.ComputeDateTimeRange(dgf, 0, true, dataLayerContext, requestContext);
            if (dateRange == null) return null;
            if (fieldName == "from")
            {
                return dateRange.From;                
            }
            else if (fieldName == "to")
            {
                return dateRange.To;
            }
            return null;
        }

    }
}
