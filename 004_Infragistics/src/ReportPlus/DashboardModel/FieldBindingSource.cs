/*
 * A binding source that names a single field, on top of BindingSource. It is copied or loaded from
 * JSON through the base constructors, and its own JSON output holds a type tag and the field name.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class FieldBindingSource : BindingSource, IDashboardModelObject, IJSONSerializable
	{

		#region Constructors
		public FieldBindingSource()
		{ }

		public FieldBindingSource(FieldBindingSource other):base(other)
		{
			this.FieldName = other.FieldName;
		}

		public FieldBindingSource(IReadOnlyDictionary<string, object> json) : base(json)
		{
			this.FieldName = JsonUtility.LoadString(json, nameof(FieldName));
		}

		public virtual object Clone()
		{
			return new FieldBindingSource(this);
		}

		/// <summary>
		/// The dictionary is started fresh here and written with the "_type" tag and FieldName.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			var result = new Dictionary<string, object>();
			JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(result,nameof(FieldName), FieldName);
			return result;
		}
		#endregion
		#region Properties

		public string FieldName { get; set; }
        #endregion
    }
}
