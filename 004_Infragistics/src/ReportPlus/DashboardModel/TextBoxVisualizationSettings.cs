/*
 * Visualization settings for a text box that add no state of their own. Every constructor defers
 * to VisualizationSettings, Clone uses the copy constructor, and ToJson writes only the type tag
 * and the inherited VisualizationType.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace   Infragistics.ReportPlus.DashboardModel
{

    public   class TextBoxVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
{
	 
    public  TextBoxVisualizationSettings()
        {
        }

    public  TextBoxVisualizationSettings(TextBoxVisualizationSettings other) : base(other)
        {
        }

    public  TextBoxVisualizationSettings(IReadOnlyDictionary<string, object> json) : base(json)
        {
        }

    public virtual object Clone()
    {
        return new TextBoxVisualizationSettings(this);
    }
    
    /// <summary>
    /// The inherited VisualizationType is the only data written besides "_type", so any field added
    /// later must also be added here to be saved.
    /// </summary>
    public override Dictionary<string, object> ToJson()
    {
        var result = new Dictionary<string, object>();
        JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
        JsonUtility.SaveObject(result, "VisualizationType", VisualizationType);
        return result;
    }
    
}

 }
