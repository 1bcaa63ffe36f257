/*
 * Describes one section of the visualization editor: its size bounds, localization keys and which
 * field types it accepts, with IsTypeSupported deciding acceptance from the flags.
 */
namespace Infragistics.ReportPlus.DashboardModel{public class VisualizationEditorSectionInfo{public int MinSize{ get; set;}
public int MaxSize{ get; private set;}
public string SectionId{ get; private set;}
public bool NumericAggregationAllowed{ get; private set;}
public bool DateAggregationAllowed{ get; private set;}
public bool HierarchyAllowed{ get; private set;}
public bool IsDateOnly{ get; private set;}
public bool IsXmla{ get; private set;}
public string SectionLocalizationKey{ get; set;}
public bool IsStringOnly{ get; set;}
public bool IsNumericOnly{ get; set;}
public string PlaceholderLocalizationKey{ get; set;}
public bool ShowSectionHeader{ get; set;}
public CPList SectionTypes{ get; set;}
/// <summary>
/// MinSize starts at 0, the localization key starts as the section id and the header is shown. The
/// flags passed here have private setters, so only this class can change them.
/// </summary>
public VisualizationEditorSectionInfo(string section,int sizeLimit,bool numeric,bool hierarchy,bool dateOnly,bool dateAggregation,bool xmla){this.MinSize=0;this.SectionId=section;this.MaxSize=sizeLimit;this.NumericAggregationAllowed=numeric;this.HierarchyAllowed=hierarchy;this.IsDateOnly=dateOnly;this.IsXmla=xmla;this.DateAggregationAllowed=dateAggregation;this.SectionLocalizationKey=section;this.ShowSectionHeader=true;}
/// <summary>
/// The first set flag in this order decides. An XMLA section with numeric aggregation accepts only
/// Number, and without it accepts every other type, ignoring the date-only, string-only and
/// numeric-only flags. With no flag set, any type passes.
/// </summary>
public bool IsTypeSupported(DashboardDataType fieldType){if(IsXmla){return NumericAggregationAllowed?fieldType==DashboardDataType.Number:fieldType!=DashboardDataType.Number;}if(IsDateOnly){return fieldType==DashboardDataType.Date||fieldType==DashboardDataType.Time||fieldType==DashboardDataType.DateTime;}if(IsStringOnly){return fieldType==DashboardDataType.String;}if(IsNumericOnly){return fieldType==DashboardDataType.Number;}return true;}}}
