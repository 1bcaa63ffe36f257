/*
 * The treemap data layout, which inherits the single-value-with-labels behavior. It changes the
 * editor sections only for XMLA sources and otherwise uses the base sections. ToJson writes the ad
 * hoc settings, format version, rows and the single Value container.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace   Infragistics.ReportPlus.DashboardModel
{

    public   class TreeMapVisualizationDataSpec : SingleValueLabelsVisualizationDataSpec, IDashboardModelObject, IJSONSerializable
{
	 
    public  TreeMapVisualizationDataSpec()
        {
        }
/**
 * Copy constructor
 */
    public  TreeMapVisualizationDataSpec(TreeMapVisualizationDataSpec other) : base(other)
        {
        }

    public  TreeMapVisualizationDataSpec(IReadOnlyDictionary<string, object> json) : base(json)
        {
        }

    public override object Clone()
    {
        return new TreeMapVisualizationDataSpec(this);
    }
    
    /// <summary>
    /// No base serializer is called, so every inherited field meant to persist has to be listed
    /// here.
    /// </summary>
    public override Dictionary<string, object> ToJson()
    {
        var result = new Dictionary<string, object>();
        JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
        JsonUtility.SaveOptionalInt(result, "AdHocFields", this.AdHocFields);
        JsonUtility.SaveInt(result, "FormatVersion", this.FormatVersion);
        JsonUtility.SaveContainer(result, "AdHocExpandedElements", this.AdHocExpandedElements);
        JsonUtility.SaveContainer(result, "Rows", this.Rows);
        JsonUtility.SaveContainer(result, "Value", this.Value);
        return result;
    }

	
    /// <summary>
    /// XMLA sources get a label section that allows two entries and passes through the source's
    /// tabular flag, followed by a single-value section; all other sources use the inherited
    /// layout.
    /// </summary>
    public override CPList GetSections(DataSpec dataSpec, VisualizationSettings settings)
    {
        if (dataSpec.IsXmla)
        {
            CPList result = new CPList();
            result.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.LabelSection, 2, false, dataSpec.IsTabular, false, true, dataSpec.IsXmla));
            result.Add(new VisualizationEditorSectionInfo(VisualizationDataSpec.SingleValueSection, 1, true, false, false, false, dataSpec.IsXmla));
            return result;
        }

        return base.GetSections(dataSpec, settings);
    }
}

 }
