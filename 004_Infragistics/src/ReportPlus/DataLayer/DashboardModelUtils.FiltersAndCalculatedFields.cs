/*
 * Static helpers for dashboard models. They build underscore-joined drill-down paths, turn string
 * and date filters into XMLA filter objects, and map fixed lines to and from measure column specs.
 * They also look up widgets, measures and value fields, and split field and measure lists into
 * calculated or visible subsets. GetReferencedFields gathers the input fields a tabular widget
 * needs, expanding calculated fields into the fields their expressions use.
 * GetDeletionDependencies builds a dependency table for every field and measure, then walks
 * outward from one table, field or measure to collect everything that depends on it.
 */
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer
{
    public partial class DashboardModelUtils
    {
        /// <summary>
        /// Passes each drill-down member's caption through GetDrillDownPathElement and joins the
        /// results in list order with "_", so captions A, B and C give the three converted parts as
        /// "a_b_c". A null or empty member list gives "".
        /// </summary>
        private static string GetDrillDownPathXmla(XmlaDimensionElement xmlaElement) {
            List<XmlaMember> members = xmlaElement.DrillDownMembers;

            if (members == null || members.Count == 0) return "";

            int count = members.Count;
            string str = "";
            for (int i = 0; i < count; i++) {
                // The separator is written only before the second and later parts, so the path
                // never starts or ends with "_".
                if (i > 0) str += "_";
                str += GetDrillDownPathElement(members[i].Caption);
            }

            return str;
        }

        /// <summary>
        /// Tabular counterpart of GetDrillDownPathXmla: it joins the plain strings in
        /// DrillDownElements instead of member captions, using the same "_" rule and the same ""
        /// result for a null or empty list.
        /// </summary>
        private static string GetDrillDownPathTabular(SummarizationDimensionField sf) {
            List<string> list = sf.DrillDownElements;

            if (list == null || list.Count == 0) return "";

            string str = "";
            for (int count = list.Count, i = 0; i < count; i++) {
                if (i > 0) str += "_";
                str += GetDrillDownPathElement(list[i]);
            }

            return str;
        }

        public static BaseDataSource GetResourceOrMainDataSource(BaseDataSourceItem dataSourceItem, List<BaseDataSource> dataSources)
        {
            // An item without a ResourceItem is resolved by itself, so the lookup always has an
            // item to search for.
            BaseDataSourceItem resourceItem = dataSourceItem.ResourceItem;
            if(resourceItem == null)
                resourceItem = dataSourceItem;

            return GetDataSourceFromList(resourceItem, dataSources);
        }

        public static void AddRange(List<GlobalFilterSelectedItem> from, List<GlobalFilterSelectedItem> to)
        {
            // Appends in order and keeps duplicates; the target list is changed in place and
            // nothing is returned.
            for (int i = 0; i < from.Count; i++)
            {
                to.Add(from[i]);
            }
        }

        public static Filter ConvertToXmlaFilter(Filter f)
        {
            // A StringFilter becomes an XmlaRegularFilter and a DateTimeFilter becomes an
            // XmlaDateFilter; any other filter, including one that is already an XMLA filter, is
            // returned as the same object.
            if (f is StringFilter) {
                StringFilter se = (StringFilter) f;
                XmlaRegularFilter xrf = new XmlaRegularFilter();
                xrf.FilterType = f.FilterType;
                xrf.SelectedValues = f.SelectedValues;
                // Only FilterByRule filters get a rule object, so a selected-values filter
                // converts with FilterRule left unset.
                if (xrf.FilterType == DashboardFilterEnumType.FilterByRule) {
                    XmlaStringFilterRule xse = new XmlaStringFilterRule();
                    xse.RuleType = se.RuleType;
                    xse.Value = se.Value;
                    xrf.FilterRule = xse;
                }
                return xrf;
            } else if(f is DateTimeFilter){
                DateTimeFilter dte = (DateTimeFilter) f;
                XmlaDateFilter de = new XmlaDateFilter();
                de.FilterType = f.FilterType;
                de.SelectedValues = f.SelectedValues;
                // Date filters copy their rule fields whatever the FilterType is, unlike the
                // string branch above.
                de.RuleType = dte.RuleType;
                de.CustomRule = dte.CustomRule;
                de.CustomDateRange = dte.CustomDateRange;
                return de;
            }

            return f;
        }

        public static IFixedLine CreateFixedLineFromBaseColumnSpec(BaseColumnSpec column)
        {
            IFixedLine line = null;
            // The prefixes are tested in this order and the first match wins, so a name starting
            // with the fixed-value prefix never reaches the average test.
            if (NativeStringUtility.StartsWith(column.Name, FixedLine.FIXED_LINE_FIXEDVALUE_PREFIX))
            {
                line = new FixedLineFixedValue();
            }
            else if (NativeStringUtility.StartsWith(column.Name, FixedLine.FIXED_LINE_AVERAGE_PREFIX))
            {
                line = new FixedLineAverage();
            }
            else if (NativeStringUtility.StartsWith(column.Name, FixedLine.FIXED_LINE_HIGHEST_PREFIX))
            {
                line = new FixedLineHighest();
            }
            else if (NativeStringUtility.StartsWith(column.Name, FixedLine.FIXED_LINE_LOWEST_PREFIX))
            {
                line = new FixedLineLowest();
            }
            else
            {
                // A name with none of the prefixes is treated as a data line, and the column must
                // then be a MeasureColumnSpec; any other BaseColumnSpec makes the cast below throw
                // InvalidCastException.
                line = new FixedLineData();
                ((FixedLineData)line).DataField = (MeasureColumnSpec)column;
            }
            // Identifier and Title are copied for every kind of line, including the prefix-based
            // ones.
            line.Identifier = column.Identifier;
            line.Title = column.DisplayCaption;
            return line;
        }

        public static MeasureColumnSpec CreateMeasureColumnSpecFromFixedLine(IFixedLine fixedLine)
        {
            Field valueField = null;
            string fieldName = null;

            // Average, highest and lowest lines are named by their prefix alone, while a
            // fixed-value line is named by its Identifier. A line of none of the five types falls
            // through with a null field name.
            if(fixedLine is FixedLineFixedValue) {
                fieldName = fixedLine.Identifier;
            }else if(fixedLine is FixedLineAverage) {
                fieldName = FixedLine.FIXED_LINE_AVERAGE_PREFIX;
            }else if(fixedLine is FixedLineHighest) {
                fieldName = FixedLine.FIXED_LINE_HIGHEST_PREFIX;
            }else if(fixedLine is FixedLineLowest) {
                fieldName = FixedLine.FIXED_LINE_LOWEST_PREFIX;
            }else if(fixedLine is FixedLineData) {
                FixedLineData fixedData = (FixedLineData)fixedLine;
                // Changes the line's own DataField and returns that same object, so any other
                // holder of the spec also sees it moved to the fixed-lines section.
                fixedData.DataField.Location = VisualizationDataSpec.FixedLinesSection;
                return fixedData.DataField;
            }
            // The synthetic field is always typed String, and its label comes from the line's
            // Title.
            valueField = new Field(fieldName, fixedLine.Title, DashboardDataType.String);
            SummarizationValueField svf = new SummarizationValueField();
            svf.FieldName = valueField.FieldName;
            svf.FieldLabel = valueField.FieldLabel;
            MeasureColumnSpec spec = new MeasureColumnSpec(VisualizationDataSpec.FixedLinesSection, valueField, svf);
            spec.Location = VisualizationDataSpec.FixedLinesSection;
            return spec;
        }

        public static string GetAggregationLabel(string fieldName, DashboardAggregationType aggregationType)
        {
            // For example, Sum with "Sales" gives "Sum of Sales". CountNonEmpty and CountRows
            // share the label "Count of", Variance is shortened to "Var", and any other
            // aggregation type gives "?".
            switch (aggregationType)
            {
                case DashboardAggregationType.Avg:
                    return "Avg of " + fieldName;
                case DashboardAggregationType.CountNonEmpty:
                    return "Count of " + fieldName;
                case DashboardAggregationType.CountRows:
                    return "Count of " + fieldName;
                case DashboardAggregationType.CountDistinct:
                    return "Count Distinct of " + fieldName;
                case DashboardAggregationType.Max:
                    return "Max of " + fieldName;
                case DashboardAggregationType.Min:
                    return "Min of " + fieldName;
                case DashboardAggregationType.StDev:
                    return "StDev of " + fieldName;
                case DashboardAggregationType.Sum:
                    return "Sum of " + fieldName;
                case DashboardAggregationType.Variance:
                    return "Var of " + fieldName;

                default:
                    return "?";
            }
        }

        public static BaseDataSource GetDataSource(BaseDataSourceItem dsItem, RequestContext context) {
            // Resolves against the data sources carried by the request context rather than a list
            // passed in.
            return GetDataSourceFromList(dsItem, context.DataSources);
        }

        public static Widget GetWidgetById(DashboardModel.DashboardModel dashboard, string widgetId) {
            // Linear search by Id that returns the first widget matching it, or null when none
            // does.
            foreach (Widget aux in dashboard.Widgets)
            {
                if (aux.Id == widgetId)
                {
                    return aux;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the measure in the list that has the provided unique name. If measures is null or empty, returns null.
        /// </summary>
        public static XmlaMeasure GetXmlaMeasure(List<XmlaMeasure> measures, string uniqueName) {
            if (measures == null || measures.Count == 0) return null;
            foreach (XmlaMeasure measure in measures) {
                // The null check means a measure with a null UniqueName is never returned, even
                // when uniqueName itself is null.
                if (measure.UniqueName != null && measure.UniqueName == uniqueName) return measure;
            }
            return null;
        }
        /// <summary>
        /// Returns the value field in the list that has the provided name, or null if there is none.
        /// </summary>
        public static SummarizationValueField GetValueField(List<SummarizationValueField> fields, string name) {
            // Returns the first match; unlike GetXmlaMeasure there is no null guard, so a null
            // list throws.
            foreach (SummarizationValueField valueField in fields) {
                if (valueField.FieldName == name) return valueField;
            }
            return null;
        }

        public static FilterValue CreateFilterValue(string name, object value) {
            return new FilterValue{Name = name, Value = value};
        }

        public static FilterValue CreateHierarchicalFilterValue(string name, object value, string levelName) {
            // Returned as the base FilterValue type, so callers must cast to read LevelName.
            return new HierarchicalFilterValue{Name = name, Value = value, LevelName = levelName};
        }

        public static XmlaDimensionElement CreateXmlaDateFilter(string uniqueName, string caption,DashboardDateRuleType ruleType) {
            // Builds a date hierarchy with a rule-based XmlaDateFilter wrapped in an XmlaFilter;
            // no selected values are set, so the rule alone defines the filter.
            XmlaDimensionElement xh = new XmlaHierarchy{DimensionType = DashboardXmlaDimensionEnumType.Date, UniqueName = uniqueName, Caption = caption};
            XmlaDateFilter xdf = new XmlaDateFilter();
            xdf.FilterType = DashboardFilterEnumType.FilterByRule;
            xdf.RuleType = ruleType;
            XmlaFilter xf = new XmlaFilter();
            xf.Filter = xdf;
            xh.XmlaFilter = xf;
            return xh;
        }

        public static XmlaDimensionElement CreateXmlaFilter(string uniqueName, string caption, CPList values) {
           XmlaDimensionElement element = new XmlaHierarchy();
           element.DimensionType = DashboardXmlaDimensionEnumType.Regular;
           element.UniqueName = uniqueName;
           element.Caption = caption;
           XmlaRegularFilter filter = new XmlaRegularFilter();
           filter.FilterType = DashboardFilterEnumType.SelectedValues;
           // One FilterValue per entry, each named with the hierarchy's unique name. For example,
           // values "A" and "B" on "[Geo]" give two values named "[Geo]". This relies on a new
           // XmlaRegularFilter already holding a SelectedValues list.
           for(int i = 0; i < values.Count; i++){
               filter.SelectedValues.Add(CreateFilterValue(uniqueName, values[i]));
           }
           element.XmlaFilter = new XmlaFilter();
           element.XmlaFilter.Filter = filter;
           return element;
        }

        /// <summary>
        /// This method checks if the provided list is null or empty. It is necessary for the correct behavior because not all the
        /// dashboard elements use null arrays to indicate that there are no fields of that kind (ServiceAdditionalTable for example)
        /// </summary>
        public static bool IsEmptyFieldsArray(List<Field> list) {
            return list == null || list.Count == 0;
        }

        /// <summary>
        /// Returns all the visible (not marked as Hidden) ValueField elements in the list.
        /// </summary>
        public static List<SummarizationValueField> GetVisibleValues(List<SummarizationValueField> list) {
            // Builds a new list in input order and leaves the input unchanged.
            List<SummarizationValueField> result = new List<SummarizationValueField>();
            foreach (SummarizationValueField field in list) {
                if (!field.IsHidden) {
                    result.Add(field);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns whether or not the provided list of ValueFields contains any ValueField marked as Hidden.
        /// </summary>
        public static bool HasHiddenValueFields(List<SummarizationValueField> list) {
            // Stops at the first hidden field; an empty list gives false.
            foreach (SummarizationValueField field in list) {
                if (field.IsHidden) {
                    return true;
                }
            }
            return false;
        }

        public static bool IsSummarizedWithAdHocHierarchy(SummarizationSpec spec) {
            // Counts as an ad hoc hierarchy only when more than one ad hoc field is present.
            return IsSummarized(spec) && GetAdhocFieldCount(spec) > 1;
        }

        public static bool IsSummarizedWithDateAdHocHierarchy(SummarizationSpec spec) {
            // Only the first row field is checked. The Count test keeps an empty Rows list from
            // causing an index error.
            return IsSummarized(spec) && spec.Rows.Count > 0 && spec.Rows[0] is SummarizationDateField;
        }

        /// <summary>
        /// Returns true if the given list of fields contains at least one field that is calculated with an expression. Note that
        /// the first validation is to check if the given list is null. This happens when the list of fields is retrieved from the
        /// data source or when the given list contains fields that are calculated without an expression
        /// </summary>
        public static bool HasCalculatedFields(List<Field> fields) {
            if (fields == null) return false;
            foreach (Field field in fields) {
                if (IsCalculatedWithExpression(field)) return true;
            }
            return false;
        }

        public static List<SummarizationValueField> GetNonCalculatedValueFields(SummarizationSpec summarization) {
            List<SummarizationValueField> result = new List<SummarizationValueField>();
            // Filters on IsCalculated alone. A value field flagged as calculated is dropped even
            // without an expression, unlike GetNonCalculatedFields.
            foreach (SummarizationValueField svf in summarization.Values) {
                if (!svf.IsCalculated) {
                    result.Add(svf);
                }
            }
            return result;
        }

        public static bool HasPostCalculatedMeasures(XmlaDataSpec dataSpec) {
            // Any measure flagged IsCalculated counts, whether or not it has an Expression.
            foreach (XmlaMeasure measure in dataSpec.Measures) {
                if (measure.IsCalculated) {
                    return true;
                }
            }
            return false;
        }

        public static List<Field> GetCalculatedFields(List<Field> fields) {
            // A null list is passed back as null instead of an empty list.
            if (fields == null) return fields;
            List<Field> result = new List<Field>();
            foreach (Field field in fields) {
                if(IsCalculatedWithExpression(field)){
                    result.Add(field);
                }
            }
            return result;
        }

        public static bool IsCalculatedWithExpression(Field f) {
            // Both conditions are required, so a field flagged as calculated but with a null
            // Expression is treated as a plain input field.
            return f.IsCalculated && f.Expression != null;
        }

        /// <summary>
        /// Complement of GetCalculatedFields: each non-null input field goes into exactly one of
        /// the two results, and a null list also yields null.
        /// </summary>
        public static List<Field> GetNonCalculatedFields(List<Field> fields) {
            if (fields == null) return null;
            List<Field> result = new List<Field>();
            foreach (Field field in fields) {
                if (!field.IsCalculated || field.Expression == null) {
                    result.Add(field);
                }
            }
            return result;
        }

        /// <summary>
        /// Same split as GetNonCalculatedFields, applied to XMLA measures; a null list is returned
        /// unchanged.
        /// </summary>
        public static List<XmlaMeasure> GetNonCalculatedMeasures(List<XmlaMeasure> measures) {
            if (measures == null) return measures;
            List<XmlaMeasure> result = new List<XmlaMeasure>();
            foreach (XmlaMeasure field in measures) {
                if (!field.IsCalculated || field.Expression == null) {
                    result.Add(field);
                }
            }
            return result;
        }

        public static List<XmlaMeasure> GetVisibleMeasures(List<XmlaMeasure> measures) {
            // A null list is returned unchanged; otherwise non-hidden measures are copied to a new
            // list in order.
            if (measures == null) return measures;
            List<XmlaMeasure> result = new List<XmlaMeasure>();
            foreach (XmlaMeasure field in measures) {
                if (!field.IsHidden) {
                    result.Add(field);
                }
            }
            return result;
        }

        public static List<Field> GetFieldsFromSchema(List<TableSchemaColumn> schema) {
            List<Field> result = new List<Field>();
            // One Field per schema column, in schema order; extra properties are copied only when
            // the column has any.
            foreach (TableSchemaColumn tsc in schema) {
                Field f = new Field();
                f.FieldName = tsc.Name;
                f.FieldLabel = tsc.Label;
                f.FieldType = tsc.Type;
                if (tsc.Properties != null) { f.Properties.CopyValues(tsc.Properties.GetValuesDictionary()); }
                result.Add(f);
            }
            return result;
        }

        /// <summary>
        /// Returns a list with the input fields that are used in the given widget. It is necessary to filter the fields that are 
        /// actually used in the projection of the SQL query because not all the fields in the data source are used in a specific widget
        /// and the columns that have currency symbol specified in the Format property can result in an error since some configurations
        /// can prevent the operation to convert a number to string (when formatting the number) 
        /// </summary>
        public static List<Field> GetReferencedFields(Widget widget) {
            VisualizationDataSpec vds = widget.VisualizationDataSpec;
            DataSpec ds = widget.DataSpec;
            // A widget without a data spec, with a non-tabular spec, or without a visualization
            // spec yields an empty list instead of null.
            if (ds == null || !ds.IsTabular || vds == null) return new List<Field>();
            TabularDataSpec tds = (TabularDataSpec) ds;
            List<Field> inputFields = tds.Fields;
            List<Field> allReferencedFields = new List<Field>();
            // Passed with allReferencedFields to each of the three collection steps below.
            HashSet<object> referencedFieldsNames = new HashSet<object>();
            // 1 - We add all the fields used in the visualization by the user (and calculated fields that could be used in blending definitions and calculated fields too)
            AddReferencedFieldsInViz(tds, vds, allReferencedFields, referencedFieldsNames);
            // 2 - We add the BlendField and BlendMeasure that are used in the visualization section
            AddReferencedFieldsInBlending(tds, allReferencedFields, referencedFieldsNames);
            // 3 - We add the foreign and primary keys from the bindings
            AddReferencedFieldsInBindings(tds, allReferencedFields, referencedFieldsNames);
            // 4 - At this point, the fields in allReferencedFields can be calcualted fields too. Also we also need to compute the final list of fields.
            // This is necesary because the calculated fields need the referenced input fields to compute its values, so we have to include all the input fields related to each calculated field
            HashSet<object> inputNamesMap = new HashSet<object>();
            List<Field> finalReferencedFields = new List<Field>();
            foreach (Field field in allReferencedFields) {
                // If the field is not a blended field (blended fields can be included in the allReferencedFields list because we
                // use the same function to add them into the list and we have to process their Expression property to get all
                // the necessary fields), we process its content to check if it's a calculated field or not. If it is a calculated
                // field we have to add its necessary fields, but if its a regular field we add it and we don't do anything else
                if (!IsBlendedField(field)) {
                    // Here a field counts as calculated from IsCalculated alone. Its Expression is
                    // expanded into the input fields it needs, and the calculated field itself is
                    // not added.
                    if (field.IsCalculated) {
                        // Each calculated field starts its expansion with a fresh processed list,
                        // so nothing processed for one calculated field carries over to the next.
                        AddInputFieldsForCalculated(inputFields, field.Expression, finalReferencedFields, inputNamesMap, /*processedTables*/new List<Field>());
                    } else {
                        if (!inputNamesMap.Contains(field.FieldName)) {
                            finalReferencedFields.Add(field);
                            inputNamesMap.Add(field.FieldName);
                        }
                    }
                }
            }
            return finalReferencedFields;
        }

        public static CPList GetDeletionDependencies(Widget widget, string itemToDelete, DashboardElementType itemType) {
            // The cast assumes the widget's data spec is tabular; any other spec throws
            // InvalidCastException. The widget also needs a visualization spec for the next line.
            TabularDataSpec tds = (TabularDataSpec) widget.DataSpec;
            CPList measureColumns = widget.VisualizationDataSpec.GetAllMeasureColumns();
            // Despite its name, this list holds every measure column in the visualization,
            // calculated or not.
            List<MeasureColumnSpec> notCalculatedFields = new List<MeasureColumnSpec>();
            for (int i = 0; i < measureColumns.Count; i++) {
                notCalculatedFields.Add((MeasureColumnSpec)measureColumns[i]);
            }

            List<Field> inputFields = tds.Fields;
            List<AdditionalTable> aTables = tds.AdditionalTables;
            List<ServiceAdditionalTable> saTables = tds.ServiceAdditionalTables;
            List<Binding> bindings;

            if (tds.Bindings != null) {
                bindings = tds.Bindings.Bindings;
            } else {
                bindings = new List<Binding>();
            }


            HashSet<object> dependentsElementsDistinct = new HashSet<object>();
            CPList dependentsElementsResultList = new CPList();
            CPList dependentsalreadyAddedGraph = new CPList();
            Dictionary<string, object> dependencies = new Dictionary<string, object>();

            // Builds the dependency table for input fields, keyed by FieldName. A field with an
            // Expression records what it requires through GetRequiredFieldsForCalculated, and any
            // other field gets empty lists. When two fields share a name, the later one overwrites
            // the earlier.
            for (int i = 0; i < inputFields.Count; i++) {
                List<Field> requiredInputFields = new List<Field>();
                List<Field> calculatedFieldInput = new List<Field>();
                calculatedFieldInput.Add(inputFields[i]);
                if (inputFields[i].Expression != null) {
                    List<Field> requiredFields = GetRequiredFieldsForCalculated(calculatedFieldInput, inputFields, requiredInputFields);
                    dependencies[inputFields[i].FieldName] = new TabularDependencies(requiredFields, requiredInputFields, new List<MeasureColumnSpec>());
                } else {
                    dependencies[inputFields[i].FieldName] = new TabularDependencies(new List<Field>(), new List<Field>(), new List<MeasureColumnSpec>());
                }
            }

            // Adds the measure columns to the same table, keyed by Name. This runs after the field
            // loop, so a measure whose name equals a field name replaces that field's entry.
            for (int i = 0; i < notCalculatedFields.Count; i++) {
                List<Field> requiredInputFields = new List<Field>();
                List<MeasureColumnSpec> requiredMeasures = new List<MeasureColumnSpec>();
                List<MeasureColumnSpec> calculatedFieldMeasures = new List<MeasureColumnSpec>();
                calculatedFieldMeasures.Add(notCalculatedFields[i]);
                if (notCalculatedFields[i].Expression != null) {
                    List<Field> requiredFields = GetRequiredFieldsForMeasure(calculatedFieldMeasures, inputFields, notCalculatedFields, requiredInputFields, requiredMeasures);
                    dependencies[notCalculatedFields[i].Name] = new TabularDependencies(requiredFields, requiredInputFields, requiredMeasures);
                } else {
                    dependencies[notCalculatedFields[i].Name] = new TabularDependencies(new List<Field>(), new List<Field>(), new List<MeasureColumnSpec>());
                }
            }


            // Seeds the search with the first table, field or measure whose alias or name equals
            // itemToDelete. When nothing matches, or for any other element type, the seed list
            // stays empty and the result is empty.
            switch (itemType) {
                case DashboardElementType.AdditionalTable: {
                    for (int i = 0; i < aTables.Count; i++) {
                        if (aTables[i].Alias.Equals(itemToDelete)) {
                            dependentsElementsResultList.Add(aTables[i]);
                            break;
                        }
                    }
                    break;
                }
                case DashboardElementType.ServiceAdditionalTable: {
                    for (int i = 0; i < saTables.Count; i++) {
                        if (saTables[i].Alias.Equals(itemToDelete)) {
                            dependentsElementsResultList.Add(saTables[i]);
                            break;
                        }
                    }
                    break;
                }
                case DashboardElementType.Field: {
                    for (int i = 0; i < inputFields.Count; i++) {
                        if (inputFields[i].FieldName.Equals(itemToDelete)) {
                            dependentsElementsResultList.Add(inputFields[i]);
                            break;
                        }
                    }
                    break;
                }
                case DashboardElementType.MeasureColumn: {
                    for (int i = 0; i < notCalculatedFields.Count; i++) {
                        if (notCalculatedFields[i].Name.Equals(itemToDelete)) {
                            dependentsElementsResultList.Add(notCalculatedFields[i]);
                            break;
                        }
                    }
                    break;
                }
            }

            // Breadth-first walk over dependents. Each round finds the dependents of the current
            // frontier, and the next frontier holds only elements not seen before. Every element
            // can enter the frontier once, so the loop ends. The seed itself is not recorded and
            // appears in the result only if a later round rediscovers it.
            while (dependentsElementsResultList.Count > 0) {
                CPList dependentsDiscovered = new CPList();
                for (int i = 0; i < dependentsElementsResultList.Count; i++) {
                    if (dependentsElementsResultList[i] is AdditionalTable) {
                        AdditionalTable aTable = (AdditionalTable)dependentsElementsResultList[i];
                        // For additional tables, every input field and measure is checked against
                        // the table alias, repeated once per join condition. A table with no join
                        // conditions therefore discovers nothing.
                        for (int j = 0; j < aTable.JoinConditions.Count; j++) {
                            for (int k = 0; k < inputFields.Count; k++) {
                                CheckAlias(inputFields[k], aTable.Alias, inputFields[k], dependentsDiscovered, dependencies);
                            }
                            for (int k = 0; k < notCalculatedFields.Count; k++) {
                                CheckMeasureAlias(inputFields, notCalculatedFields[k], aTable.Alias, notCalculatedFields[k], dependentsDiscovered, dependencies);
                            }
                        }
                    } else if (dependentsElementsResultList[i] is ServiceAdditionalTable) {
                        ServiceAdditionalTable sTable = (ServiceAdditionalTable)dependentsElementsResultList[i];
                        // Service tables are handled the same way, with the checks repeated once
                        // per output field of their processing task.
                        for (int j = 0; j < sTable.DataProcessingTask.OutputFields.Count; j++) {
                            for (int k = 0; k < inputFields.Count; k++) {
                                CheckAlias(inputFields[k], sTable.Alias, inputFields[k], dependentsDiscovered, dependencies);
                            }
                            for (int k = 0; k < notCalculatedFields.Count; k++) {
                                CheckMeasureAlias(inputFields, notCalculatedFields[k], sTable.Alias, notCalculatedFields[k], dependentsDiscovered, dependencies);
                            }
                        }
                    } else if (dependentsElementsResultList[i] is Field) {
                        // Fields and measures hand the whole context and the dependency table to
                        // their own dependent finders.
                        dependentsDiscovered.AddRange(GetFieldDependents(inputFields, aTables, saTables, bindings, dependencies, notCalculatedFields, (Field)dependentsElementsResultList[i]));
                    } else if (dependentsElementsResultList[i] is MeasureColumnSpec) {
                        dependentsDiscovered.AddRange(GetMeasureDependents(inputFields, aTables, saTables, bindings, dependencies, notCalculatedFields, (MeasureColumnSpec)dependentsElementsResultList[i]));
                    }
                }
                // The frontier is cleared only after the whole round, so elements discovered in
                // this round are not processed until the next one.
                dependentsElementsResultList.Clear();
                for (int i = 0; i < dependentsDiscovered.Count; i++) {
                    // An element discovered several times, in one round or across rounds, is
                    // queued and recorded only once, in the order it was first found.
                    if (!dependentsElementsDistinct.Contains(dependentsDiscovered[i])) {
                        dependentsElementsDistinct.Add(dependentsDiscovered[i]);
                        dependentsalreadyAddedGraph.Add(dependentsDiscovered[i]);
                        dependentsElementsResultList.Add(dependentsDiscovered[i]);
                    }
                }
            }


            CPList output = new CPList();
            // Plain input fields are dropped from the result while calculated fields, tables and
            // measure columns are kept. For example, a graph of plain field P, calculated field C
            // and measure M gives C and M.
            for (int i = 0; i < dependentsalreadyAddedGraph.Count; i++) {
                if (dependentsalreadyAddedGraph[i] is Field) {
                    if (((Field)dependentsalreadyAddedGraph[i]).IsCalculated) {
                        output.Add(dependentsalreadyAddedGraph[i]);
                    }
                } else {
                    output.Add(dependentsalreadyAddedGraph[i]);
                }
            }
            return output;
        }
    }
}
