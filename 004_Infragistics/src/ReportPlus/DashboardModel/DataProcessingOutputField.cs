/*
 * Describes one output column of a data processing step and keeps it in three interchangeable
 * forms. The copy constructor, the JSON constructor and ToJson each handle the same six properties
 * under the same key names. DataType goes through the enum serialization helpers as a string,
 * IsBoolean through the bool helpers, and the four names are stored as plain strings.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// A column that a data processing (machine learning) task adds to the result: the service's
	/// output column, the result column name and type, and optionally a source column whose type
	/// it must match.
	/// </summary>
	public class DataProcessingOutputField : IDashboardModelObject, IJSONSerializable
	{
		public string ResultColumnName { get; set; }

		public string OutputColumnName { get; set; }

		public string FeatureName { get; set; }

		public string ReferenceColumn { get; set; }

		public DashboardDataType DataType { get; set; }

		public bool IsBoolean { get; set; }

		public DataProcessingOutputField()
		{
		}

		/// <summary>
		/// Copies every property; all of them are strings, an enum or a bool, so nothing further
		/// has to be cloned.
		/// </summary>
		public DataProcessingOutputField(DataProcessingOutputField other)
		{
			this.ResultColumnName = other.ResultColumnName;
			this.OutputColumnName = other.OutputColumnName;
			this.FeatureName = other.FeatureName;
			this.ReferenceColumn = other.ReferenceColumn;
			this.DataType = other.DataType;
			this.IsBoolean = other.IsBoolean;
		}

		public DataProcessingOutputField(IReadOnlyDictionary<string, object> json)
		{
			this.ResultColumnName = JsonUtility.LoadString(json, "ResultColumnName");
			this.OutputColumnName = JsonUtility.LoadString(json, "OutputColumnName");
			this.FeatureName = JsonUtility.LoadString(json, "FeatureName");
			this.ReferenceColumn = JsonUtility.LoadString(json, "ReferenceColumn");
			this.DataType = DashboardEnumDeserialization.ReadDataType(JsonUtility.LoadString(json, "DataType"));
			this.IsBoolean = JsonUtility.LoadBool(json, "IsBoolean");
		}

		public virtual object Clone()
		{
			return new DataProcessingOutputField(this);
		}

		/// <summary>
		/// Writes no "_type" tag, so the dictionary is read back only by calling this class's JSON
		/// constructor directly. A property added here needs matching lines in both constructors
		/// and in this method.
		/// </summary>
		public virtual Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "ResultColumnName", this.ResultColumnName);
			JsonUtility.SaveObject(json, "OutputColumnName", this.OutputColumnName);
			JsonUtility.SaveObject(json, "FeatureName", this.FeatureName);
			JsonUtility.SaveObject(json, "ReferenceColumn", this.ReferenceColumn);
			JsonUtility.SaveObject(json, "DataType", DashboardEnumSerialization.WriteDataType(this.DataType));
			JsonUtility.SaveBool(json, "IsBoolean", this.IsBoolean);
			return json;
		}
	}
}
