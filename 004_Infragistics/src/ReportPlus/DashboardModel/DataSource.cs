/*
 * Concrete data source that adds cloning and JSON output on top of BaseDataSource, whose
 * constructors do all the copying and loading.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public class DataSource : BaseDataSource, IDashboardModelObject, IJSONSerializable
	{
		public DataSource()
		{
		}

		public DataSource(DataSource other)
			: base(other)
		{
		}

		public DataSource(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
		}

		public virtual object Clone()
		{
			return new DataSource(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			// The "_type" entry records the concrete class name, the same key the FromJson
			// factories in this model dispatch on.
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "Id", this.Id);
			JsonUtility.SaveObject(json, "Provider", this.Provider);
			JsonUtility.SaveObject(json, "Description", this.Description);
			JsonUtility.SaveObject(json, "Subtitle", this.Subtitle);
			JsonUtility.SaveContainer(json, "Properties", this.Properties);
			JsonUtility.SaveContainer(json, "Settings", this.Settings);
			// IsTemplate is written only when true, so a non-template source carries no such key.
			if (this.IsTemplate)
				JsonUtility.SaveBool(json, "IsTemplate", this.IsTemplate);
			return json;
		}
	}
}
