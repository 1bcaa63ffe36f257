/*
 * A named data set entry that pairs an alias with a data spec, and can be cloned or round-tripped
 * through JSON.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public class DataSetItem : IDashboardModelObject, IJSONSerializable
	{
		public string Alias { get; set; }
		public DataSpec DataSpec { get; set; }

		public DataSetItem()
		{
		}

		public DataSetItem(DataSetItem other)
		{
			this.Alias = other.Alias;
			// The spec is cloned through CloneUtils rather than taken from other as it is.
			this.DataSpec = (DataSpec)CloneUtils.CloneObject(other.DataSpec);
		}

		public DataSetItem(IReadOnlyDictionary<string, object> json)
		{
			this.Alias = JsonUtility.LoadString(json, "Alias");
			// Without a "DataSpec" key the spec stays null; with one, DataSpec.FromJson picks the
			// concrete spec type and gives null for an unknown "_type".
			if (JsonUtility.ContainsKey(json, "DataSpec"))
			{
				this.DataSpec = DataSpec.FromJson(NativeDataLayerUtility.GetJsonObject(json["DataSpec"]));
			}
		}

		public virtual object Clone()
		{
			return new DataSetItem(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "Alias", this.Alias);
			JsonUtility.SaveJsonObject(json, "DataSpec", this.DataSpec);
			return json;
		}

		public static DataSetItem FromJson(IReadOnlyDictionary<string, object> json)
		{
			return new DataSetItem(json);
		}
	}
}
