/*
 * Extends the request context with dashboard-wide filter state: date global filters, the selected
 * items of data-source-based global filters keyed by filter id, and global variable values. This
 * state is filled either from a JSON dictionary or from a list of GlobalFilter objects through
 * ApplyGlobalFilters. ToJson then adds it on top of the base context's output.
 */
using System.Collections.Generic;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class DashboardContext : RequestContext
    {
        /// <summary>
        /// Filled from the DateGlobalFilters JSON key or by ApplyGlobalFilters, which keeps each
        /// date filter object whole instead of reducing it to selected items.
        /// </summary>
        public List<DateGlobalFilter> DateGlobalFilters { get; set; }

        //All global filter values sent from the client as well as the runtime values from the widget's global filters. 
        //It will also contain the widget's selected filter values and not just the global filter's selection.
        //Also it will overwrite the values from the client in the case where widget's selection is different than the global selection.
        //Key: filterId
        //Value: List<GlobalFilterSelectedItem>
        public Dictionary<string, object> GlobalFiltersContext { get; set; }

        //All variable values sent from the client
        //Key: variable name prefixed by gv_
        //Value: value
        public Dictionary<string, object> GlobalVariablesContext { get; set; }

        /// <summary>
        /// Starts with all three collections empty, which matches what the JSON constructor
        /// produces when their keys are missing.
        /// </summary>
        public DashboardContext()
        {
            this.DateGlobalFilters = new List<DateGlobalFilter>();
            GlobalFiltersContext = new Dictionary<string, object>();
            GlobalVariablesContext = new Dictionary<string, object>();
        }

        /// <summary>
        /// RequestContext reads the base fields first. A filter id whose selected-item list is
        /// empty gets no entry, so every stored value is a non-empty
        /// List&lt;GlobalFilterSelectedItem&gt;.
        /// </summary>
        public DashboardContext(IReadOnlyDictionary<string, object> json) : base(json)
        {
            GlobalFiltersContext = new Dictionary<string, object>();
            if (JsonUtility.ContainsKey(json, "GlobalFiltersContext"))
            {
                IReadOnlyDictionary<string, object> globalFiltersContextJson = NativeDataLayerUtility.GetJsonObject(json["GlobalFiltersContext"]);
                List<string> keys = NativeDataLayerUtility.GetJsonKeysList(globalFiltersContextJson);
                for (int i = 0; i < keys.Count; i++)
                {
                    string key = keys[i];
                    CPList selectedItemsJson = NativeDataLayerUtility.GetJsonList(globalFiltersContextJson, key);
                    int count = selectedItemsJson.Count;
                    List<GlobalFilterSelectedItem> selectedItems = new List<GlobalFilterSelectedItem>();
                    for (int j = 0; j < count; j++)
                    {
                        selectedItems.Add(new GlobalFilterSelectedItem(NativeDataLayerUtility.GetJsonObject(selectedItemsJson[j])));
                    }

                    if (selectedItems.Count > 0)
                    {
                        GlobalFiltersContext[key] = selectedItems;
                    }
                }
            }

            NativeTypedDictionary contextVariables = JsonUtility.LoadTypedDictionary(json, "GlobalVariablesContext");
            if (contextVariables != null)
            {
                // GetValuesDictionary returns a new dictionary, so later edits made here do not
                // change the parsed NativeTypedDictionary.
                GlobalVariablesContext = contextVariables.GetValuesDictionary();
            }
            else
            {
                GlobalVariablesContext = new Dictionary<string, object>();
            }

            DateGlobalFilters = new List<DateGlobalFilter>();
            if (JsonUtility.ContainsKey(json, "DateGlobalFilters"))
            {
                CPList dateFilters = NativeDataLayerUtility.GetJsonList(json, "DateGlobalFilters");
                for (int i = 0; i < dateFilters.Count; i++)
                {
                    DateGlobalFilters.Add(new DateGlobalFilter(NativeDataLayerUtility.GetJsonObject(dateFilters[i])));
                }
            }
        }

        /// <summary>
        /// Each filter entry is saved through SaveContainer. The variables are wrapped in a
        /// NativeTypedDictionary so they are written in the form the constructor reads back with
        /// LoadTypedDictionary.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> res = base.ToJson();
            if (GlobalFiltersContext != null)
            {
                Dictionary<string, object> globalFiltersContext = new Dictionary<string, object>();
                // Keys are collected into a list before the loop and cast back to string, because
                // the CPList items are read as object.
                CPList keys = NativeDataLayerUtility.GetKeysList(GlobalFiltersContext);
                int count = keys.Count;
                for (int i = 0; i < count; i++)
                {
                    string key = (string)keys[i];
                    JsonUtility.SaveContainer(globalFiltersContext, key, GlobalFiltersContext[key]);
                }

                JsonUtility.SaveObject(res, "GlobalFiltersContext", globalFiltersContext);
            }

            if (GlobalVariablesContext != null)
            {
                NativeTypedDictionary globalVariables = new NativeTypedDictionary();
                globalVariables.CopyValues(this.GlobalVariablesContext);
                JsonUtility.SaveContainer(res, "GlobalVariablesContext", globalVariables);
            }

            JsonUtility.SaveContainer(res, "DateGlobalFilters", this.DateGlobalFilters);

            return res;
        }

        /// <summary>
        /// Keeps only the items whose FieldValues is non-null and returns their Clone results, not
        /// the originals. Given three items where one has null FieldValues, the result holds clones
        /// of the other two in their original order.
        /// </summary>
        public static List<GlobalFilterSelectedItem> GetGlobalFilterSelectedValues(List<GlobalFilterSelectedItem> selectedItems)
        {
            List<GlobalFilterSelectedItem> values = new List<GlobalFilterSelectedItem>();
            for (int i = 0; i < selectedItems.Count; i++)
            {
                GlobalFilterSelectedItem selectedItem = selectedItems[i];
                if (selectedItem.FieldValues != null)
                {
                    values.Add((GlobalFilterSelectedItem)selectedItem.Clone());
                }
            }

            return values;
        }

        /// <summary>
        /// DateGlobalFilters is always reset, but GlobalFiltersContext is replaced only when
        /// globalFilters has items, so a null or empty list keeps the previous selections. Each
        /// item is cast directly, so it must be a GlobalFilter. Filters that are neither date nor
        /// data-source-based are skipped.
        /// </summary>
        public void ApplyGlobalFilters(CPList globalFilters)
        {
            DateGlobalFilters = new List<DateGlobalFilter>();
            if (globalFilters != null && globalFilters.Count > 0)
            {
                GlobalFiltersContext = new Dictionary<string, object>();
                int count = globalFilters.Count;
                for (int i = 0; i < count; i++)
                {
                    GlobalFilter globalFilter = (GlobalFilter)globalFilters[i];
                    if (globalFilter is DateGlobalFilter)
                    {
                        DateGlobalFilters.Add((DateGlobalFilter)globalFilter);
                    }
                    else if (globalFilter is DataSourceBasedGlobalFilter)
                    {
                        DataSourceBasedGlobalFilter dsFilter = (DataSourceBasedGlobalFilter)globalFilter;
                        // A filter whose selections all have null FieldValues still gets an entry
                        // holding an empty list, whereas the JSON constructor skips empty lists.
                        if (dsFilter.SelectedItems != null && dsFilter.SelectedItems.Count > 0)
                        {
                            GlobalFiltersContext[globalFilter.Id] = GetGlobalFilterSelectedValues(dsFilter.SelectedItems);
                        }
                    }
                }
            }
        }
    }
}
