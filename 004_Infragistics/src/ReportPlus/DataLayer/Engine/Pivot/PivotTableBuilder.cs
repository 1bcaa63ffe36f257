/*
 * Builds a pivot table in memory from flat data rows. Configure resolves the row, column and value
 * fields of a summarization spec to schema column indexes and creates one aggregator per measure.
 * Each row passed to AddRow is placed on a leaf of two PivotAxisNode trees, one for the row axis
 * and one for the column axis, and its measures go into data containers on column leaves and into
 * optional total containers. BuildPivotTable copies the dataset into a loader; when loading ends,
 * GetResultTable flattens the trees into an InMemoryDataTable. Post-calculated measures, value
 * sorting, filtering and hidden-column removal are then applied. Configure must run before any
 * rows arrive, and all state lives on the instance, so one builder serves one pivot.
 */
using Infragistics.ReportPlus.DashboardModel;

using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;
namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot { 





using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

/// <summary>
/// Holds the per-pivot state that Configure fills and that AddRow and GetResultTable read. The
/// row-axis and column-axis arrays are parallel and indexed by dimension level.
/// </summary>
public class PivotTableBuilder
{
    /// <summary>
    /// Source schema; every mapping array below stores positions into this list.
    /// </summary>
    private List<TableSchemaColumn> schema;
    private int fieldCount;

    private TabularDataSpec dataSpec;
    private SummarizationSpec summarization;

    private PivotAxisNode rowsRoot;
    private PivotAxisNode columnsRoot;
    /// <summary>
    /// Schema index of each row dimension, by level. Configure guarantees each entry is 0 or more.
    /// </summary>
    private int[] rowsMapping;
    /// <summary>
    /// Schema index of the separate sort-by field for each row level, or -1 when the level sorts by
    /// its own value.
    /// </summary>
    private int[] rowsSortMapping;
    private int[] colsMapping;
    private int[] colsSortMapping;
    /// <summary>
    /// Schema index of each measure, or -1 for calculated measures, which AddRow skips and
    /// CalculateFields fills later.
    /// </summary>
    private int[] measuresMapping;

    /// <summary>
    /// Date truncation applied to DateTime values per level. Non-date fields get Day on rows and
    /// Year on columns; these only matter when a value turns out to be a DateTime.
    /// </summary>
    private DashboardDateAggregationType[] rowsDateAggregation;
    private DashboardDateAggregationType[] colsDateAggregation;
    private DashboardDataType[] colsFieldType;
    /// <summary>
    /// Formatting spec per column level, stored through WrapNull so the object list can hold a
    /// missing spec. CreateNodeTuple reads it to format date headers.
    /// </summary>
    private List<object> colsFieldFormatting;
    /// <summary>
    /// Fiscal year start month per date level. It stays 0 unless the data spec field carries
    /// DateTimeFieldSettings.
    /// </summary>
    private int[] rowsFiscalYear;
    private int[] colsFiscalYear;
    
    private int rowFieldCount;
    private int colFieldCount;
    private int measureFieldCount;
    private bool[] ascendingRows;
    private bool[] ascendingColumns;
    /// <summary>
    /// Identifier counter shared by both axis trees, so row and column leaf identifiers never
    /// collide. Containers are keyed by these identifiers.
    /// </summary>
    private int nextNodeId;
    /// <summary>
    /// One IPivotAggregator per measure, in the order of summarization.Values. It is shared by
    /// every data container created here.
    /// </summary>
    private List<object> aggregators;

    /// <summary>
    /// Per-column totals keyed by column leaf id; the values become the bottom total row.
    /// </summary>
    private PivotDataContainer totalRow;
    /// <summary>
    /// Per-row totals across all columns, keyed by row leaf id; the values become the trailing
    /// total column block.
    /// </summary>
    private PivotDataContainer totalColumn;
    /// <summary>
    /// Single-slot container (key 0) for the corner cell where the total row meets the total
    /// column. It exists only when both totals exist.
    /// </summary>
    private PivotDataContainer grandTotal;
    /// <summary>
    /// True when values must be sorted, filtered or hidden after the table is built.
    /// </summary>
    private bool needsValuesPostProcessing;
    /// <summary>
    /// True for pre-aggregated input. Totals then come from the PivotTableDbResults instead of
    /// in-memory containers.
    /// </summary>
    private bool processDbTotals;

    /// <summary>
    /// Optional cell budget from user settings. GetResultTable treats null or 0 as no limit.
    /// </summary>
    private long? maxCells;

    /// <summary>
    /// Per measure, whether database totals may be shown. Measures listed in
    /// nonAggregatableMeasures get false and their total cells become NaN.
    /// </summary>
    private bool[] measureGrandTotalEnabled;

    public PivotTableBuilder()
    {
        nextNodeId = 0;
    }

    /// <summary>
    /// Resolves every field named in the spec against the column list and fills the builder's
    /// arrays. On the first unresolved row, column or sort field it reports through errorHandler
    /// and returns false, leaving the builder partly configured, so callers must stop on false.
    /// Returns true when all dimensions resolve. Value fields that do not resolve are only stored
    /// as -1.
    /// </summary>
    public bool Configure(IDataLayerContext context, IDataLayerUserContext userContext, TabularDataSpec spec, List<TableSchemaColumn> columns,
            bool alreadyAggregated, List<object> nonAggregatableMeasures, DataLayerErrorBlock errorHandler)
    {
        // The cell limit is read only when a settings service and settings exist; otherwise
        // maxCells stays null and no limit applies.
        if (context.UserSettingsService != null)
        {
            UserSettings settings = context.UserSettingsService.GetUserSettings(userContext);
            if (settings != null)
            {
                maxCells = settings.MaxInMemoryCells;
            }
        }

        dataSpec = spec;
        summarization = spec.SummarizationSpec;
        schema = columns;
        // Indexed by position in summarization.Values. Contains boxes each index, so the list is
        // expected to hold integer positions.
        measureGrandTotalEnabled = new bool[summarization.Values.Count];
        for (int i = 0; i < summarization.Values.Count; ++i)
        {
            measureGrandTotalEnabled[i] = ( nonAggregatableMeasures == null || 
                !nonAggregatableMeasures.Contains(i) );
        }

        fieldCount = schema.Count;

        // Transposed specs keep their field metadata in a separate list; the same choice is made
        // again in GetResultTable and CalculateFields.
        List<Field> dataSpecFields = spec.IsTransposed ? spec.TransposedFields : spec.Fields;

        rowFieldCount = summarization.Rows.Count;
        colFieldCount = summarization.Columns.Count;
        measureFieldCount = summarization.Values.Count;

        rowsMapping = new int[rowFieldCount];
        rowsSortMapping = new int[rowFieldCount];
        rowsDateAggregation = new DashboardDateAggregationType[rowFieldCount];
        rowsFiscalYear = new int[rowFieldCount];
        ascendingRows = new bool[rowFieldCount];
        colsMapping = new int[colFieldCount];
        colsSortMapping = new int[colFieldCount];
        colsDateAggregation = new DashboardDateAggregationType[colFieldCount];
        colsFiscalYear = new int[colFieldCount];
        colsFieldType = new DashboardDataType[colFieldCount];
        colsFieldFormatting = new List<object>();
        ascendingColumns = new bool[colFieldCount];
        measuresMapping = new int[measureFieldCount];

        for (int i = 0; i < rowFieldCount; ++i)
        {
            SummarizationDimensionField fieldSpec = summarization.Rows[i];
            // Lookup is by exact name match against the schema; duplicate names resolve to the
            // first occurrence.
            int index = GetIndexForField(fieldSpec.FieldName);
            if (index < 0)
            {
                errorHandler(new ReportPlusError("Field not found: " + fieldSpec.FieldName));
                return false;
            }
            rowsMapping[i] = index;
            int indexForSortBy = -1;
            if (fieldSpec.SortByField != null)
            {
                indexForSortBy = GetIndexForField(fieldSpec.SortByField);
                if (indexForSortBy < 0)
                {
                    errorHandler(new ReportPlusError("Sort Field not found: " + fieldSpec.SortByField));
                    return false;
                }
            }
            rowsSortMapping[i] = indexForSortBy;
            if (fieldSpec is SummarizationDateField)
            {
                rowsDateAggregation[i] = ((SummarizationDateField)fieldSpec).DateAggregationType;
            }
            else
            {
                rowsDateAggregation[i] = DashboardDateAggregationType.Day;
            }
            Field dataSpecField = DashboardModelUtils.GetField(dataSpecFields, fieldSpec.FieldName);
            if (dataSpecField != null)
            {
                // Any sorting other than Desc, including none, counts as ascending. A field
                // missing from the data spec also defaults to ascending.
                ascendingRows[i] = (dataSpecField.Sorting != DashboardSortingType.Desc);

                // The fiscal start month is taken only for date summarization fields whose spec
                // settings are date-time settings; other levels keep 0, which
                // AdjustAggregationDate ignores.
                if (( fieldSpec is SummarizationDateField ) &&
                    ( dataSpecField.Settings is DateTimeFieldSettings )) {
                    rowsFiscalYear[i] = ((DateTimeFieldSettings)dataSpecField.Settings).DateFiscalYearStartMonth;
                }
            }
            else
            {
                ascendingRows[i] = true;
            }
        }

        for (int i = 0; i < colFieldCount; ++i)
        {
            SummarizationDimensionField fieldSpec = summarization.Columns[i];
            int index = GetIndexForField(fieldSpec.FieldName);
            if (index < 0)
            {
                errorHandler(new ReportPlusError("Field not found: " + fieldSpec.FieldName));
                return false;
            }
            colsMapping[i] = index;
            int indexForSortBy = -1;
            if (fieldSpec.SortByField != null)
            {
                indexForSortBy = GetIndexForField(fieldSpec.SortByField);
                if (indexForSortBy < 0)
                {
                    errorHandler(new ReportPlusError("Sort Field not found: " + fieldSpec.SortByField));
                    return false;
                }
            }
            colsSortMapping[i] = indexForSortBy;
            // Column formatting is chosen in priority order: the date field's own DateFormatting,
            // then the data spec field's Formatting, then a context default for the type and, for
            // dates, the aggregation.
            FormattingSpec formatting = null;
            if (fieldSpec is SummarizationDateField) {
                colsDateAggregation[i] = ((SummarizationDateField)fieldSpec).DateAggregationType;
                formatting = ((SummarizationDateField)fieldSpec).DateFormatting;
            }
            else {
                colsDateAggregation[i] = DashboardDateAggregationType.Year;
            }
            Field dataSpecField = DashboardModelUtils.GetField(dataSpecFields, fieldSpec.FieldName);
            if (dataSpecField != null)
            {
                ascendingColumns[i] = (dataSpecField.Sorting != DashboardSortingType.Desc);

                if (( fieldSpec is SummarizationDateField ) &&
                    ( dataSpecField.Settings is DateTimeFieldSettings )) {
                    colsFiscalYear[i] = ((DateTimeFieldSettings)dataSpecField.Settings).DateFiscalYearStartMonth;
                }
                // Column field types are needed later to format date headers; when no data spec
                // field exists the entry keeps the enum default.
                colsFieldType[i] = dataSpecField.FieldType;
            }
            else
            {
                ascendingColumns[i] = true;
            }
            if (formatting == null && dataSpecField != null) {
                formatting = dataSpecField.Formatting;
            }
            if (formatting == null) {
                if (fieldSpec is SummarizationDateField) {
                    formatting = context.Formatting.GetDefaultDateAggregationFormattingSpec(
                        dataSpecField == null ? DashboardDataType.DateTime : dataSpecField.FieldType,
                        ((SummarizationDateField)fieldSpec).DateAggregationType);
                } else {
                    formatting = context.Formatting.GetDefaultFormattingSpec(
                        dataSpecField == null ? DashboardDataType.String : dataSpecField.FieldType);
                }
            }
            colsFieldFormatting.Add(NativeDataLayerUtility.WrapNull(formatting));
        }

        aggregators = new List<object>();
        for (int i = 0; i < measureFieldCount; ++i)
        {
            SummarizationValueField valueSpec = summarization.Values[i];
            int index;
            if (valueSpec.IsCalculated) {
                index = -1;
            } else {
                // Pre-aggregated input names its value columns by aggregation label unless the
                // spec keeps original names. For example, with alreadyAggregated true,
                // GetAggregationLabel turns FieldName plus AggregationType into the column name
                // searched here.
                string fieldName = alreadyAggregated && !summarization.KeepOriginalNameForAggregatedFields ? 
                        DashboardModelUtils.GetAggregationLabel(valueSpec.FieldName, valueSpec.AggregationType) : valueSpec.FieldName;
                index = GetIndexForField(fieldName);
            }
            measuresMapping[i] = index;
            // One aggregator per measure, including calculated ones, so container slot i always
            // lines up with summarization.Values[i].
            aggregators.Add(CreateAggregator(valueSpec, alreadyAggregated));
        }

        // Computed once so the containers below and BuildPivotTable agree on whether
        // post-processing runs.
        needsValuesPostProcessing = summarization.HasSortingInValues() ||
                summarization.HasFilteringInValues() || 
                DashboardModelUtils.HasHiddenValueFields(summarization.Values);
        
        // Both roots carry no value; ProcessRow hangs one level of children per dimension beneath
        // them.
        rowsRoot = new PivotAxisNode(null, null, null);
        columnsRoot = new PivotAxisNode(null, null, null);

        if (!alreadyAggregated)
        {
            // A total column is built even when it is hidden if post-processing is needed;
            // RemoveColumns drops it after PivotTablePostProcessor has used it.
            if (colFieldCount > 0 && 
                ( !summarization.HideGrandTotalCol || needsValuesPostProcessing )) {
                totalColumn = new PivotDataContainer(aggregators);
            }

            // A total row exists when it is shown and there are row fields, or when there are no
            // row fields but some measures. In the latter case it holds the single summary row.
            if  ( ( ( !summarization.HideGrandTotalRow ) && ( rowFieldCount > 0 ) ) ||
                  ( ( rowFieldCount == 0 ) && ( measureFieldCount > 0 ) ) ) {
                totalRow = new PivotDataContainer(aggregators);
            }

            if (totalRow != null && totalColumn != null)
            {
                grandTotal = new PivotDataContainer(aggregators);
            }
        }

        // Pre-aggregated input has no in-memory totals (the block above is skipped), so totals
        // must come from the database results.
        processDbTotals = alreadyAggregated;
        return true;
    }

    /// <summary>
    /// Runs the whole pipeline asynchronously. The callback passed to CopyToLoader runs after the
    /// dataset has been copied into the loader. Every failure path calls errorHandler and returns
    /// without calling handler, so exactly one of the two fires per failed step.
    /// </summary>
    public void BuildPivotTable(IDataLayerContext context, RequestContext requestContext,
        PivotTableDbResults results, DataLayerInMemoryTableSuccessBlock handler, DataLayerErrorBlock errorHandler)
    {
        PivotTableLoader loader = new PivotTableLoader(this, summarization);
        results.Dataset.CopyToLoader(context, requestContext, loader, delegate()
        {
            // Database totals are passed only for pre-aggregated input; otherwise GetResultTable
            // relies on the in-memory total containers. A null table means the cell limit was hit
            // and the error was already reported.
            InMemoryDataTable table = GetResultTable(context, processDbTotals ? results : null, errorHandler);
            if (table == null) return;
            
            // Calculated measures are evaluated on the finished table because their expressions
            // may refer to other measures and totals in it.
            if (summarization.HasPostCalculatedValues())
            {
                requestContext.ExecutionInfo.PostCalculationViaExprEval = true;
                if (!CalculateFields(context, table, errorHandler)) {
                    return;
                }
            }

            if (needsValuesPostProcessing)
            {
                PivotTablePostProcessor pp = new PivotTablePostProcessor(summarization);
                // Post-processing runs after calculation so that sorting and filtering see
                // calculated values.
                table = pp.Process(table);
                if ( summarization.HideGrandTotalCol || 
                     DashboardModelUtils.HasHiddenValueFields(summarization.Values) ) {
                    // Hidden columns are removed only inside the post-processing branch, which
                    // always runs when hidden value fields exist or when the total column was kept
                    // only for post-processing.
                    table = RemoveColumns(summarization, table, summarization.HideGrandTotalCol);
                }
            }

            handler(table);
        }, errorHandler);
    }

    /// <summary>
    /// With pre-aggregated input every measure uses Sum, whatever its aggregation type, so database
    /// values are summed into the pivot cells.
    /// </summary>
    private IPivotAggregator CreateAggregator(SummarizationValueField valueField, bool alreadyAggregated)
    {
        if (alreadyAggregated)
        {
            return new PivotAggregatorSum();
        }
        switch (valueField.AggregationType)
        {
        case DashboardAggregationType.Avg:
            return new PivotAggregatorAvg();
        case DashboardAggregationType.CountRows:
            // CountRows - counts all values. The replicated semantic here is to consider all values a number, 
            // that way CountNonEmpty will work the same way as without pre-aggregation.
            return new PivotAggregatorCount();
        case DashboardAggregationType.CountNonEmpty:
            // CountNonEmpty - counts all non-null values
            return new PivotAggregatorCountNonEmpty();
        case DashboardAggregationType.CountDistinct:
            return new PivotAggregatorCountDistinct();
        case DashboardAggregationType.Min:
            return new PivotAggregatorMin();
        case DashboardAggregationType.Max:
            return new PivotAggregatorMax();
        case DashboardAggregationType.Variance:
            return new PivotAggregatorVariance();
        case DashboardAggregationType.StDev:
            return new PivotAggregatorStdDev();
        default:
            return new PivotAggregatorSum();
        }
    }


    /// <summary>
    /// Linear scan of the schema by exact name; returns -1 when absent, which Configure treats as
    /// an error for dimensions.
    /// </summary>
    private int GetIndexForField(string fieldName)
    {
        for (int i = 0; i < fieldCount; ++i)
        {
            if (schema[i].Name == fieldName)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Adds one source row to the pivot. The row is placed on a leaf of each axis tree, then each
    /// non-calculated measure is fed into the cell container of the column leaf at the row leaf's
    /// slot. The same value also goes into the per-row total, the per-column total and the grand
    /// total when those exist. The row is dropped when either axis returns no node.
    /// </summary>
    internal void AddRow(PivotDataRow row)
    {
        PivotAxisNode rowNode = ProcessRow(row, rowsRoot, rowFieldCount, rowsMapping, rowsSortMapping, rowsDateAggregation, rowsFiscalYear, ascendingRows);
        PivotAxisNode colNode = ProcessRow(row, columnsRoot, colFieldCount, colsMapping, colsSortMapping, colsDateAggregation, colsFiscalYear, ascendingColumns);
        if (colNode != null && rowNode != null)
        {
            // Cell containers are created lazily, so column leaves that never receive a row keep a
            // null container; LoadDataForRows then adds no values for that leaf.
            if (colNode.dataContainer == null)
            {
                colNode.dataContainer = new PivotDataContainer(aggregators);
            }
            // Positions are fetched once per row and reused for every measure. The grand total
            // always uses key 0 because it has a single cell.
            int rowIndexInDataContainer = colNode.dataContainer.GetPositionForItem(rowNode.identifier);
            int rowIndexInTotalColumn = totalColumn == null ? -1 : totalColumn.GetPositionForItem(rowNode.identifier);
            int colIndexInTotalRow = totalRow == null ? -1 : totalRow.GetPositionForItem(colNode.identifier);
            int grandTotalIndex = grandTotal == null ? -1 : grandTotal.GetPositionForItem(0);

            for (int i = 0; i < measureFieldCount; ++i)
            {
                int index = measuresMapping[i];
                if (index >= 0)
                {
                    if (schema[index].Type == DashboardDataType.Number)
                    {
                        // Null numbers are passed as NaN, not skipped, so each aggregator decides
                        // how NaN affects its result.
                        double val = row.IsNull(index) ? double.NaN : row.GetNumeric(index);
                        colNode.dataContainer.AddValue(rowIndexInDataContainer, val, i);
                        if (totalColumn != null)
                        {
                            totalColumn.AddValue(rowIndexInTotalColumn, val, i);
                        }
                        if (totalRow != null)
                        {
                            totalRow.AddValue(colIndexInTotalRow, val, i);
                        }
                        if (grandTotal != null)
                        {
                            grandTotal.AddValue(grandTotalIndex, val, i);
                        }
                    }
                    else
                    {
                        // Non-numeric measure columns go through the object path with null kept as
                        // null.
                        object val = row.IsNull(index) ? null : row.GetObject(index);
                        colNode.dataContainer.AddValueObject(rowIndexInDataContainer, val, i);
                        if (totalColumn != null)
                        {
                            totalColumn.AddValueObject(rowIndexInTotalColumn, val, i);
                        }
                        if (totalRow != null)
                        {
                            totalRow.AddValueObject(colIndexInTotalRow, val, i);
                        }
                        if (grandTotal != null)
                        {
                            grandTotal.AddValueObject(grandTotalIndex, val, i);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Flattens the axis trees into the result table. Columns are laid out as the row dimension
    /// columns, then for each column leaf one value column per measure, then an optional block of
    /// total columns. Rows are the row leaves in iterator order, followed by an optional total row.
    /// Returns null after reporting an error when the cell limit is exceeded.
    /// </summary>
    private InMemoryDataTable GetResultTable(IDataLayerContext context, PivotTableDbResults dbResults, DataLayerErrorBlock errorHandler)
    {
        int columnsCount = columnsRoot.LeafCount;
        int aggregatorsCount = aggregators.Count;

        // With no row fields and some measures, the table has a single data row as long as there
        // are column leaves or no column fields at all. For example, zero row fields, zero column
        // fields and two measures give totalRowsCount 1. Otherwise the row count equals the number
        // of row leaves.
        int totalRowsCount = rowFieldCount == 0 && (colFieldCount == 0 || columnsCount > 0) && aggregatorsCount > 0
            ? 1 : rowsRoot.LeafCount;
        long maxCellsNum = NativeNullableUtility.UnwrapLong(maxCells, 0);
        // Cast to long before multiplying to avoid int overflow. For example, 2,000 rows × 500
        // columns × 3 measures = 3,000,000 cells, which fails against a limit of 1,000,000.
        if (maxCellsNum > 0 && ((long)totalRowsCount * columnsCount * aggregatorsCount) > maxCellsNum) {
            errorHandler(new ReportPlusError(ReportPlusErrorCode.DataSizeLimitReached_PivotCellCount,
                "Exceeded limit of rows/cols when building pivot table. Contact support in order to increase this limit.", null));
            return null;
        }

        bool hasColumnFields = columnsCount > 0;

        List<object> columnsData = new List<object>();
        for (int i = 0; i < rowFieldCount; i++)
        {
            ObjectArrayBackedList dimensionColumn = new ObjectArrayBackedList(totalRowsCount);
            columnsData.Add(dimensionColumn);
        }

        // Dimension columns are filled only during the first column leaf's pass, because row
        // leaves are the same for every column.
        bool loadRows = true;

        List<Field> dataSpecFields = dataSpec.IsTransposed ? dataSpec.TransposedFields : dataSpec.Fields;

        PivotAxisIterator colsIterator = new PivotAxisIterator(columnsRoot, colFieldCount);
        PivotAxisIterator rowsIterator = new PivotAxisIterator(rowsRoot, rowFieldCount);
        List<object> resultTableSchema = new List<object>();
        // A total row is emitted for in-memory totals, or for pre-aggregated input when the
        // database returned either per-column totals or grand-total cells.
        bool needsTotalRow = totalRow != null || ( dbResults != null && 
                ( ( dbResults.TotalRowResult != null ) ||
                  ( dbResults.GrandTotalCellsResult != null ) ) );

        // Maps each measure to its position among non-calculated measures, which is how database
        // total lists are indexed. For example, Values [A, Calc, B] gives [0, -1, 1], and the
        // calculated measure reads NaN from database totals.
        int[] valueMapping = new int[aggregatorsCount];
        int lowI = 0;
        for (int i = 0; i < aggregatorsCount; ++i) {
            if (summarization.Values[i].IsCalculated) {
                valueMapping[i] = -1;
            } else {
                valueMapping[i] = lowI++;
            }
        }

        while (colsIterator.MoveNext())
        {
            
            List<object> valuesData = new List<object>();
            for (int i = 0; i < aggregatorsCount; i++)
            {
                DoubleArrayBackedList columnData = new DoubleArrayBackedList(totalRowsCount);
                valuesData.Add(columnData);

            }
            PivotAxisNode node = colsIterator.CurrentNode();
            
            LoadDataForRows(rowsIterator, loadRows, columnsData, valuesData, aggregatorsCount, node.dataContainer);
            // The dimension column schema is added after the first LoadDataForRows so its backing
            // arrays already hold the row values and the "Grand Total" label.
            if (loadRows)
            {
                loadRows = false;
                if (needsTotalRow)
                {
                    // The total row label is appended after all row leaves, matching the position
                    // of the total values appended below.
                    AddDimensionValuesForTotalRow(columnsData);
                }
                for (int i = 0; i < rowFieldCount; i++)
                {
                    SummarizationDimensionField fieldSpec = summarization.Rows[i];
                    Field dataSpecField = DashboardModelUtils.GetField(dataSpecFields, fieldSpec.FieldName);
                    TableSchemaColumn field = new TableSchemaColumn();
                    // Dimension column type, name and label come from the data spec field when it
                    // exists, and otherwise fall back to the schema type and the raw field name.
                    field.Type = dataSpecField != null ? dataSpecField.FieldType : schema[rowsMapping[i]].Type;
                    field.Name = dataSpecField != null ? dataSpecField.FieldName : fieldSpec.FieldName;
                    field.Label = dataSpecField != null ? DashboardModelUtils.GetFieldDisplayName(dataSpecField) : fieldSpec.FieldName;
                    DataColumn dataColumn = new DataColumn(field, ((ObjectArrayBackedList)columnsData[i]).GetBackingArray());
                    resultTableSchema.Add(dataColumn);
                }
            }
            if (needsTotalRow)
            {
                if (totalRow != null)
                {
                    // A column leaf missing from the total row container gets NaN in the total
                    // row.
                    int rowIndexInTotalRow = totalRow.GetPositionForItemIfPresent(node.identifier);
                    for (int i = 0; i < aggregatorsCount; ++i)
                    {
                        double val = rowIndexInTotalRow >= 0 ? totalRow.EndAggregation(rowIndexInTotalRow, i) : double.NaN;
                        ((DoubleArrayBackedList)valuesData[i]).Add(val);
                    }
                }
                else
                {
                    if (dbResults.TotalRowResult != null) {
                        // Database per-column totals are matched by the bracketed value path of
                        // this column leaf. A missing path, a calculated measure or a measure
                        // without grand totals gives NaN.
                        List<object> valueList = GetValueListFromDbTotals(node, dbResults.TotalRowResult);
                        for (int i = 0; i < aggregatorsCount; ++i) {
                            int lowerI = valueMapping[i];
                            double val = ( valueList == null || ( lowerI < 0 ) || !measureGrandTotalEnabled[lowerI] ) ? double.NaN : NativeDataLayerUtility.ToDouble(valueList[lowerI]);
                            ((DoubleArrayBackedList)valuesData[i]).Add(val);
                        }
                    }
                    // When the database returns grand-total cells but no total column, those cells
                    // fill this column's total row slot.
                    if (dbResults.GrandTotalCellsResult != null &&
                        dbResults.TotalColumnResult == null) {
                        for (int i = 0; i < aggregatorsCount; ++i) {
                            int lowerI = valueMapping[i];
                            double val = ( ( lowerI < 0 ) || !measureGrandTotalEnabled[lowerI] ) ? 
                                double.NaN : NativeDataLayerUtility.ToDouble(dbResults.GrandTotalCellsResult[lowerI]);
                            ((DoubleArrayBackedList)valuesData[i]).Add(val);
                        }
                    }
                }
            }

            AddSchemaColumns(context, resultTableSchema, aggregatorsCount, node, valuesData, hasColumnFields);
        }

        // The total column block is emitted for in-memory per-row totals or for database per-row
        // totals.
        if (totalColumn != null || (dbResults != null && dbResults.TotalColumnResult != null ) )
        {
            List<object> valuesData = new List<object>();
            for (int i = 0; i < aggregatorsCount; i++)
            {
                DoubleArrayBackedList dataColumn = new DoubleArrayBackedList(totalRowsCount);
                valuesData.Add(dataColumn);
            }
            // Row totals are loaded only when the first dimension column has entries beyond the
            // total row. If it holds nothing, or just the total row, only the corner cell below is
            // appended.
            if (((DataColumn)resultTableSchema[0]).Length > 0)
            {
                if (!needsTotalRow || ((DataColumn)resultTableSchema[0]).Length > 1)
                {
                    if (totalColumn != null) {
                        LoadDataForRows(rowsIterator, false, null, valuesData, aggregatorsCount, totalColumn);
                    }
                    else {
                        // For pre-aggregated input, per-row totals are looked up in the database
                        // results by the row leaf's value path.
                        LoadTotalDataForRows(rowsIterator, valuesData, aggregatorsCount, valueMapping, dbResults.TotalColumnResult);
                    }
                }
            }

            // The corner cell is appended last so it lines up with the total row at the bottom.
            if (grandTotal != null)
            {
                int rowIndexInTotalColumn = grandTotal.GetPositionForItemIfPresent(0);
                for (int i = 0; i < aggregatorsCount; ++i)
                {
                    double val = rowIndexInTotalColumn >= 0 ? grandTotal.EndAggregation(rowIndexInTotalColumn, i) : double.NaN;
                    ((DoubleArrayBackedList)valuesData[i]).Add(val);
                }
            } else if (dbResults != null && 
                    dbResults.TotalRowResult != null) {
                // Without grand-total cells from the database the corner cell is NaN.
                bool hasGrandTotalResult = ( dbResults.GrandTotalCellsResult != null );
                for (int i = 0; i < aggregatorsCount; ++i) {
                    int lowerI = valueMapping[i];
                    double val = ( ( lowerI < 0 ) || !hasGrandTotalResult || !measureGrandTotalEnabled[lowerI] ) ? 
                        double.NaN : 
                        NativeDataLayerUtility.ToDouble(dbResults.GrandTotalCellsResult[lowerI]);
                    ((DoubleArrayBackedList)valuesData[i]).Add(val);
                }
            }

            AddSchemaColumns(context, resultTableSchema, aggregatorsCount, null, valuesData, hasColumnFields);
        }

        // One extra row for totals; InMemoryDataTable is told it has a totals row so later steps
        // can tell it apart from data.
        int totalRowCount = needsTotalRow ? totalRowsCount + 1 : totalRowsCount;

        return new InMemoryDataTable(resultTableSchema, totalRowCount, needsTotalRow, false);
    }

    /// <summary>
    /// Appends one value per measure for every row leaf from the given container: the finished
    /// aggregation when the row has a slot, NaN when it does not. When loadRows is set it also
    /// writes the dimension values for each row. Nothing is appended when the container is null.
    /// The iterator is reset at the end so the next column leaf can walk the same rows again.
    /// </summary>
    private void LoadDataForRows(PivotAxisIterator rowIterator, bool loadRows, List<object> dimensionColumnLists,
        List<object> doubleLists, int aggCount, PivotDataContainer dataContainer)
    {
        while (rowIterator.MoveNext())
        {
            if (dataContainer != null) {
                PivotAxisNode rowNode = rowIterator.CurrentNode();
                if (loadRows) {
                    AddDimensionValuesForNode(dimensionColumnLists, rowNode);
                }
                
                int id = rowNode.identifier;
                // IfPresent avoids creating a slot: an empty cell reads -1 and becomes NaN instead
                // of an aggregated empty value.
                int rowIndexInDataContainer = dataContainer.GetPositionForItemIfPresent(id);
                for (int i = 0; i < aggCount; ++i) {
                    double val;
                    if (rowIndexInDataContainer < 0)
                    {
                        val = double.NaN;
                    }
                    else
                    {
                        val = dataContainer.EndAggregation(rowIndexInDataContainer, i);
                    }
                    ((DoubleArrayBackedList)doubleLists[i]).Add(val);
                }
            }
        }
        rowIterator.Reset();
    }

    /// <summary>
    /// Wraps each measure's value list in a DataColumn and appends it. Columns under a column leaf
    /// get a header tuple, and total columns (colNode null) get a "Total" name and a localized
    /// label. The column order matches valuesData, one column per measure.
    /// </summary>
    private void AddSchemaColumns(IDataLayerContext context, List<object> dataColumns, int aggCount, PivotAxisNode colNode, 
                List<object> doubleLists, bool hasColumnFields)
    {
        for (int i = 0; i < aggCount; ++i)
        {
            SummarizationValueField agg = summarization.Values[i % measureFieldCount];
            string measureLabel = DashboardModelUtils.GetSummarizationValueFieldDisplayCaption(agg);
            TableSchemaColumn col = new TableSchemaColumn();
            col.Type = DashboardDataType.Number;
            if (colNode != null)
            {
                col.Tuple = CreateNodeTuple(context, colFieldCount, colNode, agg);
            }
            if (colNode != null)
            {
                // With column fields the name and label are built from the header tuple. Without
                // them, each value column is named after its measure alone.
                if (hasColumnFields)
                {
                    col.Name = GetNameFromTuple(col.Tuple, measureFieldCount, null);
                    col.Label = GetNameFromTuple(col.Tuple, measureFieldCount, measureLabel);
                }
                else
                {
                    col.Name = agg.IsCalculated || summarization.KeepOriginalNameForAggregatedFields ? agg.FieldName : 
                            DashboardModelUtils.GetAggregationLabel(agg.FieldName, agg.AggregationType);
                    col.Label = measureLabel;
                }
            }
            else
            {
                // Total columns are flagged so RemoveColumns can drop them when the grand total
                // column is hidden.
                col.Name = agg.FieldName + " Total";
                col.Label = NativeDataLayerLocalizeUtil.Localize("Total_" + DashboardEnumSerialization.WriteAggregationType(agg.AggregationType), measureLabel);
                col.IsTotalColumn = true;
            }
            DataColumn dataColumn = new DataColumn(col, ((DoubleArrayBackedList)doubleLists[i]).GetBackingArray());
            dataColumn.IsTotalColumn = col.IsTotalColumn;
            dataColumns.Add(dataColumn);
        }
    }

    /// <summary>
    /// Evaluates calculated measures in place on the built table. Formulas are parsed once, in
    /// dependency order from SortPostCalculatedFields. Each block of measure columns is then
    /// visited, and every formula is evaluated for every row and written into its measure's column.
    /// Returns false after reporting the first sort or parse error.
    /// </summary>
    private bool CalculateFields(IDataLayerContext dlContext, InMemoryDataTable table, DataLayerErrorBlock errorHandler)
    {

        List<object> dataColumns = table.DataColumns;

        List<Field> dataSpecFields = dataSpec.IsTransposed ? dataSpec.TransposedFields : dataSpec.Fields;
        
        int totalRows = table.RowCount;
        int totalCols = table.ColumnCount;
        PivotPostCalculator dataProvider = new PivotPostCalculator(summarization, dataSpecFields, dataColumns, 
            totalRows, table.HasTotalsRow);
        List<object> parsedFormulas = new List<object>();

        // A null result means the calculated fields could not be ordered, and the error has
        // already been reported.
        int[] fieldsSortedIndices = PivotPostCalculator.SortPostCalculatedFields(summarization.Values, errorHandler);
        if ( fieldsSortedIndices == null ) return false;

        int fieldCount = fieldsSortedIndices.Length;
        for (int i = 0; i < fieldCount; ++i) {
            int originalIndex = fieldsSortedIndices[i];
            SummarizationValueField calcSpec = summarization.Values[originalIndex];
            ExprParsedExpression expr = ExpressionParser.Parse(calcSpec.Expression);
            if (expr.Error != null) {
                errorHandler(expr.Error);
                return false;
            }
            ExprEvaluator eval = new ExprEvaluator(new ExprEvaluationContext(dataProvider, dlContext) {
                CalculatedFieldName = ( calcSpec.IsCalculated || summarization.KeepOriginalNameForAggregatedFields ) ? 
                    calcSpec.FieldName : 
                    DashboardModelUtils.GetAggregationLabel(calcSpec.FieldName, calcSpec.AggregationType)
            }, expr.Nodes);
            parsedFormulas.Add(eval);
        }

        // One placeholder slot per non-leaf row level, passed to GetLastScopeRow while it tracks
        // parent groups.
        List<object> parentValues = null;
        if (rowFieldCount > 1) {
            parentValues = new List<object>();
            for (int i = 0; i < rowFieldCount - 1; ++i) {
                parentValues.Add(NativeDataLayerUtility.WrapNull(null));
            }
        }

        // The last data row index excludes the total row when present. For example, 10 rows with a
        // totals row give lastDataRow 8.
        int lastDataRow = table.HasTotalsRow ? totalRows - 2 : totalRows - 1;
        // The variable named row walks value column blocks: it starts at the first value column
        // and steps by the measure count. For example, with 1 row field and 3 measures it visits
        // columns 1, 4, 7 and so on, one block per column leaf plus the total block.
        for (int row = rowFieldCount; row < totalCols; row+=measureFieldCount)
        {
            bool forceScopeUpdate = true;
            // With one row level there is a single scope covering all data rows. With several, the
            // scope end is found lazily as rows cross into a new parent group.
            int lastScopeRow = (rowFieldCount > 1) ? -1 : lastDataRow;
            for (int totalRow = 0; totalRow < totalRows; totalRow++)
            {
                bool inTotalArea = totalRow > lastDataRow;
                if (rowFieldCount > 1 && totalRow > lastScopeRow) {
                    lastScopeRow = EngineUtility.GetLastScopeRow(dataColumns, totalRow, rowFieldCount, lastDataRow, parentValues);
                    // Entering a new parent group is treated like the total area so that the
                    // evaluator's scope is reset for the group.
                    inTotalArea = true;
                }
                for (int i = 0; i < fieldCount; ++i)
                {
                    ExprEvaluator eval = (ExprEvaluator)NativeDataLayerUtility.UnwrapNull(parsedFormulas[i]);
                    if (eval != null)
                    {
                        int initialRow = fieldsSortedIndices[i];
                        // Scope reset runs on the first evaluation of each column block, in the
                        // total area and at every new group; forceScopeUpdate makes sure the first
                        // row of a block starts from a fresh scope.
                        dataProvider.SetCurrentPosition(totalRow, row, inTotalArea || forceScopeUpdate, lastScopeRow);
                        if (inTotalArea || forceScopeUpdate)
                        {
                            eval.ResetEvaluationContextScope();
                            forceScopeUpdate = false;
                        }
                        object val = eval.Evaluate(true);
                        // Booleans count as numbers here; any other result type, such as a string,
                        // is stored as NaN because value columns are double-backed.
                        bool isNum = NativeDataLayerUtility.IsNumber(val) || NativeDataLayerUtility.IsBool(val);
                        ((DataColumn)dataColumns[row + initialRow]).values[totalRow] = isNum ? NativeDataLayerUtility.ToDouble(val) : double.NaN;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Builds the header tuple for a column leaf: one string per column level, top level first,
    /// plus the measure name in the last slot. It walks from the leaf up through its parents while
    /// filling slots from the deepest level backwards. A null node gives "&lt;null&gt;" at every
    /// level.
    /// </summary>
    private List<string> CreateNodeTuple(IDataLayerContext context, int colFieldCount, PivotAxisNode node, SummarizationValueField valueField)
    {
        int count = colFieldCount + 1;
        List<string> result = new List<string>();
        for (int i = 0; i < count; ++i)
        {
            result.Add("");
        }
        result[count - 1] = valueField.IsCalculated || summarization.KeepOriginalNameForAggregatedFields ? valueField.FieldName : 
                DashboardModelUtils.GetAggregationLabel(valueField.FieldName, valueField.AggregationType);
        for (int i = colFieldCount - 1; i >= 0; --i)
        {
            SummarizationDimensionField colSpec = summarization.Columns[i];
            object val = node == null ? null : node.Value;
            // Date values are formatted with the column's aggregation and formatting so headers
            // read as, for example, a year or a quarter, not a full timestamp.
            if (colSpec is SummarizationDateField && (val is DateTime)) {
                FormattingSpec colFormatting = (FormattingSpec)NativeDataLayerUtility.UnwrapNull(colsFieldFormatting[i]);
                val = context.Formatting.FormatAggregatedDate((DateTime)val, colsFieldType[i], colsDateAggregation[i], 
                    EngineUtility.GetDateAggregationFormattingSpec(context, colFormatting, colsFieldType[i], colsDateAggregation[i]));
            }
            string valueString;
            if (val == null)
            {
                valueString = "<null>";
            }
            else if (NativeDataLayerUtility.IsNumber(val))
            {
                valueString = NativeDataLayerUtility.FormatDecimal(NativeDataLayerUtility.ToDouble(val), 0, 2);
            } else {
                valueString = val.ToString();
            }
            result[i] = valueString;
            node = node == null ? null : node.parent;
        }
        return result;
    }

    /// <summary>
    /// Joins a tuple with platform-independent newlines. With a single measure the measure slot is
    /// left out. With several measures and a label given, the label replaces the last slot. For
    /// example, ["2023","Q1","Sales"] with 2 measures and label "Sum of Sales" gives "2023", "Q1",
    /// "Sum of Sales" on three lines; with 1 measure it gives "2023" and "Q1".
    /// </summary>
    private string GetNameFromTuple(List<string> tuple, int measureFieldCount, string measureLabel)
    {
        StringBuilder sb = new StringBuilder();
        int countToAppend = measureFieldCount == 1 ? tuple.Count - 1 : tuple.Count;
        for (int i = 0; i < countToAppend; ++i)
        {
            if (i > 0) sb.Append(NativeDataLayerUtility.PlatformIndependentNewLine());
            if (i == countToAppend - 1 && measureFieldCount > 1 && measureLabel != null) {
                sb.Append(measureLabel);
            } else {
                sb.Append(tuple[i]);
            }
            
        }
        return NativeDataLayerUtility.GetStringFromBuilder(sb);
    }

    /// <summary>
    /// Starts at the leaf, writes its value into the deepest dimension column, and moves to the
    /// parent for each shallower column, so each row carries its full value path.
    /// </summary>
    private void AddDimensionValuesForNode(List<object> dimensionColumnLists, PivotAxisNode node)
    {
        // go from deepestLevel to top - the access is reversed
        for (int i = dimensionColumnLists.Count - 1; i >= 0; --i)
        {
            ((ObjectArrayBackedList)dimensionColumnLists[i]).Add(node.Value == null ? NativeDataLayerUtility.WrapNull(null) : node.Value);
            node = node.parent;
        }
    }

    /// <summary>
    /// The first dimension column carries the label and the remaining levels hold wrapped nulls.
    /// </summary>
    private void AddDimensionValuesForTotalRow(List<object> dimensionColumnLists)
    {
        int index = dimensionColumnLists.Count;
        for (int i = 0; i < index; ++i)
        {
            ((ObjectArrayBackedList)dimensionColumnLists[i]).Add(i == 0 ? "Grand Total" : NativeDataLayerUtility.WrapNull(null));
        }
    }

    /// <summary>
    /// Walks one axis from the root, adding or finding a child for each level's value, and returns
    /// the leaf. Date values are truncated to the level's aggregation first, so rows in the same
    /// period share a node. It stops early and returns null when AddChild yields null. With zero
    /// levels it returns the root itself, so every row lands on the root.
    /// </summary>
    private PivotAxisNode ProcessRow(PivotDataRow row, PivotAxisNode node, int levelCount, int[] mapping, int[] sortMapping, 
            DashboardDateAggregationType[] dateAggregations, int[] dateFiscalYear, bool[] ascending)
    {
        for (int i = 0; i < levelCount; ++i)
        {
            int index = mapping[i];
            object val = GetRowValueByType(row, index);
            if ( ( val != null ) && ( val is DateTime ) ) {
                val = AdjustAggregationDate((DateTime)val, dateAggregations[i], dateFiscalYear[i]);
            }
            if (sortMapping == null || sortMapping[i] == -1)
            {
                // The last two arguments tell AddChild whether this is the deepest level and
                // whether a separate sort value is being passed.
                node = node.AddChild(val, null, schema[index].Type, schema[index].Type, ascending[i] ? DashboardSortingType.Asc : DashboardSortingType.Desc, i == levelCount - 1, false);
            } else
            {
                int sortMappingForLevel = sortMapping[i];
                object sortVal = GetRowValueByType(row, sortMappingForLevel);
                node = node.AddChild(val, sortVal, schema[index].Type, schema[sortMappingForLevel].Type, ascending[i] ? DashboardSortingType.Asc : DashboardSortingType.Desc, i == levelCount - 1, true);
            }
            if (node == null)
            {
                break;
            }
        }

        if (node != null)
        {
            // Leaf identifiers are assigned on the first visit only, so later rows for the same
            // leaf reuse the same container slot.
            if (node.identifier < 0)
            {
                node.identifier = nextNodeId++;
            }
        }
        return node;
    }

    /// <summary>
    /// Reads a cell as an object: null when the cell is null, numbers boxed from GetNumeric, and
    /// every other type from GetObject.
    /// </summary>
    private object GetRowValueByType(PivotDataRow row, int index)
    {
        DashboardDataType type = schema[index].Type;
        if (row.IsNull(index))
        {
            return null;
        }
        object val = null;
        switch (type)
        {
        case DashboardDataType.Number:
            val = NativeDataLayerUtility.ToObject(row.GetNumeric(index));

            break;
        case DashboardDataType.String:
        case DashboardDataType.Boolean:
        case DashboardDataType.Date:
        case DashboardDataType.DateTime:
            val = row.GetObject(index);
            break;
        default:
            val = row.GetObject(index);
            break;
        }

        return val;
    }

    public PivotAxisNode GetRowsRoot()
    {
        return rowsRoot;
    }

    public PivotAxisNode GetColumnsRoot()
    {
        return columnsRoot;
    }

    /// <summary>
    /// Canonical string form of a dimension value, used for database total keys. Null becomes
    /// "&lt;null&gt;", dates use XML date-time serialization, and numbers go through FormatDecimal.
    /// </summary>
    public static string ValueToString(object o)
    {
        if (o == null)
        {
            return "<null>";
        } else if (o is DateTime)
        {
            return NativeDataLayerUtility.SerializeXmlDateTime((DateTime)o);
        } else if (NativeDataLayerUtility.IsNumber(o))
        {
            return NativeDataLayerUtility.FormatDecimal(NativeDataLayerUtility.ToDouble(o), 0, 2);
        } else
        {
            return o.ToString();
        }
    }

    /// <summary>
    /// Copies the table without hidden measures and, when asked, without total columns. Value
    /// columns map to measures by offset modulo the measure count. For example, with 1 row field
    /// and measures [A, B], where B is hidden, columns 2 and 4 give (i − 1) % 2 = 1 and are
    /// dropped. Dimension columns are never dropped as hidden. If nothing remains the table has
    /// zero rows.
    /// </summary>
    private static InMemoryDataTable RemoveColumns(SummarizationSpec summarization, InMemoryDataTable table, bool hideTotalColumns)
    {
        List<object> newColumns = new List<object>();
        int columnCount = table.ColumnCount;
        int valuesStart = summarization.Rows.Count;
        List<SummarizationValueField> values = summarization.Values;
        int valuesCount = values.Count;
        for (int i = 0; i < columnCount; ++i ) {
            DataColumn dc = table.GetDataColumn(i);
            if ( !hideTotalColumns || !dc.IsTotalColumn ) {
                if (i >= valuesStart) {
                    int indexOfValue = (i - valuesStart) % valuesCount;
                    if (values[indexOfValue].IsHidden) continue;
                }
                newColumns.Add(dc);
            }
        }
        bool hasColumns = newColumns.Count > 0;
        return new InMemoryDataTable(newColumns, hasColumns ? table.RowCount : 0, hasColumns && table.HasTotalsRow, table.Truncated);
    }

    /// <summary>
    /// Builds the lookup key for database totals from a node's value path, root excluded, top level
    /// first. For example, a leaf for 2023 under nothing else gives "[2023]", and a Q1 leaf under
    /// 2023 gives "[2023][Q1]".
    /// </summary>
    private static string GetKeyForDbTotals(PivotAxisNode node)
    {
        List<object> valuePath = new List<object>();
        while (node.parent != null) {
            valuePath.Add(ValueToString(node.Value));
            node = node.parent;
        }
        int levels = valuePath.Count;
        StringBuilder res = new StringBuilder();
        for (int i = levels - 1; i >= 0; --i) {
            res.Append("[");
            res.Append((string)valuePath[i]);
            res.Append("]");
        }
        return NativeDataLayerUtility.GetStringFromBuilder(res);
    }

    /// <summary>
    /// Returns null when the database has no total for this path; callers turn that into NaN.
    /// </summary>
    private List<object> GetValueListFromDbTotals(PivotAxisNode node, Dictionary<string, object> totalResult)
    {
        string key = GetKeyForDbTotals(node);
        if (!totalResult.ContainsKey(key))
        {
            return null;
        }
        else
        {
            return (List<object>)totalResult[key];
        }
    }

    /// <summary>
    /// Fills the total column block for pre-aggregated input. It appends one value per measure for
    /// each row leaf, read from the database row totals by path key. The value is NaN for missing
    /// paths, calculated measures and measures without grand totals. The iterator is reset for
    /// reuse.
    /// </summary>
    private void LoadTotalDataForRows(PivotAxisIterator rowIterator, List<object> doubleLists, int aggCount, int[] valueMapping, Dictionary<string, object> totalColumn)
    {
        while (rowIterator.MoveNext())
        {
            string key = GetKeyForDbTotals(rowIterator.CurrentNode());
            List<object> totals = totalColumn.ContainsKey(key) ? (List<object>)totalColumn[key] : null;
            for (int i = 0; i < aggCount; i ++)
            {
                int lowerI = valueMapping[i];
                double val = ( totals == null || ( lowerI < 0 ) || !measureGrandTotalEnabled[lowerI] ) ? 
                    double.NaN : NativeDataLayerUtility.ToDouble(totals[lowerI]);
                ((DoubleArrayBackedList)doubleLists[i]).Add(val);
            }
        }
        rowIterator.Reset();
    }

    /// <summary>
    /// Truncates a date to the start of its aggregation period, shifting by the fiscal year start
    /// when the helper accepts the month. For Year with start month 4, the shift is 9: 2023-02-15
    /// becomes 2023-11-15, truncates to 2023-01-01, and shifts back to 2022-04-01. For Quarter with
    /// start 4, the shift is −3: 2023-05-10 becomes 2023-02-10, truncates to 2023-01-01, and shifts
    /// back to 2023-04-01.
    /// </summary>
    private static DateTime AdjustAggregationDate(DateTime dt, DashboardDateAggregationType type, int fiscalYearStartMonth) {
        int month = 0;
        if (FilterUtility.IsValidFiscalYearStartMonth(fiscalYearStartMonth)) {
            switch (type) {
                case DashboardDateAggregationType.Year: {
                    month = 13 - fiscalYearStartMonth;                
                } break;
                case DashboardDateAggregationType.Semester:
                case DashboardDateAggregationType.Quarter: {
                    month = -(fiscalYearStartMonth - 1);
                } break;
            }
            if (month != 0) {
                dt = NativeDateUtility.AddToUTCDate(dt, 0, month, 0, 0, 0, 0);
            }
        }
        switch (type) {
            case DashboardDateAggregationType.Year:
                dt = NativeDateUtility.CreateUtcDateForMonth(1, 1, NativeDataLayerUtility.GetYear(dt), 0, 0);
                break;
            case DashboardDateAggregationType.Semester:
                // Semester start month is (month − 1) / 6 * 6 + 1 with integer division; for
                // example, month 8 gives 7 and month 3 gives 1.
                dt = NativeDateUtility.CreateUtcDateForMonth((NativeDataLayerUtility.GetMonth(dt) - 1) / 6 * 6 + 1, 1, NativeDataLayerUtility.GetYear(dt), 0, 0);
                break;
            case DashboardDateAggregationType.Quarter:
                dt = NativeDateUtility.CreateUtcDateForMonth((NativeDataLayerUtility.GetMonth(dt) - 1) / 3 * 3 + 1, 1, NativeDataLayerUtility.GetYear(dt), 0, 0);
                break;
            case DashboardDateAggregationType.Month:
                dt = NativeDateUtility.CreateUtcDateForMonth(NativeDataLayerUtility.GetMonth(dt), 1, NativeDataLayerUtility.GetYear(dt), 0, 0);
                break;
            case DashboardDateAggregationType.Week:
                dt = DataLayerUtility.TruncateToWeek(dt);
                break;
            case DashboardDateAggregationType.Day:
                dt = NativeDateUtility.CreateUtcDateForMonth(NativeDataLayerUtility.GetMonth(dt), NativeDataLayerUtility.GetDay(dt), NativeDataLayerUtility.GetYear(dt), 0, 0);
                break;
            case DashboardDateAggregationType.Hour:
                dt = NativeDateUtility.CreateUtcDateForMonth(NativeDataLayerUtility.GetMonth(dt), NativeDataLayerUtility.GetDay(dt), NativeDataLayerUtility.GetYear(dt), NativeDataLayerUtility.GetHour(dt), 0);
                break;
            case DashboardDateAggregationType.Minute:
                dt = NativeDateUtility.CreateUtcDateForMonth(NativeDataLayerUtility.GetMonth(dt), NativeDataLayerUtility.GetDay(dt), NativeDataLayerUtility.GetYear(dt), NativeDataLayerUtility.GetHour(dt), NativeDataLayerUtility.GetMinute(dt));
                break;
        }
        // Undoes the fiscal shift applied before truncation so the period start lands in calendar
        // terms.
        if (month != 0) {
            dt = NativeDateUtility.AddToUTCDate(dt, 0, -month, 0, 0, 0, 0);
        }
        return dt;
    }
}
} // namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
