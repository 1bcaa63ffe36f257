/*
 * Links a date field to its ".year", ".semester", ".quarter", ".month" and ".day" sub-fields,
 * finds which field in a list refers to it, and locates the date filter that applies to it.
 * GetDateFilter prefers a binding filter when the field is bound and otherwise searches the spec's
 * filter, data filter, row and column elements. CopyDateRange turns a rule-based date filter into
 * START_DATE and END_DATE entries in a parameter dictionary.
 */
using System;
using System.Collections.Generic;

using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Xmla;

namespace Infragistics.ReportPlus.DataLayer.Providers;

public abstract class XmlaPretenderUtils
{
    #region DateAggregation

    /// <summary>
    /// Keys are the field name plus a suffix; values are the serialized aggregation type. Example:
    /// for "OrderDate", "OrderDate.month" maps to Month and the bare "OrderDate" maps to Day.
    /// </summary>
    public static CPDictionary FieldNameToAggregation(string dateFieldName)
    {
        string prefix = dateFieldName + ".";

        CPDictionary fieldNameToAggregation = new CPDictionary();
        fieldNameToAggregation[prefix + "year"] = DashboardEnumSerialization.WriteDateAggregationType(DashboardDateAggregationType.Year);
        fieldNameToAggregation[prefix + "semester"] = DashboardEnumSerialization.WriteDateAggregationType(DashboardDateAggregationType.Semester);
        fieldNameToAggregation[prefix + "quarter"] = DashboardEnumSerialization.WriteDateAggregationType(DashboardDateAggregationType.Quarter);
        fieldNameToAggregation[prefix + "month"] = DashboardEnumSerialization.WriteDateAggregationType(DashboardDateAggregationType.Month);
        fieldNameToAggregation[prefix + "day"] = DashboardEnumSerialization.WriteDateAggregationType(DashboardDateAggregationType.Day);
        fieldNameToAggregation[dateFieldName] = DashboardEnumSerialization.WriteDateAggregationType(DashboardDateAggregationType.Day); //final because it will be used when metadata is taken from cubes and dimensions

        return fieldNameToAggregation;
    }

    /// <summary>
    /// Returns the first field in list order whose name is a key of the map, or null if there is
    /// none.
    /// </summary>
    public static Field DateField(List<Field> fieldList, CPDictionary fieldNameToAggregation)
    {
        foreach (Field field in fieldList)
        {
            if (fieldNameToAggregation.ContainsKey(field.FieldName))
            {
                return field;
            }
        }

        return null;
    }

    /// <summary>
    /// Matches the name itself or any of its sub-fields; the trailing dot keeps "OrderDateX" from
    /// matching "OrderDate".
    /// </summary>
    public static Field DateField(List<Field> fieldList, string dateFieldName)
    {
        string prefix = dateFieldName + ".";

        foreach (Field field in fieldList)
        {
            if (field.FieldName == dateFieldName || field.FieldName.StartsWith(prefix))
            {
                return field;
            }
        }

        return null;
    }

    /// <summary>
    /// Reads the serialized string back into the enum; fieldName is expected to be a key of a map
    /// built by FieldNameToAggregation.
    /// </summary>
    public static DashboardDateAggregationType DateAggregation(CPDictionary fieldNameToAggregation, string fieldName)
    {
        return DashboardEnumDeserialization.ReadDateAggregationType((string)fieldNameToAggregation[fieldName]);
    }

    /// <summary>
    /// A bound field takes precedence: its binding filter is copied into a new XmlaDateFilter. If
    /// that filter is not a DateTimeFilter, the result is null even when a spec element carries a
    /// date filter. An unbound field falls back to its element's own filter, which is returned only
    /// when it is already an XmlaDateFilter.
    /// </summary>
    public static XmlaDateFilter GetDateFilter(XmlaDataSpec xmlaSpec, TabularDataSpec spec, WidgetDataRequest request, string fieldName)
    {
        if (IsFieldBound(spec, fieldName))
        {
            Field field = DashboardModelUtils.GetField(spec.Fields, fieldName);
            Filter filter = BindingSupport.GetBindingFilterForField(request, field);
            if (filter is DateTimeFilter)
            {
                DateTimeFilter dateTimeFilter = (DateTimeFilter)filter;
                return new XmlaDateFilter
                {
                    CustomDateRange = dateTimeFilter.CustomDateRange,
                    FilterType = dateTimeFilter.FilterType,
                    RuleType = dateTimeFilter.RuleType,
                    CustomRule = dateTimeFilter.CustomRule,
                    SelectedValues = dateTimeFilter.SelectedValues,
                    IncludeToday = dateTimeFilter.IncludeToday,
                };
            }

            return null;
        }

        XmlaDimensionElement element = GetDateElement(xmlaSpec, fieldName);
        Filter elementFilter = element != null && element.XmlaFilter != null ? element.XmlaFilter.Filter : null;
        if (!(elementFilter is XmlaDateFilter))
            return null;

        return (XmlaDateFilter)elementFilter;
    }

    /// <summary>
    /// True only when some binding has a FieldBindingSource naming this field; missing or empty
    /// bindings give false.
    /// </summary>
    private static bool IsFieldBound(TabularDataSpec spec, string fieldName)
    {
        DataSpecBindings bindings = spec.Bindings;
        List<Binding> bindingList = bindings == null ? null : bindings.Bindings;
        if (bindingList == null || bindingList.Count == 0)
            return false;

        foreach (var binding in bindingList)
        {
            if (binding.Source is FieldBindingSource && ((FieldBindingSource)binding.Source).FieldName == fieldName)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Searches Filters, DataFilters, Rows and Columns in that order; the first collection that
    /// contains the unique name wins.
    /// </summary>
    private static XmlaDimensionElement GetDateElement(XmlaDataSpec spec, string uniqueName)
    {
        XmlaDimensionElement element = XmlaUtils.GetElement(spec.Filters, uniqueName);
        if (element != null)
            return element;

        element = XmlaUtils.GetElement(spec.DataFilters, uniqueName);
        if (element != null)
            return element;

        element = XmlaUtils.GetElement(spec.Rows, uniqueName);
        if (element != null)
            return element;

        element = XmlaUtils.GetElement(spec.Columns, uniqueName);
        if (element != null)
            return element;

        return null;
    }
    #endregion // DateAggregation
        
    public static readonly string START_DATE = "start-date";
    public static readonly string END_DATE = "end-date";
    
    /// <summary>
    /// Handles only XmlaDateFilters of type FilterByRule. Any other filter, or a rule whose
    /// computed range lacks either end, leaves parameters untouched.
    /// </summary>
    public static void CopyDateRange(Filter filter, NativeTypedDictionary parameters, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext)
    {
        if (!(filter is XmlaDateFilter))
            return;

        XmlaDateFilter dateTimeFilter = (XmlaDateFilter)filter;
        if (dateTimeFilter.FilterType != DashboardFilterEnumType.FilterByRule)
            return;

        DateTime? from = null;
        DateTime? to = null;

        DateRange dateRange = FilterUtility.ComputeDateTimeRange(dateTimeFilter, 0, true, dataLayerContext, requestContext);
        if (dateRange != null)
        {
            from = dateRange.From;
            to = dateRange.To;
        }

        if (NativeNullableUtility.IsNullDateTime(from) || NativeNullableUtility.IsNullDateTime(to))
            return;

        parameters.SetObjectValue(START_DATE, from);

        // START_DATE keeps the computed From, while To passes through AddToDate with a -1
        // component before being stored as END_DATE.
        to = NativeDateUtility.AddToDate(NativeNullableUtility.UnwrapDateTime(to), 0, 0, -1, 0, 0);
        parameters.SetObjectValue(END_DATE, to);
    }
}
