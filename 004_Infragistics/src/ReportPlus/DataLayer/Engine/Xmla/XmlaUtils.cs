/*
 * Static helpers for XMLA cube data. Lookups test whether a dimension, hierarchy, field or measure
 * appears in a data spec's rows, columns, filters or measures. Builders turn CPDictionary metadata
 * rows, keyed by schema column names, into dimension, hierarchy, level, measure, measure group and
 * set objects. CalculateMeasures orders the calculated measures by dependency through
 * SortPostCalculatedMeasures and DirectedGraph, then pads the table with XmlaEmptyColumn
 * placeholders via AddEmptyColumns. It evaluates each expression row by row in every column tuple
 * block and rebuilds the table with the computed columns at their spec positions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine.Xmla
{
    public class XmlaUtils
    {
        #region dimension types
        // 1 = date dimension
        // 2 = measure dimension
        // 3 = all OTHER dimensions
        public const int SSAS_DIMTYPE_TIME = 1;
        public const int SSAS_DIMTYPE_MEASURE = 2;
        public const int SSAS_DIMTYPE_OTHERS = 3;
        #endregion
        // 7 = wvTime (date)
        public const int SSAS_DATE_LEVEL_DB_TYPE = 7;


        #region Expressions

        /// <summary>
        /// Appends toAdd's elements to target in order. A null or empty toAdd leaves target
        /// unchanged; otherwise target must not be null.
        /// </summary>
        public static void AddAllFields(List<XmlaDimensionElement> target, List<XmlaDimensionElement> toAdd)
        {
            // Note - this doesn't copy the items, only the references!!!
            if (toAdd == null || toAdd.Count == 0)
            {
                return;
            }

            foreach (XmlaDimensionElement item in toAdd)
            {
                target.Add(item);
            }
        }

        /// <summary>
        /// Resolves the hierarchy an element belongs to: a dimension gives its default hierarchy, a
        /// hierarchy gives its own unique name, and levels and sets give the hierarchy they record.
        /// Any other element type gives null.
        /// </summary>
        public static string GetHierarchyForDimensionElement(XmlaDimensionElement de)
        {
            if (de is XmlaDimension)
            {
                return ((XmlaDimension)de).DefaultHierarchy;
            }
            if (de is XmlaHierarchy)
            {
                return ((XmlaHierarchy)de).UniqueName;
            }
            if (de is XmlaHierarchyLevel)
            {
                return ((XmlaHierarchyLevel)de).HierarchyUniqueName;
            }
            if (de is XmlaSet)
            {
                return ((XmlaSet)de).HierarchyUniqueName;
            }
            return null;
        }

        /// <summary>
        /// Matches on DimensionUniqueName with ordinal string equality; a null list counts as not
        /// found.
        /// </summary>
        public static bool IsDimensionInList(string dimensionUniqueName, List<XmlaDimensionElement> list)
        {
            if (list == null)
            {
                return false;
            }
            foreach (XmlaDimensionElement de in list)
            {
                if (de.DimensionUniqueName == dimensionUniqueName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Because of the null check, an element without a hierarchy never matches, even when
        /// hierarchyUniqueName is itself null.
        /// </summary>
        public static bool IsHierarchyInList(string hierarchyUniqueName, List<XmlaDimensionElement> list)
        {
            if (list == null)
            {
                return false;
            }
            foreach (XmlaDimensionElement de in list)
            {
                string hierarchy = GetHierarchyForDimensionElement(de);
                if (hierarchy != null && hierarchy == hierarchyUniqueName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the row and column axes only; filters are tested separately by the Filters
        /// variants below.
        /// </summary>
        public static bool IsDimensionInAxes(XmlaDataSpec spec, string dimensionUniqueName)
        {
            return IsDimensionInList(dimensionUniqueName, spec.Rows) ||
                IsDimensionInList(dimensionUniqueName, spec.Columns);
        }

        public static bool IsHierarchyInAxes(XmlaDataSpec spec, string hierarchyUniqueName)
        {
            return IsHierarchyInList(hierarchyUniqueName, spec.Rows) ||
                IsHierarchyInList(hierarchyUniqueName, spec.Columns);
        }

        public static bool IsDimensionInFilters(XmlaDataSpec spec, string dimensionUniqueName)
        {
            return IsDimensionInList(dimensionUniqueName, spec.Filters);
        }

        public static bool IsHierarchyInFilters(XmlaDataSpec spec, string hierarchyUniqueName)
        {
            return IsHierarchyInList(hierarchyUniqueName, spec.Filters);
        }

        public static bool IsFieldInList(string uniqueName, List<XmlaDimensionElement> list)
        {
            return GetElement(list, uniqueName) != null;
        }
        
        /// <summary>
        /// Returns the first element whose UniqueName equals uniqueName, or null. Unlike the
        /// dimension and hierarchy checks, this method and IsMeasureInList require a non-null list.
        /// </summary>
        public static XmlaDimensionElement GetElement(List<XmlaDimensionElement> list, string uniqueName)
        {
            foreach (XmlaDimensionElement de in list)
            {
                if (de.UniqueName == uniqueName)
                {
                    return de;
                }
            }
            return null;
        }

        public static bool IsMeasureInList(string uniqueName, List<XmlaMeasure> list)
        {
            foreach (XmlaMeasure m in list)
            {
                if (m.UniqueName == uniqueName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A name counts if it is a row or column element or one of the spec's measures. Rows,
        /// Columns and Measures must all be non-null, because these list helpers do not check.
        /// </summary>
        public static bool IsFieldInDataAxes(XmlaDataSpec spec, string uniqueName)
        {
            return IsFieldInList(uniqueName, spec.Rows) ||
                IsFieldInList(uniqueName, spec.Columns) ||
                IsMeasureInList(uniqueName, spec.Measures);
        }
        #endregion


        #region Data loading API

        /// <summary>
        /// Builds a dimension from one schema row. DimensionUniqueName is copied from UniqueName so
        /// the dimension matches its own name in IsDimensionInList. DIMENSION_TYPE 1 gives Date and
        /// any other number gives Regular; when the key is missing, DimensionType keeps its initial
        /// value.
        /// </summary>
        public static XmlaDimension LoadXmlaDimension(CPDictionary values)
        {
            XmlaDimension dimension = new XmlaDimension();

            dimension.UniqueName = LoadStringAttribute(values, "DIMENSION_UNIQUE_NAME");
            dimension.DimensionUniqueName = dimension.UniqueName;
            dimension.Caption = LoadStringAttribute(values, "DIMENSION_CAPTION");
            if (values.ContainsKey("DIMENSION_TYPE"))
            {
                int type = NativeDataLayerUtility.ToInt(values["DIMENSION_TYPE"], 0);
                dimension.DimensionType = type == SSAS_DIMTYPE_TIME ?
                    DashboardXmlaDimensionEnumType.Date : DashboardXmlaDimensionEnumType.Regular;
            }
            dimension.DefaultHierarchy = LoadStringAttribute(values, "DEFAULT_HIERARCHY");

            return dimension;
        }

        //
        // For hierarchies, we must load:
        // DIMENSION_UNIQUE_NAME, HIERARCHY_UNIQUE_NAME, HIERARCHY_CAPTION, DESCRIPTION, DEFAULT_MEMBER, HIERARCHY_CARDINALITY
        // For hierarchy levels, we must load:
        // DIMENSION_UNIQUE_NAME, HIERARCHY_UNIQUE_NAME, LEVEL_UNIQUE_NAME, LEVEL_CAPTION, LEVEL_CARDINALITY
        //
        public static XmlaHierarchy LoadXmlaHierarchy(CPDictionary values, bool levelDBTypeIsDate)
        {
            XmlaHierarchy hierarchy = new XmlaHierarchy();
            hierarchy.DimensionUniqueName = LoadStringAttribute(values, "DIMENSION_UNIQUE_NAME");
            hierarchy.UniqueName = LoadStringAttribute(values, "HIERARCHY_UNIQUE_NAME");
            hierarchy.Caption = LoadStringAttribute(values, "HIERARCHY_CAPTION");
            hierarchy.Description = LoadStringAttribute(values, "DESCRIPTION");
            hierarchy.DefaultMember = LoadStringAttribute(values, "DEFAULT_MEMBER");
            // Cardinality and Origin are set only when their keys are present; otherwise they keep
            // the object's initial values.
            if (values.ContainsKey("HIERARCHY_CARDINALITY"))
            {
                hierarchy.Cardinality =
                    NativeDataLayerUtility.ToInt(values["HIERARCHY_CARDINALITY"], 0);
            }
            if (values.ContainsKey("HIERARCHY_ORIGIN"))
            {
                hierarchy.Origin =
                    NativeDataLayerUtility.ToInt(values["HIERARCHY_ORIGIN"], 0);
            }
            // These two columns are read directly, with the same null-on-missing result as
            // LoadStringAttribute.
            hierarchy.AllMember = values.ContainsKey("ALL_MEMBER") ? 
                (string)values["ALL_MEMBER"] : null;

            hierarchy.DisplayFolder = values.ContainsKey("HIERARCHY_DISPLAY_FOLDER") ?
                (string)values["HIERARCHY_DISPLAY_FOLDER"] : null;

            // Hierarchies start as Regular and become Date when DIMENSION_TYPE is 1 or the caller
            // passes levelDBTypeIsDate. A missing DIMENSION_TYPE becomes -1, which cannot equal
            // the time constant, so only the flag can make the hierarchy Date in that case.
            hierarchy.DimensionType = DashboardXmlaDimensionEnumType.Regular;
            int dimensionType = values.ContainsKey("DIMENSION_TYPE") ? 
                NativeDataLayerUtility.ToInt(values["DIMENSION_TYPE"], -1) : -1;
            if (dimensionType == SSAS_DIMTYPE_TIME || levelDBTypeIsDate)
            {
                hierarchy.DimensionType = DashboardXmlaDimensionEnumType.Date;
            }
            return hierarchy;
        }

        /// <summary>
        /// Builds a level from one schema row. LEVEL_DBTYPE 7 marks it Date and other values mark
        /// it Regular. Cardinality, level number and type keep their initial values when their keys
        /// are missing.
        /// </summary>
        public static XmlaHierarchyLevel LoadXmlaLevel(CPDictionary values)
        {
            XmlaHierarchyLevel level = new XmlaHierarchyLevel();
            level.DimensionUniqueName = LoadStringAttribute(values, "DIMENSION_UNIQUE_NAME");
            level.HierarchyUniqueName = LoadStringAttribute(values, "HIERARCHY_UNIQUE_NAME");
            level.UniqueName = LoadStringAttribute(values, "LEVEL_UNIQUE_NAME");
            level.Caption = LoadStringAttribute(values, "LEVEL_CAPTION");
            if (values.ContainsKey("LEVEL_CARDINALITY"))
            {
                level.Cardinality =
                    NativeDataLayerUtility.ToInt(values["LEVEL_CARDINALITY"], 0);
            }
            if (values.ContainsKey("LEVEL_NUMBER"))
            {
                level.LevelNumber =
                    NativeDataLayerUtility.ToInt(values["LEVEL_NUMBER"], 0);
            }
            if (values.ContainsKey("LEVEL_DBTYPE"))
            {
                int levelType = NativeDataLayerUtility.ToInt(values["LEVEL_DBTYPE"], 0);
                level.DimensionType = levelType == SSAS_DATE_LEVEL_DB_TYPE ? 
                    DashboardXmlaDimensionEnumType.Date : DashboardXmlaDimensionEnumType.Regular;
            }

            return level;
        }

        /// <summary>
        /// Measures and measure groups copy string columns only. Both read MEASUREGROUP_NAME, into
        /// MeasureGroupName here and into Name in LoadXmlaMeasureGroup.
        /// </summary>
        public static XmlaMeasure LoadXmlaMeasure(CPDictionary values)
        {
            XmlaMeasure measure = new XmlaMeasure();

            measure.UniqueName = LoadStringAttribute(values, "MEASURE_UNIQUE_NAME");
            measure.Caption = LoadStringAttribute(values, "MEASURE_CAPTION");
            measure.MeasureGroupName = LoadStringAttribute(values, "MEASUREGROUP_NAME");
            measure.DisplayFolder = LoadStringAttribute(values, "MEASURE_DISPLAY_FOLDER");
            return measure;
        }

        public static XmlaMeasureGroup LoadXmlaMeasureGroup(CPDictionary values)
        {
            XmlaMeasureGroup group = new XmlaMeasureGroup();
            group.Caption = LoadStringAttribute(values, "MEASUREGROUP_CAPTION");
            group.Name = LoadStringAttribute(values, "MEASUREGROUP_NAME");
            return group;
        }

        public static XmlaSet LoadXmlaSet(CPDictionary values)
        {
            XmlaSet set = new XmlaSet();

            set.DimensionUniqueName = values.ContainsKey("DIMENSION_UNIQUE_NAME") ?
                (string)values["DIMENSION_UNIQUE_NAME"] : null;
            set.HierarchyUniqueName = values.ContainsKey("HIERARCHY_UNIQUE_NAME") ?
                (string)values["HIERARCHY_UNIQUE_NAME"] : null;
            string setCaption =  values.ContainsKey("SET_NAME") ?
                (string)values["SET_NAME"] : null;
            // The unique name is SET_NAME in square brackets, so a set named Top10 gets [Top10]; a
            // missing SET_NAME yields [] because concatenating null adds nothing.
            set.UniqueName = "[" + setCaption + "]";
            set.Caption = values.ContainsKey("SET_CAPTION") ?
                (string)values["SET_CAPTION"] : null;
            set.DisplayFolder = values.ContainsKey("SET_DISPLAY_FOLDER") ?
                (string)values["SET_DISPLAY_FOLDER"] : null;
            
            if (values.ContainsKey("DIMENSION_TYPE"))
            {
                int type = NativeDataLayerUtility.ToInt(values["DIMENSION_TYPE"], 0);
                set.DimensionType = type == SSAS_DIMTYPE_TIME ?
                    DashboardXmlaDimensionEnumType.Date : DashboardXmlaDimensionEnumType.Regular;
            }

            return set;
           
        }

        /// <summary>
        /// Returns null when attrName is absent. A present value must be a string or null, since
        /// any other type makes the cast throw InvalidCastException.
        /// </summary>
        static string LoadStringAttribute(CPDictionary values, string attrName)
        {
            if (!values.ContainsKey(attrName))
            {
                return null;
            }
            return (string)values[attrName];
        }
        #endregion Data loading API


        #region calculated measures

        /// <summary>
        /// Both lookups scan linearly and return the first entry with a matching UniqueName, or
        /// null when none matches.
        /// </summary>
        public static XmlaDimension GetDimension(List<XmlaDimension> dimensions, string uniqueName)
        {
            foreach (XmlaDimension dim in dimensions)
            {
                if (dim.UniqueName == uniqueName)
                {
                    return dim;
                }
            }
            return null;
        }

        public static XmlaHierarchy GetHierarchy(List<XmlaHierarchy> hierarchies, string uniqueName)
        {
            foreach (XmlaHierarchy hier in hierarchies)
            {
                if (hier.UniqueName == uniqueName)
                {
                    return hier;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a caption with one line per tuple member, separated by the platform-independent
        /// newline, from the first non-placeholder measure column at or after startColumn. With a
        /// single measure, the last tuple member is dropped; with several, the last line becomes
        /// measureLabel when one is given. Example: captions 2021 and Sales, with
        /// measureColumnCount 2 and label [Measures].[Margin], give 2021 and [Measures].[Margin] on
        /// two lines; with measureColumnCount 1 the result is just 2021. In a total column, every
        /// line except the label line shows the localized grand_total text.
        /// </summary>
        public static string BuildNameFromNotCalculatedMeasureInScope(IDataTable table, int startColumn, int measureColumnCount, string measureLabel)
        {
            int measureColumn = startColumn;
            // Skip all empty columns. This should only happen at the root level of the
            // SSAS engine - when we have one single cell.
            XmlaMeasureColumn mColumn = (XmlaMeasureColumn)table.Columns[measureColumn];
            // Assumes a real measure column follows the placeholders within the table; otherwise
            // indexing runs past the last column and throws.
            while (mColumn is XmlaEmptyColumn)
            {
                ++measureColumn;
                mColumn = (XmlaMeasureColumn)table.Columns[measureColumn];
            }
            int tupleDepth = (measureColumnCount == 1) ? mColumn.Tuple.Count - 1 : mColumn.Tuple.Count;
            StringBuilder ret = new StringBuilder();
            for (int i = 0; i < tupleDepth; ++i)
            {
                if (i > 0)
                {
                    ret.Append(NativeDataLayerUtility.PlatformIndependentNewLine());
                }
                if (i == tupleDepth - 1 && measureColumnCount > 1 && measureLabel != null)
                {
                    ret.Append(measureLabel);
                }
                else if (mColumn.IsTotalColumn)
                {
                    ret.Append(NativeDataLayerLocalizeUtil.Localize("grand_total"));
                }
                else
                {
                    ret.Append(mColumn.Tuple[i].Caption);
                }
            }
            return NativeDataLayerUtility.GetStringFromBuilder(ret);
        }

        /// <summary>
        /// Returns true as soon as one measure in the spec is marked hidden; an empty Measures list
        /// gives false.
        /// </summary>
        public static bool HasHiddenColumns(XmlaDataSpec data)
        {
            foreach (XmlaMeasure measure in data.Measures)
            {
                if (measure.IsHidden)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps every non-measure column and each measure column whose source measure is visible,
        /// and also drops total columns when hideTotalColumns is set. SourceMeasure is read for
        /// every measure column not already dropped as a total, so it must be set. The kept column
        /// objects themselves are handed to the new table.
        /// </summary>
        public static IDataTable RemoveHiddenColumns(IDataTable data, bool hideTotalColumns)
        {
            List<TableColumn> columns = new List<TableColumn>();
            List<object> dataColumns = new List<object>();
            for (int i = 0; i < data.ColumnCount; ++i)
            {
                if (data.Columns[i] is XmlaMeasureColumn)
                {
                    XmlaMeasureColumn mColumn = (XmlaMeasureColumn)data.Columns[i];
                    if ((hideTotalColumns && mColumn.IsTotalColumn) ||
                        mColumn.SourceMeasure.IsHidden)
                    {
                        // DO NOT KEEP THIS COLUMN
                        continue;
                    }
                }
                columns.Add(data.Columns[i]);
                dataColumns.Add(data.GetDataColumn(i));
            }
            return new ClientDataTable(columns, dataColumns, data.RowCount, data.HasTotalsRow(), false, null);
        }

        /// <summary>
        /// Returns the positions in measureList of the calculated measures, ordered so each comes
        /// after the calculated measures its expression references. Returns null after reporting
        /// through errorHandler when parsing fails or references form a cycle. Example: plain Sales
        /// at index 0, A (referring to B) at 1 and B (referring to Sales) at 2 give nodes A and B
        /// and one edge from A to B. The graph sorts B before A, so the result is [2, 1].
        /// </summary>
        public static int[] SortPostCalculatedMeasures(List<XmlaMeasure> measureList, DataLayerErrorBlock errorHandler)
        {
            List<string> measuresSorted;
            List<string> measuresInCycle;

            Dictionary<string, object> measures = new Dictionary<string, object>();
            Dictionary<string, object> originalMeasureIndexes = new Dictionary<string, object>();

            DirectedGraph graph = new DirectedGraph();
            int mCount = measureList.Count;
            for (int i = 0; i < mCount; ++i)
            {
                XmlaMeasure m = measureList[i];
                if (m.IsCalculated)
                {
                    graph.AddNode(m.UniqueName);
                    measures[m.UniqueName] = m;
                    originalMeasureIndexes[m.UniqueName] = i;
                }
            }
            XmlaMeasure currentMeasure = null;
            foreach (XmlaMeasure m in measureList)
            {
                currentMeasure = m;
                if (currentMeasure.IsCalculated)
                {
                    // The error callback prefixes the parser's message with the measure's unique
                    // name and expression before passing it on to errorHandler.
                    List<string> nodes = ExpressionParser.
                        GetReferencedColumns(currentMeasure.Expression,
                        new DataLayerErrorBlock((ReportPlusError parseError) =>
                        {
                            errorHandler((new ReportPlusError(
                                ReportPlusErrorCode.Other,
                                "Parsing failed for measure " +
                                currentMeasure.UniqueName + " (" +
                                currentMeasure.Expression + "), parsing measures: " +
                                parseError.ErrorMessage, parseError.NativeError)));
                        }));
                    // A null reference list aborts the whole sort, so one unparsable expression
                    // yields no order for any measure.
                    if (nodes == null)
                    {
                        return null;
                    }
                    foreach (string node in nodes)
                    {
                        // Only references to other calculated measures become edges, because only
                        // calculated measures are nodes in the graph.
                        if (measures.ContainsKey(node))
                        {
                            graph.AddEdge(currentMeasure.UniqueName, node);
                        }
                    }
                }
            }
            measuresSorted = new List<string>();
            measuresInCycle = new List<string>();
            if (!graph.AnalyzeDependencies(measuresSorted, measuresInCycle))
            {
                errorHandler(new ReportPlusError("Invalid references found: " +
                    EngineUtility.StringListToString(measuresInCycle)));
                return null;
            }

            // The array is sized by the number of calculated measures. After a successful
            // analysis, measuresSorted lists them dependency-first, and each name maps back to its
            // position in measureList.
            int sortedCount = measures.Count;
            int[] sortedIndexes = new int[sortedCount];
            for (int i = 0; i < sortedCount; ++i)
            {
                string measureName = measuresSorted[i];
                sortedIndexes[i] = (int)originalMeasureIndexes[measureName];
            }
            return sortedIndexes;
        }

        /// <summary>
        /// Pads each column tuple block so that it holds one column per non-calculated measure, in
        /// spec order, and inserts XmlaEmptyColumn placeholders for measures the table lacks.
        /// measureIdx cycles through those measures, so every measure column's SourceMeasure must
        /// be one of them or the inner loop does not end. Example: measures M1, M2, M3 and columns
        /// Label, M1, M3, M1, M2, M3 become Label, M1, placeholder, M3, M1, M2, M3, because the
        /// cursor is on M2 when M3 arrives.
        /// </summary>
        public static IDataTable AddEmptyColumns(IDataLayerContext dlContext, XmlaDataSpec dataSpec, IDataTable table)
        {
            List<object> measures = new List<object>();
            foreach (XmlaMeasure m in dataSpec.Measures)
            {
                if (!m.IsCalculated)
                {
                    measures.Add(m);
                }
            }
            int mCount = measures.Count;
            List<object> columns = new List<object>();
            List<TableColumn> newColumns = new List<TableColumn>();
            int measureIdx = 0;
            int tableCount = table.ColumnCount;
            for (int i = 0; i < tableCount; ++i)
            {
                TableColumn origColumn = table.GetColumn(i);
                if (origColumn is XmlaMeasureColumn)
                {
                    XmlaMeasureColumn mCol = (XmlaMeasureColumn)origColumn;
                    bool found = false;
                    do
                    {
                        if (EngineUtility.ObjectsAreEqual(mCol.SourceMeasure, measures[measureIdx]))
                        {
                            columns.Add(table.GetDataColumn(i));
                            newColumns.Add(table.GetColumn(i));
                            found = true;
                        }
                        else
                        {
                            columns.Add(new XmlaEmptyColumn());
                            newColumns.Add(new XmlaEmptyColumn());
                        }
                        ++measureIdx;
                        // Wrapping to 0 makes the next tuple block start matching from the first
                        // measure.
                        if (measureIdx == mCount)
                        {
                            measureIdx = 0;
                        }
                    }
                    while (!found);
                }
                else
                {
                    columns.Add(table.GetDataColumn(i));
                    newColumns.Add(table.GetColumn(i));
                }
            }
            return new ClientDataTable(newColumns, columns, table.RowCount, table.HasTotalsRow());
        }

        /// <summary>
        /// Returns a new table with a column for each calculated measure in every column tuple
        /// block. Returns null after errorHandler is called when sorting or parsing fails. Within
        /// each row, evaluators run in dependency order, and each new column is registered with the
        /// shared column data provider when it is created, before later evaluators run.
        /// </summary>
        public static ClientDataTable CalculateMeasures(IDataLayerContext dlContext, XmlaDataSpec dataSpec, IDataTable table, DataLayerErrorBlock errorHandler)
        {
            List<object> evaluators = new List<object>();

            // Also get rows from spec - if no rows found, 1 based on the current column count...
            int rowLabelColumns = Math.Max(1, dataSpec.Rows.Count);
            int measureCount = dataSpec.Measures.Count;
            int[] sortedIndexes = SortPostCalculatedMeasures(dataSpec.Measures, errorHandler);
            if (sortedIndexes == null)
            {
                return null;
            }
            // Step 1 - insert empty columns, to be replaced by the actual datacolumn later.
            table = AddEmptyColumns(dlContext, dataSpec, table);
            int rowCount = table.RowCount;
            int columnCount = table.ColumnCount;
            // Step 2 - for each calculated column, parse the expression.
            XmlaColumnDataProvider columnDataProvider = new XmlaColumnDataProvider(dataSpec, table);
            int calculatedCount = sortedIndexes.Length;
            // evaluators runs parallel to sortedIndexes: entry cIdx evaluates the measure at
            // sortedIndexes[cIdx]. Each evaluator gets its own context bound to the shared
            // columnDataProvider, whose position the main loop moves.
            for (int cIdx = 0; cIdx < calculatedCount; ++cIdx)
            {
                int origMeasurePosition = sortedIndexes[cIdx];
                XmlaMeasure measure = dataSpec.Measures[origMeasurePosition];
                ExprParsedExpression expr = ExpressionParser.Parse(measure.Expression);
                if (expr.Error != null)
                {
                    errorHandler(expr.Error);
                    return null;
                }
                ExprEvaluationContext evalContext = new ExprEvaluationContext(columnDataProvider, dlContext);
                evalContext.CalculatedFieldName = measure.UniqueName;
                ExprEvaluator evaluator = new ExprEvaluator(evalContext, expr.Nodes);
                evaluators.Add(evaluator);
            }
            List<object> measureCachedValue = null;
            List<object> measureCachedRowDataColumn = null;
            // With more than one row label column, every label column except the last is kept so
            // GetLastScopeRow can find where the current scope of rows ends. measureCachedValue
            // starts with one wrapped null per such column.
            if (rowLabelColumns > 1)
            {
                measureCachedValue = new List<object>();
                measureCachedRowDataColumn = new List<object>();
                // to employ caching for the distinct tuple rows dimension
                for (int i = 0; i < (rowLabelColumns - 1); ++i)
                {
                    measureCachedValue.Add(NativeDataLayerUtility.WrapNull(null));
                    measureCachedRowDataColumn.Add(table.GetDataColumn(i));
                }
            }
            // lastRow is the last data row, excluding a totals row: 10 rows with totals give 8, so
            // row 9 is treated as coming from row totals.
            int lastRow = table.HasTotalsRow() ? rowCount - 2 : rowCount - 1;
            Dictionary<string, object> newColumns = new Dictionary<string,object>();
            Dictionary<string, object> measuresByColumn = new Dictionary<string, object>();
            // measureColModulo is the count of non-calculated measures, which AddEmptyColumns made
            // the width of each tuple block. measureStart steps from block to block, and tupleIdx
            // counts the blocks. At least one non-calculated measure is needed whenever measure
            // columns exist, or the division below throws DivideByZeroException.
            int measureColModulo = measureCount - calculatedCount;
            int measureStart = rowLabelColumns;
            while (measureStart < columnCount)
            {
                // With one row label column the whole data range is a single scope; otherwise -1
                // forces a scope lookup at row 0.
                int lastScopeRow = rowLabelColumns > 1 ? -1 : lastRow;
                int tupleIdx = (measureStart - rowLabelColumns)/measureColModulo;
                bool canResetScope = true;
                for (int row = 0; row < rowCount; ++row)
                {
                    // fromRowTotals is true for rows after lastRow. With several row label
                    // columns, it is also true for the row where a new scope begins.
                    bool fromRowTotals = row > lastRow;
                    if (rowLabelColumns > 1 && row > lastScopeRow)
                    {
                        lastScopeRow = EngineUtility.GetLastScopeRow(
                            measureCachedRowDataColumn, row, rowLabelColumns, lastRow, measureCachedValue);
                        fromRowTotals = true;
                    }

                    for (int cIdx = 0; cIdx < calculatedCount; ++cIdx)
                    {
                        ExprEvaluator evaluator = (ExprEvaluator)NativeDataLayerUtility.UnwrapNull(evaluators[cIdx]);
                        if (evaluator == null)
                        {
                            continue;
                        }
                        int origMeasurePosition = sortedIndexes[cIdx];

                        // The first evaluation in each block resets the evaluator scope through
                        // canResetScope. After that, resets happen only where fromRowTotals is
                        // set.
                        columnDataProvider.SetCurrentPosition(row, measureStart, fromRowTotals | canResetScope,
                            lastScopeRow);
                        if (fromRowTotals | canResetScope)
                        {
                            evaluator.ResetEvaluationContextScope();
                            canResetScope = false;
                        }
                        object newValue = evaluator.Evaluate(true);
                        // Numbers and booleans are stored as doubles; any other result is stored
                        // as NaN.
                        bool valueNumeric = NativeDataLayerUtility.IsNumber(newValue) || NativeDataLayerUtility.IsBool(newValue);
                        // The key is the column's index in the final table, where each block grows
                        // to measureCount columns with calculated measures at their spec
                        // positions. Example: one row label column and measures Sales, Calc, Cost
                        // (Calc at position 1) give blocks starting at 1 and 3. Block 0 keys 1+1+0
                        // = 2 and block 1 keys 3+1+1 = 5, so the final order is label, Sales,
                        // Calc, Cost, Sales, Calc, Cost.
                        string newColumnKey = NativeDataLayerUtility.IntToString(
                            measureStart + origMeasurePosition + tupleIdx * calculatedCount);
                        if (!newColumns.ContainsKey(newColumnKey))
                        {
                            // beware - cannot reference a reconstructed/cloned measure here, since that would
                            // break references in ExpressionColumnDataProvider.
                            string caption = BuildNameFromNotCalculatedMeasureInScope(table, measureStart,
                                measureCount, dataSpec.Measures[origMeasurePosition].UniqueName);
                            // The caption comes from the block's tuple with the measure's unique
                            // name as its last line, and the total flag comes from the block's
                            // first column. The values array starts at 0 and is filled row by row.
                            DataColumn newCol = new DataColumn(
                                new TableSchemaColumn
                                {
                                    Name = caption,
                                    Label = caption,
                                    IsTotalColumn = ((XmlaMeasureColumn)table.Columns[measureStart]).IsTotalColumn,
                                    Type = DashboardDataType.Number
                                },
                                new double[rowCount]);
                            newColumns[newColumnKey] = newCol;
                            measuresByColumn[newColumnKey] = dataSpec.Measures[origMeasurePosition];
                            columnDataProvider.AddCalculatedColumn(dataSpec.Measures[origMeasurePosition].UniqueName, newCol);
                        }
                        ((DataColumn)newColumns[newColumnKey]).values[row] =
                            valueNumeric ? NativeDataLayerUtility.ToDouble(newValue) : double.NaN;
                    }
                }                
                measureStart += measureColModulo;
            }

            // Counts the padded table's columns, placeholders included, plus the computed ones,
            // matching the index space the keys above were built in.
            int newColumnCount = table.ColumnCount + newColumns.Count;
            List<object> columns = new List<object>();
            List<TableColumn> finalColumns = new List<TableColumn>();
            int rowIdx = 0;
            // Walks the final indices: row label columns come first, keyed indices take the
            // computed column with a fresh descriptor, and every other index consumes the next
            // padded-table column, tracked by rowIdx.
            for (int i = 0; i < newColumnCount; ++i)
            {
                if (i < rowLabelColumns)
                {
                    columns.Add(table.GetDataColumn(rowIdx));
                    finalColumns.Add(table.GetColumn(rowIdx));
                    ++rowIdx;
                }
                else
                {
                    string colIdx = NativeDataLayerUtility.IntToString(i);
                    if (newColumns.ContainsKey(colIdx))
                    {
                        DataColumn newColumn = (DataColumn)newColumns[colIdx];
                        columns.Add(newColumn);
                        XmlaMeasureColumn newColDescriptor = new XmlaMeasureColumn();
                        newColDescriptor.Label = newColumn.name;
                        newColDescriptor.Name = newColumn.name;
                        newColDescriptor.IsTotalColumn = newColumn.IsTotalColumn;
                        newColDescriptor.Type = DashboardDataType.Number;
                        // Beware - do not set the calculated measure in here, since that could cause
                        // issues to filters - the measure.Expression is used.
                        newColDescriptor.SourceMeasure = (XmlaMeasure)measuresByColumn[colIdx];
                        finalColumns.Add(newColDescriptor);
                    }
                    else
                    {
                        // A placeholder uses up an index and advances rowIdx but is left out of
                        // the result.
                        if (!(table.GetColumn(rowIdx) is XmlaEmptyColumn))
                        {
                            columns.Add(table.GetDataColumn(rowIdx));
                            finalColumns.Add(table.GetColumn(rowIdx));
                        }
                        ++rowIdx;
                    }
                }
            }

            // The rebuilt table keeps the padded table's row count and totals-row flag.
            return new ClientDataTable(finalColumns, columns, table.RowCount, table.HasTotalsRow());
        }

        #endregion
    }
}
