/*
 * Models one level of an XMLA hierarchy. It adds the owning hierarchy's unique name, a level
 * number and a cardinality to the values inherited from XmlaDimensionElement. The copy and JSON
 * constructors call the base constructor before setting these three values, and Clone uses the
 * copy constructor. ToJson writes inherited and own values into one type-tagged map, and
 * ListFromJson converts a CPList of maps in order.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;











namespace Infragistics.ReportPlus.DashboardModel
{
    public class XmlaHierarchyLevel : XmlaDimensionElement, IDashboardModelObject, IJSONSerializable
    {
        public string HierarchyUniqueName { get; set; }

        /// <summary>
        /// LevelNumber and Cardinality are plain ints here. Unlike the nullable Cardinality on
        /// XmlaHierarchy, they always hold a number, which is 0 for an instance built with the
        /// empty constructor.
        /// </summary>
        public int LevelNumber { get; set; }

        public int Cardinality { get; set; }

        #region constructor
        public XmlaHierarchyLevel()
        {
        }

        public XmlaHierarchyLevel(XmlaHierarchyLevel other) : base(other)
        {
            HierarchyUniqueName = other.HierarchyUniqueName;
            LevelNumber = other.LevelNumber;
            Cardinality = other.Cardinality;
        }

        #endregion

        #region FromJson
        /// <summary>
        /// The base constructor reads the shared keys before this body reads the three level keys.
        /// LevelNumber and Cardinality are loaded with LoadInt, not an optional loader, to match
        /// their non-nullable type.
        /// </summary>
        public XmlaHierarchyLevel(IReadOnlyDictionary<string, object> json) : base(json)
        {

            HierarchyUniqueName = JsonUtility.LoadString(json, "HierarchyUniqueName");
            LevelNumber = JsonUtility.LoadInt(json, "LevelNumber");
            Cardinality = JsonUtility.LoadInt(json, "Cardinality");
        }
        #endregion


        public override object Clone()
        {
            return new XmlaHierarchyLevel(this);
        }

        #region ToJson
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> jsonMap = new Dictionary<string, object>();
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
            // The three level-specific keys are written after the inherited ones, using the same
            // names the JSON constructor reads.
            JsonUtility.SaveObject(jsonMap, "HierarchyUniqueName", HierarchyUniqueName);
            JsonUtility.SaveInt(jsonMap, "LevelNumber", LevelNumber);
            JsonUtility.SaveInt(jsonMap, "Cardinality", Cardinality);

            return jsonMap;
        }

        /// <summary>
        /// Every CPList entry must be a Dictionary&lt;string, object&gt;, otherwise the cast throws
        /// InvalidCastException. The result keeps the CPList index order, and an empty CPList gives
        /// an empty list.
        /// </summary>
        public static List<Infragistics.ReportPlus.DashboardModel.XmlaHierarchyLevel> ListFromJson(CPList json)
        {
            List<Infragistics.ReportPlus.DashboardModel.XmlaHierarchyLevel> list = new List<Infragistics.ReportPlus.DashboardModel.XmlaHierarchyLevel>();
            for (int i = 0; i < json.Count; i++)
            {
                list.Add(new Infragistics.ReportPlus.DashboardModel.XmlaHierarchyLevel((Dictionary<string, object>)json[i]));
            }
            return list;
        }
        #endregion
    }
}
