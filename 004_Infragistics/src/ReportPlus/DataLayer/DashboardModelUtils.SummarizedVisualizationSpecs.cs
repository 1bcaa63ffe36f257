/*
 * Turns a tabular data spec's summarization (row and column dimensions plus value measures) into a
 * data spec for a grid, chart, gauge, map, image or tree map visualization.
 * GetSummarizedVisualizationDataSpec branches on the visualization type string. Chart types go
 * through GetSummarizedChartVisualizationSpec, which resolves one label dimension and then hands
 * off to a category, composite, financial or scatter builder. Most builders first take the
 * summarization fields named in the settings, then fall back to the first row or to all value
 * fields. They return null when the fields their visualization needs cannot be found. All builders
 * read the same active field list and summarization objects, and GetSingleValueList writes
 * IsHidden back onto those shared value fields.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public partial class DashboardModelUtils
    {
        /// <summary>
        /// The type strings are compared with exact, case-sensitive equality, so an unlisted or
        /// differently cased type falls through to the final null. The result is also null whenever
        /// a branch cannot resolve the fields it requires.
        /// </summary>
        private static VisualizationDataSpec GetSummarizedVisualizationDataSpec(TabularDataSpec dataSpec, string vizType, VisualizationSettings vizSettings)
        {
            // Every later GetField call searches this list by field name to turn a summarization
            // field into the Field a column spec needs.
            List<Field> fields = GetActiveFields(dataSpec);
            SummarizationSpec summarization = dataSpec.SummarizationSpec;
            if (vizType == "GRID")
            {
                // The pivot grid mirrors the summarization directly: rows, columns and values each
                // keep their own section, and the ad hoc state is assigned as it stands rather
                // than rebuilt.
                PivotVisualizationDataSpec result = new PivotVisualizationDataSpec();
                AddSummarizationFields(VisualizationDataSpec.RowsSection, fields, result.Rows, summarization.Rows);
                AddSummarizationFields(VisualizationDataSpec.ColumnsSection, fields, result.Columns, summarization.Columns);
                AddSummarizationValues(VisualizationDataSpec.ValuesSection, fields, result.Values, summarization.Values);
                result.AdHocExpandedElements = summarization.AdHocExpandedElements;
                result.AdHocFields = summarization.AdHocFields;
                // ShowGrandTotals is the negation of HideGrandTotalRow, so a summarization that
                // hides the total row gives a grid with ShowGrandTotals false.
                result.ShowGrandTotals = summarization.HideGrandTotalRow == false;
                return result;
            }
            else if (vizType == "CHART")
            {
                // The as cast gives null for settings of another type, so mismatched settings
                // return null instead of throwing.
                ChartVisualizationSettings chartSettings = vizSettings as ChartVisualizationSettings;
                if (chartSettings == null)
                    return null;
                return GetSummarizedChartVisualizationSpec(chartSettings, summarization, fields);
            }
            else if (vizType == "GAUGE")
            {
                GaugeVisualizationSettings gaugeSettings = vizSettings as GaugeVisualizationSettings;
                if (gaugeSettings == null)
                    return null;
                // singlevalue here decides whether a label dimension is required. It starts true,
                // and only the SingleValue view and the enum's default value clear it. target is
                // set only for BulletGraph. For example, BulletGraph gives singlevalue true and
                // target true, while SingleValue gives false and false.
                bool singlevalue = true;
                bool target = false;
                string labelField = gaugeSettings.LabelColumnName;
                string valueField = gaugeSettings.ValueColumnName;
                string targetField = gaugeSettings.TargetColumnName;
                if (gaugeSettings.ViewType == DashboardGaugeViewType.BulletGraph)
                {
                    target = true;
                }
                else if (gaugeSettings.ViewType == DashboardGaugeViewType.SingleValue || gaugeSettings.ViewType == default(DashboardGaugeViewType))
                {
                    singlevalue = false;
                }
                // The configured label name is tried first. For views that require a label, a
                // missing or unmatched name falls back to the first row dimension, and with no row
                // dimensions the gauge cannot be built.
                SummarizationDimensionField labelColumn = null;
                if (labelField != null)
                    labelColumn = GetDimensionField(summarization.Rows, labelField);
                if (singlevalue && labelColumn == null)
                {
                    labelColumn = summarization.Rows.Count == 0 ? null : summarization.Rows[0];
                }
                if (singlevalue && labelColumn == null)
                    return null;
                // The value measure is resolved the same way for every gauge view: the named value
                // field, then the first summarization value, otherwise null.
                SummarizationValueField valueColumn = null;
                if (valueField != null)
                    valueColumn = GetValueField(summarization.Values, fields, valueField);
                if (valueColumn == null)
                {
                    valueColumn = summarization.Values.Count == 0 ? null : summarization.Values[0];
                    if (valueColumn == null)
                        return null;
                }
                Field valueFieldSpec = GetField(fields, valueColumn.FieldName);
                SummarizationValueField targetColumn = null;
                // A target is resolved only for BulletGraph and only from a configured name. There
                // is no fallback, so a bullet graph whose target does not match is built without
                // Target.
                if (target)
                {
                    if (targetField != null)
                        targetColumn = GetValueField(summarization.Values, fields, targetField);
                }
                
                
                // SingleValue and default views build a single gauge where the label is optional.
                // If a label column was found but has no active Field, the whole spec is null
                // rather than built without a label.
                if (gaugeSettings.ViewType == DashboardGaugeViewType.SingleValue || gaugeSettings.ViewType == default(DashboardGaugeViewType))
                {
                    SingleGaugeVisualizationDataSpec singleResult = new SingleGaugeVisualizationDataSpec();
                    // Value holds a measure for every summarization value, with all but the chosen
                    // one marked hidden.
                    singleResult.Value = GetSingleValueList(VisualizationDataSpec.SingleValueSection, summarization.Values, fields, valueColumn);
                    if (labelColumn != null)
                    {
                        Field singleLabelField = GetField(fields, labelColumn.FieldName);
                        if (singleLabelField == null)
                            return null;
                        singleResult.Label = new DimensionColumnSpec(VisualizationDataSpec.LabelSection, singleLabelField, labelColumn);
                    }
                    return singleResult;
                }
                // Only views that require a label reach this point, and the earlier guard returned
                // null for them when labelColumn was null, so labelColumn is set here.
                Field labelFieldSpec = GetField(fields, labelColumn.FieldName);
                if (labelFieldSpec == null)
                    return null;
                LinearGaugeVisualizationDataSpec linearResult = new LinearGaugeVisualizationDataSpec();
                linearResult.Value = GetSingleValueList(VisualizationDataSpec.SingleValueSection, summarization.Values, fields, valueColumn);
                linearResult.Labels.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelFieldSpec, labelColumn));
                if (targetColumn != null)
                {
                    Field targetFieldSpec = GetField(fields, targetColumn.FieldName);
                    // The target measure shares the single-value section with Value but is kept in
                    // its own Target list.
                    linearResult.Target = SingleMeasureList( new MeasureColumnSpec(VisualizationDataSpec.SingleValueSection, targetFieldSpec, targetColumn));
                }
                return linearResult;
            }
            else if (vizType == "MAP")
            {
                // A map takes one label dimension and an optional colour measure. Both come from
                // the display column names when the settings are MapVisualizationSettings,
                // otherwise from the first row and the first value.
                ScatterMapVisualizationDataSpec mapResult = new ScatterMapVisualizationDataSpec();
                SummarizationDimensionField labelColumn = null;
                SummarizationValueField valueColumn = null;
                if (vizSettings is MapVisualizationSettings)
                {
                    MapVisualizationSettings mapSettings = (MapVisualizationSettings)vizSettings;
                    string labelField = mapSettings.DisplayColumnName;
                    string valueField = mapSettings.DisplayValueColumnName;
                    if (labelField != null)
                        labelColumn = GetDimensionField(summarization.Rows, labelField);
                    if (valueField != null)
                        valueColumn = GetValueField(summarization.Values, fields, valueField);
                }
                if (labelColumn == null)
                    labelColumn = summarization.Rows.Count == 0 ? null : summarization.Rows[0];
                if (valueColumn == null)
                    valueColumn = summarization.Values.Count == 0 ? null : summarization.Values[0];
                Field valueFieldSpec = valueColumn == null ? null : GetField(fields, valueColumn.FieldName);
                Field labelFieldSpec = labelColumn == null ? null : GetField(fields, labelColumn.FieldName);
                // Only the label is required here. A summarization with no values still produces a
                // map, just without MapColor.
                if ((labelColumn == null) || (labelFieldSpec == null))
                    return null;
                mapResult.Label = new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelFieldSpec, labelColumn);
                if (valueColumn != null)
                {
                    mapResult.MapColor = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.ValuesSection, valueFieldSpec, valueColumn));
                }
                return mapResult;
            }
            else if (vizType == "HEAT_MAP")
            {
                // HEAT_MAP always yields null from this method.
                return null;
            }
            else if (vizType == "IMAGE")
            {
                // An image visualization exposes a single URL column as a plain grid and does not
                // use the summarization rows or values. A configured UrlColumn that matches an
                // active field wins; otherwise GetUrlColumn is consulted.
                Field urlField = null;
                if (vizSettings is AssetVisualizationSettings)
                {
                    string urlColumnName = ((AssetVisualizationSettings)vizSettings).UrlColumn;
                    urlField = urlColumnName == null ? null : GetField(fields, urlColumnName);
                }
                if (urlField == null)
                    urlField = GetUrlColumn(fields);
                if (urlField == null)
                    return null;
                GridVisualizationDataSpec gridResult = new GridVisualizationDataSpec();
                // The URL column is placed in the columns section, since the grid spec has no
                // label or value sections of its own here.
                TabularColumnSpec columnSpec = new TabularColumnSpec(VisualizationDataSpec.ColumnsSection, urlField);
                gridResult.Columns.Add(columnSpec);
                return gridResult;
            }
            else if (vizType == "TREE_MAP")
            {
                // A tree map needs both a label and a value. They are resolved like the map's: the
                // names from TreeMapVisualizationSettings first, then the first row and the first
                // value.
                SummarizationDimensionField labelColumn = null;
                SummarizationValueField valueColumn = null;
                if (vizSettings is TreeMapVisualizationSettings)
                {
                    TreeMapVisualizationSettings treeMapSettings = (TreeMapVisualizationSettings)vizSettings;
                    string labelField = treeMapSettings.LabelColumnName;
                    string valueField = treeMapSettings.ValueColumnName;
                    if (labelField != null)
                        labelColumn = GetDimensionField(summarization.Rows, labelField);
                    if (valueField != null)
                        valueColumn = GetValueField(summarization.Values, fields, valueField);
                }
                if (labelColumn == null)
                    labelColumn = summarization.Rows.Count == 0 ? null : summarization.Rows[0];
                if (valueColumn == null)
                    valueColumn = summarization.Values.Count == 0 ? null : summarization.Values[0];
                Field valueFieldSpec = valueColumn == null ? null : GetField(fields, valueColumn.FieldName);
                Field labelFieldSpec = labelColumn == null ? null : GetField(fields, labelColumn.FieldName);
                if (valueColumn == null || labelColumn == null || labelFieldSpec == null)
                    return null;
                TreeMapVisualizationDataSpec treeResult = new TreeMapVisualizationDataSpec();
                treeResult.Labels.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelFieldSpec, labelColumn));
                treeResult.Value = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.ValuesSection, valueFieldSpec, valueColumn));
                // When the first column dimension matches an active field, it becomes a second
                // label in the category section, and only then is AdHocFields set to 2. Column
                // dimensions after the first are not read.
                if (summarization != null && summarization.Columns.Count > 0)
                {
                    SummarizationDimensionField dimField = summarization.Columns[0];
                    Field field = GetField(fields, dimField.FieldName);
                    if (field != null)
                    {
                        treeResult.Labels.Add(new DimensionColumnSpec(VisualizationDataSpec.CategorySection, field, dimField));
                        treeResult.AdHocFields = 2;
                    }
                }
                return treeResult;
            }
            return null;
        }

        /// <summary>
        /// Resolves the label dimension that every chart type shares before choosing a builder: the
        /// configured LabelField, else the first row dimension. A chart with no row dimensions, or
        /// whose label has no active Field, yields null. Candlestick and OHLC go to the financial
        /// builder, Composite to the composite builder, and Scatter and Bubble to the scatter
        /// builder. Every other chart type uses the category builder.
        /// </summary>
        private static LabelsVisualizationDataSpec GetSummarizedChartVisualizationSpec(ChartVisualizationSettings chartSettings, SummarizationSpec summarization, List<Field> fields)
        {
            string field = chartSettings.LabelField;
            SummarizationDimensionField labelColumn = field == null ? null : GetDimensionField(summarization.Rows, field);
            if (labelColumn == null)
            {
                labelColumn = summarization.Rows.Count == 0 ? null : summarization.Rows[0];
                if (labelColumn == null)
                    return null;
            }
            Field labelField = labelColumn == null ? null : GetField(fields, labelColumn.FieldName);
            if (labelField == null)
            {
                return null;
            }
            if (chartSettings.ChartType == DashboardChartType.Candlestick || chartSettings.ChartType == DashboardChartType.OHLC)
            {
                return GetSummarizedFinancialSpec(chartSettings, summarization, fields, labelField, labelColumn);
            }
            else if (chartSettings.ChartType == DashboardChartType.Composite)
            {
                return GetSummarizedCompositeSpec(chartSettings, summarization, fields, labelField, labelColumn);
            }
            else if (chartSettings.ChartType == DashboardChartType.Scatter || chartSettings.ChartType == DashboardChartType.Bubble)
            {
                return GetSummarizedScatterSpec(chartSettings, summarization, fields, labelField, labelColumn);
            }
            else
            {
                return GetSummarizedCategorySpec(chartSettings, summarization, fields, labelField, labelColumn);
            }
        }

        /// <summary>
        /// Builds a category chart from one label row, a list of measures and an optional category.
        /// </summary>
        private static LabelsVisualizationDataSpec GetSummarizedCategorySpec(ChartVisualizationSettings chartSettings, SummarizationSpec summarization, List<Field> fields, Field labelField, SummarizationDimensionField labelColumn)
        {
            List<SummarizationValueField> valueFields = new List<SummarizationValueField>();
            // Named series are used only when AllSeries is false and the list is non-empty. If no
            // name matches, every summarization value is used instead. For example, series [Sales,
            // Other] against values [Sales, Cost] gives [Sales], while series [Other] falls back
            // to [Sales, Cost].
            if (!chartSettings.AllSeries && chartSettings.Series != null && chartSettings.Series.Count > 0)
            {
                AddSummarizedSeries(valueFields, chartSettings.Series, fields, summarization.Values);
            }
            if (valueFields.Count == 0)
            {
                AddAllValueFields(valueFields, summarization);
                if (valueFields.Count == 0)
                    return null;
            }
            CategoryVisualizationDataSpec result = new CategoryVisualizationDataSpec();
            result.Rows.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelField, labelColumn));
            AddSummarizedValueFields(result.Values, valueFields, fields, VisualizationDataSpec.ValuesSection);
            // The first column dimension, when it resolves to an active field, becomes Category.
            // Further column dimensions are not used by this spec.
            if (summarization.Columns.Count > 0)
            {
                SummarizationDimensionField column = summarization.Columns[0];
                Field field = GetField(fields, column.FieldName);
                if (field != null)
                    result.Category = new DimensionColumnSpec(VisualizationDataSpec.CategorySection, field, column);
            }
            return result;
        }

        /// <summary>
        /// Appends, in the order of the names, each value field that GetValueField finds for a
        /// name. Names it cannot resolve are skipped, and there is no duplicate check, so a name
        /// listed twice is looked up and appended twice.
        /// </summary>
        private static void AddSummarizedSeries(List<SummarizationValueField> valueFields, List<string> series, List<Field> fields, List<SummarizationValueField> values)
        {
            int dataSeriesCount = series.Count;
            for (int i = 0; i < dataSeriesCount; i++)
            {
                string s = series[i];
                SummarizationValueField valueField = GetValueField(values, fields, s);
                if (valueField != null)
                    valueFields.Add(valueField);
            }
        }

        /// <summary>
        /// Creates one measure per value field, in list order, all in the given section. The Field
        /// for each comes from GetField by the value's FieldName.
        /// </summary>
        private static void AddSummarizedValueFields(List<MeasureColumnSpec> measures, List<SummarizationValueField> valueFields, List<Field> fields, string section)
        {
            int valueFieldsCount = valueFields.Count;
            for (int i = 0; i < valueFieldsCount; i++)
            {
                SummarizationValueField valueField = valueFields[i];
                Field field = GetField(fields, valueField.FieldName);
                measures.Add(new MeasureColumnSpec(section, field, valueField));
            }
        }

        /// <summary>
        /// Appends only value fields flagged IsHidden, and only when no existing measure has an
        /// Identifier equal to that FieldName. A hidden field that is already in the list is
        /// therefore not added a second time.
        /// </summary>
        private static void AddHiddenSummarizedValueFields(List<MeasureColumnSpec> measures, List<SummarizationValueField> valueFields, List<Field> fields, string section)
        {
            int valueFieldsCount = valueFields.Count;
            for (int i = 0; i < valueFieldsCount; i++)
            {
                SummarizationValueField valueField = valueFields[i];
                if (valueField.IsHidden)
                {
                    if (GetMeasureColumn(measures, valueField.FieldName) == null)
                    {
                        Field field = GetField(fields, valueField.FieldName);
                        measures.Add(new MeasureColumnSpec(section, field, valueField));
                    }
                }
            }
        }

        /// <summary>
        /// Performs a linear search that returns the first measure whose Identifier equals
        /// fieldName under ordinal string equality, or null when none does.
        /// </summary>
        private static MeasureColumnSpec GetMeasureColumn(List<MeasureColumnSpec> measures, string fieldName)
        {
            int measuresCount = measures.Count;
            for (int i = 0; i < measuresCount; i++)
            {
                MeasureColumnSpec measure = measures[i];
                if (measure.Identifier == fieldName)
                    return measure;
            }
            return null;
        }

        /// <summary>
        /// Left-axis names fill Chart1 and right-axis names fill Chart2. Each axis must resolve at
        /// least one value, and there is no fallback to all values here. For example, a left axis
        /// of [Sales] with an empty right axis returns null.
        /// </summary>
        private static LabelsVisualizationDataSpec GetSummarizedCompositeSpec(ChartVisualizationSettings chartSettings, SummarizationSpec summarization, List<Field> fields, Field labelField, SummarizationDimensionField labelColumn)
        {
            List<SummarizationValueField> chart1ValueFields = new List<SummarizationValueField>();
            List<SummarizationValueField> chart2ValueFields = new List<SummarizationValueField>();
            if (chartSettings.LeftAxisFields != null && chartSettings.LeftAxisFields.Count > 0)
            {
                AddSummarizedSeries(chart1ValueFields, chartSettings.LeftAxisFields, fields, summarization.Values);
            }
            if (chartSettings.RightAxisFields != null && chartSettings.RightAxisFields.Count > 0)
            {
                AddSummarizedSeries(chart2ValueFields, chartSettings.RightAxisFields, fields, summarization.Values);
            }
            if (chart1ValueFields.Count == 0 || chart2ValueFields.Count == 0)
                return null;
            CompositeChartVisualizationDataSpec result = new CompositeChartVisualizationDataSpec()
            {
                Rows = { new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelField, labelColumn) },
            };
            AddSummarizedValueFields(result.Chart1, chart1ValueFields, fields, VisualizationDataSpec.Chart1Section);
            AddSummarizedValueFields(result.Chart2, chart2ValueFields, fields, VisualizationDataSpec.Chart2Section);
            // Once the visible measures are in place, every hidden summarization value not already
            // in Chart1 is appended after them, so hidden measures travel with the first chart
            // only.
            AddHiddenSummarizedValueFields(result.Chart1, summarization.Values, fields, VisualizationDataSpec.Chart1Section);
            return result;
        }

        /// <summary>
        /// The four named open, high, low and close fields are used only when all four resolve.
        /// Otherwise every summarization value is taken, and the first four are used by position.
        /// </summary>
        private static LabelsVisualizationDataSpec GetSummarizedFinancialSpec(ChartVisualizationSettings chartSettings, SummarizationSpec summarization, List<Field> fields, Field labelField, SummarizationDimensionField labelColumn)
        {
            List<SummarizationValueField> valueFields = new List<SummarizationValueField>();
            FinancialSettings financial = chartSettings.Financial;
            if (financial != null)
            {
                SummarizationValueField openColumn = financial.FinancialOpenField == null ? null : GetValueField(summarization.Values, fields, financial.FinancialOpenField);
                SummarizationValueField highColumn = financial.FinancialHighField == null ? null : GetValueField(summarization.Values, fields, financial.FinancialHighField);
                SummarizationValueField lowColumn = financial.FinancialLowField == null ? null : GetValueField(summarization.Values, fields, financial.FinancialLowField);
                SummarizationValueField closeColumn = financial.FinancialCloseField == null ? null : GetValueField(summarization.Values, fields, financial.FinancialCloseField);
                if (openColumn != null && highColumn != null && lowColumn != null && closeColumn != null)
                {
                    valueFields.Add(openColumn);
                    valueFields.Add(highColumn);
                    valueFields.Add(lowColumn);
                    valueFields.Add(closeColumn);
                }
            }
            // Positional fallback example: values [A, B, C, D, E] give Open A, High B, Low C and
            // Close D, and E is ignored. Three values fall short of four, so the result is null.
            if (valueFields.Count == 0)
                AddAllValueFields(valueFields, summarization);
            if (valueFields.Count < 4)
                return null;
            FinancialVisualizationDataSpec result = new FinancialVisualizationDataSpec()
            {
                Rows = { new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelField, labelColumn) },
            };
            Field openField = GetField(fields, valueFields[0].FieldName);
            Field highField = GetField(fields, valueFields[1].FieldName);
            Field lowField = GetField(fields, valueFields[2].FieldName);
            Field closeField = GetField(fields, valueFields[3].FieldName);
            // A section whose value has no active Field is left null, while the rest of the spec
            // is still returned.
            result.Open = openField == null ? null : SingleMeasureList( new MeasureColumnSpec(VisualizationDataSpec.OpenSection, openField, valueFields[0]));
            result.High = highField == null ? null : SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.HighSection, highField, valueFields[1]));
            result.Low = lowField == null ? null : SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.LowSection, lowField, valueFields[2]));
            result.Close = closeField == null ? null : SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.CloseSection, closeField, valueFields[3]));
            return result;
        }

        /// <summary>
        /// The named axes are used only when X and Y both resolve and, for a bubble, Z resolves as
        /// well. A plain scatter ignores Z even when it is set. Otherwise all summarization values
        /// are used by position as X, Y and, for bubbles, radius.
        /// </summary>
        private static ScatterVisualizationDataSpec GetSummarizedScatterSpec(ChartVisualizationSettings chartSettings, SummarizationSpec summarization, List<Field> fields, Field labelField, SummarizationDimensionField labelColumn)
        {
            bool bubble = chartSettings.ChartType == DashboardChartType.Bubble;
            List<SummarizationValueField> valueFields = new List<SummarizationValueField>();
            SummarizationValueField xField = chartSettings.XAxisField == null ? null : GetValueField(summarization.Values, fields, chartSettings.XAxisField);
            SummarizationValueField yField = chartSettings.YAxisField == null ? null : GetValueField(summarization.Values, fields, chartSettings.YAxisField);
            SummarizationValueField zField = chartSettings.ZAxisField == null ? null : GetValueField(summarization.Values, fields, chartSettings.ZAxisField);
            if (xField != null && yField != null)
            {
                if (zField != null || !bubble)
                {
                    valueFields.Add(xField);
                    valueFields.Add(yField);
                    if (zField != null && bubble)
                    {
                        valueFields.Add(zField);
                    }
                }
            }
            if (valueFields.Count == 0)
                AddAllValueFields(valueFields, summarization);
            // A scatter needs at least two value fields and a bubble needs three. For example, a
            // bubble chart with values [A, B] and no named axes returns null.
            if (valueFields.Count < (bubble ? 3 : 2))
                return null;
            ScatterVisualizationDataSpec result;
            // BubbleVisualizationDataSpec is used for bubbles so that the Radius list can be set
            // on it below.
            if (bubble)
                result = new BubbleVisualizationDataSpec();
            else
                result = new ScatterVisualizationDataSpec();
            result.Rows.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelField, labelColumn));
            Field xFieldSpec = GetField(fields, valueFields[0].FieldName);
            Field yFieldSpec = GetField(fields, valueFields[1].FieldName);
            Field zFieldSpec = bubble ? GetField(fields, valueFields[2].FieldName) : null;
            result.XAxis = xFieldSpec == null ? null : SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.XAxisSection, xFieldSpec, valueFields[0]));
            result.YAxis = yFieldSpec == null ? null : SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.YAxisSection, yFieldSpec, valueFields[1]));
            if (bubble)
            {
                ((BubbleVisualizationDataSpec)result).Radius = zFieldSpec == null ? null : SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.RadiusSection, zFieldSpec, valueFields[2]));
            }
            return result;
        }

        /// <summary>
        /// Appends every summarization value, in order, after anything already in target. Every
        /// caller in this class calls it only when target is empty.
        /// </summary>
        private static void AddAllValueFields(List<SummarizationValueField> target, SummarizationSpec summarization)
        {
            int c = summarization.Values.Count;
            for (int i = 0; i < c; i++)
            {
                SummarizationValueField valueField = summarization.Values[i];
                target.Add(valueField);
            }
        }

        /// <summary>
        /// Returns one measure for every summarization value, all at the given location. It sets
        /// IsHidden on the summarization's own value objects, so the change stays on the
        /// summarization after the call returns.
        /// </summary>
        private static List<MeasureColumnSpec> GetSingleValueList(string location, List<SummarizationValueField> values, List<Field> fields, SummarizationValueField valueColumn)
        {
            List<MeasureColumnSpec> result = new List<MeasureColumnSpec>();
            int c = values.Count;
            for (int i = 0; i < c; i++)
            {
                SummarizationValueField summarizationValue = values[i];
                // A value is visible only when its FieldName is non-null and equals valueColumn's
                // FieldName. A null FieldName is always hidden. For example, values [Sales, Cost]
                // with valueColumn Sales leave Sales visible and mark Cost hidden.
                summarizationValue.IsHidden = summarizationValue.FieldName == null || summarizationValue.FieldName != valueColumn.FieldName;
                Field field = GetField(fields, summarizationValue.FieldName);
                result.Add(new MeasureColumnSpec(location, field, summarizationValue));
            }
            return result;
        }
    }
}
