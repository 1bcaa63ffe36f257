/*
 * Holds one input for a data-processing step: a result column name, an input column name and a
 * fixed value, all as strings. It can be copied, cloned, or written to and read from JSON, using
 * the property names as keys in both directions. No rule between the fields is enforced here, so
 * callers decide how an input column and a fixed value relate.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;









namespace Infragistics.ReportPlus.DashboardModel
{
	public class DataProcessingInputField : IDashboardModelObject, IJSONSerializable
   {
	   public string ResultColumnName
	   {
		   get; set;
	   }

	   public string InputColumnName
	   {
		   get; set;
	   }

	   public string FixedValue
	   {
		   get; set;
	   }

	   public DataProcessingInputField()
	   {
	   }

	   /// <summary>
	   /// All three fields are strings, so the copy shares no mutable state with the source.
	   /// </summary>
	   public DataProcessingInputField(DataProcessingInputField other)
	   {
		   this.ResultColumnName = other.ResultColumnName;
		   this.InputColumnName = other.InputColumnName;
		   this.FixedValue = other.FixedValue;
	   }

	   public DataProcessingInputField(IReadOnlyDictionary<string, object> json)
	   {
		   this.ResultColumnName = JsonUtility.LoadString(json, "ResultColumnName");
		   this.InputColumnName = JsonUtility.LoadString(json, "InputColumnName");
		   this.FixedValue = JsonUtility.LoadString(json, "FixedValue");
	   }

	   public virtual object Clone()
	   {
		   return new DataProcessingInputField(this);
	   }

	   public virtual Dictionary<string, object> ToJson()
	   {
		   Dictionary<string, object> json = new Dictionary<string, object>();

		   JsonUtility.SaveObject(json, "ResultColumnName", this.ResultColumnName);
		   JsonUtility.SaveObject(json, "InputColumnName", this.InputColumnName);
		   JsonUtility.SaveObject(json, "FixedValue", this.FixedValue);

		   return json;
	   }

	   public static DataProcessingInputField FromJson(IReadOnlyDictionary<string, object> json)
	   {
		   return new DataProcessingInputField(json);
	   }
   }
}
