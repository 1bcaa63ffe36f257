/*
 * A widget whose data bindings are held in one DataSpecBindings object, on top of BaseWidget's
 * identity and span. It supports copy, JSON load and JSON save, and exposes the bindings to the
 * dashboard through the overridden DashboardBindings.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class ExternalWidget : BaseWidget, IDashboardModelObject, IJSONSerializable
	{
		#region Constructors
		public ExternalWidget()
		{ }

		public ExternalWidget(ExternalWidget other):base(other)
		{
			// The bindings are deep-copied through CloneUtils, so the copy does not share them
			// with the source widget.
			this.Bindings = (DataSpecBindings)CloneUtils.CloneObject(other.Bindings);
		}

		public ExternalWidget(IReadOnlyDictionary<string, object> json) : base(json)
		{
			// Without a Bindings key, Bindings stays null.
			if (JsonUtility.ContainsKey(json,nameof(Bindings)))
			{
				this.Bindings = new DataSpecBindings(json[nameof(Bindings)].GetJsonObject());
			}
		}
		public virtual object Clone()
		{
			return new ExternalWidget(this);
		}

		/// <summary>
		/// Writes the "_type" tag, Id, RowSpan, ColumnSpan and Bindings into a new dictionary.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			var result = new Dictionary<string, object>();
			JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(result, nameof(Id), Id);
			JsonUtility.SaveInt(result, nameof(RowSpan), RowSpan);
			JsonUtility.SaveInt(result, nameof(ColumnSpan), ColumnSpan);
			JsonUtility.SaveJsonObject(result, nameof(Bindings), Bindings);
			return result;
		}
		#endregion
		#region Properties

		public DataSpecBindings Bindings { get; set; }
        public override DataSpecBindings DashboardBindings { get { return Bindings; } }
        #endregion
    }
}
