/*
 * Abstract base for data processing tasks that hold input fields, output fields and a typed
 * parameter dictionary. A task can be built empty, as a copy of another task, or from a parsed
 * JSON object. FromJson picks one of three concrete task types from the "_type" key and passes the
 * whole dictionary to that type's constructor; each subclass supplies its own ToJson.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public abstract class DataProcessingTask : IJSONSerializable
	{
		public List<DataProcessingInputField> InputFields { get; set; }
		public List<DataProcessingOutputField> OutputFields { get; set; }
		public NativeTypedDictionary Parameters { get; set; }

		protected DataProcessingTask()
		{
			this.InputFields = new List<DataProcessingInputField>();
			this.OutputFields = new List<DataProcessingOutputField>();
			this.Parameters = new NativeTypedDictionary();
		}

		/// <summary>
		/// Copies both field lists through CloneListUtils into new lists and clones the parameter
		/// dictionary through CloneUtils.
		/// </summary>
		protected DataProcessingTask(DataProcessingTask other)
		{
			this.InputFields = CloneListUtils.CloneList(other.InputFields, new List<DataProcessingInputField>());
			this.OutputFields = CloneListUtils.CloneList(other.OutputFields, new List<DataProcessingOutputField>());
			this.Parameters = CloneUtils.CloneDictionary(other.Parameters);
		}

		/// <summary>
		/// A missing "InputFields" or "OutputFields" key leaves an empty list rather than null;
		/// each array element is turned into a JSON object and wrapped in a field instance, keeping
		/// array order.
		/// </summary>
		protected DataProcessingTask(IReadOnlyDictionary<string, object> json)
		{
			this.InputFields = new List<DataProcessingInputField>();
			if (JsonUtility.ContainsKey(json, "InputFields"))
			{
				CPList inputFieldsArray = NativeDataLayerUtility.GetJsonList(json, "InputFields");
				for (int index = 0, count = inputFieldsArray.Count; index < count; index++)
				{
					this.InputFields.Add(new DataProcessingInputField(NativeDataLayerUtility.GetJsonObject(inputFieldsArray[index])));
				}
			}
			this.OutputFields = new List<DataProcessingOutputField>();
			if (JsonUtility.ContainsKey(json, "OutputFields"))
			{
				CPList outputFieldsArray = NativeDataLayerUtility.GetJsonList(json, "OutputFields");
				for (int index = 0, count = outputFieldsArray.Count; index < count; index++)
				{
					this.OutputFields.Add(new DataProcessingOutputField(NativeDataLayerUtility.GetJsonObject(outputFieldsArray[index])));
				}
			}
			this.Parameters = JsonUtility.LoadTypedDictionary(json, "Parameters");
		}

		/// <summary>
		/// Returns null when "_type" is absent or matches none of the three known names, so callers
		/// must handle a null task.
		/// </summary>
		public static DataProcessingTask FromJson(IReadOnlyDictionary<string, object> json)
		{
			string type = json.ContainsKey("_type") ? (string)json["_type"] : null;
			if (type == "AmazonMLDataProcessingTaskType")
			{
				return new AmazonMLDataProcessingTask(json);
			}
			if (type == "AzureMLDataProcessingTaskType")
			{
				return new AzureMLDataProcessingTask(json);
			}
			if (type == "BigQueryMLDataProcessingTaskType")
			{
				return new BigQueryMLDataProcessingTask(json);
			}
			return null;
		}

		public abstract Dictionary<string, object> ToJson();
	}
}
