/*
 * Holds an optional URL binding and an ordered list of bindings for a data spec. It supports
 * copying and a JSON round trip, plus two lookups that scan the list in order and return the first
 * match or null.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public class DataSpecBindings : IDashboardModelObject, IJSONSerializable
	{
		public UrlBinding UrlBinding { get; set; }
		public List<Binding> Bindings { get; set; }

		public DataSpecBindings()
		{
			this.Bindings = new List<Binding>();
		}

		public DataSpecBindings(DataSpecBindings other)
		{
			this.UrlBinding = (UrlBinding)CloneUtils.CloneObject(other.UrlBinding);
			// The binding list is rebuilt through CloneListUtils into a new list.
			this.Bindings = CloneListUtils.CloneList(other.Bindings, new List<Binding>());
		}

		public DataSpecBindings(IReadOnlyDictionary<string, object> json)
		{
			// A missing "UrlBinding" key leaves UrlBinding null, while Bindings always ends up as
			// a list, empty when its key is absent.
			if (JsonUtility.ContainsKey(json, "UrlBinding"))
			{
				this.UrlBinding = new UrlBinding(NativeDataLayerUtility.GetJsonObject(json["UrlBinding"]));
			}
			this.Bindings = new List<Binding>();
			if (JsonUtility.ContainsKey(json, "Bindings"))
			{
				CPList bindingsArray = NativeDataLayerUtility.GetJsonList(json, "Bindings");
				for (int index = 0, count = bindingsArray.Count; index < count; index++)
				{
					this.Bindings.Add(new Binding(NativeDataLayerUtility.GetJsonObject(bindingsArray[index])));
				}
			}
		}

		public virtual object Clone()
		{
			return new DataSpecBindings(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveJsonObject(json, "UrlBinding", this.UrlBinding);
			JsonUtility.SaveContainer(json, "Bindings", this.Bindings);
			return json;
		}

		public static DataSpecBindings FromJson(IReadOnlyDictionary<string, object> json)
		{
			return new DataSpecBindings(json);
		}
		
		/// <summary>
		/// Matches only bindings whose Source is a ParameterBindingSource with exactly this
		/// parameter name, compared case-sensitively. Other source kinds are skipped, and among
		/// several matches the earliest wins.
		/// </summary>
		public Binding GetBindingByParameterName(string parameterName)
		{
			Binding result = null;
			for (int i = 0; i < Bindings.Count; i++)
			{
				Binding bind = Bindings[i];
				if (bind.Source is ParameterBindingSource && ((ParameterBindingSource)bind.Source).ParameterName == parameterName)
				{
					result = bind;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Compares each binding's Target.GlobalFilterId with ordinal string equality, so every
		/// binding in the list must have a non-null Target; returns the first match or null.
		/// </summary>
		public Binding GetBindingByFilterId(string filterId)
		{
			Binding result = null;
			for (int i = 0; i < Bindings.Count; i++)
			{
				Binding bind = Bindings[i];
				if (bind.Target.GlobalFilterId == filterId)
				{
					result = bind;
					break;
				}
			}
			return result;
		}
	}
}
