/*
 * Adds a single Date dimension and a list of Value measures to the label-based data spec. The JSON
 * constructor fills Date only when its key exists and always leaves Value as a list, empty if the
 * key is missing. ToJson writes the inherited AdHocFields, FormatVersion, expansion and Rows
 * fields next to these two.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class IndicatorBaseVisualizationDataSpec : LabelsVisualizationDataSpec{
		public DimensionColumnSpec Date { get; set; }
		public List<MeasureColumnSpec> Value { get; set; }
		public IndicatorBaseVisualizationDataSpec() {
			Value = new List<MeasureColumnSpec>();
		}
		public IndicatorBaseVisualizationDataSpec(IndicatorBaseVisualizationDataSpec other ) : base(other) {
			Date = (DimensionColumnSpec)CloneUtils.CloneObject( other.Date );
			Value = CloneListUtils.CloneList<MeasureColumnSpec>( other.Value, new List<MeasureColumnSpec>());
		}
		public IndicatorBaseVisualizationDataSpec(IReadOnlyDictionary<string, object> json ) : base(json) {
			if ( JsonUtility.ContainsKey( json, "Date" ) ) {
				Date = new DimensionColumnSpec( NativeDataLayerUtility.GetJsonObject( json["Date"] ) );
			}
			// Value is created before the key check, so it is never null after a JSON load.
			Value = new List<MeasureColumnSpec>();
			if ( JsonUtility.ContainsKey( json, "Value" ) ) {
				CPList valueArray = NativeDataLayerUtility.GetJsonList(json, "Value");
				int count = valueArray.Count;
				for(int i = 0;i < count; i++) {
					Value.Add(new MeasureColumnSpec(NativeDataLayerUtility.GetJsonObject(valueArray[i])));
				}
			};
		}
		public virtual object Clone() {
			return new IndicatorBaseVisualizationDataSpec(this);
		}
		public override Dictionary<string, object> ToJson() {
			Dictionary<string, object> a = new Dictionary<string,object>();
			JsonUtility.SaveObject(a, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveOptionalInt(a,"AdHocFields",AdHocFields);
			// Saving FormatVersion means a spec that WiringComplete already migrated loads back at
			// version 2 and is not migrated again.
			JsonUtility.SaveInt(a,"FormatVersion",FormatVersion);
			JsonUtility.SaveContainer(a,"AdHocExpandedElements",AdHocExpandedElements);
			JsonUtility.SaveContainer(a,"Rows",Rows);
			JsonUtility.SaveJsonObject(a,"Date",Date);
			JsonUtility.SaveContainer(a,"Value",Value);
			return a;
		}
	}
}
