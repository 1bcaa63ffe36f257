/*
 * Describes one XMLA measure as shown on a dashboard. It covers the measure's identity and
 * captions, a calculated-measure expression, formatting and conditional formatting, sorting, field
 * metadata, a typed property bag and an axis title. A measure can be built with defaults,
 * deep-copied for Clone, or loaded from a JSON map, and ToJson writes the same keys the JSON
 * constructor reads. DisplayCaption chooses which of three caption sources to show. ListFromJson
 * builds measures from a CPList of maps, keeping their order.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;












namespace Infragistics.ReportPlus.DashboardModel
{
    public class XmlaMeasure : IDashboardModelObject, IJSONSerializable
    {
        public bool IsHidden { get; set; }

        public string UniqueName { get; set; }

        public string Caption { get; set; }

        public string DisplayFolder { get; set; }

        public string MeasureGroupName { get; set; }

        public string UserCaption { get; set; }

        public bool IsCalculated { get; set; }

        public string Expression { get; set; }

        public FormattingSpec Formatting { get; set; }

        public ConditionalFormattingSpec ConditionalFormatting { get; set; }

        public string Description { get; set; }

        public DashboardSortingType Sorting { get; set; }

        public FieldMetadata Metadata { get; set; }

        public NativeTypedDictionary Properties { get; set; }

        public string AxisTitle { get; set; }

        #region constructor

        /// <summary>
        /// A new measure starts with an empty property bag instead of null, and with no sorting.
        /// </summary>
        public XmlaMeasure()
        {
            this.Properties = new NativeTypedDictionary();

            // set the defaults
            this.Sorting = DashboardSortingType.None;
        }
        
        public XmlaMeasure(XmlaMeasure other)
        {
            IsHidden = other.IsHidden;
            UniqueName = other.UniqueName;
            Caption = other.Caption;
            DisplayFolder = other.DisplayFolder;
            MeasureGroupName = other.MeasureGroupName;
            UserCaption = other.UserCaption;
            IsCalculated = other.IsCalculated;
            Expression = other.Expression;
            // Formatting, ConditionalFormatting, Metadata and the Properties dictionary are cloned
            // through CloneUtils so the copy does not share them with the source. The remaining
            // members are strings, bools or enums and are assigned directly.
            Formatting = (FormattingSpec)CloneUtils.CloneObject(other.Formatting);
            ConditionalFormatting = (ConditionalFormattingSpec)CloneUtils.CloneObject(other.ConditionalFormatting);
            Description = other.Description;
            Sorting = other.Sorting;
            Metadata = (FieldMetadata)CloneUtils.CloneObject(other.Metadata);
            Properties = CloneUtils.CloneDictionary(other.Properties);
            AxisTitle = other.AxisTitle;
        }

        /// <summary>
        /// The caption is computed each time it is read and is not stored.
        /// </summary>
        public string DisplayCaption { get => this.GetDisplayCaption(); }

        /// <summary>
        /// Priority: UserCaption > Metadata caption > Caption
        /// </summary>
        /// <returns></returns>
        private string GetDisplayCaption()
        {
            // For example, if UserCaption is blank and Metadata.Label is "Revenue", this returns
            // "Revenue". If Metadata is null or its label is also blank, it returns Caption, even
            // when Caption is null.
            if (!CPStringUtility.IsBlank(this.UserCaption))
            {
                return this.UserCaption;
            }
            if (this.Metadata != null && !CPStringUtility.IsBlank(this.Metadata.Label))
            {
                return this.Metadata.Label;
            }
            return this.Caption;
        }
        #endregion

        #region FromJson
        /// <summary>
        /// This constructor does not run the default constructor. Properties therefore comes only
        /// from LoadTypedDictionary, and Sorting only from the stored string.
        /// </summary>
        public XmlaMeasure(IReadOnlyDictionary<string, object> json)
        {
            IsHidden = JsonUtility.LoadBool(json, "IsHidden");
            UniqueName = JsonUtility.LoadString(json, "UniqueName");
            Caption = JsonUtility.LoadString(json, "Caption");
            DisplayFolder = JsonUtility.LoadString(json, "DisplayFolder");
            MeasureGroupName = JsonUtility.LoadString(json, "MeasureGroupName");
            UserCaption = JsonUtility.LoadString(json, "UserCaption");
            IsCalculated = JsonUtility.LoadBool(json, "IsCalculated");
            Expression = JsonUtility.LoadString(json, "Expression");

            // Nested objects are built only when their key exists. A missing Formatting,
            // ConditionalFormatting or Metadata key leaves that property null.
            if (JsonUtility.ContainsKey(json, "Formatting"))
            {
                Formatting = FormattingSpec.FromJson(NativeDataLayerUtility.GetJsonObject(json["Formatting"]));
            }

            if (JsonUtility.ContainsKey(json, "ConditionalFormatting"))
            {
                ConditionalFormatting = new ConditionalFormattingSpec(NativeDataLayerUtility.GetJsonObject(json["ConditionalFormatting"]));
            }

            Description = JsonUtility.LoadString(json, "Description");
            
            Sorting = DashboardEnumDeserialization.ReadSortingType(JsonUtility.LoadString(json, "Sorting"));

            if (JsonUtility.ContainsKey(json, "Metadata"))
            {
                Metadata = new FieldMetadata(NativeDataLayerUtility.GetJsonObject(json["Metadata"]));
            }

            Properties = JsonUtility.LoadTypedDictionary(json, "Properties");

            // AxisTitle is read only when its key exists; otherwise it keeps its null default.
            if (JsonUtility.ContainsKey(json, "AxisTitle"))
            {
                AxisTitle = JsonUtility.LoadString(json, "AxisTitle");
            }
        }
        #endregion


        public virtual object Clone()
        {
            return new XmlaMeasure(this);
        }

        #region ToJson
        /// <summary>
        /// Nested objects are written with SaveJsonObject and the property bag with SaveContainer.
        /// DisplayCaption is derived from other values and is not written.
        /// </summary>
        public virtual Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> jsonMap = new Dictionary<string, object>();
            JsonUtility.SaveBool(jsonMap, "IsHidden", IsHidden);
            JsonUtility.SaveObject(jsonMap, "UniqueName", UniqueName);
            JsonUtility.SaveObject(jsonMap, "Caption", Caption);
            JsonUtility.SaveObject(jsonMap, "DisplayFolder", DisplayFolder);
            JsonUtility.SaveObject(jsonMap, "MeasureGroupName", MeasureGroupName);
            JsonUtility.SaveObject(jsonMap, "UserCaption", UserCaption);
            JsonUtility.SaveBool(jsonMap, "IsCalculated", IsCalculated);
            JsonUtility.SaveObject(jsonMap, "Expression", Expression);
            JsonUtility.SaveJsonObject(jsonMap, "Formatting", Formatting);
            JsonUtility.SaveJsonObject(jsonMap, "ConditionalFormatting", ConditionalFormatting);
            JsonUtility.SaveObject(jsonMap, "Description", Description);
            JsonUtility.SaveObject(jsonMap, "Sorting", DashboardEnumSerialization.WriteSortingType(Sorting));
            JsonUtility.SaveJsonObject(jsonMap, "Metadata", Metadata);
            JsonUtility.SaveContainer(jsonMap, "Properties", Properties);
            JsonUtility.SaveObject(jsonMap, "AxisTitle", AxisTitle);

            return jsonMap;
        }

        public static XmlaMeasure FromJson(IReadOnlyDictionary<string, object> json)
        {
            return new XmlaMeasure(json);
        }

        /// <summary>
        /// Each CPList element is cast to Dictionary&lt;string, object&gt;, so an element of
        /// another type throws InvalidCastException. An empty CPList returns an empty list.
        /// </summary>
        public static List<XmlaMeasure> ListFromJson(CPList json)
        {
            List<XmlaMeasure> list = new List<XmlaMeasure>();
            for (int i = 0; i < json.Count; i++)
            {
                list.Add(new XmlaMeasure((Dictionary<string, object>)json[i]));
            }
            return list;
        }

        #endregion
    }
}
