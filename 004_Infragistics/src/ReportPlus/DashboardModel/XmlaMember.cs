/*
 * Holds an XMLA member's unique name and caption. The copy constructor, the JSON constructor and
 * ToJson all use the same two keys, so a saved map rebuilds a member with the same values through
 * FromJson.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;






namespace Infragistics.ReportPlus.DashboardModel
{
    public class XmlaMember : IDashboardModelObject, IJSONSerializable
    {

        public string UniqueName { get; set; }

        public string Caption { get; set; }

        #region constructor
        public XmlaMember()
        {
        }

        /// <summary>
        /// Both values are strings, so assigning them one by one gives an independent copy. A null
        /// source throws NullReferenceException.
        /// </summary>
        public XmlaMember(XmlaMember other)
        {
            UniqueName = other.UniqueName;
            Caption = other.Caption;
        }

        #endregion

        #region FromJson
        public XmlaMember(IReadOnlyDictionary<string, object> json)
        {

            UniqueName = JsonUtility.LoadString(json, "UniqueName");
            Caption = JsonUtility.LoadString(json, "Caption");
        }
        #endregion


        public virtual object Clone()
        {
            return new XmlaMember(this);
        }

        #region ToJson
        public virtual Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> jsonMap = new Dictionary<string, object>();
            JsonUtility.SaveObject(jsonMap, "UniqueName", UniqueName);
            JsonUtility.SaveObject(jsonMap, "Caption", Caption);

            return jsonMap;
        }

        public static XmlaMember FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new XmlaMember(json);
        }
        #endregion
    }
}
