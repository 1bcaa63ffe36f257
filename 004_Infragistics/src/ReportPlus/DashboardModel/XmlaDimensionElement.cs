/*
 * Holds the state shared by cube elements that sit on an axis or act as filters, and builds it in
 * one of three ways: empty, copied from another element, or read from a JSON dictionary. The
 * static FromJson reads the "_type" tag and hands the same dictionary to one of four subclass
 * constructors. It returns null when the tag is missing or unknown. DisplayCaption chooses the
 * user-facing label from three caption sources. Clone and ToJson are left to the subclasses.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Base of the cube elements a widget places on an axis or filters by (dimension, hierarchy,
	/// level, set): names, sorting, filter, drill-down and expansion state, date aggregation.
	/// Subclasses write every value in their own ToJson.
	/// </summary>
	public abstract class XmlaDimensionElement : IDashboardModelObject, IJSONSerializable
	{
		public string UniqueName { get; set; }
		public string Caption { get; set; }
		public string UserCaption { get; set; }
		public string DimensionUniqueName { get; set; }
		public DashboardXmlaDimensionEnumType DimensionType { get; set; }
		public List<string> DrillDownElements { get; set; }
		public List<XmlaMember> DrillDownMembers { get; set; }
		public DashboardSortingType Sorting { get; set; }
		public bool FieldSortingByLabel { get; set; }
		public XmlaFilter XmlaFilter { get; set; }
		public int FullyExpandedLevels { get; set; }
		public List<string> ExpandedItems { get; set; }
		public DashboardDateAggregationType DateAggregationType { get; set; }
		public int DateFiscalYearStartMonth { get; set; }
		public bool NotQueryable { get; set; }
		public bool NotFilterable { get; set; }
		public FieldMetadata Metadata { get; set; }
		public NativeTypedDictionary Properties { get; set; }

		/// <summary>
		/// Only the two string lists start empty; DrillDownMembers, XmlaFilter, Metadata and
		/// Properties stay null until set.
		/// </summary>
		protected XmlaDimensionElement()
		{
			DrillDownElements = new List<string>();
			ExpandedItems = new List<string>();
		}

		/// <summary>
		/// The three lists go through CloneListUtils.CloneList, each with a new target list, and
		/// the filter and metadata go through CloneUtils.CloneObject. Properties is cloned with its
		/// own Clone only when it is not null.
		/// </summary>
		protected XmlaDimensionElement(XmlaDimensionElement other)
		{
			UniqueName = other.UniqueName;
			Caption = other.Caption;
			UserCaption = other.UserCaption;
			DimensionUniqueName = other.DimensionUniqueName;
			DimensionType = other.DimensionType;
			DrillDownElements = CloneListUtils.CloneList(other.DrillDownElements, new List<string>());
			DrillDownMembers = CloneListUtils.CloneList(other.DrillDownMembers, new List<XmlaMember>());
			Sorting = other.Sorting;
			FieldSortingByLabel = other.FieldSortingByLabel;
			XmlaFilter = (XmlaFilter)CloneUtils.CloneObject(other.XmlaFilter);
			FullyExpandedLevels = other.FullyExpandedLevels;
			ExpandedItems = CloneListUtils.CloneList(other.ExpandedItems, new List<string>());
			DateAggregationType = other.DateAggregationType;
			DateFiscalYearStartMonth = other.DateFiscalYearStartMonth;
			NotQueryable = other.NotQueryable;
			NotFilterable = other.NotFilterable;
			Metadata = (FieldMetadata)CloneUtils.CloneObject(other.Metadata);
			Properties = other.Properties != null ? other.Properties.Clone() : null;
		}

		/// <summary>
		/// Reads each field from the key that matches its property name; enum fields arrive as
		/// strings and are mapped through DashboardEnumDeserialization.
		/// </summary>
		protected XmlaDimensionElement(IReadOnlyDictionary<string, object> json)
		{
			UniqueName = JsonUtility.LoadString(json, "UniqueName");
			Caption = JsonUtility.LoadString(json, "Caption");
			UserCaption = JsonUtility.LoadString(json, "UserCaption");
			DimensionUniqueName = JsonUtility.LoadString(json, "DimensionUniqueName");
			DimensionType = DashboardEnumDeserialization.ReadXmlaDimensionEnumType(JsonUtility.LoadString(json, "DimensionType"));
			// The ?? fallback keeps DrillDownElements, and ExpandedItems below, non-null even when
			// the loader returns null.
			DrillDownElements = JsonUtility.LoadStringList(json, "DrillDownElements") ?? new List<string>();
			// DrillDownMembers, XmlaFilter, Metadata and Properties are built only when their key
			// is present and otherwise stay null; each list entry becomes an XmlaMember read from
			// its own JSON object.
			if (JsonUtility.ContainsKey(json, "DrillDownMembers"))
			{
				DrillDownMembers = new List<XmlaMember>();
				CPList list = NativeDataLayerUtility.GetJsonList(json, "DrillDownMembers");
				for (int i = 0; i < list.Count; i++)
				{
					DrillDownMembers.Add(new XmlaMember(NativeDataLayerUtility.GetJsonObject(list[i])));
				}
			}
			Sorting = DashboardEnumDeserialization.ReadSortingType(JsonUtility.LoadString(json, "Sorting"));
			FieldSortingByLabel = JsonUtility.LoadBool(json, "FieldSortingByLabel");
			if (JsonUtility.ContainsKey(json, "XmlaFilter"))
			{
				XmlaFilter = XmlaFilter.FromJson(NativeDataLayerUtility.GetJsonObject(json["XmlaFilter"]));
			}
			FullyExpandedLevels = JsonUtility.LoadInt(json, "FullyExpandedLevels");
			ExpandedItems = JsonUtility.LoadStringList(json, "ExpandedItems") ?? new List<string>();
			DateAggregationType = DashboardEnumDeserialization.ReadDateAggregationType(JsonUtility.LoadString(json, "DateAggregationType"));
			DateFiscalYearStartMonth = JsonUtility.LoadInt(json, "DateFiscalYearStartMonth");
			NotQueryable = JsonUtility.LoadBool(json, "NotQueryable");
			NotFilterable = JsonUtility.LoadBool(json, "NotFilterable");
			if (JsonUtility.ContainsKey(json, "Metadata"))
			{
				Metadata = new FieldMetadata(NativeDataLayerUtility.GetJsonObject(json["Metadata"]));
			}
			if (JsonUtility.ContainsKey(json, "Properties"))
			{
				Properties = JsonUtility.LoadTypedDictionary(json, "Properties");
			}
		}

		/// <summary>
		/// Priority: UserCaption > Metadata caption > Caption
		/// </summary>
		public string DisplayCaption
		{
			// Example: a UserCaption of "Sales" wins outright. With UserCaption blank and
			// Metadata.Label "Revenue" the result is "Revenue". With both blank, or Metadata null,
			// it falls back to Caption, which may itself be null.
			get
			{
				if (!CPStringUtility.IsBlank(UserCaption))
					return UserCaption;
				if (Metadata != null && !CPStringUtility.IsBlank(Metadata.Label))
					return Metadata.Label;
				return Caption;
			}
		}

		public abstract object Clone();

		public abstract Dictionary<string, object> ToJson();

		/// <summary>
		/// Returns null for a missing or unknown "_type".
		/// </summary>
		public static XmlaDimensionElement FromJson(IReadOnlyDictionary<string, object> json)
		{
			// A "_type" value that is not a string makes the cast throw InvalidCastException; a
			// missing key gives null and so reaches the default branch.
			string type = json.ContainsKey("_type") ? (string)json["_type"] : null;
			// Each known tag selects one subclass constructor and hands it the whole dictionary.
			switch (type)
			{
				case "XmlaDimensionType": return new XmlaDimension(json);
				case "XmlaHierarchyType": return new XmlaHierarchy(json);
				case "XmlaHierarchyLevelType": return new XmlaHierarchyLevel(json);
				case "XmlaSetType": return new XmlaSet(json);
				default: return null;
			}
		}
	}
}
