/*
 * Turns a widget's XMLA data spec and visualization settings into the visualization data spec for
 * the chosen visualization type, and supplies lookup and identity helpers for the dashboard model.
 * GetXmlaVisualizationDataSpec branches on the type string. Its chart branch dispatches again on
 * chart type to the financial, composite or category builder. Each builder finds measures by
 * caption through GetMeasure, falls back to visible measures where the code allows it, and returns
 * null when a required label or measure is missing. The pivot path converts each dimension
 * element's drill-down name strings into XmlaMember objects, so it changes the elements it reads.
 * The identifier builders flatten data sources and items into strings that are compared for
 * equality, and GetDashboardForAssetVisualization wraps a URL read from a result table in a new
 * one-widget dashboard.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer
{
    public partial class DashboardModelUtils
    {
        /// <summary>
        /// Returns null for every type string it does not build, including MAP, HEAT_MAP and IMAGE.
        /// It also returns null when the settings are of the wrong class or required rows or
        /// measures are absent, so callers must treat null as "no spec".
        /// </summary>
        private static VisualizationDataSpec GetXmlaVisualizationDataSpec(XmlaDataSpec dataSpec, string vizType, VisualizationSettings vizSettings)
        {
            if (vizType == "GRID" || vizType == "SINGLE_ROW")
            {
                // GRID and SINGLE_ROW both copy every row, column and measure into a pivot spec in
                // their original order.
                PivotVisualizationDataSpec visDataSpec = new PivotVisualizationDataSpec();
                AddXmlaDimensionElements(VisualizationDataSpec.RowsSection, visDataSpec.Rows, dataSpec.Rows);
                AddXmlaDimensionElements(VisualizationDataSpec.ColumnsSection, visDataSpec.Columns, dataSpec.Columns);
                AddXmlaMeasures(VisualizationDataSpec.ValuesSection, visDataSpec.Values, dataSpec.Measures);
                // Grid settings take precedence: HideGrandTotals true gives ShowGrandTotals false.
                // Any other settings class, or null settings, falls back to the data spec's own
                // flag.
                if (vizSettings is GridVisualizationSettings)
                {
                    visDataSpec.ShowGrandTotals = !((GridVisualizationSettings)vizSettings).HideGrandTotals;
                }
                else
                {
                    visDataSpec.ShowGrandTotals = dataSpec.ShowGrandTotals;
                }
                return visDataSpec;
            }
            else if (vizType == "CHART")
            {
                // The "is" test is false for null too, so a CHART type with missing or non-chart
                // settings returns null instead of throwing on the cast.
                if (!(vizSettings is ChartVisualizationSettings)) return null;
                return GetXmlaChartVisualizationSpec((ChartVisualizationSettings)vizSettings, dataSpec);
            }
            else if (vizType == "GAUGE")
            {
                if (!(vizSettings is GaugeVisualizationSettings)) return null;
                GaugeVisualizationSettings gaugeSettings = (GaugeVisualizationSettings)vizSettings;

                // BulletGraph is the only view drawn linearly with an optional target. SingleValue
                // and Circular are the only views that do not require a label. Any other view type
                // keeps the label required and takes the linear branch below without a target.
                bool hasLabels = true;
                bool isLinear = false;
                String valueColumn = gaugeSettings.ValueColumnName;
                String targetColumn = gaugeSettings.TargetColumnName;
                if (gaugeSettings.ViewType == DashboardGaugeViewType.BulletGraph)
                {
                    isLinear = true;
                }
                else if (gaugeSettings.ViewType == DashboardGaugeViewType.SingleValue || gaugeSettings.ViewType == DashboardGaugeViewType.Circular)
                {
                    hasLabels = false;
                }

                XmlaDimensionElement label = null;
                // Label-free views still need at least one row element, because the label is
                // always read from Rows[0]. An empty Rows list therefore returns null for every
                // gauge view.
                if (dataSpec.Rows.Count == 0) return null;
                label = dataSpec.Rows[0];
                if (hasLabels && label == null) return null;

                // The configured caption must match a measure caption exactly. When it is null or
                // matches nothing, the first non-hidden measure is used: measures [Cost (hidden),
                // Sales] with no value column pick Sales.
                XmlaMeasure value = valueColumn == null ? null : GetMeasure(dataSpec.Measures, valueColumn);
                if (value == null)
                {
                    value = (dataSpec.Measures.Count == 0) ? null : GetFirstVisibleMeasure(dataSpec.Measures);
                    if (value == null) return null;
                }

                XmlaMeasure target = null;
                if (isLinear)
                {
                    target = targetColumn == null ? null : GetMeasure(dataSpec.Measures, targetColumn);
                }

                if (gaugeSettings.ViewType == DashboardGaugeViewType.SingleValue || gaugeSettings.ViewType == DashboardGaugeViewType.Circular)
                {
                    SingleGaugeVisualizationDataSpec gaugeDataSpec = new SingleGaugeVisualizationDataSpec();
                    gaugeDataSpec.Value = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.SingleValueSection, value));
                    // For single-value and circular gauges a null Rows[0] is accepted and simply
                    // leaves Label unset.
                    if (label != null)
                    {
                        gaugeDataSpec.Label = new DimensionColumnSpec(VisualizationDataSpec.LabelSection, label);
                    }
                    return gaugeDataSpec;
                }
                else
                {
                    // BulletGraph and every unlisted view type arrive here. label is non-null at
                    // this point because hasLabels stayed true and was checked above.
                    LinearGaugeVisualizationDataSpec gaugeDataSpec = new LinearGaugeVisualizationDataSpec();
                    gaugeDataSpec.Value = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.SingleValueSection, value));
                    gaugeDataSpec.Labels.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, label));
                    // A null or unmatched target caption leaves Target unset rather than failing
                    // the gauge.
                    if (target != null)
                    {
                        gaugeDataSpec.Target = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.SingleValueSection, target));
                    }
                    return gaugeDataSpec;
                }
            }
            else if (vizType == "MAP")
            {
                return null;
            }
            else if (vizType == "HEAT_MAP")
            {
                return null;
            }
            else if (vizType == "IMAGE")
            {
                return null;
            }
            else if (vizType == "TREE_MAP")
            {
                // A tree map needs the first row element as its label level and one measure.
                // Settings of any class other than TreeMapVisualizationSettings skip the caption
                // lookup and go straight to the first visible measure.
                if (dataSpec.Rows.Count == 0) return null;
                XmlaDimensionElement label = dataSpec.Rows[0];
                if (label == null) return null;

                XmlaMeasure value = null;
                if (vizSettings is TreeMapVisualizationSettings)
                {
                    String valueColumn = ((TreeMapVisualizationSettings)vizSettings).ValueColumnName;
                    value = valueColumn == null ? null : GetMeasure(dataSpec.Measures, valueColumn);
                }
                if (value == null)
                {
                    value = GetFirstVisibleMeasure(dataSpec.Measures);
                }
                if (value == null)
                {
                    return null;
                }

                TreeMapVisualizationDataSpec visDataSpec = new TreeMapVisualizationDataSpec();
                visDataSpec.Labels.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, label));
                visDataSpec.Value = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.ValuesSection, value));

                // When present, the first column element becomes a second label level in the
                // category section, so Labels holds one or two entries.
                if (dataSpec.Columns.Count > 0)
                {
                    XmlaDimensionElement category = dataSpec.Columns[0];
                    visDataSpec.Labels.Add(new DimensionColumnSpec(VisualizationDataSpec.CategorySection, category));
                }
                return visDataSpec;
            }
            return null;
        }

        /// <summary>
        /// Every chart kind needs at least one row element, and Rows[0] becomes the shared label
        /// axis passed to the selected builder.
        /// </summary>
        private static LabelsVisualizationDataSpec GetXmlaChartVisualizationSpec(ChartVisualizationSettings chartSettings, XmlaDataSpec dataSpec)
        {
            if (dataSpec.Rows.Count == 0) return null;
            XmlaDimensionElement labelElement = dataSpec.Rows[0];

            if (chartSettings.ChartType == DashboardChartType.Candlestick || chartSettings.ChartType == DashboardChartType.OHLC)
            {
                return GetXmlaFinancialChartSpec(chartSettings, dataSpec, labelElement);
            }
            else if (chartSettings.ChartType == DashboardChartType.Composite)
            {
                return GetXmlaCompositeChartSpec(chartSettings, dataSpec, labelElement);
            }
            else
            {
                return GetXmlaCategoryChartSpec(chartSettings, dataSpec, labelElement);
            }
        }

        /// <summary>
        /// Builds the measure list in two stages: first all hidden measures, then the visible ones
        /// named by the series captions, unless AllSeries is set. If no visible measure results,
        /// every visible measure is appended. With measures [A (hidden), B, C], series [C] gives
        /// [A, C], and AllSeries or an unmatched series list gives [A, B, C].
        /// </summary>
        private static LabelsVisualizationDataSpec GetXmlaCategoryChartSpec(ChartVisualizationSettings chartSettings, XmlaDataSpec dataSpec, XmlaDimensionElement labelElement)
        {
            List<XmlaMeasure> measures = new List<XmlaMeasure>();
            AddAllHiddenMeasures(measures, dataSpec.Measures);
            if (!chartSettings.AllSeries)
            {
                AddMeasuresFromSeries(measures, dataSpec.Measures, chartSettings.Series, false);
            }
            if (GetVisibleMeasureCount(measures) == 0)
            {
                AddAllVisibleMeasures(measures, dataSpec.Measures);
            }
            // Null only when the data spec has no measures at all. A data spec whose measures are
            // all hidden still produces a spec that holds only hidden measures.
            if (measures.Count == 0) return null;

            CategoryVisualizationDataSpec visDataSpec = new CategoryVisualizationDataSpec();
            visDataSpec.Rows.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelElement));
            AddMeasuresFromXmlaMeasures(visDataSpec.Values, measures, VisualizationDataSpec.ValuesSection);
            if (dataSpec.Columns.Count > 0)
            {
                XmlaDimensionElement columnElement = dataSpec.Columns[0];
                visDataSpec.Category = new DimensionColumnSpec(VisualizationDataSpec.CategorySection, columnElement);
            }
            return visDataSpec;
        }

        /// <summary>
        /// Left and right axis captions are looked up with hidden measures allowed, so a hidden
        /// measure named in the settings is charted. Each axis must resolve at least one measure,
        /// otherwise the result is null. This builder has no fallback to visible measures.
        /// </summary>
        private static LabelsVisualizationDataSpec GetXmlaCompositeChartSpec(ChartVisualizationSettings chartSettings, XmlaDataSpec dataSpec, XmlaDimensionElement labelElement)
        {
            List<XmlaMeasure> chart1Measures = new List<XmlaMeasure>();
            List<XmlaMeasure> chart2Measures = new List<XmlaMeasure>();
            AddMeasuresFromSeries(chart1Measures, dataSpec.Measures, chartSettings.LeftAxisFields, true);
            AddMeasuresFromSeries(chart2Measures, dataSpec.Measures, chartSettings.RightAxisFields, true);
            if (chart1Measures.Count == 0 || chart2Measures.Count == 0) return null;

            CompositeChartVisualizationDataSpec visDataSpec = new CompositeChartVisualizationDataSpec();
            visDataSpec.Rows.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelElement));
            AddMeasuresFromXmlaMeasures(visDataSpec.Chart1, chart1Measures, VisualizationDataSpec.Chart1Section);
            AddMeasuresFromXmlaMeasures(visDataSpec.Chart2, chart2Measures, VisualizationDataSpec.Chart2Section);
            return visDataSpec;
        }

        /// <summary>
        /// Wraps each measure in a MeasureColumnSpec tagged with the given section name, keeping
        /// list order.
        /// </summary>
        private static void AddMeasuresFromXmlaMeasures(List<MeasureColumnSpec> target, List<XmlaMeasure> measures, string section)
        {
            int mCount = measures.Count;
            for (int i = 0; i < mCount; i++)
            {
                target.Add(new MeasureColumnSpec(section, measures[i]));
            }
        }

        /// <summary>
        /// The order of the series list, not of the data spec, decides the order of the added
        /// measures. Unmatched captions are skipped without error, and so are hidden matches when
        /// includeHidden is false. A null series adds nothing, and a caption listed twice adds its
        /// measure twice.
        /// </summary>
        private static void AddMeasuresFromSeries(List<XmlaMeasure> target, List<XmlaMeasure> measures, List<String> series, bool includeHidden)
        {
            int count = series == null ? 0 : series.Count;
            for (int i = 0; i < count; i++)
            {
                String fieldCaption = series[i];
                XmlaMeasure measure = GetMeasure(measures, fieldCaption);
                if (measure != null && (includeHidden || !measure.IsHidden))
                {
                    target.Add(measure);
                }
            }
        }

        /// <summary>
        /// The four configured fields count only as a complete set: if any one is unset or
        /// unmatched, none of them is added. When the list then has no visible measure, all visible
        /// measures are appended after it, and the slots are filled by position. Visible measures
        /// [O, H, L, C, V] with no financial settings map to Open, High, Low and Close in that
        /// order and ignore V. Only three visible measures give null.
        /// </summary>
        private static LabelsVisualizationDataSpec GetXmlaFinancialChartSpec(ChartVisualizationSettings chartSettings, XmlaDataSpec dataSpec, XmlaDimensionElement labelElement)
        {
            List<XmlaMeasure> measures = new List<XmlaMeasure>();
            FinancialSettings fs = chartSettings.Financial;
            if (fs != null)
            {
                XmlaMeasure open = fs.FinancialOpenField == null ? null : GetMeasure(dataSpec.Measures, fs.FinancialOpenField);
                XmlaMeasure high = fs.FinancialHighField == null ? null : GetMeasure(dataSpec.Measures, fs.FinancialHighField);
                XmlaMeasure low = fs.FinancialLowField == null ? null : GetMeasure(dataSpec.Measures, fs.FinancialLowField);
                XmlaMeasure close = fs.FinancialCloseField == null ? null : GetMeasure(dataSpec.Measures, fs.FinancialCloseField);
                if (open != null && high != null && low != null && close != null)
                {
                    measures.Add(open);
                    measures.Add(high);
                    measures.Add(low);
                    measures.Add(close);
                }
            }
            if (GetVisibleMeasureCount(measures) == 0)
            {
                AddAllVisibleMeasures(measures, dataSpec.Measures);
            }
            // A complete configured set that is entirely hidden still gets the visible measures
            // appended after it, so indexes 0 to 3 remain the configured fields.
            if (measures.Count < 4) return null;

            FinancialVisualizationDataSpec visDataSpec = new FinancialVisualizationDataSpec();
            visDataSpec.Rows.Add(new DimensionColumnSpec(VisualizationDataSpec.LabelSection, labelElement));
            visDataSpec.Open = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.OpenSection, measures[0]));
            visDataSpec.High = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.HighSection, measures[1]));
            visDataSpec.Low = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.LowSection, measures[2]));
            visDataSpec.Close = SingleMeasureList(new MeasureColumnSpec(VisualizationDataSpec.CloseSection, measures[3]));
            return visDataSpec;
        }

        /// <summary>
        /// Appends the non-hidden measures from source to target in source order and leaves
        /// target's existing entries in place.
        /// </summary>
        private static void AddAllVisibleMeasures(List<XmlaMeasure> target, List<XmlaMeasure> source)
        {
            int count = source.Count;
            for (int i = 0; i < count; i++)
            {
                XmlaMeasure m = source[i];
                if (!m.IsHidden)
                {
                    target.Add(m);
                }
            }
        }

        /// <summary>
        /// Appends the hidden measures from source to target in source order and leaves target's
        /// existing entries in place.
        /// </summary>
        private static void AddAllHiddenMeasures(List<XmlaMeasure> target, List<XmlaMeasure> source)
        {
            int count = source.Count;
            for (int i = 0; i < count; i++)
            {
                XmlaMeasure m = source[i];
                if (m.IsHidden)
                {
                    target.Add(m);
                }
            }
        }

        /// <summary>
        /// Counts only the non-hidden entries. The chart builders use a zero count to trigger their
        /// visible-measure fallback.
        /// </summary>
        private static int GetVisibleMeasureCount(List<XmlaMeasure> measures)
        {
            int count = measures.Count;
            int visibleCount = 0;
            for (int i = 0; i < count; i++)
            {
                if (!measures[i].IsHidden)
                {
                    visibleCount++;
                }
            }
            return visibleCount;
        }

        /// <summary>
        /// Compares captions exactly and case-sensitively with ==. When captions repeat, the first
        /// match wins, and null comes back when nothing matches.
        /// </summary>
        private static XmlaMeasure GetMeasure(List<XmlaMeasure> measures, string caption)
        {
            int count = measures.Count;
            for (int i = 0; i < count; i++)
            {
                XmlaMeasure m = measures[i];
                if (m.Caption == caption)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for an empty list or for a list whose measures are all hidden.
        /// </summary>
        private static XmlaMeasure GetFirstVisibleMeasure(List<XmlaMeasure> measures)
        {
            int count = measures.Count;
            for (int i = 0; i < count; i++)
            {
                XmlaMeasure m = measures[i];
                if (!m.IsHidden)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the first non-hidden field that is not numeric. If there is none, it returns
        /// fields[0] even when that field is hidden or numeric, and null only for an empty list.
        /// </summary>
        private static Field GetFirstNonNumericColumn(List<Field> fields)
        {
            Field field = null;
            int count = fields.Count;
            for (int i = 0; i < count; i++)
            {
                Field col = fields[i];
                if (!col.IsHidden && col.FieldType != DashboardDataType.Number)
                {
                    field = col;
                    break;
                }
            }
            if (field == null)
            {
                field = count == 0 ? null : fields[0];
            }
            return field;
        }

        /// <summary>
        /// Picks the first non-hidden numeric field whose name differs from skipField. If the only
        /// visible numeric fields carry that name, the last one seen is returned instead: numeric
        /// fields [X] with skipField "X" give X, and [X, Y] give Y. The result is null when there
        /// is no visible numeric field.
        /// </summary>
        private static Field GetFirstNumericColumn(List<Field> fields, string skipField)
        {
            Field foundField = null;
            Field lastNumericField = null;
            int count = fields.Count;
            for (int i = 0; i < count; i++)
            {
                Field col = fields[i];
                if (!col.IsHidden && col.FieldType == DashboardDataType.Number)
                {
                    lastNumericField = col;
                    if (col.FieldName != skipField)
                    {
                        foundField = col;
                        break;
                    }
                }
            }
            if (foundField != null)
            {
                return foundField;
            }
            return lastNumericField;
        }

        /// <summary>
        /// Exact name match, first occurrence wins, and null when no field has that name.
        /// </summary>
        public static SummarizationDimensionField GetDimensionField(List<SummarizationDimensionField> dimFields, string fieldName)
        {
            int dcount = dimFields.Count;
            for (int i = 0; i < dcount; i++)
            {
                SummarizationDimensionField dimField = dimFields[i];
                if (dimField.FieldName == fieldName)
                {
                    return dimField;
                }
            }
            return null;
        }

        /// <summary>
        /// A value field matches when fieldName ends with a space followed by its FieldName, or
        /// when fieldName equals its FieldLabel. For example, "Sum of Sales" matches the FieldName
        /// "Sales". fieldName must be non-null for EndsWith.
        /// </summary>
        private static SummarizationValueField GetValueField(List<SummarizationValueField> valueFields, List<Field> fields, string fieldName)
        {
            int vcount = valueFields.Count;
            for (int i = 0; i < vcount; i++)
            {
                SummarizationValueField valField = valueFields[i];

                if (fieldName.EndsWith(" " + valField.FieldName) ||
                    fieldName == valField.FieldLabel)
                {
                    return valField;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first visible field whose lower-cased name starts or ends with "url", such
        /// as "ImageUrl". Without such a field, it returns the visible field only when exactly one
        /// exists, so a lone "Link" field is chosen and two unrelated visible fields give null.
        /// </summary>
        private static Field GetUrlColumn(List<Field> fields)
        {
            Field first = null;
            int nonHiddenCount = 0;
            int count = fields.Count;
            for (int i = 0; i < count; i++)
            {
                Field col = fields[i];
                if (!col.IsHidden)
                {
                    String fieldLower = col.FieldName.ToLowerInvariant();
                    if (fieldLower.StartsWith("url") || fieldLower.EndsWith("url"))
                    {
                        return col;
                    }
                    first = col;
                    nonHiddenCount++;
                }
            }
            return nonHiddenCount == 1 ? first : null;
        }

        /// <summary>
        /// Adds one dimension spec for each summarization entry, in source order, pairing the entry
        /// with the Field that GetField returns for its name.
        /// </summary>
        private static void AddSummarizationFields(string location, List<Field> fields, List<DimensionColumnSpec> target, List<SummarizationDimensionField> source)
        {
            int count = source.Count;
            for (int i = 0; i < count; i++)
            {
                SummarizationDimensionField col = source[i];
                Field field = GetField(fields, col.FieldName);
                target.Add(new DimensionColumnSpec(location, field, col));
            }
        }

        /// <summary>
        /// Adds one measure spec for each summarization value, in source order, pairing the value
        /// with the Field that GetField returns for its name.
        /// </summary>
        private static void AddSummarizationValues(string location, List<Field> fields, List<MeasureColumnSpec> target, List<SummarizationValueField> source)
        {
            int count = source.Count;
            for (int i = 0; i < count; i++)
            {
                SummarizationValueField col = source[i];
                Field field = GetField(fields, col.FieldName);
                target.Add(new MeasureColumnSpec(location, field, col));
            }
        }

        /// <summary>
        /// Each element has its drill-down names converted before it is wrapped, so the XMLA data
        /// spec's own elements are modified.
        /// </summary>
        private static void AddXmlaDimensionElements(string location, List<DimensionColumnSpec> target, List<XmlaDimensionElement> source)
        {
            int count = source.Count;
            for (int i = 0; i < count; i++)
            {
                XmlaDimensionElement col = source[i];
                MigrateDrillDownElements(col);
                target.Add(new DimensionColumnSpec(location, col));
            }
        }

        /// <summary>
        /// Creates one XmlaMember for each drill-down unique-name string. The member keeps the name
        /// as UniqueName and gets a caption derived by GetCaptionFromUniqueName. New members are
        /// appended after any existing DrillDownMembers, and that list is created when it is null.
        /// </summary>
        private static void MigrateDrillDownElements(XmlaDimensionElement xe)
        {
            if (xe.DrillDownElements == null || xe.DrillDownElements.Count == 0) return;
            if (xe.DrillDownMembers == null)
            {
                xe.DrillDownMembers = new List<XmlaMember>();
            }
            List<XmlaMember> ddm = xe.DrillDownMembers;
            int sz = xe.DrillDownElements.Count;
            for (int i = 0; i < sz; i++)
            {
                String name = xe.DrillDownElements[i];
                XmlaMember member = new XmlaMember();
                member.UniqueName = name;
                member.Caption = GetCaptionFromUniqueName(name);
                ddm.Add(member);
            }

            xe.DrillDownMembers = ddm;
        }

        /// <summary>
        /// Names starting with "Ancestor" become "..". Otherwise the last bracketed segment is
        /// unwrapped: "[Product].&amp;[Bikes]" gives "Bikes", and "[Measures].[Sales]" gives
        /// "Sales".
        /// </summary>
        public static String GetCaptionFromUniqueName(String uniqueName)
        {
            if (uniqueName.StartsWith("Ancestor"))
            {
                return "..";
            }

            // Format : [Dimension].[Caption]
            // or: [Dimension].&[Caption]
            if (uniqueName.Contains(".&")){
                // The key-form name is used only when ".&" splits the name into exactly two parts.
                // Any other count returns the whole name unchanged.
                String[] parts = uniqueName.Split(".&");
                if (parts.Length == 2)
                {
                    uniqueName = parts[1];
                    // Remove '['...']'
                    uniqueName = uniqueName.Substring(1, uniqueName.Length - 2);
                }
            }
            else {
                // Split always returns at least one element, so this branch always takes the last
                // dot-separated segment.
                String[] parts = uniqueName.Split(".");
                if (parts.Length > 0)
                {
                    uniqueName = parts[parts.Length - 1];
                    // Remove '['...']'
                    uniqueName = uniqueName.Substring(1, uniqueName.Length - 2);
                }
            }
            return uniqueName;
        }

        /// <summary>
        /// Wraps each measure in a MeasureColumnSpec for the given section, keeping source order.
        /// </summary>
        private static void AddXmlaMeasures(string location, List<MeasureColumnSpec> target, List<XmlaMeasure> source)
        {
            int count = source.Count;
            for (int i = 0; i < count; i++)
            {
                XmlaMeasure col = source[i];
                target.Add(new MeasureColumnSpec(location, col));
            }
        }

        /// <summary>
        /// Only two tabular filters or two XMLA filters are compared. Mixed kinds, or a null source
        /// item on either side, give false. In all other cases the result is the equality of the
        /// two item identifier strings.
        /// </summary>
        private static bool GlobalFiltersHaveSameDataSourceItem(GlobalFilter globalFilter1, GlobalFilter globalFilter2)
        {
            BaseDataSourceItem dsItem1 = null;
            BaseDataSourceItem dsItem2 = null;

            if (globalFilter1 is TabularGlobalFilter && globalFilter2 is TabularGlobalFilter)
            {
                dsItem1 = ((TabularGlobalFilter)globalFilter1).DataSpec.DataSourceItem;
                dsItem2 = ((TabularGlobalFilter)globalFilter2).DataSpec.DataSourceItem;
            }
            else if (globalFilter1 is XmlaGlobalFilter && globalFilter2 is XmlaGlobalFilter)
            {
                dsItem1 = ((XmlaGlobalFilter)globalFilter1).DataSourceItem;
                dsItem2 = ((XmlaGlobalFilter)globalFilter2).DataSourceItem;
            }

            if (dsItem1 == null || dsItem2 == null) return false;

            String uniqueIdentifier1 = GetNonCanonicalUniqueDataSourceItemIdentifier(dsItem1);
            String uniqueIdentifier2 = GetNonCanonicalUniqueDataSourceItemIdentifier(dsItem2);

            return uniqueIdentifier1 == uniqueIdentifier2;
        }

        /// <summary>
        /// Joins the provider and the dictionary form of the properties into one string, such as
        /// "provider=X&amp;properties=..." for provider X.
        /// </summary>
        public static String GetNonCanonicalUniqueDataSourceIdentifier(BaseDataSource ds)
        {
            return "provider=" + ds.Provider + "&properties=" + GetNonCanonicalUniqueIdentifierForDictionary(ds.Properties);
        }

        public static String GetNonCanonicalUniqueDataSourceItemIdentifier(BaseDataSourceItem dsItem)
        {
            return GetNonCanonicalUniqueDataSourceItemIdentifier(dsItem, false);
        }

        /// <summary>
        /// Builds a string such as "id=abc&amp;dsId=ds1&amp;properties=...&amp;parameters=..." for
        /// Id "abc" and DataSourceId "ds1". A null item or a null Id gives an empty string.
        /// </summary>
        public static String GetNonCanonicalUniqueDataSourceItemIdentifier(BaseDataSourceItem dsItem, bool skipParameters)
        {
            String uniqueIdentifier = "";
            if (dsItem != null && dsItem.Id != null)
            {
                // For items whose DataSourceId is "__LOCAL", the id part is omitted, so the string
                // starts with "&dsId=__LOCAL". Two such items with different Ids but the same
                // properties and parameters then produce the same string.
                if(dsItem.DataSourceId != "__LOCAL") {
                    uniqueIdentifier += "id=";
                    uniqueIdentifier += dsItem.Id;
                }
                if (dsItem.DataSourceId != null)
                {
                    uniqueIdentifier += "&dsId=";
                    uniqueIdentifier += dsItem.DataSourceId;
                }
                uniqueIdentifier += "&properties=" + GetNonCanonicalUniqueIdentifierForDictionary(dsItem.Properties);
                // With skipParameters set, items that differ only in their parameters produce
                // equal strings.
                if (!skipParameters)
                {
                    uniqueIdentifier += "&parameters=" + GetNonCanonicalUniqueIdentifierForDictionary(dsItem.Parameters);
                }
                // The resource item goes through the one-argument overload, so its parameters are
                // always included whatever skipParameters says.
                if (dsItem.ResourceItem != null)
                {
                    uniqueIdentifier += "&resourceItem=" + GetNonCanonicalUniqueDataSourceItemIdentifier(dsItem.ResourceItem);
                }
            }

            return uniqueIdentifier;
        }

        /// <summary>
        /// Returns the index of the first column whose name equals columnName, or -1 when the data,
        /// the table or a match is missing.
        /// </summary>
        public static int GetIndexForColumnName(IDataTableResult data, string columnName)
        {
            if (data == null || data.Table == null)
            {
                return -1;
            }

            List<TableColumn> columns = data.Table.Columns;
            int count = columns.Count;
            for (int i = 0; i < count; i++)
            {
                TableColumn c = columns[i];
                if (c.Name != null && c.Name == columnName)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns null when there is no table, no URL column can be found, the table has no rows,
        /// or the URL is null or empty.
        /// </summary>
        public static Infragistics.ReportPlus.DashboardModel.DashboardModel GetDashboardForAssetVisualization(IDataTableResult data, Widget widget)
        {
            if (data == null || data.Table == null)
            {
                return null;
            }

            string urlColumn;
            // An asset spec without a URL column returns null at once and does not try any other
            // lookup.
            if (widget.VisualizationDataSpec is AssetVisualizationDataSpec)
            {
                TabularColumnSpec urlCol = ((AssetVisualizationDataSpec)widget.VisualizationDataSpec).UrlColumn;
                urlColumn = urlCol == null ? null : urlCol.FieldName;
                if (urlColumn == null){
                    return null;
                }
            }
            else
            {
                // When the widget's spec is not an AssetVisualizationDataSpec, its settings must
                // be AssetVisualizationSettings, because any other class throws
                // InvalidCastException on this cast.
                urlColumn = ((AssetVisualizationSettings)widget.VisualizationSettings).UrlColumn;
            }
            int urlIndex = urlColumn == null
                ? -1
                : GetIndexForColumnName(data, urlColumn);

            // GetUrlColumnIndex is tried whenever no name was configured or the configured name
            // matched no column.
            if (urlIndex == -1)
            {
                urlIndex = GetUrlColumnIndex(data);
            }

            // Only the formatted value in row 0 is read, and any later rows are ignored.
            if (urlIndex != -1 && data.Table.RowCount > 0)
            {
                string url = data.Table.GetFormattedValue(0, urlIndex);
                if (url != null && url != "")
                {
                    // The new data source reuses the widget's Id, and the item points back to it
                    // through DataSourceId, which links the two inside the returned dashboard.
                    var dataSource = new DataSource
                    {
                        Id = widget.Id,
                        Provider = "WEBSERVICE"
                    };

                    dataSource.Properties.SetObjectValue("Url", url);
                    // Anonymous authentication is set explicitly on the data source, and the URL
                    // is stored both there and on the item.
                    dataSource.Properties.SetBoolValue(EngineConstants.UseAnonymousAuthentication, true);

                    var dataSourceItem = new DataSourceItem
                    {
                        DataSourceId = dataSource.Id
                    };

                    dataSourceItem.Properties.SetObjectValue("Url", url);

                    // The one widget carries only a ResourceDataSpec and copies no settings or
                    // visualization spec from the original widget.
                    var resourceWidget = new Widget
                    {
                        Id = widget.Id,
                        DataSpec = new ResourceDataSpec
                        {
                            DataSourceItem = dataSourceItem
                        }
                    };

                    Infragistics.ReportPlus.DashboardModel.DashboardModel resourceDashboard = new Infragistics.ReportPlus.DashboardModel.DashboardModel
                    {
                        DataSources = { dataSource },
                        Widgets = { resourceWidget }
                    };

                    return resourceDashboard;
                }
            }

            return null;
        }
    }
}
