/*
 * A widget data request narrowed to one field, built either from a widget and its context or from
 * a JSON map, and written back by ToJson on top of the keys the base request writes.
 * CopyWithWidget rebuilds it for another widget and carries over the field, search term and
 * quick-filter flag along with the base request's cache setting, in-memory aggregation flag and
 * row and cell limits.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Asks for the values of one field of a widget (for a quick filter or a timeline),
    /// optionally narrowed by a search term.
    /// </summary>
    public class WidgetFieldDataRequest : WidgetDataRequest, IJSONDeserializable
    {
        public string FieldName { get; set; }
        public string SearchTerm { get; set; }
        public bool IsQuickFilter { get; set; }

        public WidgetFieldDataRequest(Widget w, WidgetContext ctx, string fieldName)
            : base(w, ctx)
        {
            FieldName = fieldName;
            // A request built from a widget starts as a quick-filter request; a caller that wants
            // something else must clear the flag afterwards.
            IsQuickFilter = true;
        }

        public WidgetFieldDataRequest(Dictionary<string, object> json)
            : base(json)
        {
            // The PascalCase key is tried first and the camelCase key only when it yields null;
            // ToJson writes PascalCase keys only, so a saved and reloaded request uses PascalCase.
            FieldName = JsonUtility.LoadString(json, "FieldName") ?? JsonUtility.LoadString(json, "fieldName");
            SearchTerm = JsonUtility.LoadString(json, "SearchTerm") ?? JsonUtility.LoadString(json, "searchTerm");
            // The camelCase lookup is passed as the fallback of the PascalCase lookup, so the
            // order is IsQuickFilter, then isQuickFilter, then true.
            IsQuickFilter = JsonUtility.LoadBool(json, "IsQuickFilter", JsonUtility.LoadBool(json, "isQuickFilter", true));
        }

        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> map = base.ToJson();
            JsonUtility.SaveObject(map, "FieldName", FieldName);
            JsonUtility.SaveObject(map, "SearchTerm", SearchTerm);
            JsonUtility.SaveBool(map, "IsQuickFilter", IsQuickFilter);
            return map;
        }

        protected override WidgetDataRequest CopyWithWidget(Widget w, WidgetContext wc)
        {
            // Only the members listed here survive the copy, so a new member needs adding here as
            // well as in ToJson and the JSON constructor.
            return new WidgetFieldDataRequest(w, wc, FieldName)
            {
                CacheSettings = this.CacheSettings,
                AggregateInMemory = this.AggregateInMemory,
                MaxRows = this.MaxRows,
                MaxCells = this.MaxCells,
                SearchTerm = this.SearchTerm,
                IsQuickFilter = this.IsQuickFilter
            };
        }
    }
}
