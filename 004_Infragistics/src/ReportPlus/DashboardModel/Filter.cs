using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Base of the field filters: how the filter applies (FilterType) and the values picked by
	/// hand. FromJson picks the subclass from the "_type" tag.
	/// </summary>
	public abstract class Filter : IDashboardModelObject, IJSONSerializable
	{
		public DashboardFilterEnumType FilterType { get; set; }

		public List<FilterValue> SelectedValues { get; set; }

		/// <summary>
		/// Set on filters that the data layer adds itself (ad hoc hierarchies), as opposed to
		/// the filters of the dashboard; not saved.
		/// </summary>
		public bool IsAdHocFilter { get; set; }

		protected Filter()
		{
			FilterType = DashboardFilterEnumType.AllValues;
			SelectedValues = new List<FilterValue>();
		}

		protected Filter(Filter other)
		{
			FilterType = other.FilterType;
			IsAdHocFilter = other.IsAdHocFilter;
			SelectedValues = CloneListUtils.CloneList(other.SelectedValues, new List<FilterValue>());
		}

		protected Filter(IReadOnlyDictionary<string, object> json)
		{
			FilterType = DashboardEnumDeserialization.ReadFilterEnumType(JsonUtility.LoadString(json, "FilterType"));
			SelectedValues = new List<FilterValue>();
			if (JsonUtility.ContainsKey(json, "SelectedValues"))
			{
				CPList list = NativeDataLayerUtility.GetJsonList(json, "SelectedValues");
				for (int i = 0; i < list.Count; i++)
				{
					SelectedValues.Add(FilterValue.FromJson(NativeDataLayerUtility.GetJsonObject(list[i])));
				}
			}
		}

		public abstract Dictionary<string, object> ToJson();

		object IDashboardModelObject.Clone()
		{
			return CloneFilter();
		}

		private object CloneFilter()
		{
			// Each subclass declares its own public Clone.
			return GetType().GetMethod("Clone", System.Type.EmptyTypes).Invoke(this, null);
		}

		/// <summary>
		/// Returns null for a missing or unknown "_type".
		/// </summary>
		public static Filter FromJson(IReadOnlyDictionary<string, object> json)
		{
			string type = json.ContainsKey("_type") ? (string)json["_type"] : null;
			switch (type)
			{
				case "StringFilterType": return new StringFilter(json);
				case "NumberFilterType": return new NumberFilter(json);
				case "DateTimeFilterType": return new DateTimeFilter(json);
				case "TimeFilterType": return new TimeFilter(json);
				case "XmlaRegularFilterType": return new XmlaRegularFilter(json);
				case "XmlaDateFilterType": return new XmlaDateFilter(json);
				default: return null;
			}
		}
	}
}
