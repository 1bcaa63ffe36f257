/*
 * Models one hierarchy of an XMLA dimension. It adds an origin, a description, an optional
 * cardinality, a display folder and the all and default member names to the settings inherited
 * from XmlaDimensionElement. The copy and JSON constructors call the base constructor first and
 * then fill these six values, and Clone goes through the copy constructor. ToJson writes the
 * inherited and own values into one map tagged with the class type name. ListFromJson turns a
 * CPList of maps into hierarchy objects in list order.
 */
using System;
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;











namespace Infragistics.ReportPlus.DashboardModel
{
    public class XmlaHierarchy : XmlaDimensionElement, IDashboardModelObject, IJSONSerializable

    {

        public int Origin { get; set; }

        public string Description { get; set; }

        public Nullable<int> Cardinality { get; set; }

        public string DisplayFolder { get; set; }

        public string AllMember { get; set; }

        public string DefaultMember { get; set; }


        #region constructor
        public XmlaHierarchy()
        {
        }

        /// <summary>
        /// The six added members are strings, ints or a nullable int, so plain assignment copies
        /// them. The inherited members are copied by the base copy constructor.
        /// </summary>
        public XmlaHierarchy(XmlaHierarchy other) : base(other)
        {
            Origin = other.Origin;
            Description = other.Description;
            Cardinality = other.Cardinality;
            DisplayFolder = other.DisplayFolder;
            AllMember = other.AllMember;
            DefaultMember = other.DefaultMember;
        }

        #endregion

        #region FromJson
        /// <summary>
        /// The base constructor reads the shared dimension-element keys, and this body reads the
        /// hierarchy keys. Cardinality is loaded with LoadOptionalInt, which matches its nullable
        /// type, while Origin uses LoadInt.
        /// </summary>
        public XmlaHierarchy(IReadOnlyDictionary<string, object> json) : base(json)
        {

            Origin = JsonUtility.LoadInt(json, "Origin");
            Description = JsonUtility.LoadString(json, "Description");
            Cardinality = JsonUtility.LoadOptionalInt(json, "Cardinality");
            DisplayFolder = JsonUtility.LoadString(json, "DisplayFolder");
            AllMember = JsonUtility.LoadString(json, "AllMember");
            DefaultMember = JsonUtility.LoadString(json, "DefaultMember");
        }
        #endregion

        public override object Clone()
        {
            return new XmlaHierarchy(this);
        }

        #region ToJson
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> jsonMap = new Dictionary<string, object>();
            // The inherited keys are written here directly, not through a base call, after the
            // _type tag. The six hierarchy keys that follow use the same names the JSON
            // constructor reads.
            JsonUtility.SaveObject(jsonMap, "_type", JsonUtility.GetClassTypeName(this));
            JsonUtility.SaveObject(jsonMap, "UniqueName", UniqueName);
            JsonUtility.SaveObject(jsonMap, "Caption", Caption);
            JsonUtility.SaveObject(jsonMap, "UserCaption", UserCaption);
            JsonUtility.SaveObject(jsonMap, "DimensionUniqueName", DimensionUniqueName);
            JsonUtility.SaveObject(jsonMap, "DimensionType", DashboardEnumSerialization.WriteXmlaDimensionEnumType(DimensionType));
            JsonUtility.SaveStringList(jsonMap, "DrillDownElements", DrillDownElements);
            JsonUtility.SaveObject(jsonMap, "Sorting", DashboardEnumSerialization.WriteSortingType(Sorting));
            JsonUtility.SaveBool(jsonMap, "FieldSortingByLabel", FieldSortingByLabel);
            JsonUtility.SaveJsonObject(jsonMap, "XmlaFilter", this.XmlaFilter);
            JsonUtility.SaveInt(jsonMap, "FullyExpandedLevels", FullyExpandedLevels);
            JsonUtility.SaveStringList(jsonMap, "ExpandedItems", ExpandedItems);
            JsonUtility.SaveObject(jsonMap, "DateAggregationType", DashboardEnumSerialization.WriteDateAggregationType(DateAggregationType));
            JsonUtility.SaveInt(jsonMap, "DateFiscalYearStartMonth", DateFiscalYearStartMonth);
            JsonUtility.SaveBool(jsonMap, "NotQueryable", NotQueryable);
            JsonUtility.SaveBool(jsonMap, "NotFilterable", NotFilterable);
            JsonUtility.SaveJsonObject(jsonMap, "Metadata", Metadata);
            JsonUtility.SaveContainer(jsonMap, "DrillDownMembers", DrillDownMembers);
            JsonUtility.SaveContainer(jsonMap, "Properties", Properties);
            JsonUtility.SaveInt(jsonMap, "Origin", Origin);
            JsonUtility.SaveObject(jsonMap, "Description", Description);
            JsonUtility.SaveOptionalInt(jsonMap, "Cardinality", Cardinality);
            JsonUtility.SaveObject(jsonMap, "DisplayFolder", DisplayFolder);
            JsonUtility.SaveObject(jsonMap, "AllMember", AllMember);
            JsonUtility.SaveObject(jsonMap, "DefaultMember", DefaultMember);

            return jsonMap;
        }

        /// <summary>
        /// Each element is cast to Dictionary&lt;string, object&gt;, so an element of any other
        /// type throws InvalidCastException. An empty CPList returns an empty list.
        /// </summary>
        public static List<Infragistics.ReportPlus.DashboardModel.XmlaHierarchy> ListFromJson(CPList json)
        {
            List<Infragistics.ReportPlus.DashboardModel.XmlaHierarchy> list = new List<Infragistics.ReportPlus.DashboardModel.XmlaHierarchy>();
            for (int i = 0; i < json.Count; i++)
            {
                list.Add(new Infragistics.ReportPlus.DashboardModel.XmlaHierarchy((Dictionary<string, object>)json[i]));
            }
            return list;
        }
        #endregion
    }
}
