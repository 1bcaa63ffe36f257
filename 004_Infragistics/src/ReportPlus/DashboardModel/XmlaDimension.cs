/*
 * Represents an XMLA dimension element that also records the unique name of its default hierarchy.
 * XmlaDataSpec's filter matching compares against DefaultHierarchy, so a hierarchy filter can
 * reach a dimension with a different name. Objects are copied through Clone, loaded through the
 * dictionary constructor and saved by ToJson. ListFromJson builds a typed list from a raw list.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;


namespace Infragistics.ReportPlus.DashboardModel
{
    public class XmlaDimension : XmlaDimensionElement, IDashboardModelObject, IJSONSerializable
    {
        #region Properties

        public String DefaultHierarchy { get; set; }

        #endregion

        #region Constructors

        public XmlaDimension()
            : base()
        {
        }

        /// <summary>
        /// The base copy constructor copies the inherited fields, and only DefaultHierarchy is
        /// copied here.
        /// </summary>
        public XmlaDimension(XmlaDimension other)
            : base(other)
        {
            this.DefaultHierarchy = other.DefaultHierarchy;
        }

        /// <summary>
        /// IJSONSerializable constructor
        /// </summary>
        /// <param name="json"></param>
        public XmlaDimension(IReadOnlyDictionary<string, object> json) : base(json)
        {
            this.DefaultHierarchy = JsonUtility.LoadString(json, "DefaultHierarchy");
        }
        #endregion // Constructors

        #region IDashboardModelObject members
        /// <summary>
        /// Copys the object
        /// </summary>
        /// <returns></returns>
        public override Object Clone()
        {
            return new XmlaDimension(this);
        }

        #endregion

        #region IJSONSerializable members

        #region ToJson method

        /// <summary>
        /// Returns a dictionary describing the state of the object.
        /// </summary>
        /// <returns>A dictionary with string keys and java-serializable values.</returns>
        public override Dictionary<string, object> ToJson()
        {
            // Writes every inherited field itself, without calling the base method, and then adds
            // DefaultHierarchy. A new field on the base element must also be added here, or a
            // dimension will not save it.
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(json, "UniqueName", this.UniqueName);
            JsonUtility.SaveObject(json, "Caption", this.Caption);
            JsonUtility.SaveObject(json, "UserCaption", this.UserCaption);
            JsonUtility.SaveObject(json, "DimensionUniqueName", this.DimensionUniqueName);
            JsonUtility.SaveObject(json, "DimensionType", DashboardEnumSerialization.WriteXmlaDimensionEnumType(this.DimensionType));
            JsonUtility.SaveStringList(json, "DrillDownElements", this.DrillDownElements);
            JsonUtility.SaveObject(json, "Sorting", DashboardEnumSerialization.WriteSortingType(this.Sorting));
            JsonUtility.SaveBool(json, "FieldSortingByLabel", this.FieldSortingByLabel);
            JsonUtility.SaveJsonObject(json, "XmlaFilter", this.XmlaFilter);
            JsonUtility.SaveInt(json, "FullyExpandedLevels", this.FullyExpandedLevels);
            JsonUtility.SaveStringList(json, "ExpandedItems", this.ExpandedItems);
            JsonUtility.SaveObject(json, "DateAggregationType", DashboardEnumSerialization.WriteDateAggregationType(this.DateAggregationType));
            JsonUtility.SaveInt(json, "DateFiscalYearStartMonth", this.DateFiscalYearStartMonth);
            JsonUtility.SaveBool(json, "NotQueryable", this.NotQueryable);
            JsonUtility.SaveBool(json, "NotFilterable", this.NotFilterable);
            JsonUtility.SaveJsonObject(json, "Metadata", this.Metadata);
            // Container fields are written with SaveContainer. List-of-string fields
            // (DrillDownElements, ExpandedItems) are written with SaveStringList.
            JsonUtility.SaveContainer(json, "DrillDownMembers", this.DrillDownMembers);
            JsonUtility.SaveContainer(json, "Properties", this.Properties);
            JsonUtility.SaveObject(json, "DefaultHierarchy", this.DefaultHierarchy);
            return json;
        }
        /// <summary>
        /// Each entry is cast to Dictionary&lt;string, object&gt;, so an entry of any other type
        /// throws InvalidCastException. An empty list gives an empty result. Every entry becomes an
        /// XmlaDimension whatever its "_type" key says.
        /// </summary>
        public static List<XmlaDimension> ListFromJson(CPList json)
        {
            List<XmlaDimension> result = new List<XmlaDimension>();
            for (int i = 0; i < json.Count; i++)
            {
                result.Add(new XmlaDimension((Dictionary<string, object>)json[i]));
            }
            return result;
        }
        #endregion
        #endregion
    }
}
