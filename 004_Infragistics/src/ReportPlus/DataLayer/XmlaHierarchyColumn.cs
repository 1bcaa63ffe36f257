/*
 * A table column bound to an XMLA dimension element, which may be a dimension, hierarchy, level or
 * set. It also holds a drill-up flag, a level count and an optional list of hierarchy levels. The
 * element supplies HierarchyName and Sorting, and without one these are null and None. The JSON
 * constructor, the copy constructor and ToJson all handle the same four pieces. On load the
 * element class is chosen by the nested "_type", and on copy the element and the levels list are
 * cloned.
 */
using System;
using System.Collections.Generic;

using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class XmlaHierarchyColumn : TableColumn, IHierarchyColumn
    {
        /* INSTANCE PROPERTIES */
        public XmlaDimensionElement SourceElement { get; set; }
        public bool IsDrillUpEnabled { get; set; }
        public int LevelsCount { get; set; }
        public List<XmlaHierarchyLevel> Levels { get; set; }

        /* CONSTRUCTORS */
        public XmlaHierarchyColumn() {}
        public string HierarchyName => SourceElement != null ? SourceElement.UniqueName : null;
        
        public XmlaHierarchyColumn(IReadOnlyDictionary<string, object> json) : base(json)
        {
            if (JsonUtility.ContainsKey(json, "SourceElement"))
            {
                IReadOnlyDictionary<string, object> elementJson =
                    NativeDataLayerUtility.GetJsonObject(json["SourceElement"]);
                string type = JsonUtility.LoadString(elementJson, "_type");
                // Four "_type" values map to classes. A missing SourceElement key or an
                // unrecognised type leaves the property null rather than failing.
                if (type == "XmlaDimensionType")
                {
                    SourceElement = new XmlaDimension(elementJson);
                }
                else if (type == "XmlaHierarchyType")
                {
                    SourceElement = new XmlaHierarchy(elementJson);
                }
                else if (type == "XmlaHierarchyLevelType")
                {
                    SourceElement = new XmlaHierarchyLevel(elementJson);
                }
                else if (type == "XmlaSetType")
                {
                    SourceElement = new XmlaSet(elementJson);
                }
            }
            
            IsDrillUpEnabled = JsonUtility.LoadBool(json, "IsDrillUpEnabled");
            // LevelsCount is loaded as its own value and is not derived from the Levels list. When
            // "Levels" is absent, Levels stays null whatever LevelsCount holds.
            LevelsCount = JsonUtility.LoadInt(json, "LevelsCount");
            
            if (JsonUtility.ContainsKey(json, "Levels"))
            {
                var jsonList = NativeDataLayerUtility.GetJsonList(json, "Levels");
                // Each entry of the JSON list becomes a new XmlaHierarchyLevel in the same order,
                // with the list's capacity preset to the entry count.
                Levels = new List<XmlaHierarchyLevel>(jsonList.Count);
                for (int i = 0, n = jsonList.Count; i < n; i++)
                {
                    Levels.Add(new XmlaHierarchyLevel(NativeDataLayerUtility.GetJsonObject(jsonList[i])));
                }
            }
        }

        public XmlaHierarchyColumn(XmlaHierarchyColumn other) : base(other)
        {
            if (other.SourceElement != null)
            {
                SourceElement = (XmlaDimensionElement) other.SourceElement.Clone();
            }
            IsDrillUpEnabled = other.IsDrillUpEnabled;
            LevelsCount = other.LevelsCount;
            if (other.Levels != null)
            {
                Levels = DashboardModelUtils.CloneLevelsList(other.Levels);
            }
        }

        public override DashboardSortingType Sorting
        {
            get
            {
                if (SourceElement != null)
                {
                    return SourceElement.Sorting;
                }
                
                return DashboardSortingType.None;
            }
        }
        
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = base.ToJson();
            JsonUtility.SaveJsonObject(json, "SourceElement", SourceElement);
            json["IsDrillUpEnabled"] = IsDrillUpEnabled;
            json["LevelsCount"] = LevelsCount;
            JsonUtility.SaveContainer(json, "Levels", Levels);
            return json;
        }

        internal override TableColumn Clone() => new XmlaHierarchyColumn(this);
    }
}
