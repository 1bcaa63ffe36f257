/*
 * Holds one selected field, as a name plus the list of path segments that reach it, with copy and
 * JSON round-trip support. The default constructor starts with an empty path.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class EntitiesQueryField : IDashboardModelObject, IJSONSerializable
	{

		#region Constructors

		public EntitiesQueryField()
		{ 
			this.Path = new List<string>();
		}

		public EntitiesQueryField(EntitiesQueryField other)
		{
			this.Name = other.Name;
			// The path is copied into a new list, so changing the copy's segments leaves the
			// original path unchanged.
			this.Path = CloneListUtils.CloneList(other.Path, new List<string>());
		}

		public EntitiesQueryField(IReadOnlyDictionary<string, object> json)
		{
			this.Name = JsonUtility.LoadString(json, nameof(Name));
			// Path and Name come back from whatever LoadStringList and LoadString return for
			// absent keys.
			this.Path = JsonUtility.LoadStringList(json, nameof(Path));
		}

		public virtual object Clone()
		{
			return new EntitiesQueryField(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			var result = new Dictionary<string, object>();
			JsonUtility.SaveObject(result,nameof(Name), Name);
			JsonUtility.SaveStringList(result,nameof(Path), Path);
			return result;
		}

		public static EntitiesQueryField FromJson(IReadOnlyDictionary<string, object> json)
		{
			return new EntitiesQueryField(json);
		}
		#endregion

		#region Methods

		public string Name { get; set; }

		public List<string> Path { get; set; }
		#endregion
	}
}
