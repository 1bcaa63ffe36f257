/*
 * Carries a widget-creation request between objects and JSON. The code constructor sets the
 * context and item and gives a 1440-minute expiration. The dictionary constructor reads the same
 * four keys that ToJson writes back. GetResourceOrMainDataSource resolves the item against the
 * context's data sources, and GetBaseRequestContext hands the context out through the request
 * interface.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// Asks for a new widget on a data source item: the item, the data sources in context, an
    /// optional tabular data spec to start from and the cache expiration in minutes.
    /// </summary>
    public class CreateWidgetRequest : IJSONDeserializable, IDataLayerDataSourceRequest, IJSONSerializable
    {
        public RequestContext Context { get; set; }
        public BaseDataSourceItem DataSourceItem { get; set; }
        public TabularDataSpec TabularDataSpec { get; set; }
        public int Expiration { get; set; }

        public CreateWidgetRequest(RequestContext context, BaseDataSourceItem dataSourceItem)
        {
            Context = context;
            DataSourceItem = dataSourceItem;
            // 1440 minutes is one day. The JSON constructor falls back to the same value when the
            // Expiration key is absent, so both construction paths agree.
            Expiration = 1440;
        }

        public CreateWidgetRequest(Dictionary<string, object> json)
        {
            // A missing Context key gives an empty RequestContext rather than null, so
            // Context.DataSources can still be read later. The code constructor stores whatever
            // context it is passed.
            Context = JsonUtility.ContainsKey(json, "Context")
                ? new RequestContext(NativeDataLayerUtility.GetJsonObject(json["Context"]))
                : new RequestContext();
            // Absent DataSourceItem or TabularDataSpec keys leave those properties null.
            if (JsonUtility.ContainsKey(json, "DataSourceItem"))
                DataSourceItem = BaseDataSourceItem.FromJson(NativeDataLayerUtility.GetJsonObject(json["DataSourceItem"]));
            if (JsonUtility.ContainsKey(json, "TabularDataSpec"))
                TabularDataSpec = (TabularDataSpec)DataSpec.FromJson(NativeDataLayerUtility.GetJsonObject(json["TabularDataSpec"]));
            Expiration = JsonUtility.LoadInt(json, "Expiration", 1440);
        }

        public Dictionary<string, object> ToJson()
        {
            var json = new Dictionary<string, object>();
            // Context is written only when it is set, while the two SaveJsonObject calls below
            // hand possibly null values to JsonUtility to deal with.
            if (Context != null)
                json["Context"] = Context.ToJson();
            JsonUtility.SaveJsonObject(json, "DataSourceItem", DataSourceItem);
            JsonUtility.SaveJsonObject(json, "TabularDataSpec", TabularDataSpec);
            JsonUtility.SaveInt(json, "Expiration", Expiration);
            return json;
        }

        public BaseDataSource GetResourceOrMainDataSource()
        {
            // Requires a non-null Context, because its DataSources are read directly.
            return DashboardModelUtils.GetResourceOrMainDataSource(DataSourceItem, Context.DataSources);
        }

        public BaseRequestContext GetBaseRequestContext()
        {
            return Context;
        }
    }
}
