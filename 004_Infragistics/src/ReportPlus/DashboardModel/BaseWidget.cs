/*
 * Base for dashboard widgets, holding an Id and the row and column span of the widget. FromJson
 * builds an ExternalWidget only when "_type" equals "ExternalWidgetType", and builds a Widget for
 * every other value, including a missing "_type". Unlike the data source factories, it therefore
 * never returns null. DashboardBindings is null unless a subclass overrides it.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DashboardModel
{
    public abstract class BaseWidget : IJSONSerializable {
        public string Id { get; set; }
        public int RowSpan { get; set; }
        public int ColumnSpan { get; set; }

        protected BaseWidget() {
        }

        protected BaseWidget(BaseWidget other) {
            Id = other.Id;
            RowSpan = other.RowSpan;
            ColumnSpan = other.ColumnSpan;
        }

        protected BaseWidget(IReadOnlyDictionary<string, object> json) {
            Id = JsonUtility.LoadString(json, "Id");
            // RowSpan and ColumnSpan are read with JsonUtility.LoadInt without an explicit
            // default.
            RowSpan = JsonUtility.LoadInt(json, "RowSpan");
            ColumnSpan = JsonUtility.LoadInt(json, "ColumnSpan");
        }

        public static BaseWidget FromJson(IReadOnlyDictionary<string, object> json) {
            string type = json.ContainsKey("_type") ? (string)json["_type"] : null;
                if (CPStringUtility.AreStringsEqual(type, "ExternalWidgetType")) return new ExternalWidget(json);
                else return new Widget(json);
        }

        public virtual DataSpecBindings DashboardBindings => null;

        public abstract Dictionary<string, object> ToJson();
    }
}
