/*
 * A dashboard time filter made of a rule type plus an optional custom date range, layered on the
 * base Filter. It is built with defaults, by copy, or from JSON. ToJson writes the base FilterType
 * and SelectedValues explicitly along with its own fields.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace   Infragistics.ReportPlus.DashboardModel
{

    public   class TimeFilter : Filter, IDashboardModelObject, IJSONSerializable
{
	 public DashboardTimeRuleType RuleType {get; set;}
	/**
	 * Either DateRange or null
	 */
	 public DateRange CustomTimeRange {get; set;}
    /// <summary>
    /// Defaults to the AllTime rule with no custom range.
    /// </summary>
    public  TimeFilter()
        {
        RuleType = DashboardTimeRuleType.AllTime;
        }

    public  TimeFilter(TimeFilter other) : base(other)
        {
        RuleType = other.RuleType;
        // The custom range goes through CloneUtils.CloneObject instead of being assigned directly.
        CustomTimeRange = (DateRange)CloneUtils.CloneObject(other.CustomTimeRange);
        }

    public  TimeFilter(IReadOnlyDictionary<string, object> json) : base(json)
        {
        RuleType = DashboardEnumDeserialization.ReadTimeRuleType(JsonUtility.LoadString(json, "RuleType"));
        // The range is read only when the key exists; otherwise CustomTimeRange keeps its null
        // default.
        if (JsonUtility.ContainsKey(json, "CustomTimeRange"))             CustomTimeRange = new DateRange(NativeDataLayerUtility.GetJsonObject(json["CustomTimeRange"]));
        }

    public virtual object Clone()
    {
        return new TimeFilter(this);
    }
    
    public override Dictionary<string, object> ToJson()
    {
        var result = new Dictionary<string, object>();
        JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
        // The inherited filter type and selected values are written here because no base
        // serializer is called.
        JsonUtility.SaveObject(result, "FilterType", DashboardEnumSerialization.WriteFilterEnumType(FilterType));
        JsonUtility.SaveContainer(result, "SelectedValues", this.SelectedValues);
        JsonUtility.SaveObject(result, "RuleType", DashboardEnumSerialization.WriteTimeRuleType(RuleType));
        JsonUtility.SaveJsonObject(result, "CustomTimeRange", CustomTimeRange);
        return result;
    }
    
}

 }
