/*
 * Concrete data source item that adds cloning, JSON output and a constructor from plain values on
 * top of BaseDataSourceItem, which handles copying and JSON loading.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public class DataSourceItem : BaseDataSourceItem, IDashboardModelObject, IJSONSerializable
	{
		public DataSourceItem()
		{
		}

		public DataSourceItem(DataSourceItem other)
			: base(other)
		{
		}

		public DataSourceItem(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
		}

		public virtual object Clone()
		{
			return new DataSourceItem(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "Id", this.Id);
			JsonUtility.SaveObject(json, "Title", this.Title);
			JsonUtility.SaveObject(json, "Description", this.Description);
			JsonUtility.SaveObject(json, "Subtitle", this.Subtitle);
			JsonUtility.SaveObject(json, "DataSourceId", this.DataSourceId);
			// Both booleans are always written, unlike IsTemplate below, which appears only when
			// true.
			JsonUtility.SaveBool(json, "HasTabularData", this.HasTabularData);
			JsonUtility.SaveBool(json, "HasAsset", this.HasAsset);
			JsonUtility.SaveContainer(json, "Properties", this.Properties);
			JsonUtility.SaveContainer(json, "Settings", this.Settings);
			JsonUtility.SaveContainer(json, "Parameters", this.Parameters);
			// ResourceItem and ExportParameters are written as nested JSON objects through
			// SaveJsonObject.
			JsonUtility.SaveJsonObject(json, "ResourceItem", this.ResourceItem);
			JsonUtility.SaveJsonObject(json, "ExportParameters", this.ExportParameters);
			if (this.IsTemplate)
				JsonUtility.SaveBool(json, "IsTemplate", this.IsTemplate);
			return json;
		}

		/// <summary>
		/// Builds an item from plain values, with subTitle filling both Title and Subtitle. The
		/// properties dictionary is stored as the same reference the caller passed, so later
		/// changes to it show through.
		/// </summary>
		public DataSourceItem(string subTitle, string identifier, string dsId, bool hasTabularData, NativeTypedDictionary properties)
		{
			this.Id = identifier;
			this.DataSourceId = dsId;
			this.HasTabularData = hasTabularData;
			this.Properties = properties;
			this.Subtitle = subTitle;
			this.Title = subTitle;
		}
	}
}
