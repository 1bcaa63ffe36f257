/*
 * Holds a visualization's title and URL on top of the shared VisualizationSettings base. It can be
 * built empty, copied from another instance, or loaded from a JSON dictionary, and ToJson writes
 * the same Title and Url keys that the JSON constructor reads back.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class DIYVisualizationSettings : VisualizationSettings, IDashboardModelObject, IJSONSerializable
	{

		#region Constructors

		public DIYVisualizationSettings()
		{ }

		/// <summary>
		/// The base copy constructor runs first, then the two strings are copied. Strings are
		/// immutable, so the copy shares no mutable state through them.
		/// </summary>
		public DIYVisualizationSettings(DIYVisualizationSettings other):base(other)
		{
			this.Title = other.Title;
			this.Url = other.Url;
		}

		public DIYVisualizationSettings(IReadOnlyDictionary<string, object> json) : base(json)
		{
			this.Title = JsonUtility.LoadString(json, nameof(Title));
			this.Url = JsonUtility.LoadString(json, nameof(Url));
		}

		public virtual object Clone()
		{
			return new DIYVisualizationSettings(this);
		}

		/// <summary>
		/// The result dictionary is built here rather than taken from the base. It holds the
		/// "_type" tag, VisualizationType, Title and Url.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			var result = new Dictionary<string, object>();
			JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(result,nameof(VisualizationType), VisualizationType);
			JsonUtility.SaveObject(result, nameof(Title), Title);
			JsonUtility.SaveObject(result, nameof(Url), Url);
			return result;
		}
		#endregion

		#region Properties

		public string Title { get; set; }

		public string Url { get; set; }

		#endregion
	}
}
