/*
 * Tabular global filter subtype that adds no state of its own. Every constructor only passes
 * through to the base, and Clone keeps the concrete type by calling this class's copy constructor.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class HierarchicalGlobalFilter : TabularGlobalFilter{
		public HierarchicalGlobalFilter() {
		}
		public HierarchicalGlobalFilter(HierarchicalGlobalFilter other ) : base(other) {
		}
		public HierarchicalGlobalFilter(IReadOnlyDictionary<string, object> json ) : base(json) {
		}
		public override object Clone() {
			return new HierarchicalGlobalFilter(this);
		}
		public override Dictionary<string, object> ToJson() {
			Dictionary<string, object> a = new Dictionary<string,object>();
			// The "_type" entry takes this object's class name, so the saved form names this
			// subtype rather than its base. The remaining entries repeat the inherited filter
			// fields one by one.
			JsonUtility.SaveObject(a, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(a,"Id",Id);
			JsonUtility.SaveObject(a,"Title",Title);
			JsonUtility.SaveBool(a,"IsHidden",IsHidden);
			JsonUtility.SaveBool(a,"IsDynamic",IsDynamic);
			JsonUtility.SaveBool(a,"AllowMultipleSelection",AllowMultipleSelection);
			JsonUtility.SaveBool(a,"AllowEmptySelection",AllowEmptySelection);
			JsonUtility.SaveBool(a,"SortByLabel",SortByLabel);
			JsonUtility.SaveBool(a,"IsReadOnly",IsReadOnly);
			// Lists and nested objects are written with SaveContainer and SaveJsonObject, not
			// SaveObject.
			JsonUtility.SaveContainer(a,"SelectedItems",SelectedItems);
			JsonUtility.SaveObject(a,"MetadataId",MetadataId);
			JsonUtility.SaveJsonObject(a,"DataSpec",DataSpec);
			JsonUtility.SaveObject(a,"SelectedFieldName",SelectedFieldName);
			JsonUtility.SaveObject(a,"CrossFilteringSourceWidgetId",CrossFilteringSourceWidgetId);
			return a;
		}
	}
}
