/*
 * A post transformation that holds no data of its own. Its constructors only forward to
 * PostTransformation, Clone copies it, and ToJson writes just the "_type" tag.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace   Infragistics.ReportPlus.DashboardModel
{

    public   class TimeSeriesTransformation : PostTransformation, IDashboardModelObject, IJSONSerializable
{
	 
    public  TimeSeriesTransformation()
        {
        }

    public  TimeSeriesTransformation(TimeSeriesTransformation other) : base(other)
        {
        }

    public  TimeSeriesTransformation(IReadOnlyDictionary<string, object> json) : base(json)
        {
        }

    public virtual object Clone()
    {
        return new TimeSeriesTransformation(this);
    }
    
    /// <summary>
    /// With no fields to save, the serialized form is only the type tag.
    /// </summary>
    public override Dictionary<string, object> ToJson()
    {
        var result = new Dictionary<string, object>();
        JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
        return result;
    }
    
}

 }
