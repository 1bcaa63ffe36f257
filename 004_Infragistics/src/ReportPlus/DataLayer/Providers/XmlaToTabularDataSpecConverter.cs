/*
 * Turns an XMLA widget data spec into a TabularDataSpec that describes the same rows, columns,
 * filters and measures as plain fields and a summarization. GetTabularDataSpecForRequest builds
 * one Field per distinct dimension element, then maps rows and columns to summarization dimension
 * fields, Filters to quick filters and measures to number value fields.
 * EnsureBindingRequiredFields then adds any field named by a field binding source that the spec
 * still lacks. Only after that step does the callback copy any date filter's range into the data
 * source item's parameters and pass the finished spec to the success handler.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Xmla;

namespace Infragistics.ReportPlus.DataLayer.Providers
{
    public class XmlaToTabularDataSpecConverter: IXmlaToTabularDataSpecConverter 
    {
        public TaskHandle GetTabularDataSpecForRequest(IDataLayerContext context, WidgetDataRequest request, string dateFieldName, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var dataSpec = (XmlaDataSpec)request.Widget.DataSpec;
            // The grand totals flag and the date range below are written to this object returned
            // by CloneObject, not to dataSpec.DataSourceItem.
            var dsItem = (BaseDataSourceItem)CloneUtils.CloneObject(dataSpec.DataSourceItem);
            var tabularSpec = new TabularDataSpec { DataSourceItem = dsItem, Bindings = dataSpec.Bindings };
            // The ShowGrandTotals property is written only when totals are not optional; with
            // optional totals the choice travels in SummarizationSpec.OptionalTotals instead.
            if (!dataSpec.OptionalTotals)
                dsItem.Properties.SetBoolValue("ShowGrandTotals", dataSpec.ShowGrandTotals);
            // A quick filter request adds one extra dimension element, which later becomes both a
            // field, a quick filter and a trailing row.
            XmlaDimensionElement quickFilterField = null;
            if (request is QuickFilterDataRequest)
                quickFilterField = ((QuickFilterDataRequest)request).XmlaQuickFilter;

            // The order of these calls matters, because the loop below skips elements whose
            // UniqueName already has a field. If the same element appears in Filters and in Rows,
            // the Filters copy decides the field's label, sorting and filter.
            List<XmlaDimensionElement> allDimension = new List<XmlaDimensionElement>();
            XmlaUtils.AddAllFields(allDimension, dataSpec.Filters);
            XmlaUtils.AddAllFields(allDimension, dataSpec.DataFilters);
            XmlaUtils.AddAllFields(allDimension, dataSpec.Rows);
            XmlaUtils.AddAllFields(allDimension, dataSpec.Columns);
            if (quickFilterField != null)
                allDimension.Add(quickFilterField);

            // Both grand total flags come from the single ShowGrandTotals value.
            var summarization = new SummarizationSpec { HideGrandTotalCol = !dataSpec.ShowGrandTotals, HideGrandTotalRow = !dataSpec.ShowGrandTotals, KeepOriginalNameForAggregatedFields = true, OptionalTotals = dataSpec.OptionalTotals };

            tabularSpec.SummarizationSpec = summarization;

            foreach (XmlaDimensionElement de in allDimension)
            {
                if (DashboardModelUtils.GetField(tabularSpec.Fields, de.UniqueName) == null)
                    tabularSpec.Fields.Add(CreateField(de));
            }
            
            // CreateSummarizationDimensionField looks its field up by UniqueName, so this must run
            // after the loop above has added every dimension field.
            foreach (XmlaDimensionElement de in dataSpec.Rows)
            {
                summarization.Rows.Add(CreateSummarizationDimensionField(tabularSpec, de));
            }
            foreach (XmlaDimensionElement de in dataSpec.Columns)
            {
                summarization.Columns.Add(CreateSummarizationDimensionField(tabularSpec, de));
            }
            // Only Filters become quick filters; DataFilters contribute fields and their converted
            // filters but no quick filter entries.
            foreach (XmlaDimensionElement de in dataSpec.Filters)
            {
                AddQuickFilter(tabularSpec, de);
            }
            // The quick filter element is appended after the spec's own rows, so it is always the
            // last row dimension.
            if (quickFilterField != null)
            {
                AddQuickFilter(tabularSpec, quickFilterField);
                summarization.Rows.Add(CreateSummarizationDimensionField(tabularSpec, quickFilterField));
            }

            // Unlike dimensions, measures are added without a duplicate check.
            foreach (XmlaMeasure m in dataSpec.Measures) 
            {
                Field f = new Field { FieldName = m.UniqueName, FieldLabel = m.DisplayCaption, FieldType = DashboardDataType.Number, Properties = CloneUtils.CloneDictionary(m.Properties) };
                tabularSpec.Fields.Add(f);
                SummarizationValueField sf = DashboardModelUtils.CreateSummarizationValueField(f);
                sf.Formatting = m.Formatting;
                sf.ConditionalFormatting = m.ConditionalFormatting;
                sf.IsHidden = m.IsHidden;
                sf.IsCalculated = m.IsCalculated;
                sf.Expression = m.Expression;
                sf.Sorting = m.Sorting;
                summarization.Values.Add(sf);
            }

            // The callback runs only after missing binding fields have been added, so
            // GetDateFilter sees the completed field list. The success handler is called from
            // inside it.
            return EnsureBindingRequiredFields(context, request, tabularSpec, () =>
            {
                XmlaDateFilter dateFilter = XmlaPretenderUtils.GetDateFilter(dataSpec, tabularSpec, request, dateFieldName);
                if (dateFilter != null)
                {
                    XmlaPretenderUtils.CopyDateRange(dateFilter, dsItem.Parameters, context, request.Context);
                }

                handler(tabularSpec);

            }, errorHandler);
        }

        /// <summary>
        /// Returns null when there is no filter, when the filter kind does not match the dimension
        /// type, or when a rule filter holds a non-string rule. For regular dimensions the rule
        /// type and value are copied only for FilterByRule, and selected values only for
        /// SelectedValues.
        /// </summary>
        private Filter ConvertXmlaFilter(XmlaDimensionElement de)
        {
            Filter regularFilter = de.XmlaFilter == null ? null : de.XmlaFilter.Filter;
            if (regularFilter == null)
                return null;
            if (regularFilter is XmlaRegularFilter && de.DimensionType == DashboardXmlaDimensionEnumType.Regular)
            {
                XmlaRegularFilter xmlaF = (XmlaRegularFilter)regularFilter;
                StringFilter filter = new StringFilter { FilterType = xmlaF.FilterType };
                if (xmlaF.FilterType == DashboardFilterEnumType.FilterByRule)
                {
                    if (!(xmlaF.FilterRule is XmlaStringFilterRule))
                    {
                        return null;
                    }
                    XmlaStringFilterRule xmlaR = (XmlaStringFilterRule)xmlaF.FilterRule;
                    filter.RuleType = xmlaR.RuleType;
                    filter.Value = xmlaR.Value;
                }
                else if (xmlaF.FilterType == DashboardFilterEnumType.SelectedValues)
                {
                    filter.SelectedValues = xmlaF.SelectedValues;
                }
                return filter;
            }
            else if (regularFilter is XmlaDateFilter && (de.DimensionType == DashboardXmlaDimensionEnumType.Date))
            {
                XmlaDateFilter xmlaF = (XmlaDateFilter)regularFilter;
                DateTimeFilter filter = new DateTimeFilter
                {
                    RuleType = xmlaF.RuleType,
                    CustomRule = xmlaF.CustomRule,
                    CustomDateRange = xmlaF.CustomDateRange,
                    FilterType = xmlaF.FilterType
                };
                return filter;
            }
            return null;
        }

        /// <summary>
        /// The label prefers UserCaption when it is non-empty and falls back to Caption otherwise.
        /// A Date dimension becomes a Date field; every other dimension type becomes String.
        /// </summary>
        private Field CreateField(XmlaDimensionElement de)
        {
            return new Field
            {
                FieldName = de.UniqueName,
                FieldLabel = string.IsNullOrEmpty(de.UserCaption) ? de.Caption : de.UserCaption,
                FieldType = de.DimensionType == DashboardXmlaDimensionEnumType.Date ? DashboardDataType.Date : DashboardDataType.String,
                Sorting = de.Sorting,
                Filter = ConvertXmlaFilter(de),
                Properties = CloneUtils.CloneDictionary(de.Properties)
            };
        }

        /// <summary>
        /// Assumes the field for de.UniqueName already exists in the spec.
        /// </summary>
        private static SummarizationDimensionField CreateSummarizationDimensionField(TabularDataSpec tabularSpec, XmlaDimensionElement de)
        {
            Field f = DashboardModelUtils.GetField(tabularSpec.Fields, de.UniqueName);
            SummarizationDimensionField sf = DashboardModelUtils.CreateSummarizationField(f);
            // Drill-down member unique names are recorded in the member list's order.
            if (de.DrillDownMembers != null && de.DrillDownMembers.Count > 0)
            {
                foreach (XmlaMember m in de.DrillDownMembers)
                {
                    sf.DrillDownElements.Add(m.UniqueName);
                }
            }
            // For date fields, the fiscal year start month lives on the Field's settings. Settings
            // of any other type are replaced by a new DateTimeFieldSettings before the month is
            // written.
            if (sf is SummarizationDateField)
            {
                ((SummarizationDateField)sf).DateAggregationType = de.DateAggregationType;
                if (!(f.Settings is DateTimeFieldSettings))
                {
                    f.Settings = new DateTimeFieldSettings();
                }
                ((DateTimeFieldSettings)f.Settings).DateFiscalYearStartMonth = de.DateFiscalYearStartMonth;
            }
            return sf;
        }

        private void AddQuickFilter(TabularDataSpec tabularSpec, XmlaDimensionElement de)
        {
            // IsDynamic is false when the element has no XmlaFilter.
            QuickFilter qf = new QuickFilter { FieldName = de.UniqueName, IsDynamic = de.XmlaFilter != null && de.XmlaFilter.IsDynamic };
            tabularSpec.QuickFilters.Add(qf);
        }

        /// <summary>
        /// When nothing is missing, the handler runs synchronously and a new TaskHandle is
        /// returned.
        /// </summary>
        private TaskHandle EnsureBindingRequiredFields(IDataLayerContext context, WidgetDataRequest request, TabularDataSpec spec, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {

            CPList missingFieldsWithDateType = new CPList();
            List<string> missingFields = GetMissingFieldsFromBindingSources(spec, missingFieldsWithDateType);
            if (missingFields != null && missingFields.Count > 0)
            {
                return CreateAndAddFieldsToSpec(context, request, missingFields, spec, missingFieldsWithDateType, handler, errorHandler);
            }
            else
            {
                handler.Invoke();
                return new TaskHandle();
            }
        }
        /// <summary>
        /// Returns null when there are no bindings; otherwise it returns a list that may be empty.
        /// Each name added also appends "true" or "false" to missingFieldsWithDateType, so the two
        /// lists stay index-aligned. Example: bindings on A (date global filter target) and B, with
        /// only B already a field, give ["A"] and ["true"].
        /// </summary>
        private List<string> GetMissingFieldsFromBindingSources(TabularDataSpec spec, CPList missingFieldsWithDateType)
        {
            List<string> missingFields = new List<string>();
            List<Field> fields = spec.Fields;
            DataSpecBindings bindings = spec.Bindings;
            var bindingsList = bindings == null ? null : bindings.Bindings;
            if (bindingsList == null || bindingsList.Count == 0)
                return null;
            foreach (Binding sb in bindingsList)
            {
                if (sb.Source is FieldBindingSource)
                {
                    string fn = ((FieldBindingSource)sb.Source).FieldName;
                    if (DashboardModelUtils.GetField(fields, fn) == null && !ListContainsValue(missingFields, fn))
                    {
                        missingFields.Add(fn);
                        missingFieldsWithDateType.Add(sb.Target is DateGlobalFilterBindingTarget ? "true" : "false");
                    }
                }
            }
            return missingFields;
        }
        /// <summary>
        /// A linear scan using ordinal string equality.
        /// </summary>
        private bool ListContainsValue(List<string> list, string value)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == value)
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// A virtual method, so a subclass can resolve missing fields differently. The base version
        /// adds each field synchronously, reading the date flag at the same index i as the name,
        /// and then invokes the handler.
        /// </summary>
        protected virtual TaskHandle CreateAndAddFieldsToSpec(IDataLayerContext context, WidgetDataRequest request, List<string> missingFields, TabularDataSpec spec, CPList missingFieldsWithDateType, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
         {
             int i = 0;
             foreach (string fn in missingFields)
             {
                 spec.Fields.Add(CreateFieldWithName(fn, "true" == (string)missingFieldsWithDateType[i]));
                 i++;
             }
             handler.Invoke();
             return new TaskHandle();
         }

         /// <summary>
         /// The field gets only a name and type, with no label.
         /// </summary>
         protected virtual Field CreateFieldWithName(string fieldName, bool isDateBindingType) {
             return new Field { FieldType = isDateBindingType ? DashboardDataType.Date : DashboardDataType.String, FieldName = fieldName };
         }
    }
}
