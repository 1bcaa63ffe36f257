/*
 * A binding target that points at a global filter by id and names a field of that filter. It can
 * be copied, and it is read from and written to JSON under the keys "GlobalFilterId" and
 * "GlobalFilterFieldName".
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;









namespace Infragistics.ReportPlus.DashboardModel
{
	public class DataBasedGlobalFilterBindingTarget : BindingTarget, IDashboardModelObject, IJSONSerializable
	{
		public string GlobalFilterFieldName { get; set; }

		public DataBasedGlobalFilterBindingTarget()
		{
		}

		public DataBasedGlobalFilterBindingTarget(DataBasedGlobalFilterBindingTarget other)
		   : base((BindingTarget)other)
		{
			this.GlobalFilterId = other.GlobalFilterId;
			this.GlobalFilterFieldName = other.GlobalFilterFieldName;
		}

		public DataBasedGlobalFilterBindingTarget(IReadOnlyDictionary<string, object> json)
		   : base(json)
		{
			this.GlobalFilterId = JsonUtility.LoadString(json, "GlobalFilterId");
            this.GlobalFilterFieldName = JsonUtility.LoadString(json, "GlobalFilterFieldName");
		}

		public virtual object Clone()
		{
			return new DataBasedGlobalFilterBindingTarget(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			// Writes the class name under "_type" next to the two fields, so that readers of the
			// JSON can tell which kind of target it is.
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "GlobalFilterId", this.GlobalFilterId);
			JsonUtility.SaveObject(json, "GlobalFilterFieldName", this.GlobalFilterFieldName);

			return json;
		}
	}
}
