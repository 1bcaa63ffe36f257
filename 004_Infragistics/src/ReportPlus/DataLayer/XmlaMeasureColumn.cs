/*
 * Defines a table column for one XMLA measure, along with the axis member type. The column also
 * holds the tuple of axis members attached to the measure and a total-column flag. Formatting and
 * conditional formatting come from the measure. JSON load, copy and ToJson each handle the
 * measure, tuple and flag, and the copy clones both the measure and the tuple list. XmlaAxisMember
 * is a plain set of seven properties with a matching JSON constructor, Clone and ToJson.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class XmlaMeasureColumn : TableColumn
    {
        /* INSTANCE PROPERTIES */
        public XmlaMeasure SourceMeasure { get; set; }
        public List<XmlaAxisMember> Tuple { get; set; }
        public bool IsTotalColumn { get; set; }


        /* CONSTRUCTORS */
        public XmlaMeasureColumn() {}

        public XmlaMeasureColumn(IReadOnlyDictionary<string, object> json) : base(json)
        {
            if (JsonUtility.ContainsKey(json, "SourceMeasure"))
            {
                SourceMeasure = new XmlaMeasure(NativeDataLayerUtility.GetJsonObject(json["SourceMeasure"]));
            }

            // The tuple is optional. When present, each JSON entry becomes an XmlaAxisMember in
            // the same order, and when absent Tuple stays null. Unlike PivotMeasureColumn,
            // IsTotalColumn is read whether or not a measure was found.
            if (JsonUtility.ContainsKey(json, "Tuple"))
            {
                var jsonList = NativeDataLayerUtility.GetJsonList(json, "Tuple");
                Tuple = new List<XmlaAxisMember>(jsonList.Count);
                for(int i = 0, n = jsonList.Count; i < n; i++)
                {
                    Tuple.Add(new XmlaAxisMember(NativeDataLayerUtility.GetJsonObject(jsonList[i])));
                }
            }
            IsTotalColumn = JsonUtility.LoadBool(json, "IsTotalColumn");
        }

        public XmlaMeasureColumn(XmlaMeasureColumn other) : base(other)
        {
            if (other.SourceMeasure != null)
            {
                SourceMeasure = (XmlaMeasure) other.SourceMeasure.Clone();
            }

            if (other.Tuple != null)
            {
                Tuple = DashboardModelUtils.CloneAxisMemberList(other.Tuple);
            }
            IsTotalColumn = other.IsTotalColumn;
        }
        
        /// <summary>
        /// Both overrides read through SourceMeasure without a null check, so the measure must be
        /// set before formatting is requested.
        /// </summary>
        public override FormattingSpec Formatting => SourceMeasure.Formatting;
        public override ConditionalFormattingSpec ConditionalFormatting => 
        	SourceMeasure.ConditionalFormatting;

        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> json = base.ToJson();
            JsonUtility.SaveJsonObject(json, "SourceMeasure", SourceMeasure);
            JsonUtility.SaveContainer(json, "Tuple", Tuple);
            JsonUtility.SaveBool(json, "IsTotalColumn", IsTotalColumn);
            return json;
        }

        internal override TableColumn Clone() => new XmlaMeasureColumn(this);
    }

    /// <summary>
    /// One member on an XMLA axis, described by its caption, unique name, hierarchy, Level and
    /// MaxLevel values, child count and a drill-down flag.
    /// </summary>
    public class XmlaAxisMember : IDashboardModelObject, IJSONSerializable
    {
        /* INSTANCE PROPERTIES */
        public string Caption { get; set; }
        public string UniqueName { get; set; }
        public int Level { get; set; }
        public string Hierarchy { get; set; }
        public int MaxLevel { get; set; }
        public int ChildCount { get; set; }

        public bool DrilledDown { get; set; }

        public XmlaAxisMember() { }

        public XmlaAxisMember(IReadOnlyDictionary<string, object> json)
        {
            Caption = JsonUtility.LoadString(json, "Caption");
            UniqueName = JsonUtility.LoadString(json, "UniqueName");
            Level = JsonUtility.LoadInt(json, "Level");
            Hierarchy = JsonUtility.LoadString(json, "Hierarchy");
            MaxLevel = JsonUtility.LoadInt(json, "MaxLevel");
            ChildCount = JsonUtility.LoadInt(json, "ChildCount");
            DrilledDown = JsonUtility.LoadBool(json, "DrilledDown");
        }

        /// <summary>
        /// Every property is a string, int or bool, so this member-by-member copy shares nothing
        /// mutable with the original.
        /// </summary>
        public object Clone() => new XmlaAxisMember()
        {
            Caption = Caption,
            UniqueName = UniqueName,
            Level = Level,
            Hierarchy = Hierarchy,
            MaxLevel = MaxLevel,
            ChildCount = ChildCount,
            DrilledDown = DrilledDown
        };

        public Dictionary<string, object> ToJson()
        {
            // Unlike TableCell.ToJson, no "_type" entry is added here. The seven keys written
            // match those the JSON constructor reads.
            Dictionary<string, object> json = new Dictionary<string, object>();
            JsonUtility.SaveObject(json, "Caption", Caption);
            JsonUtility.SaveObject(json, "UniqueName", UniqueName);
            JsonUtility.SaveInt(json, "Level", Level);
            JsonUtility.SaveObject(json, "Hierarchy", Hierarchy);
            JsonUtility.SaveInt(json, "MaxLevel", MaxLevel);
            JsonUtility.SaveInt(json, "ChildCount", ChildCount);
            JsonUtility.SaveBool(json, "DrilledDown", DrilledDown);
            return json;
        }
    }
}
