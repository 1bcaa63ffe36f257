/*
 * Holds a list of fields selected from entities and supports copying it and round-tripping it
 * through a JSON dictionary. SelectedFields is a new empty list after the default and JSON
 * constructors.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class EntitiesQuery : IDashboardModelObject, IJSONSerializable
	{
		#region Constructors

		public EntitiesQuery()
		{ 
			this.SelectedFields = new List<EntitiesQueryField>();
		}

		public EntitiesQuery(EntitiesQuery other)
		{
			// CloneListUtils fills a new list from the source list, so adding or removing fields
			// on the copy leaves the original list unchanged.
			this.SelectedFields = CloneListUtils.CloneList(other.SelectedFields, new List<EntitiesQueryField>());
		}

		public EntitiesQuery(IReadOnlyDictionary<string, object> json)
		{
			this.SelectedFields = new List<EntitiesQueryField>();
			// When the key is absent, the list stays empty. Each JSON entry becomes an
			// EntitiesQueryField, and the list keeps the JSON order.
			if (JsonUtility.ContainsKey(json, nameof(SelectedFields)))
			{
				var jsonSelectedFields = NativeDataLayerUtility.GetJsonList(json, nameof(SelectedFields));
				for (int i = 0, count = jsonSelectedFields.Count; i < count; i++)
				{
					this.SelectedFields.Add(new EntitiesQueryField(jsonSelectedFields[i].GetJsonObject()));
				}
			}
		}

		public virtual object Clone()
		{
			return new EntitiesQuery(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			var result = new Dictionary<string, object>();
			JsonUtility.SaveContainer(result,nameof(SelectedFields), SelectedFields);
			return result;
		}

		public static EntitiesQuery FromJson(IReadOnlyDictionary<string, object> json)
		{
			return new EntitiesQuery(json);
		}
		#endregion

		#region Methods

		public List<EntitiesQueryField> SelectedFields { get; set; }
		#endregion
	}
}
