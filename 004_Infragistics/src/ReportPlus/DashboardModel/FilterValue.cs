/*
 * Holds one selectable filter value, a display name and an untyped value, with a subclass that
 * adds a hierarchy level and the path of ancestor values. FromJson is the entry point for reading:
 * it builds the subclass only when "_type" is "HierarchicalFilterValue", the tag that the
 * subclass's ToJson writes. The base ToJson writes no tag, so each kind reads back as itself. Path
 * entries are read through the same FromJson, so a path may mix both kinds.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// One value of a filter: the display name and the value itself (string, number, date or
	/// bool). Dates are stored as the tagged date object in JSON.
	/// </summary>
	public class FilterValue : IDashboardModelObject, IJSONSerializable
	{
		public string Name { get; set; }

		public object Value { get; set; }

		public FilterValue()
		{
		}

		public FilterValue(string name, object value)
		{
			Name = name;
			Value = value;
		}

		/// <summary>
		/// Value is assigned, not cloned, so both instances refer to the same object.
		/// </summary>
		public FilterValue(FilterValue other)
		{
			Name = other.Name;
			Value = other.Value;
		}

		public FilterValue(IReadOnlyDictionary<string, object> json)
		{
			Name = JsonUtility.LoadString(json, "Name");
			Value = JsonUtility.LoadObject(json, "Value");
		}

		public static FilterValue FromJson(IReadOnlyDictionary<string, object> json)
		{
			if (JsonUtility.ContainsKey(json, "_type") && JsonUtility.LoadString(json, "_type") == "HierarchicalFilterValue")
			{
				return new HierarchicalFilterValue(json);
			}
			return new FilterValue(json);
		}

		public virtual object Clone()
		{
			return new FilterValue(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "Name", Name);
			JsonUtility.SaveObject(json, "Value", Value);
			return json;
		}

		/// <summary>
		/// Returns Name, which is null when the value was built without one.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// A filter value of a hierarchy level, with the level name and the path of ancestor values.
	/// </summary>
	public class HierarchicalFilterValue : FilterValue
	{
		public string LevelName { get; set; }

		public List<FilterValue> Path { get; set; }

		public HierarchicalFilterValue()
		{
		}

		/// <summary>
		/// Keeps the difference between a null Path and an empty one; only a non-null path is
		/// copied into a new list.
		/// </summary>
		public HierarchicalFilterValue(HierarchicalFilterValue other)
			: base(other)
		{
			LevelName = other.LevelName;
			Path = other.Path == null ? null : CloneListUtils.CloneList(other.Path, new List<FilterValue>());
		}

		public HierarchicalFilterValue(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			LevelName = JsonUtility.LoadString(json, "LevelName");
			// A missing "Path" key leaves Path null, while a present but empty list gives an empty
			// Path.
			if (JsonUtility.ContainsKey(json, "Path"))
			{
				Path = new List<FilterValue>();
				CPList list = NativeDataLayerUtility.GetJsonList(json, "Path");
				for (int i = 0; i < list.Count; i++)
				{
					Path.Add(FilterValue.FromJson(NativeDataLayerUtility.GetJsonObject(list[i])));
				}
			}
		}

		public override object Clone()
		{
			return new HierarchicalFilterValue(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			var json = base.ToJson();
			JsonUtility.SaveObject(json, "_type", "HierarchicalFilterValue");
			JsonUtility.SaveObject(json, "LevelName", LevelName);
			JsonUtility.SaveContainer(json, "Path", Path);
			return json;
		}
	}
}
