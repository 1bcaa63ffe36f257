/*
 * Describes the data layout of a time series chart: one date label, a set of values and an
 * optional category. The editor sections it offers, its label limit and its date-only rules all
 * enforce a single date dimension. When loading from columns, the base loader runs first. The
 * single label is then swapped for the matching column with the deepest date aggregation, or given
 * a default aggregation when it comes from a tabular source. ToJson writes the inherited ad hoc,
 * row, category and value data.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace   Infragistics.ReportPlus.DashboardModel
{

    public   class TimeSeriesVisualizationDataSpec : CategoryVisualizationDataSpec, IDashboardModelObject, IJSONSerializable
{
	 
    public  TimeSeriesVisualizationDataSpec()
        {
        }

    public  TimeSeriesVisualizationDataSpec(TimeSeriesVisualizationDataSpec other) : base(other)
        {
        }

    public  TimeSeriesVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
        {
        }

    public override object Clone()
    {
        return new TimeSeriesVisualizationDataSpec(this);
    }
    
    public override Dictionary<string, object> ToJson()
    {
        var result = new Dictionary<string, object>();
        JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
        JsonUtility.SaveOptionalInt(result, "AdHocFields", this.AdHocFields);
        JsonUtility.SaveInt(result, "FormatVersion", this.FormatVersion);
        JsonUtility.SaveContainer(result, "AdHocExpandedElements", this.AdHocExpandedElements);
        JsonUtility.SaveContainer(result, "Rows", this.Rows);
        JsonUtility.SaveJsonObject(result, "Category", this.Category);
        JsonUtility.SaveContainer(result, "Values", this.Values);
        return result;
    }
    
	
    public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
    {
        CPList result = new CPList();
        // The label section doubles as the date axis: its identifier stays LabelSection, while
        // both localization keys point at DateSection.
        VisualizationEditorSectionInfo dateSectionInfo = new VisualizationEditorSectionInfo(
            VisualizationDataSpec.LabelSection, 1, false, false, true, true, dataSpec.IsXmla);
        dateSectionInfo.SectionLocalizationKey = VisualizationDataSpec.DateSection;
        dateSectionInfo.PlaceholderLocalizationKey = VisualizationDataSpec.DateSection;
        result.Add(dateSectionInfo);
        // Sections are added in this order: date, then values, then category.
        result.Add(new VisualizationEditorSectionInfo(
            VisualizationDataSpec.ValuesSection, -1, true, false, false, false, dataSpec.IsXmla));
        result.Add(new VisualizationEditorSectionInfo(
            VisualizationDataSpec.CategorySection, 1, false, false, false, true, dataSpec.IsXmla));
        return result;
    }

    /// <summary>
    /// Post-processing runs only when the base loader produced exactly one label, which matches the
    /// limit of one.
    /// </summary>
    protected override CPList LoadFromColumns(CPList columns)
    {
        CPList result = base.LoadFromColumns(columns);
        if (Labels.Count == 1)
        {
            DimensionColumnSpec label = Labels[0];
            // Looks for a dimension column with the same identifier and type whose date
            // aggregation is at least as deep as the type's first level.
            DimensionColumnSpec deepestDateAggregatedColumn = GetDeepestDateAggregation(columns, label.Identifier, label.Type);
            if (deepestDateAggregatedColumn == null)
            {
                BaseColumnSpec first = GetFirstColumnWithIdentifier(columns, label.Identifier);
                // With no such column, a label whose first matching column is tabular gets the
                // last, deepest aggregation for its type; other labels are left unchanged.
                if (first != null && first is TabularColumnSpec)
                {
                    label.DateAggregation = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetLastDateAggregation(label.Type);
                }
            }
            // The replacement is the column object found in the list, not the original label, so
            // it carries that column's date aggregation.
            if (deepestDateAggregatedColumn != null)
            {
                // the dimension needs to be the last one
                Labels.RemoveAt(0);
                Labels.Add(deepestDateAggregatedColumn);
            }
        }
        return result;
    }
    
    /// <summary>
    /// Performs a linear scan with ordinal string equality and returns the first match. Returns
    /// null for an empty list or when nothing matches. Each element is cast to BaseColumnSpec, so
    /// an element of another type throws InvalidCastException.
    /// </summary>
    protected static BaseColumnSpec GetFirstColumnWithIdentifier(CPList columns, string identifier)
    {
        int count = columns.Count;
        for (int i = 0; i < count; i++)
        {
            BaseColumnSpec column = (BaseColumnSpec)columns[i];
            if (column.Identifier == identifier)
            {
                return column;
            }
        }
        return null;
    }
    
    /// <summary>
    /// The threshold starts at the type's first date aggregation. A matching dimension column
    /// replaces the result when its aggregation equals the threshold or is deeper, and then raises
    /// the threshold to its level. Example: matching columns at the first level, then at a deeper
    /// level L, then again at L. The result moves to the first column, then to the second, then to
    /// the third, because ties go to the later column. Non-dimension columns are ignored.
    /// </summary>
    private static DimensionColumnSpec GetDeepestDateAggregation(CPList columns, string identifier, DashboardDataType type)
    {
        int count = columns.Count;
        DimensionColumnSpec result = null;
        DashboardDateAggregationType bestDateAgg = Infragistics.ReportPlus.DataLayer.DashboardModelUtils.GetFirstDateAggregation(type);
        for (int i = 0; i < count; i++)
        {
            BaseColumnSpec bcs = (BaseColumnSpec)columns[i];
            if (bcs is DimensionColumnSpec && bcs.Identifier == identifier)
            {
                DimensionColumnSpec dcs = (DimensionColumnSpec)bcs;
                if (dcs.DateAggregation == bestDateAgg || Infragistics.ReportPlus.DataLayer.DashboardModelUtils.IsDateLevelDepthGreater(dcs.DateAggregation, bestDateAgg))
                {
                    result = dcs;
                    bestDateAgg = dcs.DateAggregation;
                }
            }
        }
        return result;
    }
    
    /// <summary>
    /// One label, since the chart's date axis takes a single dimension.
    /// </summary>
    protected override int LabelSectionLimit
    {
        get
        {
            return 1;
        }

    }
    
    protected override bool IsDateOnlySection(string section)
    {
        // Adds the label section to whatever sections the base class already treats as date-only.
        return section == VisualizationDataSpec.LabelSection || base.IsDateOnlySection(section);
    }
    
    /// <summary>
    /// Only date-summarized dimensions placed in the label section are changed: Time-typed columns
    /// get Hour and every other type gets Day. Columns in other sections, and other column kinds,
    /// keep their current aggregation.
    /// </summary>
    public override void SetDefaultDateAggregation(BaseColumnSpec column, string section)
    {
        if (section == VisualizationDataSpec.LabelSection)
        {
			if (column is DimensionColumnSpec)
			{
				DimensionColumnSpec dcs = (DimensionColumnSpec)column;
				if (dcs.SummarizationField is SummarizationDateField)
				{
		            ((SummarizationDateField)dcs.SummarizationField).DateAggregationType = dcs.Type == DashboardDataType.Time ? DashboardDateAggregationType.Hour : DashboardDateAggregationType.Day;
				}
			}
		}
    }
    
}

 }
