/*
 * Holds one filter applied to an XMLA element: a Filter object plus the target's unique name, data
 * type, element type and a dynamic flag. An instance is built with defaults, copied from another
 * instance for Clone, or rebuilt from a JSON dictionary. ToJson writes the same five keys that the
 * JSON constructor reads, so a saved map can be turned back into a filter with the same values
 * through FromJson.
 */
using System;
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;










namespace Infragistics.ReportPlus.DashboardModel
{
    public class XmlaFilter : IDashboardModelObject, IJSONSerializable
    {
        public Filter Filter { get; set; }

        public string UniqueName { get; set; }

        public DashboardDataType DataType { get; set; }

        public DashboardXmlaElementType ElementType { get; set; }

        public bool IsDynamic { get; set; }

        #region constructor

        /// <summary>
        /// Only this constructor sets defaults: String data type and Dimension element type. Filter
        /// and UniqueName stay null and IsDynamic stays false.
        /// </summary>
        public XmlaFilter()
        {
            DataType = Infragistics.ReportPlus.DashboardModel.DashboardDataType.String;
            ElementType = DashboardXmlaElementType.Dimension;
        }

        public XmlaFilter(XmlaFilter other)
        {
            // The Filter is copied through CloneUtils.CloneObject so the clone does not share it
            // with the source. The other members are enums, bools or strings and are assigned
            // directly. A null source throws NullReferenceException on the first member access.
            this.Filter = (Filter)CloneUtils.CloneObject(other.Filter);
            UniqueName = other.UniqueName;
            DataType = other.DataType;
            ElementType = other.ElementType;
            IsDynamic = other.IsDynamic;
        }
        #endregion

        #region FromJson
        public XmlaFilter(IReadOnlyDictionary<string, object> json)
        {

            // Filter is read only when the key exists; otherwise it stays null. The enum keys are
            // stored as strings and converted back by DashboardEnumDeserialization.
            if (JsonUtility.ContainsKey(json, "Filter"))
            {
                this.Filter = Infragistics.ReportPlus.DashboardModel.Filter.FromJson(NativeDataLayerUtility.GetJsonObject(json["Filter"]));
            }
            UniqueName = JsonUtility.LoadString(json, "UniqueName");
            DataType = DashboardEnumDeserialization.ReadDataType(JsonUtility.LoadString(json, "DataType"));
            ElementType = DashboardEnumDeserialization.ReadXmlaElementType(JsonUtility.LoadString(json, "ElementType"));
            IsDynamic = JsonUtility.LoadBool(json, "IsDynamic");
        }
        #endregion


        public virtual object Clone()
        {
            return new XmlaFilter(this);
        }

        #region ToJson
        public virtual Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> jsonMap = new Dictionary<string, object>();
            JsonUtility.SaveJsonObject(jsonMap, "Filter", this.Filter);
            JsonUtility.SaveObject(jsonMap, "UniqueName", UniqueName);
            JsonUtility.SaveObject(jsonMap, "DataType", DashboardEnumSerialization.WriteDataType(DataType));
            JsonUtility.SaveObject(jsonMap, "ElementType", DashboardEnumSerialization.WriteXmlaElementType(ElementType));
            JsonUtility.SaveBool(jsonMap, "IsDynamic", IsDynamic);
            return jsonMap;
        }

        public static XmlaFilter FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new XmlaFilter(json);
        }
        #endregion
    }
}
