/*
 * Represents a numeric rule within an XMLA filter: a rule type and an optional threshold value
 * added on top of XmlaFilterRule, with copy, JSON-map and ToJson paths.
 */
using System;
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;










namespace Infragistics.ReportPlus.DashboardModel
{
    public class XmlaNumberFilterRule : XmlaFilterRule, IDashboardModelObject, IJSONSerializable

    {

        public DashboardNumberRuleType RuleType { get; set; }

        public Nullable<double> Value { get; set; }

        #region constructor
        /// <summary>
        /// A new rule starts with RuleType set to None and a null Value.
        /// </summary>
        public XmlaNumberFilterRule()
        {
            RuleType = Infragistics.ReportPlus.DashboardModel.DashboardNumberRuleType.None;
        }

        public XmlaNumberFilterRule(XmlaNumberFilterRule other) : base(other)
        {
            RuleType = other.RuleType;
            Value = other.Value;
        }

        #endregion

        #region FromJson
        /// <summary>
        /// The base constructor reads its keys first. Value is loaded as an optional double to
        /// match its nullable type.
        /// </summary>
        public XmlaNumberFilterRule(IReadOnlyDictionary<string, object> json) : base(json)
        {

            RuleType = DashboardEnumDeserialization.ReadNumberRuleType(JsonUtility.LoadString(json, "RuleType"));
            Value = JsonUtility.LoadOptionalDouble(json, "Value");
        }
        #endregion


        public virtual object Clone()
        {
            return new XmlaNumberFilterRule(this);
        }

        #region ToJson
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> jsonMap = new Dictionary<string, object>();
            // The map holds the _type tag, RuleType converted to its string form, and Value saved
            // as an optional double.
            JsonUtility.SaveObject(jsonMap, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(jsonMap, "RuleType", DashboardEnumSerialization.WriteNumberRuleType(RuleType));
            JsonUtility.SaveOptionalDouble(jsonMap, "Value", Value);

            return jsonMap;
        }
        #endregion
    }
}
