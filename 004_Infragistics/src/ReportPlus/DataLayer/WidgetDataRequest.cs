using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer
{
    public class WidgetDataRequest : IJSONDeserializable, IDataLayerDataSourceRequest, IJSONSerializable
    {
        /// <summary>
        /// The widget for which we are requesting data.
        /// </summary>
        public Widget Widget { get; set; }

        /// <summary>
        /// The WidgetContext contains all client state necessary to create our data query.
        /// </summary>
        public WidgetContext Context { get; private set; }

        /// <summary>
        /// If set we attempt to first use the cached object (if available) for this query or we will store
        /// the results of this query in a cache for future use.
        /// </summary>
        public RequestCacheSettings CacheSettings { get; set; }

        /// <summary>
        /// Clients can request that data be aggregated in memory. The reason they would want to do this is because
        /// the currently selected level to aggregation would be lost due to other configuration settings that are
        /// applied to request.
        /// </summary>
        public bool AggregateInMemory { get; set; }

        /// <summary>
        /// How many rows of data can the returned ResultSet contain at most. If set to <c>0</c>, any number of rows
        /// will be returned to the client.
        /// </summary>
        public int? MaxRows { get; set; }

        /// <summary>
        /// How many cells can the returned ResultSet contain at most. If set to <c>0</c>, any number of cells will
        /// be returned to the client.
        /// </summary>
        public int? MaxCells { get; set; }

        /// <summary>
        /// If set to a value greater than <c>0</c>, the data returned will be limited to the specified number
        /// of records. In conjunction with <see cref="PagingStartIndex"/> this can be used to page through
        /// the dataset.
        /// </summary>
        public int? PagingPageSize { get; set; }

        /// <summary>
        /// If set to a value greater than <c>0</c>, the data returned will be limited to the number of records
        /// specified by <see cref="PagingPageSize"/>. The data returned will start form this index.
        /// </summary>
        public int? PagingStartIndex { get; set; }

        /// <summary>
        /// the dashboard id for which we need to do the request
        /// </summary>
        public string DashboardId { get; set; }

        /// <summary>
        /// The id of the requested <see cref="Widget"/>.
        /// </summary>
        public string WidgetId => Widget.Id;

        public WidgetDataRequest(Widget w, WidgetContext ctx)
        {
            this.Widget = w;
            this.Context = ctx;
            this.SetCacheSettingsFromWidgetExpiration();
        }

        /// <summary>
        /// A widget without a DataSpec, or with an expiry of zero or less, bypasses the cache
        /// entirely. A positive expiry in minutes turns into a minimum cache date that far in the
        /// past.
        /// </summary>
        private void SetCacheSettingsFromWidgetExpiration()
        {
            if (this.Widget.DataSpec != null && this.Widget.DataSpec.Expiration > 0)
            {
                this.CacheSettings = RequestCacheSettings.CreateNotOlderThanSettings(WidgetDataRequest.NotOlderThanFromDataSpecExpiration(this.Widget));
            }
            else
            {
                this.CacheSettings = RequestCacheSettings.CreateSkipCacheSettings();
            }
        }

        public WidgetDataRequest(Widget w, WidgetContext ctx, RequestCacheSettings cacheSettingsOriginal)
        {
            this.Widget = w;
            this.Context = ctx;
            // Round-trips the settings through JSON so that changing NotOlderThan below leaves the
            // caller's settings object untouched.
            this.CacheSettings = new RequestCacheSettings(cacheSettingsOriginal.ToJson());
            // The copied settings are only ever tightened: the widget's expiry replaces
            // NotOlderThan when none is set or when the expiry date compares as later. With a 30
            // minute expiry the request accepts nothing cached more than 30 minutes ago, even if
            // the original settings allowed older data.
            if (w.DataSpec != null && w.DataSpec.Expiration > 0)
            {
                DateTime notOlderThanDate = WidgetDataRequest.NotOlderThanFromDataSpecExpiration(w);
                if (NativeNullableUtility.IsNull(this.CacheSettings.NotOlderThan) || DataLayerUtility.CompareCacheDates(notOlderThanDate, NativeNullableUtility.UnwrapDateTime(this.CacheSettings.NotOlderThan)) > 0)
                {
                    this.CacheSettings.NotOlderThan = notOlderThanDate;
                }
            }
        }

        private static DateTime NotOlderThanFromDataSpecExpiration(Widget w)
        {
            // The expiry is negated so the date lies in the past; for example, an expiry of 15
            // gives "now minus 15 minutes".
            return NativeDataLayerUtility.GetDateTimeWithMinutesFromNow(-w.DataSpec.Expiration);
        }

        /// <summary>
        /// Creates a DataRequest from a dictionary with data previously obtained through <see cref="ToJson"/>
        /// </summary>
        /// <param name="json">Previously obtained Dictionary.</param>
        public WidgetDataRequest(Dictionary<string, object> json)
        {
            // Only renames and moves keys inside the json dictionary, so it has to run before any
            // key below is read; afterwards "dataSources", "timezone" and the filter keys sit
            // under "Context", and "selectedWidget" becomes "Widget".
            WidgetDataRequest.FromRequestJson(json);
            if (JsonUtility.ContainsKey(json, "Widget"))
                this.Widget = new Widget(NativeDataLayerUtility.GetJsonObject(json["Widget"]));
            if (JsonUtility.ContainsKey(json, "Context"))
                this.Context = new WidgetContext(NativeDataLayerUtility.GetJsonObject(json["Context"]));
            if (JsonUtility.ContainsKey(json, "CacheSettings"))
                this.CacheSettings = new RequestCacheSettings(NativeDataLayerUtility.GetJsonObject(json["CacheSettings"]));
            else if (this.Widget != null)
                this.SetCacheSettingsFromWidgetExpiration();
            this.MaxRows = JsonUtility.LoadOptionalInt(json, "MaxRows");
            this.MaxCells = JsonUtility.LoadOptionalInt(json, "MaxCells");
            this.PagingPageSize = JsonUtility.LoadOptionalInt(json, "PagingPageSize");
            this.PagingStartIndex = JsonUtility.LoadOptionalInt(json, "PagingStartIndex");
            this.DashboardId = JsonUtility.LoadString(json, "DashboardId");

            // A "refresh" flag overrides any freshness setting read above by requiring data no
            // older than the current moment. This dereferences CacheSettings, which stays null
            // when the json has neither "CacheSettings" nor "Widget".
            if (JsonUtility.LoadBool(json, "refresh"))
            {
                this.CacheSettings.NotOlderThan = DateTime.Now;
            }
        }

        public virtual Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            JsonUtility.SaveObject(dict, "Widget", this.Widget);
            if (this.Context != null)
                dict["Context"] = this.Context.ToJson();
            if (this.CacheSettings != null)
                dict["CacheSettings"] = this.CacheSettings.ToJson();
            // A null limit is left out of the output rather than written, so the other side reads
            // it back as absent.
            if (!NativeNullableUtility.IsNullInt(this.MaxRows))
                dict["MaxRows"] = (object)this.MaxRows;
            if (!NativeNullableUtility.IsNullInt(this.MaxCells))
                dict["MaxCells"] = (object)this.MaxCells;
            if (!NativeNullableUtility.IsNullInt(this.PagingPageSize))
                dict["PagingPageSize"] = (object)this.PagingPageSize;
            if (!NativeNullableUtility.IsNullInt(this.PagingStartIndex))
                dict["PagingStartIndex"] = (object)this.PagingStartIndex;
            if (this.DashboardId != null)
                JsonUtility.SaveObject(dict, "DashboardId", (object)this.DashboardId);
            // Runs after every property has been written under its capitalized name, so each key
            // can be converted to the client's camel-case name; "Widget" becomes "selectedWidget"
            // and the context lists move to the top level.
            WidgetDataRequest.ToRequestJson(dict);
            return dict;
        }

        public WidgetDataRequest CopyWithWidget(Widget w)
        {
            return this.CopyWithWidget(w, this.Context);
        }

        /// <summary>
        /// The new request takes the widget's own expiry settings in its constructor, and these are
        /// then replaced by this request's CacheSettings object, which stays shared between the two
        /// requests. DashboardId is not carried over.
        /// </summary>
        protected virtual WidgetDataRequest CopyWithWidget(Widget w, WidgetContext wc)
        {
            return new WidgetDataRequest(w, wc)
            {
                CacheSettings = this.CacheSettings,
                AggregateInMemory = this.AggregateInMemory,
                MaxRows = this.MaxRows,
                MaxCells = this.MaxCells,
                PagingPageSize = this.PagingPageSize,
                PagingStartIndex = this.PagingStartIndex
            };
        }

        private static void FromRequestJson(Dictionary<string, object> json)
        {
            DTOUtil.Move(json, "dataSources", "Context", true);
            DTOUtil.Rename(json, "timezone", new string[] { "Context", "UserTimeZone" });
            DTOUtil.Rename(json, "userLanguage", new string[] { "Context", "UserLanguage" });
            DTOUtil.Rename(json, "dateGlobalFilters", new string[] { "Context", "DateGlobalFilters" });
            DTOUtil.Rename(json, "globalFilters", new string[] { "Context", "GlobalFiltersContext" });
            DTOUtil.Rename(json, "quickFilters", new string[] { "Context", "QuickFiltersContext" });

            DTOUtil.Rename(json, "selectedWidget", "Widget");
            DTOUtil.Capitalize(json, "maxRows");
            DTOUtil.Capitalize(json, "maxCells");
            DTOUtil.Capitalize(json, "pagingPageSize");
            DTOUtil.Capitalize(json, "pagingStartIndex");
            DTOUtil.Capitalize(json, "dashboardId");
        }

        private static void ToRequestJson(Dictionary<string, object> dict)
        {
            // The path form moves a value that is nested in "Context" up to a top-level key, which
            // undoes the Move and Rename calls in FromRequestJson.
            DTOUtil.Rename(dict, new string[] { "Context", "DataSources" }, new string[] { "dataSources" });
            DTOUtil.Rename(dict, new string[] { "Context", "DateGlobalFilters" }, new string[] { "dateGlobalFilters" });
            DTOUtil.Rename(dict, new string[] { "Context", "GlobalFiltersContext" }, new string[] { "globalFilters" });
            DTOUtil.Rename(dict, new string[] { "Context", "QuickFiltersContext" }, new string[] { "quickFilters" });

            DTOUtil.Rename(dict, "Widget", "selectedWidget");
            DTOUtil.Rename(dict, "MaxRows", "maxRows");
            DTOUtil.Rename(dict, "MaxCells", "maxCells");
            DTOUtil.Rename(dict, "PagingPageSize", "pagingPageSize");
            DTOUtil.Rename(dict, "PagingStartIndex", "pagingStartIndex");
            DTOUtil.Rename(dict, "DashboardId", "dashboardId");
        }

        public WidgetDataRequest CopyWithWidgetAndNewDataSources(
          Widget newWidget,
          List<BaseDataSource> newDataSources)
        {
            // The data source list is rebuilt because a shallow copy would otherwise share this
            // request's list, and adding the new sources would then change this request's context
            // too.
            WidgetContext w = this.Context.ShallowCopy();
            w.DataSources = new List<BaseDataSource>();
            w.DataSources.AddRange((IEnumerable<BaseDataSource>)this.Context.DataSources);
            w.DataSources.AddRange((IEnumerable<BaseDataSource>)newDataSources);
            return this.CopyWithWidget(newWidget, w);
        }

        /// <summary>
        /// returns the resource data source of the widget, or the main data source
        /// from the context data sources
        /// </summary>
        public BaseDataSource GetResourceOrMainDataSource()
        {
            // Throws if the widget has no DataSpec, because DataSpec is dereferenced without a
            // check.
            return DashboardModelUtils.GetResourceOrMainDataSource(this.Widget.DataSpec.DataSourceItem, this.Context.DataSources);

        }

        public BaseRequestContext GetBaseRequestContext()
        {
            return this.Context;
        }

        /// <summary>
        /// Creates a WidgetDataRequest based on the widget, dashboardModel and local timezone
        /// This is used for selections to extract the data to be used in the selections.
        /// </summary>
        public static WidgetDataRequest Create(DashboardModel.DashboardModel dashboardModel, Widget widget, int maxCells, string timezone )
        {
            WidgetContext wCtx = new WidgetContext();
            for (int i = 0; i < dashboardModel.DataSources.Count; i++)
            {
                wCtx.DataSources.Add(dashboardModel.DataSources[i]);
            }

            WidgetDataRequest wDataRequest = new WidgetDataRequest(widget, wCtx);
            // A maxCells of zero or less leaves MaxCells null, and a null MaxCells puts no cap on
            // the number of cells.
            if (maxCells > 0)
            {
                wDataRequest.MaxCells = maxCells;
            }
            wDataRequest.Context.UserTimeZone = timezone;

            CPList gFilters = new CPList();
            if (dashboardModel.GlobalFilters != null)
            {
                for (int i = 0; i < dashboardModel.GlobalFilters.Count; i++)
                {
                    gFilters.Add(dashboardModel.GlobalFilters[i]);
                }
            }
            // Applies the global filters even when there are none: a dashboard with no global
            // filters gets an empty list passed in.
            wDataRequest.Context.ApplyGlobalFilters(gFilters);
            return wDataRequest;
        }


        /// <summary>
        /// Whether this request is known to be able to return the total number of rows.
        /// This is the case only for grids, with paging, and the current paging index is 0.
        /// </summary>
        public bool NeedsRowCount
        {
            get
            {
                // All three conditions are required: a page size, a grid visualization and a start
                // index. Any of them missing means no row count.
                if (NativeDataLayerUtility.IsNullInt(this.PagingPageSize) || !(this.Widget.VisualizationDataSpec is GridVisualizationDataSpec) || NativeNullableUtility.IsNullInt(this.PagingStartIndex))
                    return false;

                // Only the first page asks for the total, so later pages of the same grid do not
                // repeat the count.
                if (NativeDataLayerUtility.UnwrapInt(this.PagingStartIndex) != 0)
                    return false;

                // ApplyRowCountSummarizationSpec counts on the first column, so a grid with no
                // columns cannot be counted.
                if (((GridVisualizationDataSpec)this.Widget.VisualizationDataSpec).Columns.Count == 0)
                    return false;


                return true;
            }
        }

        /// <summary>
        /// Applies the summarization spec for count rows on the first column, resetting the visualization data spec.
        /// </summary>
        public void ApplyRowCountSummarizationSpec()
        {
            TabularColumnSpec columnSpec = ((GridVisualizationDataSpec)this.Widget.VisualizationDataSpec).Columns[0];
            SummarizationSpec rowsCountSummarizationSpec = new SummarizationSpec();
            SummarizationValueField svf = new SummarizationValueField();
            svf.AggregationType = DashboardAggregationType.CountRows;
            svf.FieldName = columnSpec.FieldName;
            rowsCountSummarizationSpec.Values.Add(svf);
            ((TabularDataSpec)this.Widget.DataSpec).SummarizationSpec = rowsCountSummarizationSpec;
            // Clearing the grid spec leaves the CountRows summarization as the only shape of the
            // query, so the result is a single count rather than grid rows.
            this.Widget.VisualizationDataSpec = (DashboardModel.VisualizationDataSpec)null;
        }
    }
}
