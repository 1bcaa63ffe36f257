/*
 * Abstract data specification that ties a data source item to an expiration value and a set of
 * bindings. FromJson chooses the concrete kind from the "_type" key. The export-parameter helpers
 * forward to the data source item. Subclasses declare, through abstract flags, which aggregations
 * and filters they support and whether they are tabular or XML/A.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public abstract class DataSpec : IJSONSerializable
	{
		public BaseDataSourceItem DataSourceItem { get; set; }
		public int Expiration { get; set; }
		public DataSpecBindings Bindings { get; set; }

		protected DataSpec()
		{
			// 1440 is also the fallback the JSON constructor uses when "Expiration" is missing, so
			// new and loaded specs start alike.
			this.Expiration = 1440;
			this.Bindings = new DataSpecBindings();
		}

		protected DataSpec(DataSpec other)
		{
			this.DataSourceItem = (BaseDataSourceItem)CloneUtils.CloneObject(other.DataSourceItem);
			this.Expiration = other.Expiration;
			this.Bindings = (DataSpecBindings)CloneUtils.CloneObject(other.Bindings);
		}

		protected DataSpec(IReadOnlyDictionary<string, object> json)
		{
			if (JsonUtility.ContainsKey(json, "DataSourceItem"))
			{
				this.DataSourceItem = BaseDataSourceItem.FromJson(NativeDataLayerUtility.GetJsonObject(json["DataSourceItem"]));
			}
			this.Expiration = JsonUtility.LoadInt(json, "Expiration", 1440);
			// Bindings is never left null: a missing key gives an empty DataSpecBindings.
			if (JsonUtility.ContainsKey(json, "Bindings"))
			{
				this.Bindings = new DataSpecBindings(NativeDataLayerUtility.GetJsonObject(json["Bindings"]));
			}
			else
			{
				this.Bindings = new DataSpecBindings();
			}
		}

		/// <summary>
		/// Returns null for a missing or unrecognized "_type"; each of the four accepted names maps
		/// to exactly one concrete spec class.
		/// </summary>
		public static DataSpec FromJson(IReadOnlyDictionary<string, object> json)
		{
			string type = json.ContainsKey("_type") ? (string)json["_type"] : null;
			if (type == "ResourceDataSpecType")
			{
				return new ResourceDataSpec(json);
			}
			if (type == "TabularDataSpecType")
			{
				return new TabularDataSpec(json);
			}
			if (type == "TextBoxDataSpecType")
			{
				return new TextBoxDataSpec(json);
			}
			if (type == "XmlaDataSpecType")
			{
				return new XmlaDataSpec(json);
			}
			return null;
		}
		public abstract Dictionary<string, object> ToJson();
		/// <summary>
		/// All three export helpers require DataSourceItem to be set; if it is null, the call
		/// throws a NullReferenceException.
		/// </summary>
		public void AddExportParamsFromData(IDataTableResult data)
		{
			this.DataSourceItem.AddDataExportParams(data);
		}

		public void AddExportParamsFromError(string message)
		{
			this.DataSourceItem.AddErrorExportParams(message);
		}

		public void AddExportParamsFromResource(string base64, Dictionary<string, object> resourceContent)
		{
			this.DataSourceItem.AddResourceExportParams(base64, resourceContent);
		}
		public abstract bool SupportsNumericAggregation { get; }

		public abstract bool SupportsDataFilters { get; }

		public abstract bool SupportsDateAggregation { get; }
		public abstract bool IsTabular { get; }
		public abstract bool IsXmla { get; }
	}
}
