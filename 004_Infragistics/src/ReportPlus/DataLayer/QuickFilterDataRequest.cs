/*
 * Requests the values of a widget's quick filter, together with a search term, a value to expand
 * and a flag for returning only selected values. The filter is either a plain QuickFilter or an
 * XMLA dimension element. It extends WidgetDataRequest's serialization: ToJson writes this class's
 * members under capitalized keys and then renames them to camelCase. The JSON constructor undoes
 * that by capitalizing the keys in the incoming dictionary in place before reading them.
 * CopyWithWidget rebuilds the request for another widget through the private constructor, keeping
 * the cache settings and both filter forms.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    //     ================================================================
    public class QuickFilterDataRequest : WidgetDataRequest, IJSONDeserializable
    {
        public static readonly string nullOrEmpty = "<null or empty>";
        public QuickFilter QuickFilter { get; set; }
        public string SearchTerm { get; set; }

        public XmlaDimensionElement XmlaQuickFilter { get; private set; }

        public string ValueToExpand { get; set; }
        public bool ReturnSelectedValuesOnly { get; set; }


        public QuickFilterDataRequest(Widget w, QuickFilter qf, WidgetContext ctx)
            : base(w, ctx)
        {
            // Each public constructor sets one filter form; the other stays null.
            this.QuickFilter = qf;
        }
        public QuickFilterDataRequest(Widget w, XmlaDimensionElement xe, WidgetContext ctx)
            : base(w, ctx)
        {
            this.XmlaQuickFilter = xe;
        }

        // ** CONSTRUCTORS **
        public QuickFilterDataRequest(Dictionary<string, object> json) : base(json)
        {
            // Runs after base(json), so the base constructor reads json before these renames. From
            // here on the keys are capitalized inside the caller's dictionary.
            FromRequestJson(json);

            // quickFilter
            if (JsonUtility.ContainsKey(json, "QuickFilter"))
            {
                // The filter is taken in priority order: an embedded quick filter, then an
                // embedded XMLA element, then a lookup by QuickFilterName on the widget. The
                // lookup happens only if the base constructor set Widget.
                this.QuickFilter = new DashboardModel.QuickFilter(NativeDataLayerUtility.GetJsonObject(json["QuickFilter"]));
            }
            // xmlaQuickFilter
            else if (JsonUtility.ContainsKey(json, "XmlaQuickFilter"))
            {
                this.XmlaQuickFilter = XmlaDimensionElement.FromJson(NativeDataLayerUtility.GetJsonObject(json["XmlaQuickFilter"]));
            }
            else if (JsonUtility.ContainsKey(json, "QuickFilterName") && this.Widget != null)
            {
                var name = JsonUtility.LoadString(json, "QuickFilterName");
                QuickFilter = this.Widget.GetQuickFilter(name);
                // A name that matches no plain quick filter is tried as an XMLA quick filter; if
                // neither matches, both stay null.
                if (QuickFilter == null)
                {
                    XmlaQuickFilter = this.Widget.GetXmlaQuickFilter(name);
                }
            }

            // filter by values
            SearchTerm = JsonUtility.LoadString(json, "SearchTerm");

            ValueToExpand = JsonUtility.LoadString(json, "ValueToExpand");

            ReturnSelectedValuesOnly = JsonUtility.LoadBool(json, "ReturnSelectedValuesOnly");
        }

        private QuickFilterDataRequest(
            Widget w,
            WidgetContext ctx,
            RequestCacheSettings cacheSettings,
            QuickFilter quickFilter,
            XmlaDimensionElement xmlaQuickFilter) : base(w, ctx, cacheSettings)
        {

            this.QuickFilter = quickFilter;
            this.XmlaQuickFilter = xmlaQuickFilter;
        }

        // ** METHODS **

        public override Dictionary<string, object> ToJson()
        {
            // This class's members are saved under capitalized keys. ToRequestJson then renames
            // them, and any matching keys already in the base map, to camelCase.
            Dictionary<string, object> map = base.ToJson();
            JsonUtility.SaveObject(map, "QuickFilter", QuickFilter);
            JsonUtility.SaveObject(map, "XmlaQuickFilter", XmlaQuickFilter);
            JsonUtility.SaveObject(map, "SearchTerm", SearchTerm);
            JsonUtility.SaveObject(map, "ValueToExpand", ValueToExpand);
            JsonUtility.SaveBool(map, "ReturnSelectedValuesOnly", ReturnSelectedValuesOnly);

            ToRequestJson(map);

            return map;
        }
        /// <summary>
        /// The copy carries the filters, search term, expand value and row and cell limits over to
        /// the new widget. ReturnSelectedValuesOnly is copied as well.
        /// </summary>
        protected override WidgetDataRequest CopyWithWidget(Widget w, WidgetContext wc)
        {
            // Passing CacheSettings through the private constructor gives the copy the same
            // caching behaviour as the original.
            var req = new QuickFilterDataRequest(w, wc, CacheSettings, QuickFilter, XmlaQuickFilter);
            req.AggregateInMemory = this.AggregateInMemory;
            req.MaxRows = this.MaxRows;
            req.MaxCells = this.MaxCells;
            req.SearchTerm = this.SearchTerm;
            req.ValueToExpand = this.ValueToExpand;
            req.ReturnSelectedValuesOnly = this.ReturnSelectedValuesOnly;

            return req;
        }


        private static void FromRequestJson(Dictionary<string, object> json)
        {
            // Capitalizes each of this class's camelCase wire keys, plus "quickFilterName", which
            // the constructor uses for lookup by name.
            DataLayer.Api.DTOUtil.Capitalize(json, "quickFilter");
            DataLayer.Api.DTOUtil.Capitalize(json, "searchTerm");
            DataLayer.Api.DTOUtil.Capitalize(json, "xmlaQuickFilter");
            DataLayer.Api.DTOUtil.Capitalize(json, "valueToExpand");
            DataLayer.Api.DTOUtil.Capitalize(json, "quickFilterName");
            DataLayer.Api.DTOUtil.Capitalize(json, "returnSelectedValuesOnly");
        }

        public static void ToRequestJson(Dictionary<string, object> json)
        {
            DataLayer.Api.DTOUtil.Rename(json, "QuickFilter", "quickFilter");
            DataLayer.Api.DTOUtil.Rename(json, "SearchTerm", "searchTerm");
            DataLayer.Api.DTOUtil.Rename(json, "XmlaQuickFilter", "xmlaQuickFilter");
            DataLayer.Api.DTOUtil.Rename(json, "ValueToExpand", "valueToExpand");
            DataLayer.Api.DTOUtil.Rename(json, "QuickFilterName", "quickFilterName");
            DataLayer.Api.DTOUtil.Rename(json, "ReturnSelectedValuesOnly", "returnSelectedValuesOnly");
        }

    }
}
