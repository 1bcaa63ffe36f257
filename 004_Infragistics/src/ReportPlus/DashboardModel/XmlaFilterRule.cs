/*
 * Serves as the abstract base for XMLA filter rules and selects a concrete rule from its "_type"
 * key when loading. Only number and string rule types are recognized, and other values yield null.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;


namespace Infragistics.ReportPlus.DashboardModel
{
    public abstract class XmlaFilterRule : IJSONSerializable
    {
        #region Abstract members

        public abstract Dictionary<string, object> ToJson();

        #endregion

        #region Constructors

        protected XmlaFilterRule() { }

        protected XmlaFilterRule(XmlaFilterRule other) { }
        #endregion // Constructors

        #region IJSONSerializable members

        /// <summary>
        /// IJSONSerializable constructor
        /// </summary>
        /// <param name="json"></param>
        protected XmlaFilterRule(IReadOnlyDictionary<string, object> json)
        {
        }

        public static XmlaFilterRule FromJson(IReadOnlyDictionary<string, object> json)
        {
            // A missing "_type" key gives null and so returns null. A non-string value there
            // throws on the cast.
            string className = json.ContainsKey("_type") ? (string)json["_type"] : null;

            // Type names are matched exactly and case-sensitively, so any other name falls through
            // to null.
            if (className == "XmlaNumberFilterRuleType")
            {
                return new XmlaNumberFilterRule(json);
            }
            if (className == "XmlaStringFilterRuleType")
            {
                return new XmlaStringFilterRule(json);
            }
            return null;
        }

        #endregion
    }
}
