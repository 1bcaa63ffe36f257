/*
 * Binding target that points at a global filter by id and names a field of that filter, with
 * copying, JSON loading and JSON output.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public class DateGlobalFilterBindingTarget : BindingTarget, IDashboardModelObject, IJSONSerializable
	{
		public string GlobalFilterFieldName { get; set; }

		public DateGlobalFilterBindingTarget()
			: base()
		{
		}

		public DateGlobalFilterBindingTarget(DateGlobalFilterBindingTarget other)
			: base(other)
		{
			this.GlobalFilterFieldName = other.GlobalFilterFieldName;
			// GlobalFilterId is set here as well, after the base copy constructor has run.
			this.GlobalFilterId = other.GlobalFilterId;
		}

		public DateGlobalFilterBindingTarget(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			this.GlobalFilterFieldName = JsonUtility.LoadString(json, "GlobalFilterFieldName");
			this.GlobalFilterId = JsonUtility.LoadString(json, "GlobalFilterId");
		}
		public virtual object Clone()
		{
			return new DateGlobalFilterBindingTarget(this);
		}
		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			// Only "_type" and the two string fields are written, matching the two keys the JSON
			// constructor reads.
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "GlobalFilterFieldName", this.GlobalFilterFieldName);
			JsonUtility.SaveObject(json, "GlobalFilterId", this.GlobalFilterId);
			return json;
		}
	}
}
