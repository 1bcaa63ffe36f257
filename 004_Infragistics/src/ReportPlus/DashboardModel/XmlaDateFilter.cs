/*
 * Extends the XMLA filter with a date rule: a rule type, an optional custom rule, an optional
 * custom date range and an include-today flag. Each filter can be copied through Clone and saved
 * to or loaded from a string-keyed dictionary. A new instance and the JSON constructor both
 * default IncludeToday to true. A new instance also starts with RuleType set to AllTime.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;


namespace Infragistics.ReportPlus.DashboardModel
{
    public class XmlaDateFilter : Filter, IDashboardModelObject, IJSONSerializable, IDateRangeSpec
    {
        #region Properties

        public DashboardDateRuleType RuleType { get; set; }
        public DateRule CustomRule { get; set; }        
        public DateRange CustomDateRange { get; set; }

        public bool IncludeToday { get; set; }

        #endregion
        
        #region Constructors


        public XmlaDateFilter()
        {
            this.RuleType = DashboardDateRuleType.AllTime;
            this.IncludeToday = true;
        }

        public XmlaDateFilter(XmlaDateFilter other)
            : base(other)
        {
            this.RuleType = other.RuleType;
            // The custom rule and range go through CloneUtils.CloneObject, so the copy holds its
            // own objects, not the source's references.
            this.CustomRule = (DateRule)CloneUtils.CloneObject(other.CustomRule);
            this.CustomDateRange = (DateRange)CloneUtils.CloneObject(other.CustomDateRange);
            this.IncludeToday = other.IncludeToday;
        }

        /// <summary>
        /// IJSONSerializable constructor
        /// </summary>
        /// <param name="json"></param>
        public XmlaDateFilter(IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            this.RuleType = DashboardEnumDeserialization.ReadDateRuleType(JsonUtility.LoadString(json, "RuleType"));
            // CustomRule and CustomDateRange are built only when their keys exist and otherwise
            // stay null.
            if(JsonUtility.ContainsKey(json, "CustomRule"))
            {
                this.CustomRule = new DateRule(NativeDataLayerUtility.GetJsonObject(json["CustomRule"]));
            }
            if (JsonUtility.ContainsKey(json, "CustomDateRange"))
            {
                this.CustomDateRange = new DateRange(NativeDataLayerUtility.GetJsonObject(json["CustomDateRange"]));
            }
            // The true argument is the fallback value, so older data without this key still
            // includes today.
            this.IncludeToday = JsonUtility.LoadBool(json, "IncludeToday", true);
                
        }

        /// <summary>
        /// Copys the object
        /// </summary>
        /// <returns></returns>
        public virtual Object Clone()
        {
            return new XmlaDateFilter(this);
        }

        #endregion // Constructors

        #region ToJson method

        /// <summary>
        /// Returns a dictionary describing the state of the object.
        /// </summary>
        /// <returns>A dictionary with string keys and java-serializable values.</returns>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            // FilterType and SelectedValues come from the base filter but are written here
            // directly rather than through the base method.
            JsonUtility.SaveObject(json, "FilterType", DashboardEnumSerialization.WriteFilterEnumType(this.FilterType));
            JsonUtility.SaveContainer(json, "SelectedValues", this.SelectedValues);
            JsonUtility.SaveObject(json, "RuleType", DashboardEnumSerialization.WriteDateRuleType(this.RuleType));
            JsonUtility.SaveJsonObject(json, "CustomRule", this.CustomRule);
            JsonUtility.SaveJsonObject(json, "CustomDateRange", this.CustomDateRange);
            JsonUtility.SaveBool(json, "IncludeToday", this.IncludeToday);

            return json;
        }

        #endregion

    }
}
