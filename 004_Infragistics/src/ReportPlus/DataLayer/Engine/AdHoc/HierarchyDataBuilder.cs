/*
 * Builds the table for an ad hoc hierarchy as a tree of builders, one per level of the
 * summarization spec's row fields. The constructor recurses: it creates either one drill-down
 * builder, when the spec drills past this level, or one child builder per expanded element. Each
 * of those builders gets a cloned data spec filtered to its parent item, and all of them share the
 * same original summarization spec. BuildData fetches data through the supplied function, turns
 * the first column into HierarchyCell values, runs child builders one after another and splices
 * each child's rows below its parent row. The root builder then swaps in an ad hoc column and
 * assigns row descriptors before calling the success handler. InitializationError must be checked
 * before BuildData, because a failed constructor returns early and leaves later fields unset.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine.AdHoc
{
    internal class HierarchyDataBuilder
    {
        private readonly IDataLayerContext context;
        private readonly IDataLayerRequestContext requestContext;
        /// <summary>
        /// Shared by every builder in the tree. The root constructor may insert date rows into it,
        /// and descendants index its Rows by their own level.
        /// </summary>
        private readonly SummarizationSpec originalSSpec;
        /// <summary>
        /// Zero-based position in the hierarchy; selects which row of originalSSpec this builder
        /// summarizes.
        /// </summary>
        private readonly int level;
        /// <summary>
        /// Item unique names from the root down to this builder's parent. It is null for the root
        /// and for drill-down builders, which read the spec's drill-down path instead.
        /// </summary>
        private readonly List<string> expandedElementPath;
        /// <summary>
        /// The root gets the caller's spec and every descendant gets a clone, so filters added here
        /// touch only this branch.
        /// </summary>
        private readonly TabularDataSpec dataSpec;
        /// <summary>
        /// Child builders for expanded items, removed from the list as MergeData splices them in.
        /// It stays null when a drill-down builder is used instead.
        /// </summary>
        private readonly CPList unmergedChildBuilders;
        /// <summary>
        /// Set when the spec drills down past this level; this builder then only forwards that
        /// builder's table.
        /// </summary>
        private readonly HierarchyDataBuilder drillDownBuilder;

        /// <summary>
        /// Result table, assigned just before the success handler runs so a parent can read it from
        /// the callback.
        /// </summary>
        internal IDataTable Data2
        {
            get;
            private set;
        }

        /// <summary>
        /// Non-null when the constructor stopped early, either for a path that is too long here or
        /// for an error passed up from a descendant.
        /// </summary>
        internal ReportPlusError InitializationError {
            get;
            private set;
        }

        /// <summary>
        /// Visible depth once drilled-down levels are hidden, e.g. level 3 with 2 drill-down levels
        /// gives 1. It drives indentation and grand-total hiding.
        /// </summary>
        private int LevelAfterDrillDown => level - originalSSpec.DrillDownLevelsCount;

        public HierarchyDataBuilder(IDataLayerContext context, IDataLayerRequestContext requestContext, SummarizationSpec originalSSpec, TabularDataSpec baseDataSpec, int level, List<string> expandedElementPath)
        {
            this.context = context;
            this.requestContext = requestContext;
            this.originalSSpec = originalSSpec;
            this.level = level;
            this.expandedElementPath = expandedElementPath;
            dataSpec = baseDataSpec;

            // Date hierarchy with no explicit ad hoc levels: the extra levels are derived from the
            // first date row. E.g. with two drill-down levels, two copies of that row are inserted
            // at indices 1 and 2, each with the next aggregation from GetNextDateAggregation, and
            // AdHocFields becomes 3.
            if (level == 0 && originalSSpec.IsDateHierarchy && NativeDataLayerUtility.UnwrapInt(originalSSpec.AdHocFields, 0) <= 1) {
                int levelsToAdd = originalSSpec.DrillDownLevelsCount;
                var firstDateRow = (SummarizationDateField)originalSSpec.Rows[0];
                // The field is read from this data spec's active fields, so its type and date
                // settings drive the aggregation sequence.
                var firstDateField = dataSpec.GetActiveFields().GetField(firstDateRow.FieldName);
                var currentLevelDateAggregation = firstDateRow.DateAggregationType;
                for (int i = 0; i < levelsToAdd; i++) {
                    currentLevelDateAggregation = DashboardModelUtils.GetNextDateAggregation(firstDateField.FieldType, currentLevelDateAggregation, (DateTimeFieldSettings)firstDateField.Settings);
                    var newDateRow = new SummarizationDateField(firstDateRow);
                    newDateRow.DateAggregationType = currentLevelDateAggregation;
                    newDateRow.DrillDownElements = new List<string>();
                    newDateRow.DateFormatting = context.Formatting.GetDefaultDateAggregationFormattingSpec(firstDateField.FieldType, currentLevelDateAggregation);
                    // Inserting right after the first row keeps the hierarchy levels contiguous at
                    // the front of Rows, ahead of the rows that were already there.
                    originalSSpec.Rows.Insert(i + 1, newDateRow);
                }
                originalSSpec.AdHocFields = levelsToAdd + 1;

            }

            // A drill-down path must leave at least one level to show. With AdHocFields 3, a
            // drill-down count of 3 or more fails here.
            if (level == 0 && originalSSpec.DrillDownLevelsCount >= NativeNullableUtility.UnwrapInt(originalSSpec.AdHocFields)) {
                InitializationError = new ReportPlusError("The drill down path is too long for this hierarchy.");
                return;
            }

            
            string currentLevelExpandedItems = null;
            // The item this builder narrows to is the parent level's entry: from the explicit
            // expansion path if one was given, otherwise from the drill-down element of the level
            // above.
            if (level > 0) {
                currentLevelExpandedItems = expandedElementPath != null
                    ? expandedElementPath[level - 1]
                    : originalSSpec.DrillDownElementAtLevel(level - 1);
            }

            if (currentLevelExpandedItems != null) {
                // NullAxisMarker is the unique name UpdateDataColumnWithHierarchyCells gives to
                // null or empty items. It is turned back into null so the filter targets a null
                // value.
                currentLevelExpandedItems = currentLevelExpandedItems == AdHocUtility.NullAxisMarker ? null : currentLevelExpandedItems;
                // The filter goes on the parent level's field, since that is where the expanded
                // item's value lives.
                var originalSummarizationRow = originalSSpec.Rows[level - 1];
                var currentLevelOriginalField = dataSpec.GetActiveFields().GetField(originalSummarizationRow.FieldName);
                
                
                if (originalSSpec.IsDateHierarchy) {
                    AddDateRangeFilterForItem((SummarizationDateField) originalSummarizationRow, currentLevelOriginalField, currentLevelExpandedItems);
                }
                else {
                    AddFilterForExpandedItem(context, currentLevelOriginalField, currentLevelExpandedItems);
                }
            }

            // When the spec drills below this level, this level is never shown. The work is handed
            // to a builder one level deeper that gets no expansion path.
            if (originalSSpec.HasDrillDown(level)) {
                // Cloned so the deeper builder's filter does not alter this builder's spec.
                var newBaseSpec = (TabularDataSpec) dataSpec.Clone();
                drillDownBuilder = new HierarchyDataBuilder(context, requestContext, originalSSpec, newBaseSpec, level + 1, null);
                if (drillDownBuilder.InitializationError != null) {
                    InitializationError = drillDownBuilder.InitializationError;
                    return;
                }
            }
            else {
                // Set summarization spec fields
                SummarizationDimensionField row = GetClonedSummarizationField(originalSSpec.Rows[level]); // filter is intact because its the same reference as the base field
                List<SummarizationDimensionField> rowsList = new List<SummarizationDimensionField> {row};
                // Rows from index AdHocFields onward are not hierarchy levels and stay under the
                // current level. E.g. AdHocFields 3 with five rows gives [Rows[level], Rows[3],
                // Rows[4]]. A missing or zero AdHocFields counts as one level.
                int totalRowFields = NativeNullableUtility.UnwrapInt(originalSSpec.AdHocFields, 0);
                if (totalRowFields == 0) {
                    totalRowFields = 1;
                }
                for (var i = totalRowFields; i < originalSSpec.Rows.Count; i++) {
                    rowsList.Add(GetClonedSummarizationField(originalSSpec.Rows[i]));   
                }
                dataSpec.SummarizationSpec.Rows = rowsList;
            
                // Removing these properties
                dataSpec.SummarizationSpec.AdHocFields = null;
                // Only the top visible level keeps a grand total row; tables for deeper visible
                // levels are merged under parent rows.
                if (LevelAfterDrillDown > 0) {
                    dataSpec.SummarizationSpec.HideGrandTotalRow = true;
                }

                unmergedChildBuilders = new CPList();
                // Root and drill-down builders have no path of their own and fall back to the
                // spec's drill-down path.
                var expandedElementsUnderThisPath = dataSpec.SummarizationSpec.GetAdHocExpandedElementsUnder(expandedElementPath ?? originalSSpec.DrillDownPath);
                // An expansion is only valid when a deeper level exists: at level 2 with
                // AdHocFields 3, any expansion fails because 2 + 1 >= 3. A missing AdHocFields
                // counts as 1 here.
                if (expandedElementsUnderThisPath.Count > 0 && (level + 1 >= NativeDataLayerUtility.UnwrapInt(originalSSpec.AdHocFields, 1))) {
                    InitializationError = new ReportPlusError("An expansion path is larger than the depth of the hierarchy");
                    return;
                }
                // One child per expanded item, each on its own clone so its selected-value filter
                // stays local. Any child error aborts this constructor as well.
                for (int i = 0; i < expandedElementsUnderThisPath.Count; i++) {
                    var newBaseSpec = (TabularDataSpec) dataSpec.Clone();
                    var builder = new HierarchyDataBuilder(context, requestContext, originalSSpec, newBaseSpec, level+1, expandedElementsUnderThisPath[i].Path);
                    if (builder.InitializationError != null) {
                        InitializationError = builder.InitializationError;
                        return;
                    }
                    unmergedChildBuilders.Add(builder);
                }
            }
        }

        private static SummarizationDimensionField GetClonedSummarizationField(SummarizationDimensionField sf) {
            return (SummarizationDimensionField) sf.Clone(); // filter is intact because its the same reference as the base field
        }

        /// <summary>
        /// Turns the parent's item unique name back into a date and restricts the field to that
        /// item's time frame at the parent row's aggregation.
        /// </summary>
        private  void AddDateRangeFilterForItem(SummarizationDateField row, Field field, string itemToFilter) {
            
            var item = new DateHierarchyAxisItem(itemToFilter, field.FieldType, field.GetFiscalYearStartMonth());
            field.Filter = CreateDateTimeFilterForTimeFrame(field.FieldType, field.Filter, item.TargetDateValue, row.DateAggregationType, context, requestContext);
        }

        /// <summary>
        /// Time fields get a time-only custom range that replaces any existing filter. Other date
        /// types get a DateTime custom range.
        /// </summary>
        private static Filter CreateDateTimeFilterForTimeFrame(DashboardDataType dataType, Filter originalFilter, DateTime targetTimeFrame, DashboardDateAggregationType timeframeType, IDataLayerContext dataLayerContext, IDataLayerRequestContext requestContext) {
            var dateRange = AdHocUtility.CreateDateTimeRangeForTimeFrame(targetTimeFrame, timeframeType);
            
            if (dataType == DashboardDataType.Time) {
                return new TimeFilter() {
                    RuleType = DashboardTimeRuleType.CustomRange,
                    FilterType = DashboardFilterEnumType.FilterByRule,
                    CustomTimeRange = dateRange
                };
            }
            
            var timeFilter = new DateTimeFilter {
                RuleType = DashboardDateRuleType.CustomRange,
                FilterType = DashboardFilterEnumType.FilterByRule,
                CustomDateRange = dateRange
            };
            if (originalFilter is DateTimeFilter originalDateFilter) {
                // Merged with the configured date filter rather than replacing it, and the result
                // keeps the original fiscal year start month.
                timeFilter = (DateTimeFilter) TabularQueryPlanner.MergeDateFilters(timeFilter, originalDateFilter, dataLayerContext, requestContext);
                timeFilter.DateFiscalYearStartMonth = originalDateFilter.DateFiscalYearStartMonth;
            }
            return timeFilter;
        }
        
        private static void AddFilterForExpandedItem(IDataLayerContext ctx, Field field, string expandedItem) {
            field.Filter = field.CreateDefaultFilter();
            field.Filter.FilterType = DashboardFilterEnumType.SelectedValues;
            
            object value = null;
            switch (field.FieldType) {
                case DashboardDataType.String: value = expandedItem; break;
                case DashboardDataType.Number: value = expandedItem.ToDouble(); break;
                case DashboardDataType.Date:
                case DashboardDataType.DateTime:
                case DashboardDataType.Time:
                    value = NativeDateUtility.ParseString(expandedItem, GetDateFormatting(ctx, field).DateFormat);
                    break;
            }
            var item = new FilterValue { Name = expandedItem, Value = value };
            var selectedValues = new List<FilterValue> {item};
            field.Filter.IsAdHocFilter = true; // We do this to be able to distinguish externally configured filters from the ones added internally by hierarchies
            field.Filter.SelectedValues = selectedValues;
        }

        /// <summary>
        /// Uses the field's own date formatting when it has one, otherwise the context's default
        /// for the field type.
        /// </summary>
        private static DateFormattingSpec GetDateFormatting(IDataLayerContext context, Field field) {
            if (field.Formatting != null && field.Formatting is DateFormattingSpec) {
                return (DateFormattingSpec) field.Formatting;
            }
            return (DateFormattingSpec) context.Formatting.GetDefaultFormattingSpec(field.FieldType);
        }

        /// <summary>
        /// When drilling down, this builder only relays the deeper builder's result. Otherwise it
        /// fetches its own table, converts column 0 and, if there are children, runs them in
        /// sequence before merging. The same handle goes to every nested build, so one cancel stops
        /// the whole tree; a cancelled callback returns without calling either handler.
        /// </summary>
        public TaskHandle BuildData(Action<TabularDataSpec, Action<IDataTable>, DataLayerErrorBlock> getDataFunction, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler, TaskHandle externalHandle) {
            TaskHandle handle = externalHandle ?? new TaskHandle();
            if (drillDownBuilder != null) {
                AsyncObjectRetainer retainer = AsyncObjectRetainer.CreateRetainer(); // to keep object alive until the block is executed (it may be executed after we leave this need of scope)
                retainer.RetainObject(drillDownBuilder);
                drillDownBuilder.BuildData(getDataFunction, () => {
                    retainer.StopRetainingObject(drillDownBuilder);
                    PrepareDataTableAndInvokeHandler(drillDownBuilder.Data2, handler);
                }, e => {
                    retainer.StopRetainingObject(drillDownBuilder);
                    errorHandler.Invoke(e);
                }, handle);
            } else {
                getDataFunction(dataSpec, data => {
                    if (handle.IsCancelled) {
                        return;
                    }
                    // Must run before merging, because MergeData matches child builders against
                    // the HierarchyCell unique names in column 0.
                    UpdateDataColumnWithHierarchyCells(data);
                    if (unmergedChildBuilders.Count > 0) {
                        ExecuteBuilders(unmergedChildBuilders, 0, getDataFunction, () => {
                                if (handle.IsCancelled) {
                                    return;
                                }
                                ClientDataTable expandedTable = MergeData(data);
                                PrepareDataTableAndInvokeHandler(expandedTable, handler);
                            },
                            errorHandler, handle);
                    } else {
                        PrepareDataTableAndInvokeHandler(data, handler);
                    }
   
                }, e => errorHandler(e));                
            }
            return handle;
        }

        private void PrepareDataTableAndInvokeHandler(IDataTable dataTable, DataLayerSuccessBlock handler) {
            // Only the root prepares the final table; children's tables have already been merged
            // into it, so the descriptors cover every row.
            if (level == 0) {
                // A table with no expansions still gets an ad hoc column; a merged table already
                // has the one MergeData built.
                if (!(dataTable.GetColumn(0) is PivotAdhocColumn)) {
                    dataTable.Columns[0] = CreateAdHocColumn((PivotDimensionColumn) dataTable.Columns[0], null);
                }
                CreateRowDescriptors(dataTable);
            }
            // Data2 must be set before handler runs, since parents and ExecuteBuilders read it
            // from that callback.
            Data2 = dataTable;
            handler();
        }

        /// <summary>
        /// Assigns each row a group number and the list of its ancestor row indices, derived only
        /// from HierarchyCell indentation. E.g. indentations 0, 1, 1, 0 give parents [], [0], [0],
        /// []. If the last row's name differs from the row before it, the groups are 0, 0, 0, 1.
        /// </summary>
        private static void CreateRowDescriptors(IDataTable data2) {
            if (data2.ColumnCount == 0) {
                return;
            }
            int rowCount = data2.RowCount;
            string firstColumnLastLabel = null;
            int rowsGroup = -1;
            List<object> currentParentIndices = new List<object>();
            for (int i = 0; i < rowCount; i++) {
                // assumption: the colum mapped to hierarchy cells (first row in pivot orientation, first column in ui orientation) is set to HierarchyCell type
                HierarchyCell hierarchyCell = (HierarchyCell) data2.GetCell(i, 0);
                int currentCellLevel = hierarchyCell.Indentation + 1;
                int currentParentIndicesLength = currentParentIndices.Count + 1;
                // Only one parent is pushed per row, so a jump of several levels at once records
                // just the previous row.
                if (currentCellLevel > currentParentIndicesLength) { // deeper level than current indices
                    currentParentIndices.Add(i - 1); // add the last row as a new parent
                }
                else if (currentCellLevel < currentParentIndicesLength) { // shallower level than current indices, remove parents so its aligned with the current level
                    RemoveLastN(currentParentIndices, currentParentIndicesLength - currentCellLevel);
                }
                // A new group starts at each top-level row whose unique name differs from the
                // immediately preceding row's, whatever level that row has.
                if (currentCellLevel == 1 && hierarchyCell.UniqueName != firstColumnLastLabel) {
                    rowsGroup++;
                }
                hierarchyCell.RowDescriptor = new RowDescriptor(rowsGroup, currentParentIndices.ToIntArray());
                firstColumnLastLabel = hierarchyCell.UniqueName;
            }
        }

        private static void RemoveLastN(List<object> parentIndices, int v) {
            for (int i = 0; i < v; i++) {
                parentIndices.RemoveAt(parentIndices.Count - 1);
            }
        }

        /// <summary>
        /// Walks the parent table in runs of equal first-column text. At the end of each run whose
        /// item has a child builder, the child's rows are spliced in right after it and the table
        /// is rebuilt with the new row count. E.g. parent rows A, B, C with a two-row child for B
        /// become A, B, b1, b2, C, and scanning resumes at C (index 4).
        /// </summary>
        private ClientDataTable MergeData(IDataTable dataTableOrig) {
            List<TableColumn> schemaColumns = new List<TableColumn>();
            // The merged column's label and type come from the first child's column 0, so every
            // child must have produced Data2 by now.
            PivotAdhocColumn adHocColumn = CreateAdHocColumn((PivotDimensionColumn) dataTableOrig.Columns[0], ((HierarchyDataBuilder) unmergedChildBuilders[0]).Data2.Columns[0]);
            schemaColumns.Add(adHocColumn);
            for (int i = 1; i < dataTableOrig.ColumnCount; i++) {
                schemaColumns.Add(dataTableOrig.GetColumn(i));
            }
            List<object> dataColumns = new List<object>();
            for (int i = 0; i < dataTableOrig.ColumnCount; i++) {
                dataColumns.Add(dataTableOrig.GetDataColumn(i));
            }
            int currentRowIndex = 0;
            HierarchyDataBuilder currentHierarchyBuilder = null;
            
            string prevFirstColumnValue = null;
            string currFirstColumnValue = null;
            string nextFirstColumnValue = null;
            ClientDataTable newDataTable = new ClientDataTable(schemaColumns, dataColumns, dataTableOrig.RowCount, dataTableOrig.HasTotalsRow());
            // Imagine a table like this for hierarchy:
            // Row | 0  1  2  3  4
            // 0  | A  a  x  -  -
            // 1  | A  a  y  -  -
            // 2  | A  b  z  -  -
            // 3  | B  d  j  -  -
            // 4  | B  e  k  -  -
            // 5  | C  f  -  -  -
            // 6  | C  g  -  -  -
            // We iterate the first column, when a new cell is reached:
            //  -> Check if there is a child builder for its value, if there is, run it for the value A
            //
            // the prev/curr/next string values are used to iterate the column by grouping cell by cell instead of pushing to the front
            // otherwise the user might get a text like:
            // A
            //    a
            //       x
            //    b
            // A    <-- lines invalid here because it was colapsed, and we still see A HEADER
            while (currentRowIndex < newDataTable.RowCount) {
                prevFirstColumnValue = currFirstColumnValue;
                // The current value is the previous iteration's look-ahead; it is read fresh only
                // on the first row.
                currFirstColumnValue = currentRowIndex == 0 ? newDataTable.GetFormattedValue(currentRowIndex, 0) : nextFirstColumnValue;
                nextFirstColumnValue = newDataTable.RowCount > currentRowIndex + 1 ? newDataTable.GetFormattedValue(currentRowIndex + 1, 0) : null;
                
                // New cell
                if (prevFirstColumnValue == null || prevFirstColumnValue != currFirstColumnValue) {
                    HierarchyCell hierarchyCell = (HierarchyCell) ((DataColumn) dataColumns[0]).cells[currentRowIndex];
                    int childHierarchyBuilderIndex = GetChildBuilderIndexForExpandedItem(hierarchyCell.UniqueName, unmergedChildBuilders, level);
                    currentHierarchyBuilder = childHierarchyBuilderIndex != -1 ? ((HierarchyDataBuilder) unmergedChildBuilders[childHierarchyBuilderIndex]) : null;
                    if (currentHierarchyBuilder != null) {
                        // Removing the builder makes sure each child is spliced in once, even if
                        // its name appears again later.
                        unmergedChildBuilders.Remove(currentHierarchyBuilder);
                        hierarchyCell.IsExpanded = true;
                    }
                }
                
                if (currentHierarchyBuilder != null) {
                    // Insert only after the last row of the run, so the group's rows stay together
                    // above the child rows.
                    if (nextFirstColumnValue == null || nextFirstColumnValue != currFirstColumnValue) {
                        int numberOfRowsInBuilder = currentHierarchyBuilder.Data2.RowCount;
                        // The insertion point is the row after the run's last row.
                        currentRowIndex++;
                        for (int i = 0; i < newDataTable.ColumnCount; i++) {
                            DataColumn parentColumn = (DataColumn) dataColumns[i];
                            DataColumn childColumn = FindOrCreateMatchingChildColumn(newDataTable, i, currentHierarchyBuilder.Data2);
                            dataColumns[i] = MergeDataColumns(parentColumn, childColumn, currentRowIndex, adHocColumn);
                        }
                            
                        // Skips the inserted rows so they are not scanned for further expansions
                        // at this level.
                        currentRowIndex += numberOfRowsInBuilder;
                        // Rebuilt each time so RowCount and GetFormattedValue see the columns with
                        // the inserted rows.
                        newDataTable = new ClientDataTable(schemaColumns, dataColumns, newDataTable.RowCount + numberOfRowsInBuilder, newDataTable.HasTotalsRow());
                        currentHierarchyBuilder = null;
                    }
                    else {
                        currentRowIndex++;
                    }
                }
                else {
                    currentRowIndex++;
                }
            }
            return newDataTable;
        }

        /// <summary>
        /// Matches on the path entry at the parent's level, which is the item that child was
        /// filtered to.
        /// </summary>
        private static int GetChildBuilderIndexForExpandedItem(string uniqueName, CPList childBuilders, int level) {
            if (childBuilders == null) {
                return -1;
            }
            for (int i = 0; i < childBuilders.Count; i++) {
                if (EngineUtility.ObjectsAreEqual(((HierarchyDataBuilder) childBuilders[i]).expandedElementPath[level], uniqueName)) {
                    return i; 
                }
            }
            return -1;
        }

        /// <summary>
        /// The parent label gets the delimiter plus the child label, unless there is no child or
        /// the parent is date-based. The type becomes String when parent and child types differ,
        /// e.g. a Number parent over a Date child.
        /// </summary>
        private static PivotAdhocColumn CreateAdHocColumn(PivotDimensionColumn dataColumn, TableColumn childDataColumn) {
            var adHocColumn = new PivotAdhocColumn {
                Label = dataColumn.Label + (childDataColumn != null && !dataColumn.Type.IsDateBasedDataType() ? EngineConstants.AdHocHierarchyLabelDelimiter + childDataColumn.Label : ""),
                Name = dataColumn.Name,
                SourceField = dataColumn.SourceField,
                DimensionField = dataColumn.DimensionField,
                Type = childDataColumn == null || dataColumn.Type == childDataColumn.Type ? dataColumn.Type : DashboardDataType.String
            };
            return adHocColumn;
        }

        /// <summary>
        /// Column 0 always pairs with the child's column 0, and other columns pair by name from
        /// index 1. When the child lacks a column, a filler column with the child's row count is
        /// made from NaN numbers or wrapped nulls, so every spliced column gets the same number of
        /// rows.
        /// </summary>
        private static DataColumn FindOrCreateMatchingChildColumn(ClientDataTable parentData, int indexOfParentColumn, IDataTable childData) {
            if (indexOfParentColumn == 0) {
                return childData.GetDataColumn(0);
            }
            TableColumn parentDataTableColumn = parentData.Columns[indexOfParentColumn];
            for (int i = 1; i < childData.Columns.Count; i++) {
                if (childData.Columns[i].Name == parentDataTableColumn.Name) {
                    return childData.GetDataColumn(i);
                }
            }
            DataColumn parentDataColumn = parentData.GetDataColumn(indexOfParentColumn);
            TableSchemaColumn columnSchemaNew = new TableSchemaColumn(parentDataColumn.name, parentDataColumn.label, parentDataColumn.type);
            int currentRowCount = childData.RowCount;
            DataColumn dataColumnNew;
            if (parentDataColumn.values != null) {
                var dataArray = new double[childData.RowCount];
                for (int i = 0; i < currentRowCount; i++) {
                    dataArray[i] = double.NaN;
                }
                dataColumnNew = new DataColumn(columnSchemaNew, dataArray);
            }
            else {
                var dataArray = new object[childData.RowCount];
                for (int i = 0; i < currentRowCount; i++) {
                    dataArray[i] = NativeDataLayerUtility.WrapNull(null);
                }
                dataColumnNew = new DataColumn(columnSchemaNew, dataArray);
            }
            FillEmptyCells(dataColumnNew, currentRowCount);
            return dataColumnNew;
        }
        /// <summary>
        /// Numeric columns get cells with NaN and empty text, other columns get default cells, one
        /// per row.
        /// </summary>
        private static void FillEmptyCells(DataColumn column, int rowCount) {
            var cellsArray = new object[rowCount];
            if (column.values != null) {
                for (int i = 0; i < rowCount; i++) {
                    var newCell = new TableCell(double.NaN, "");
                    cellsArray[i] = newCell; 
                }
            }
            else {
                for (int i = 0; i < rowCount; i++) {
                    var newCell = new TableCell();
                    cellsArray[i] = newCell;
                }
            }
            column.cells = cellsArray;
        }

        /// <summary>
        /// Clones the host so the parent's columns are not changed. With equal types the rows are
        /// inserted directly. Otherwise both sides become formatted-text labels under the ad hoc
        /// column's type, name and label before inserting.
        /// </summary>
        private static DataColumn MergeDataColumns(DataColumn hostColumn, DataColumn insertedColumn, int indexOfInsertion, PivotAdhocColumn adHocColumn) {
            hostColumn = hostColumn.Clone();
            if (hostColumn.type == insertedColumn.type) {
                hostColumn.InsertDataOfDataColumnAtIndex(insertedColumn, indexOfInsertion);
                return hostColumn;
            }

            DataColumn cloneDataColumn = hostColumn.Clone();
            cloneDataColumn.type = adHocColumn.Type;
            cloneDataColumn.IsTotalColumn = false;
            cloneDataColumn.name = adHocColumn.Name;
            cloneDataColumn.label = adHocColumn.Label;
            DataColumn newColumn = TransformColumnData(cloneDataColumn, hostColumn.type, adHocColumn.Type);
            DataColumn childColumnTransformed = TransformColumnData(insertedColumn, insertedColumn.type, adHocColumn.Type);
            newColumn.InsertDataOfDataColumnAtIndex(childColumnTransformed, indexOfInsertion);
            return newColumn;
        }

        /// <summary>
        /// Keeps only display text: labels are rebuilt from each cell's FormattedValue and numeric
        /// values are dropped, changing the passed column in place.
        /// </summary>
        private static DataColumn TransformColumnData(DataColumn column, DashboardDataType fromType, DashboardDataType toType) {
            if (fromType == toType) {
                return column;
            }
            // The row count is taken from whichever of cells, values or labels is set, checked in
            // that order.
            int columnCellsCountDiscovery = -1;
            if (column.cells != null) {
                columnCellsCountDiscovery = column.cells.Length;
            } else if (column.values != null) {
                columnCellsCountDiscovery = column.values.Length;
            } else if (column.labels != null) {
                columnCellsCountDiscovery = column.labels.Length;
            }
            NativeDataLayerUtility.Assert(columnCellsCountDiscovery >= 0, "InputColumn should have at least one of its cells, values or labels fields to be different than null");
            column.labels = new object[columnCellsCountDiscovery];
            for (int i = 0; i < columnCellsCountDiscovery; i++) {
                column.labels[i] = ((TableCell) column.cells[i]).FormattedValue;
            }
            column.values = null;
            return column;
        }

        /// <summary>
        /// Replaces column 0's cells with HierarchyCell objects indented by the visible level.
        /// Their unique names are the keys used for child matching and filtering.
        /// </summary>
        private void UpdateDataColumnWithHierarchyCells(IDataTable dataTable) {
            int levelAfterDrillDown = LevelAfterDrillDown;
            int columnIndex = 0;
            int rowCount = dataTable.RowCount;
            
            DataColumn column = dataTable.GetDataColumn(columnIndex);
            object[] cellArray = new object[rowCount];
            
            Field dateField = null;
            DashboardDateAggregationType dateAggregation = DashboardDateAggregationType.Day;
            int fiscalYearStart = 0;
            if (originalSSpec.IsDateHierarchy) {
                // Rows[level] is the row this builder summarized, so its aggregation and the
                // field's fiscal year start shape the date unique names.
                var row = originalSSpec.Rows[level];
                dateField = dataSpec.GetActiveFields().GetField(row.FieldName);
                dateAggregation = ((SummarizationDateField)row).DateAggregationType;
                fiscalYearStart = dateField.GetFiscalYearStartMonth();
            }
            
            for (int i = 0; i < rowCount; i++) {
                var cell = dataTable.GetCell(i, columnIndex);
                var hierarchyCell = new HierarchyCell(cell.Value, (string) null /* row path is configured afterwards */, cell.FormattedValue) {Indentation = levelAfterDrillDown};
                if (originalSSpec.IsDateHierarchy) {
                    // Date items use a DateHierarchyAxisItem string, the form
                    // AddDateRangeFilterForItem parses back when the item is expanded. Non-date
                    // values fall back to the formatted text.
                    hierarchyCell.UniqueName = cell.Value is DateTime ? new DateHierarchyAxisItem(dateField.FieldName, dateField.FieldType, dateAggregation, (DateTime)cell.Value, fiscalYearStart).ToString() : cell.FormattedValue;
                    hierarchyCell.HierarchyUniqueName = AdHocUtility.DateHierarchyUniqueName;
                    hierarchyCell.LevelUniqueName = AdHocUtility.GetDateLevelUniqueName(dateAggregation);
                }
                else {
                    // Numbers are keyed by their FormatDecimal(2, 2) text. Null or empty values
                    // get NullAxisMarker, which the constructor maps back to null. Level names
                    // look like "__adhoc:1".
                    hierarchyCell.UniqueName = cell.Value is double ? ((double) cell.Value).FormatDecimal(2, 2) :  (cell.Value != null && cell.FormattedValue != "" ? cell.FormattedValue : AdHocUtility.NullAxisMarker);
                    hierarchyCell.HierarchyUniqueName = "__adhoc";
                    hierarchyCell.LevelUniqueName = hierarchyCell.HierarchyUniqueName + ":" + levelAfterDrillDown;
                }
                // Only the last row can be a total, and only when the table reports a totals row.
                hierarchyCell.IsTotal = i + 1 == rowCount && dataTable.HasTotalsRow();
                cellArray[i] = hierarchyCell;
            }

            column.cells = cellArray;
        }

        /// <summary>
        /// Runs builders one at a time, starting each from the previous one's success callback; the
        /// last success calls handler. Callers must pass a non-empty list. An error from any
        /// builder goes to errorHandler and ends the chain, and cancellation ends it silently.
        /// </summary>
        private static void ExecuteBuilders(CPList builders, int index, Action<TabularDataSpec, Action<IDataTable>, DataLayerErrorBlock> getDataFunction, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler, TaskHandle currentTaskHandle) {
            HierarchyDataBuilder currentBuilder = (HierarchyDataBuilder) builders[index];
            currentBuilder.BuildData(getDataFunction, () => {
                if (currentTaskHandle.IsCancelled) {
                    return;
                }
                if (builders.Count > index + 1) {
                    ExecuteBuilders(builders, index + 1, getDataFunction, handler, errorHandler, currentTaskHandle);
                }
                else {
                    handler();
                }
            }, errorHandler, currentTaskHandle);
        }
    }
}
