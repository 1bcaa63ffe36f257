/*
 * Holds the left and right field names of one join condition, with copy, clone and JSON
 * round-tripping through the two keys LeftFieldName and RightFieldName.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Class describing a JoinCondition - encapsulates the left and right side fields.
	/// </summary>
	public class JoinCondition : IDashboardModelObject, IJSONSerializable
	{
		public string LeftFieldName { get; set; }
		public string RightFieldName { get; set; }

		public JoinCondition()
		{
		}

		public JoinCondition(JoinCondition other)
		{
			this.LeftFieldName = other.LeftFieldName;
			this.RightFieldName = other.RightFieldName;
		}

		public JoinCondition(IReadOnlyDictionary<string, object> json)
		{
			this.LeftFieldName = JsonUtility.LoadString(json, "LeftFieldName");
			this.RightFieldName = JsonUtility.LoadString(json, "RightFieldName");
		}

		public virtual object Clone()
		{
			return new JoinCondition(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			// Unlike the visualization classes, no "_type" key is written; FromJson builds a
			// JoinCondition directly from the two name keys.
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "LeftFieldName", this.LeftFieldName);
			JsonUtility.SaveObject(json, "RightFieldName", this.RightFieldName);
			return json;
		}

		public static JoinCondition FromJson(IReadOnlyDictionary<string, object> json)
		{
			return new JoinCondition(json);
		}
	}
}
