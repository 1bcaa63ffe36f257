/*
 * Links a global filter, by its id, to a URL expression. It supports default construction,
 * copying, JSON loading and a static FromJson factory. ToJson writes both strings with no type
 * tag, so the JSON constructor reads back exactly the keys that ToJson writes.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace   Infragistics.ReportPlus.DashboardModel
{

    public   class UrlBinding : IDashboardModelObject, IJSONSerializable
{
	 
		public string GlobalFilterId {get; set;}
		public string UrlExpression {get; set;}
    /// <summary>
    /// Both properties stay null until set or loaded.
    /// </summary>
    public  UrlBinding()
        {
        }

    public  UrlBinding(UrlBinding other)
        {
        GlobalFilterId = other.GlobalFilterId;
        // Strings are immutable, so copying the references is enough for an independent copy.
        UrlExpression = other.UrlExpression;
        }

    public  UrlBinding(IReadOnlyDictionary<string, object> json)
        {
        GlobalFilterId = JsonUtility.LoadString(json, "GlobalFilterId");
        UrlExpression = JsonUtility.LoadString(json, "UrlExpression");
        }

    public virtual object Clone()
    {
        return new UrlBinding(this);
    }
    
    public virtual Dictionary<string, object> ToJson()
    {
        var result = new Dictionary<string, object>();
        JsonUtility.SaveObject(result, "GlobalFilterId", GlobalFilterId);
        JsonUtility.SaveObject(result, "UrlExpression", UrlExpression);
        return result;
    }
    
    public static UrlBinding FromJson(IReadOnlyDictionary<string, object> json)
    {
        return new UrlBinding(json);
    }
    
}

 }
