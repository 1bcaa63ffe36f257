/*
 * Turns a dashboard widget's fields, filters and summarization settings into a query tree: a
 * SummarizationNode for grouped requests, or a TableNode for plain row listings. Each public
 * Transform first builds the field-reference helper that every ReferenceField call needs. It then
 * walks axis fields, values or selected fields into a shared projection list, filters into a
 * shared list of search conditions, and sort settings into a shared sort list, and finally wraps
 * those lists into the returned node. The lists are instance fields that are never cleared, so a
 * second Transform on the same instance would append to the first call's results. Output schema
 * columns are appended in the same order as projections, so column positions line up.
 */
using System;
using System.Collections.Generic;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Query;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Transformations;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.Reveal.E2Adapter
{
    /// <summary>
    /// When forTabularQueryPlanner is set, hidden values and calculated values are left out of
    /// summarization output, and axis fields emit no sort specifications.
    /// </summary>
    public class WidgetRequestToQueryTransformer
    {
        /// <summary>
        /// Projected expressions in output order: axis fields come before values, and outputSchema
        /// grows in step with this list.
        /// </summary>
        private readonly List<ExpressionNode> projectionList = new List<ExpressionNode>();
        /// <summary>
        /// Conditions applied before aggregation; CreateSearchExpr combines them with AND.
        /// </summary>
        private readonly List<ExpressionNode> searchConditions = new List<ExpressionNode>();
        private readonly List<ExpressionNode> postSummarizationSearchConditions = new List<ExpressionNode>();
        /// <summary>
        /// Explicit sorts, kept in the order they were added: axis fields, then values, then filter
        /// fields (table mode only). In summarization mode EnsureSorting fills it when it is still
        /// empty.
        /// </summary>
        private readonly List<SortSpecificationNode> sortList = new List<SortSpecificationNode>();
        private readonly IDataLayerContext dataLayerContext;
        private readonly IDataLayerRequestContext requestContext;
        private readonly bool forTabularQueryPlanner;
        /// <summary>
        /// Calculated fields in dependency order. Only PrepareDefines sets it and
        /// CreateDefinesListNode reads it, so PrepareDefines must run before the defines list is
        /// built.
        /// </summary>
        private List<Field> sortedCalculatedFields;
        /// <summary>
        /// Turns Field objects into expression nodes. Every ReferenceField call goes through it, so
        /// InitFieldRefToQueryNodeTransformer must run before any Transform step.
        /// </summary>
        private FieldReferenceToQueryNodeTransformer fieldRefToQueryNodeTransformer;
        
        /// <summary>
        /// Only stores its arguments; all query building happens in the Transform overloads.
        /// </summary>
        public WidgetRequestToQueryTransformer(IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext, bool forTabularQueryPlanner)
        {
            this.dataLayerContext = dataLayerContext;
            this.requestContext = requestContext;
            this.forTabularQueryPlanner = forTabularQueryPlanner;
        }
        
        /// <summary>
        /// Builds a grouped query: rows and columns become grouping projections, values become
        /// aggregates, and filters become pre-aggregation conditions. The order matters. The
        /// reference helper and defines come first, because every later step references fields and
        /// the defines list reads sortedCalculatedFields. Sorting defaults are applied only after
        /// axes and values have had the chance to add explicit sorts.
        /// </summary>
        public SummarizationNode Transform(SummarizationSpec spec, List<Field> selectedFields, List<Field> filters, int? limit, List<TableSchemaColumn> outputSchema)
        {
            InitFieldRefToQueryNodeTransformer(selectedFields);

            PrepareDefines(selectedFields);

            // Shared by rows and columns, so a field placed on both axes is projected and sorted
            // only once, at its first occurrence in rows.
            List<string> fieldsFound = new List<string>();
            TransformAxisFields(selectedFields, spec.Rows, outputSchema, fieldsFound);
            TransformAxisFields(selectedFields, spec.Columns, outputSchema, fieldsFound);
            TransformValues(selectedFields, spec.Values, outputSchema);
            // With isSummarization true, filter fields add no sort specifications, only
            // conditions.
            TransformFilters(filters, searchConditions, true);
            // Runs after TransformValues, so a sort requested on a value suppresses the default
            // ordering.
            EnsureSorting();
            ExpressionNode searchExpr = CreateSearchExpr();
            return new SummarizationNode(
                CreateDefinesListNode(), 
                new ProjectionNode(projectionList), 
                searchExpr, 
                new AndOperationNode(postSummarizationSearchConditions), 
                new SortSpecificationListNode(sortList), 
                limit);
        }

        /// <summary>
        /// Returns null when there are no conditions and the condition itself when there is one.
        /// For two or more it builds a single AND node; for example, a blanks filter on a string
        /// field adds two conditions, giving AND(IS NOT NULL, &lt;&gt; "").
        /// </summary>
        private ExpressionNode CreateSearchExpr()
        {
            ExpressionNode searchExpr = null;
            if (searchConditions.Count == 1)
                searchExpr = searchConditions[0];
            else if (searchConditions.Count > 1)
                searchExpr = new AndOperationNode(searchConditions);
            return searchExpr;
        }

        private void InitFieldRefToQueryNodeTransformer(List<Field> allFields)
        {
            fieldRefToQueryNodeTransformer = new FieldReferenceToQueryNodeTransformer(dataLayerContext, allFields, forTabularQueryPlanner);
        }

        /// <summary>
        /// Default ordering for grouped output. When nothing requested a sort, each projection
        /// without an aggregate function (the axis columns) is sorted ascending and
        /// case-insensitively, in projection order. A non-empty sortList leaves everything
        /// unchanged.
        /// </summary>
        private void EnsureSorting()
        {
            if (sortList.Count > 0) 
                return;
            for (int i = 0; i < projectionList.Count; i++)
            {
                ExpressionNode node = projectionList[i];
                if (!node.HasAggregateFunction())
                {
                    // false here means ascending; elsewhere the same argument receives Sorting ==
                    // Desc.
                    sortList.Add(new SortSpecificationNode(node, false, CollationType.NoCase));
                }
            }
        }

        /// <summary>
        /// Records the calculated fields in an order where each one follows the fields it depends
        /// on, which is the order the defines list needs.
        /// </summary>
        private void PrepareDefines(List<Field> selectedFields)
        {
            // Fields whose dependencies cannot be ordered throw from the sort, naming them.
            sortedCalculatedFields = CalculatedFieldsDataLoader.SortedCalculatedFields(selectedFields);
        }

        /// <summary>
        /// Appends one projection and one Number output column per value, keeping both lists
        /// aligned. A calculated value becomes an expression over other aggregates. A plain value
        /// becomes an aggregate function over the field, and its sort setting, if any, sorts by
        /// that aggregate.
        /// </summary>
        private void TransformValues(List<Field> selectedFields, List<SummarizationValueField> values, List<TableSchemaColumn> outputSchema)
        {
            foreach (SummarizationValueField value in values)
            {
                // The value is skipped entirely, so neither a projection nor an output column is
                // added and the alignment holds.
                if (value.IsHidden && forTabularQueryPlanner) 
                    continue;
                if (value.IsCalculated)
                {
                    if (forTabularQueryPlanner) 
                        continue; // can't do calculations yet
                    // The calculated column is named by the value's own FieldName and always typed
                    // Number, whatever its expression yields.
                    ExpressionNode node = TransformCalculatedPost(selectedFields, values, value); 
                    outputSchema.Add(new TableSchemaColumn(value.FieldName, value.FieldLabel, DashboardDataType.Number));
                    projectionList.Add(node);
                }
                else
                {
                    Field field = DashboardModelUtils.GetField(selectedFields, value.FieldName);
                    ExpressionNode columnReference = ReferenceField(field);
                    // CountRows gets no argument because it counts rows rather than values of a
                    // column; every other aggregation wraps the field reference.
                    FunctionNode projectionFunction = value.AggregationType == DashboardAggregationType.CountRows ? 
                        new FunctionNode(Functions.GetAggregateFunction(DashboardAggregationType.CountRows)) :
                        new FunctionNode(Functions.GetAggregateFunction(value.AggregationType), columnReference);
                    projectionList.Add(projectionFunction);
                    if (value.Sorting != DashboardSortingType.None)
                    {
                        sortList.Add(new SortSpecificationNode(projectionFunction, value.Sorting == DashboardSortingType.Desc, CollationType.NoCase));
                    }
                    // The column name combines field name and aggregation type, so the same field
                    // summed and averaged yields two distinct columns.
                    string valueField = DashboardModelUtils.GetAggregationLabel(value.FieldName, value.AggregationType);
                    string valueFieldLabel = DashboardModelUtils.GetSummarizationValueFieldDisplayCaption(value);
                    outputSchema.Add(new TableSchemaColumn(valueField, valueFieldLabel, DashboardDataType.Number));
                }
            }
        }

        /// <summary>
        /// Builds a calculated value's expression, resolving each name it references in a fixed
        /// order. A selected field becomes a plain reference. A name matching an aggregation
        /// becomes aggregate(field) or aggregate(nested calculated expression). A name matching
        /// another value field is inlined recursively. Any other name throws.
        /// </summary>
        private ExpressionNode TransformCalculatedPost(List<Field> selectedFields, List<SummarizationValueField> values, SummarizationValueField valueField)
        {
            return FieldReferenceToQueryNodeTransformer.TransformExpression(valueField.Expression, selectedFields, forTabularQueryPlanner, dataLayerContext, 
                (fieldName) =>
                {
                    Field field = DashboardModelUtils.GetField(selectedFields, fieldName);
                    if (field != null) 
                        return ReferenceField(field);
                    
                    SummarizationValueField aggField = DashboardModelUtils.FindAggregationForFieldName(values, fieldName);
                    if (aggField != null)
                    {
                        ExpressionNode node;
                        if (aggField.IsCalculated)
                        {
                            // A calculated aggregation target is expanded recursively first and
                            // then wrapped in that aggregation's function at the return below.
                            node = TransformCalculatedPost(selectedFields, values, aggField);
                        }
                        else
                        {
                            Field fieldAgg = DashboardModelUtils.GetField(selectedFields, aggField.FieldName);
                            // The aggregation names a field that is missing from selectedFields,
                            // so the expression cannot be built and the error names both fields.
                            if (fieldAgg == null) 
                                throw new Exception("Field '" + aggField.FieldName + "' implied by '" + fieldName + "' not found");
                            node = ReferenceField(fieldAgg);
                        }
                        return new FunctionNode(Functions.GetAggregateFunction(aggField.AggregationType), node);
                    }

                    // Lets one calculated value build on another by inlining the other value's
                    // whole expression.
                    SummarizationValueField post = DashboardModelUtils.GetValueField(values, fieldName);
                    if (post != null)
                    {
                        return TransformCalculatedPost(selectedFields, values, post);
                    }
                    throw new Exception("Unknown field: " + fieldName);
                });
        }

        /// <summary>
        /// Appends one grouping projection and output column per distinct axis field, in list
        /// order. A missing field throws. Date fields are replaced by a truncated date expression,
        /// shifted to the fiscal year when the field has a fiscal start month. Sorts follow the
        /// field's own Sorting setting.
        /// </summary>
        private void TransformAxisFields(List<Field> selectedFields, List<SummarizationDimensionField> summFields, List<TableSchemaColumn> outputSchema, List<string> fieldsFound)
        {
            for (int i = 0; i < summFields.Count; i++)
            {
                SummarizationDimensionField summaryDimField = summFields[i];
                if (!EngineUtility.StringListContains(fieldsFound, summaryDimField.FieldName))
                {
                    fieldsFound.Add(summaryDimField.FieldName);
                    Field field = DashboardModelUtils.GetField(selectedFields, summaryDimField.FieldName);
                    if (field == null) 
                        throw new Exception("Field not found: " + summaryDimField.FieldName);
                    ExpressionNode columnReference = ReferenceField(field);
                    // Date dimensions group by a truncated date, so each row falls into one period
                    // rather than one timestamp.
                    bool isDate = summaryDimField is SummarizationDateField;

                    if (isDate)
                    {
                        int fiscalStartMonth = FilterUtility.GetFiscalYearStartMonth(field);
                        DashboardDateAggregationType agg = ((SummarizationDateField)summaryDimField).DateAggregationType;
                        // A positive start month shifts only Year and Quarter. Month and finer
                        // periods are the same in fiscal and calendar terms, so they fall through
                        // to plain truncation.
                        if (fiscalStartMonth > 0)
                        {
                            ExpressionNode columnReferenceOriginal = columnReference;
                            switch (agg)
                            {
                                case DashboardDateAggregationType.Year:
                                    // Maps each date to the first day of its fiscal year. With
                                    // start month 4, 2020-02-15 has month 2 < 4, so it gives
                                    // DATE(2019, 4, 1); 2020-05-10 gives DATE(2020, 4, 1).
                                    columnReference = new FunctionNode(Functions.DATE, 
                                        new FunctionNode(Functions.IF, new ComparisonNode(ComparisonOperator.GreaterThanOrEqual, new FunctionNode(Functions.MONTH, columnReferenceOriginal), new ConstantNode(fiscalStartMonth)), new FunctionNode(Functions.YEAR, columnReferenceOriginal), new NumericBinaryOperationNode(NumericOperator.Subtraction, new FunctionNode(Functions.YEAR, columnReferenceOriginal), new ConstantNode(1))),
                                        new ConstantNode(fiscalStartMonth),
                                        new ConstantNode(1));
                                    break;
                                case DashboardDateAggregationType.Semester:
                                    throw new Exception("Semester not implemented");
                                case DashboardDateAggregationType.Quarter:
                                    // we do not support fiscal year not starting from first day of a particular quarter - so in such case the version of the date will start with offset from reference
                                    int offsetFromReferenceFiscalStart = fiscalStartMonth - 1;
                                    columnReference = new FunctionNode(Functions.DATEADD, 
                                        FunctionNode.DateTrunc(DashboardDateAggregationType.Quarter, new FunctionNode(Functions.DATEADD, columnReference, new ConstantNode("month"), new ConstantNode(-offsetFromReferenceFiscalStart))),
                                        new ConstantNode("month"),
                                        new ConstantNode(offsetFromReferenceFiscalStart));
                                    break;
                                case DashboardDateAggregationType.Month:
                                case DashboardDateAggregationType.Day:
                                case DashboardDateAggregationType.Hour:
                                case DashboardDateAggregationType.Minute:
                                    columnReference = FunctionNode.DateTrunc(agg, columnReference);
                                    break;
                                default:
                                    // Any other date aggregation with a fiscal start month fails
                                    // the whole transform.
                                    throw new Exception("Unsupported date aggregation type " + agg);
                            }
                        }
                        else
                        {
                            // Without a fiscal start month, every date aggregation is a plain
                            // truncation to that period.
                            columnReference = FunctionNode.DateTrunc(agg, columnReference);
                        }
                    }

                    // Sorts on the truncated expression, so ordering matches the grouping keys
                    // rather than the raw timestamps.
                    if (!forTabularQueryPlanner && field.Sorting != DashboardSortingType.None)
                    {
                        SortSpecificationNode sortNode = new SortSpecificationNode(columnReference, field.Sorting == DashboardSortingType.Desc, CollationType.NoCase);
                        sortList.Add(sortNode);
                    }

                    projectionList.Add(columnReference);
                    // The column keeps the field's name, label and type even when the projection
                    // is a truncated date.
                    outputSchema.Add(new TableSchemaColumn(field.FieldName, field.FieldLabel, field.FieldType));
                }
            }
        }

        /// <summary>
        /// Builds a row-level query. Only visible fields are projected and described in
        /// outputSchema, but the defines and the reference helper are built from every field,
        /// hidden ones included. That way calculated fields and filters can still depend on hidden
        /// fields.
        /// </summary>
        public TableNode Transform(List<Field> dataSpecFields, List<Field> filters, List<TableSchemaColumn> outputSchema, int? limit, int? offset)
        {
            List<Field> selectedFields = DashboardModelUtils.GetVisibleFields(dataSpecFields);
            // Schema columns come from the same visible list and in the same order as the
            // projections added below.
            outputSchema.AddRange(EngineUtility.TableSchemaColumnList(selectedFields));
            
            PrepareDefines(dataSpecFields);
            InitFieldRefToQueryNodeTransformer(dataSpecFields);
            TransformSelectedFields(selectedFields);
            // Filter fields may add sorts here as well as conditions, so filter sort order follows
            // the filters' list order.
            TransformFilters(filters, searchConditions, false);
            ExpressionNode searchExpr = CreateSearchExpr();
            return new TableNode(
                CreateDefinesListNode(), 
                new ProjectionNode(projectionList), 
                searchExpr, 
                new SortSpecificationListNode(sortList),
                limit,
                offset);
        }

        /// <summary>
        /// Row-level query without calculated-field defines: PrepareDefines is not called and an
        /// empty defines list is built directly. CreateDefinesListNode cannot be used here because
        /// sortedCalculatedFields stays unset. Unlike the other overloads, this one fills no output
        /// schema.
        /// </summary>
        public TableNode Transform(List<Field> selectedFields, List<Field> filters, int? limit, int? offset)
        {
            InitFieldRefToQueryNodeTransformer(selectedFields);
            TransformSelectedFields(selectedFields);
            TransformFilters(filters, searchConditions, false);
            ExpressionNode searchExpr = CreateSearchExpr();
            return new TableNode(
                new DefinesListNode(new List<DefineNode>()),
                new ProjectionNode(projectionList), 
                searchExpr, 
                new SortSpecificationListNode(sortList),
                limit,
                offset);
        }
        /// <summary>
        /// Returns true if we find calcs that wouldnt work with windowed load (prev and row functions for example)
        /// </summary>
        internal static bool HasUnsupportedPostCalculations(SummarizationSpec summarization)
        {
            // Labels of the plain aggregated values, built the same way TransformValues names
            // their columns; the nested-aggregation check matches references against them.
            List<string> nonCalculatedFields = new List<string>();
            foreach (SummarizationValueField n in summarization.NonCalculatedValueFields)
                nonCalculatedFields.Add(DashboardModelUtils.GetAggregationLabel(n.FieldName, n.AggregationType));

            foreach (SummarizationValueField calculatedValue in summarization.CalculatedValueFields)
            {
                List<string> columns = new List<string>();
                List<string> functions = new List<string>();
                // Collects every column and function name used in the expression; a parse error is
                // rethrown as an exception carrying the parser's message.
                ExpressionParser.AddReferencedColumnsAndFunctions(calculatedValue.Expression, columns, functions, e => { throw new Exception(e.ErrorMessage); } );
                foreach (string fn1 in functions)
                {
                    // Function names are compared upper-cased, so "previous" and "Previous" both
                    // match.
                    string fn = fn1.ToUpperInvariant();
                    if (fn == "PREVIOUS" || fn == "ROW") 
                        return true;
                }

                // Also true when the expression aggregates something that is already one of the
                // aggregated value labels.
                if (ExpressionParser.HasNestedAggregation(calculatedValue.Expression, nonCalculatedFields))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Adds one field reference per field in list order, with no sorting and no schema changes.
        /// </summary>
        private void TransformSelectedFields(List<Field> selectedFields)
        {
            for (int i = 0; i < selectedFields.Count; i++)
            {
                Field field = selectedFields[i];
                ExpressionNode node = ReferenceField(field);
                projectionList.Add(node);
            }
        }

        /// <summary>
        /// Each filter field may contribute conditions to searchConditions and, outside
        /// summarization mode, a sort. A field with no Filter can still contribute its sort.
        /// </summary>
        private void TransformFilters(List<Field> filters, List<ExpressionNode> searchConditions, bool isSummarization)
        {
            for (int i = 0; i < filters.Count; i++)
            {
                Field fieldFilter = filters[i];
                if(!isSummarization && fieldFilter.Sorting != DashboardSortingType.None)
                {
                    SortSpecificationNode sortNode = new SortSpecificationNode(ReferenceField(fieldFilter), fieldFilter.Sorting == DashboardSortingType.Desc, CollationType.NoCase);
                    sortList.Add(sortNode);
                }

                Filter filter = fieldFilter.Filter;
                if (filter != null)
                {
                    TransformFilter(searchConditions, fieldFilter, filter);
                }
            }
        }

        /// <summary>
        /// Appends zero, one or two conditions for one filter. Filter types other than the three
        /// handled cases add nothing.
        /// </summary>
        private void TransformFilter(List<ExpressionNode> searchConditions, Field fieldFilter, Filter filter)
        {
            switch (filter.FilterType)
            {
                //  filter by blanks
                case DashboardFilterEnumType.FilterEmptyValues:
                    // Both conditions are ANDed with the rest later, so rows with null, and for
                    // strings also "", are excluded.
                    ExpressionNode functionNode = ReferenceField(fieldFilter);
                    searchConditions.Add(new IsNotNullNode(functionNode));
                    if (fieldFilter.FieldType == DashboardDataType.String)
                        searchConditions.Add(new ComparisonNode(ComparisonOperator.NotEquals, functionNode, new ConstantNode("")));
                    break;

                // check if data is in Selected values
                case DashboardFilterEnumType.SelectedValues:
                    // Works on a copy, so the in-place edits below leave filter.SelectedValues
                    // unchanged.
                    List<object> values = GetAllValues(filter.SelectedValues);
                    bool containsBlanks = false;
                    // The index advances only when a value is kept, because RemoveAt shifts the
                    // next value into position i.
                    for (int i = 0; i < values.Count; )
                    {
                        object value = values[i];
                        bool valueIsBlank = value == null || (value is string && ((string)value == ""));
                        if (valueIsBlank)
                        {
                            containsBlanks = true;
                            values.RemoveAt(i);
                        }
                        else
                        {
                            // For a Number field, numeric strings are parsed and other values are
                            // left as they are. For example, ["", "5", "abc"] leaves [5, "abc"]
                            // and sets containsBlanks.
                            if (fieldFilter.FieldType == DashboardDataType.Number && value is string && NativeStringUtility.IsNumeric((string)value))
                            {
                                values[i] = NativeStringUtility.ParseNumber((string)value);
                            }
                            else if (fieldFilter.FieldType == DashboardDataType.Time)
                            {
                                // For Time fields only the clock part of the selected DateTime is
                                // kept, as a TimeSpan of the day.
                                DateTime date = ((DateTime)value);
                                values[i] = new TimeSpan(0, date.Hour, date.Minute, date.Second, date.Millisecond);
                            }
                            i ++;
                        }
                    }
                        
                    // The result is ISEMPTY(f) alone, f IN (values) alone, or OR of both. For ["",
                    // "5"] that is OR(ISEMPTY(f), f IN (5)).
                    ExpressionNode functionNode1 = ReferenceField(fieldFilter);
                    ExpressionNode searchNode = null;
                    if (containsBlanks)
                        searchNode = new FunctionNode(Functions.ISEMPTY, functionNode1);
                    if (values.Count > 0)
                    {
                        ValueInListNode node = new ValueInListNode(functionNode1, values);
                        if (searchNode == null)
                            searchNode = node;
                        else
                            searchNode = new FunctionNode(Functions.OR, searchNode, node);
                    }
                    // An empty selection adds no condition, so the filter does not restrict rows.
                    if (searchNode != null)
                        searchConditions.Add(searchNode);
                    break;

                case DashboardFilterEnumType.FilterByRule:
                    ExpressionNode functionNode2 = ReferenceField(fieldFilter);
                    TransformFilterByRule(functionNode2, fieldFilter, searchConditions);
                    break;
            }
        }

        /// <summary>
        /// Copies only the raw values, preserving order and duplicates.
        /// </summary>
        private static List<object> GetAllValues(List<FilterValue> selectedValues)
        {
            List<object> values = new List<object>();
            for (int i = 0; i < selectedValues.Count; i++)
            {
                FilterValue selectedValue = selectedValues[i];
                values.Add(selectedValue.Value);
            }

            return values;
        }

        /// <summary>
        /// Chooses the rule translation by the runtime filter type; any other filter type throws.
        /// </summary>
        private void TransformFilterByRule(ExpressionNode node, Field field, List<ExpressionNode> searchConditions)
        {
            Filter filter = field.Filter;
            if (filter is NumberFilter)
                TransformNumberFilter(node, (NumberFilter) filter, searchConditions);
            else if (filter is DateTimeFilter)
                TransformDateTimeFilter(node, (DateTimeFilter) filter, field, searchConditions);
            else if (filter is StringFilter)
                TransformStringFilter(node, (StringFilter) filter, searchConditions);
            else
                throw new Exception("Uknown filter " + filter);
        }

        /// <summary>
        /// Turns one numeric rule into at most one condition. Fixed thresholds compare against the
        /// constant. Average, top/bottom items and percent rules compare against subqueries over
        /// the same expression. The None rule adds nothing.
        /// </summary>
        private static void TransformNumberFilter(ExpressionNode node, NumberFilter filter, List<ExpressionNode> searchConditions)
        {
            ConstantNode valueConstant = new ConstantNode(filter.Value);
            ExpressionNode searchCondition = null;
            switch (filter.RuleType)
            {
                case DashboardNumberRuleType.AboveValue:
                    searchCondition = new ComparisonNode(ComparisonOperator.GreaterThan, node, valueConstant);
                    break;
                case DashboardNumberRuleType.BelowValue:
                    searchCondition = new ComparisonNode(ComparisonOperator.LessThan, node, valueConstant);
                    break;
                case DashboardNumberRuleType.AboveEqualsValue:
                    searchCondition = new ComparisonNode(ComparisonOperator.GreaterThanOrEqual, node, valueConstant);
                    break;
                case DashboardNumberRuleType.BelowEqualsValue:
                    searchCondition = new ComparisonNode(ComparisonOperator.LessThanOrEqual, node, valueConstant);
                    break;
                case DashboardNumberRuleType.AboveAverage:
                    searchCondition = new ComparisonNode(ComparisonOperator.GreaterThan, node, CreateAvgSubQueryNode(node));
                    break;
                case DashboardNumberRuleType.BelowAverage:
                    searchCondition = new ComparisonNode(ComparisonOperator.LessThan, node, CreateAvgSubQueryNode(node));
                    break;
                case DashboardNumberRuleType.TopItems:
                    // The rule value is read with UnwrapDouble(0) and truncated to int, so 5.9
                    // keeps the 5 largest non-null values; matching is by value, so ties may admit
                    // extra rows.
                    searchCondition = new ValueInListNode(node, CreateTopNItemsSubQueryNode(node, (int)filter.Value.UnwrapDouble(0), true));
                    break;
                case DashboardNumberRuleType.BottomItems:
                    searchCondition = new ValueInListNode(node, CreateTopNItemsSubQueryNode(node, (int) filter.Value.UnwrapDouble(0), false));
                    break;
                case DashboardNumberRuleType.TopPercent:
                    // The percentages cut the value range, not the row count. TopPercent 30 gives
                    // v = 0.7; with min 10 and max 110 the threshold is 10 + 100 * 0.7 = 80, and
                    // rows with values >= 80 pass.
                    searchCondition = new ComparisonNode(ComparisonOperator.GreaterThanOrEqual, node, CreatePercentThresholdQueryNode(node, 1 - filter.Value.UnwrapDouble(0)/100));
                    break;
                case DashboardNumberRuleType.BottomPercent:
                    // BottomPercent 30 gives v = 0.3; with the same range the threshold is 40, and
                    // rows with values <= 40 pass.
                    searchCondition = new ComparisonNode(ComparisonOperator.LessThanOrEqual, node, CreatePercentThresholdQueryNode(node, filter.Value.UnwrapDouble(0)/100));
                    break;
                case DashboardNumberRuleType.None:
                    break;

                default:
                    throw new Exception("Unknown ruleType " + filter.RuleType);
            }

            if(searchCondition != null)
            {
                searchConditions.Add(searchCondition);
            }
        }

        /// <summary>
        /// Returns a scalar subquery for MIN + (MAX - MIN) * v over the whole table, so v = 0 gives
        /// the minimum and v = 1 gives the maximum.
        /// </summary>
        private static ScalarSubQueryNode CreatePercentThresholdQueryNode(ExpressionNode node, double v)
        {
            /**
             * 
                SELECT (MAX([Gross Sales]+[Profit])-MIN([Gross Sales]+[Profit]))*0.7+MIN([Gross Sales]+[Profit]) FROM [Sample - Superstore, Subset]
             */

            FunctionNode minNode1 = new FunctionNode(Functions.GetAggregateFunction(DashboardAggregationType.Min), node);
            FunctionNode maxNode = new FunctionNode(Functions.GetAggregateFunction(DashboardAggregationType.Max), node);
            FunctionNode minNode2 = new FunctionNode(Functions.GetAggregateFunction(DashboardAggregationType.Min), node);
            NumericBinaryOperationNode maxSubMin = new NumericBinaryOperationNode(NumericOperator.Subtraction, maxNode, minNode1);
            NumericBinaryOperationNode maxSubMinXV = new NumericBinaryOperationNode(NumericOperator.Multiplication, maxSubMin, new ConstantNode(v));
            NumericBinaryOperationNode maxSubMinXVPlusMin = new NumericBinaryOperationNode(NumericOperator.Addition, minNode2, maxSubMinXV);
            ProjectionNode projection = new ProjectionNode(new List<ExpressionNode>{maxSubMinXVPlusMin});
            return new ScalarSubQueryNode(new SummarizationNode(new DefinesListNode(new List<DefineNode>()), projection));
        }

        /// <summary>
        /// Returns a table subquery of the non-null values sorted descending when isTop is set and
        /// ascending otherwise, limited to value rows; the caller tests membership in it.
        /// </summary>
        private static TableSubQueryNode CreateTopNItemsSubQueryNode(ExpressionNode node, int value, bool isTop)
        {
            ProjectionNode projection = new ProjectionNode(new List<ExpressionNode>{node});
            IsNotNullNode isNotNull = new IsNotNullNode(node);
            List<SortSpecificationNode> sorts = new List<SortSpecificationNode>();
            SortSpecificationNode sortSpec = new SortSpecificationNode(node, isTop, CollationType.NoCase);
            sorts.Add(sortSpec);
            TableNode table = new TableNode(new DefinesListNode(new List<DefineNode>()), projection, isNotNull, new SortSpecificationListNode(sorts), value);
            return new TableSubQueryNode(table);
        }

        /// <summary>
        /// Returns a scalar subquery with the average of the expression over all rows, so the
        /// comparison is against one table-wide number.
        /// </summary>
        private static ScalarSubQueryNode CreateAvgSubQueryNode(ExpressionNode node)
        {
            FunctionNode avgNode = new FunctionNode(Functions.GetAggregateFunction(DashboardAggregationType.Avg), node);
            ProjectionNode projection = new ProjectionNode(new List<ExpressionNode>{avgNode});
            return new ScalarSubQueryNode(new SummarizationNode(new DefinesListNode(new List<DefineNode>()), projection));
        }

        /// <summary>
        /// Turns the filter into a half-open range, From inclusive and To exclusive. A null range
        /// adds nothing, and a null bound leaves that side open.
        /// </summary>
        private void TransformDateTimeFilter(ExpressionNode node, DateTimeFilter filter, Field field, List<ExpressionNode> searchConditions)
        {
            DateRange range = FilterUtility.ComputeDateTimeRange(field, filter, dataLayerContext, requestContext);
            if (range == null) 
                return;
            if (!range.From.IsNullDateTime())
            {
                searchConditions.Add(new ComparisonNode(ComparisonOperator.GreaterThanOrEqual, node, new ConstantNode(range.From)));
            }

            if (!range.To.IsNullDateTime())
            {
                searchConditions.Add(new ComparisonNode(ComparisonOperator.LessThan, node, new ConstantNode(range.To)));
            }
        }

        /// <summary>
        /// Turns one string rule into at most one condition. Every comparison lower-cases both
        /// sides, so matching ignores case. Negated rules wrap the positive form in NOT, and the
        /// None rule adds nothing.
        /// </summary>
        private static void TransformStringFilter(ExpressionNode node, StringFilter filter, List<ExpressionNode> searchConditions)
        {
            ConstantNode valueConstant = new ConstantNode(filter.Value);
            ExpressionNode searchCondition = null;
            switch (filter.RuleType)
            {
                case DashboardStringRuleType.Equals:
                    searchCondition = StringEqualsCaseInsensitiveExpression(node, valueConstant);
                    break;
                case DashboardStringRuleType.NotEquals:
                    searchCondition = new NotNode(StringEqualsCaseInsensitiveExpression(node, valueConstant));
                    break;
                case DashboardStringRuleType.Contains:
                    searchCondition = StringContainsCaseInsensitiveExpression(valueConstant, node);
                    break;
                case DashboardStringRuleType.NotContains:
                    searchCondition = new NotNode(StringContainsCaseInsensitiveExpression(valueConstant, node));
                    break;
                case DashboardStringRuleType.EndsWith:
                    searchCondition = StringEndsWithCaseInsensitiveExpression(valueConstant, node);
                    break;
                case DashboardStringRuleType.StartsWith:
                    searchCondition = StringStartsWithCaseInsensitiveExpression(valueConstant, node);
                    break;
                case DashboardStringRuleType.None:
                    break;
                default:
                    throw new Exception("unknown string rule: " + filter.RuleType);
            }

            if (searchCondition != null)
            {
                searchConditions.Add(searchCondition);
            }
        }

        /// <summary>
        /// Compares the LOWER of both operands, so "ABC" equals "abc".
        /// </summary>
        private static ComparisonNode StringEqualsCaseInsensitiveExpression(ExpressionNode s1, ExpressionNode s2)
        {
            FunctionNode lowerCase1 = new FunctionNode(Functions.LOWER, s1);
            FunctionNode lowerCase2 = new FunctionNode(Functions.LOWER, s2);
            return new ComparisonNode(ComparisonOperator.Equals, lowerCase1, lowerCase2);
        }

        private static ComparisonNode StringContainsCaseInsensitiveExpression(ExpressionNode text, ExpressionNode withinText)
        {
            // A FIND result of 1 or more means the filter text occurs somewhere in the field
            // value.
            return new ComparisonNode(ComparisonOperator.GreaterThanOrEqual, IndexOfCaseInsensitive(text, withinText, null), new ConstantNode(1));
        }

        private static ComparisonNode StringStartsWithCaseInsensitiveExpression(ExpressionNode text, ExpressionNode withinText)
        {
            // A FIND result of exactly 1 means the field value begins with the filter text.
            return new ComparisonNode(ComparisonOperator.Equals, IndexOfCaseInsensitive(text, withinText, null), new ConstantNode(1));
        }

        /// <summary>
        /// Searches for the text starting at LEN(value) - LEN(text) + 1. For "ing" in "string" that
        /// is 6 - 3 + 1 = 4, and FIND returns 4. The length check rules out values shorter than the
        /// text; a non-string filter value yields a null constant as the condition.
        /// </summary>
        private static ExpressionNode StringEndsWithCaseInsensitiveExpression(ConstantNode text, ExpressionNode withinText)
        {
            if (!(text.Value is string))
                return new ConstantNode(null);
            
            return new FunctionNode(Functions.AND,
                new ComparisonNode(ComparisonOperator.LessThanOrEqual, new ConstantNode(((string)text.Value).Length), new FunctionNode(Functions.LEN, withinText)),
                new ComparisonNode(ComparisonOperator.GreaterThanOrEqual, 
                    IndexOfCaseInsensitive(text, withinText, new NumericBinaryOperationNode(NumericOperator.Addition, new NumericBinaryOperationNode(NumericOperator.Subtraction, new FunctionNode(Functions.LEN, withinText), new ConstantNode(((string)text.Value).Length)), new ConstantNode(1))),
                    new ConstantNode(1)));
        }

        /// <summary>
        /// Builds FIND(LOWER(text), LOWER(withinText)[, start]), with the searched-for text first;
        /// the start argument is added only when given.
        /// </summary>
        private static FunctionNode IndexOfCaseInsensitive(ExpressionNode text, ExpressionNode withinText, ExpressionNode optionalStart)
        {
            List<ExpressionNode> args = new List<ExpressionNode>
            {
                new FunctionNode(Functions.LOWER, text), 
                new FunctionNode(Functions.LOWER, withinText)
            };
            if (optionalStart != null)
            {
                args.Add(optionalStart);
            }
            return new FunctionNode(Functions.FIND, args);
        }

        /// <summary>
        /// Delegates to the reference helper, which InitFieldRefToQueryNodeTransformer must already
        /// have created.
        /// </summary>
        private ExpressionNode ReferenceField(Field field)
        {
            return fieldRefToQueryNodeTransformer.ReferenceField(field);
        }

        /// <summary>
        /// Emits defines in dependency order from sortedCalculatedFields, so each define comes
        /// after the ones it uses. Fields for which the helper returns no define are skipped.
        /// </summary>
        private DefinesListNode CreateDefinesListNode()
        {
            List<DefineNode> defineList = new List<DefineNode>();
            for (int i = 0; i < sortedCalculatedFields.Count; i++)
            {
                Field field = sortedCalculatedFields[i];
                DefineNode defineNode = fieldRefToQueryNodeTransformer.GetQueryNodeForCalculatedField(field.FieldName);
                if (defineNode != null)
                    defineList.Add(defineNode);
            }
            return new DefinesListNode(defineList);
        }
    }
}
