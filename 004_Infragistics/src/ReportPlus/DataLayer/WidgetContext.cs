/*
 * Extends DashboardContext with quick filters keyed by name and serializes them on top of the base
 * context's JSON. RemoveCrossFilters strips cross filters out of the context and the matching
 * binding out of a widget. ShallowCopy makes a new context that shares the listed collections with
 * the original, so changes made through one are seen through the other.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
    public class WidgetContext : DashboardContext
    {
        public Dictionary<string, object> QuickFiltersContext { get; set; }

        public WidgetContext()
        {
            QuickFiltersContext = new Dictionary<string, object>();
        }

        /// <summary>
        /// An entry is skipped when GetJsonObject gives null for its value or Filter.FromJson
        /// returns null. The loaded dictionary can therefore hold fewer keys than the JSON.
        /// </summary>
        public WidgetContext(IReadOnlyDictionary<string, object> json) : base(json)
        {
            QuickFiltersContext = new Dictionary<string, object>();

            if (JsonUtility.ContainsKey(json, "QuickFiltersContext"))
            {
                IReadOnlyDictionary<string, object> qfContext = NativeDataLayerUtility.GetJsonObject(json["QuickFiltersContext"]);
                var qfEntries = NativeDataLayerUtility.GetJsonKeysList(qfContext);
                for (int i = 0; i < qfEntries.Count; i++)
                {
                    string qfKey = qfEntries[i];
                    IReadOnlyDictionary<string, object> qfJson = NativeDataLayerUtility.GetJsonObject(qfContext[qfKey]);
                    Filter qfFilter = qfJson == null ? null : Filter.FromJson(qfJson);
                    if (qfFilter != null)
                    {
                        QuickFiltersContext[qfKey] = qfFilter;
                    }
                }
            }
        }

        /// <summary>
        /// Each value in QuickFiltersContext must be a Filter, because it is cast before ToJson is
        /// called. The "QuickFiltersContext" key is written even when the dictionary is empty.
        /// </summary>
        public override Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> result = base.ToJson();

            if (QuickFiltersContext != null)
            {
                Dictionary<string, object> qfContext = new Dictionary<string, object>();
                var qfKeys = NativeDataLayerUtility.GetKeysList(QuickFiltersContext);
                for (int i = 0, length = qfKeys.Count; i < length; i++)
                {
                    string qfKey = (string)qfKeys[i];
                    Filter qfVal = (Filter)QuickFiltersContext[qfKey];
                    JsonUtility.SaveObject(qfContext, qfKey, qfVal.ToJson());
                }
                JsonUtility.SaveObject(result, "QuickFiltersContext", qfContext);
            }

            return result;
        }
        
        /// <summary>
        /// Removes at most one cross date filter: the last entry whose IsCrossFilter is true. The
        /// widget binding tied to that filter's id is also removed if one exists. Then every
        /// GlobalFiltersContext key that GlobalFilter.IsCrossFilterId accepts is removed.
        /// </summary>
        public void RemoveCrossFilters( Widget widget)
        {
            //remove cross date filter
            if(DateGlobalFilters != null)
            {
                // Walking backwards keeps the index valid after RemoveAt. The break stops after
                // the first match, so with two cross date filters only the later one goes.
                for (int i = DateGlobalFilters.Count - 1; i >= 0; i--)
                {
                    if (DateGlobalFilters[i].IsCrossFilter)
                    {
                        string filterId = DateGlobalFilters[i].Id;
                        Binding crossFilterBinding = widget.GetBindingByFilterId(filterId);
                        if(crossFilterBinding != null)
                        {
                            widget.DataSpec.Bindings.Bindings.Remove(crossFilterBinding);
                        }
                        DateGlobalFilters.RemoveAt(i);
                        break;
                    }
                }
            }
            
            if(GlobalFiltersContext != null)
            {
                CPList filterKeys = NativeDataLayerUtility.GetKeysList(GlobalFiltersContext);
                // Matching keys are collected first and removed in a second pass, so removal stays
                // apart from the scan over the key list.
                CPList cfKeysToRemove = new CPList();
                if(filterKeys != null)
                {
                    for (int i = 0, length = filterKeys.Count; i < length; i++)
                    {
                        string filterKey = (string)filterKeys[i];
                        if (GlobalFilter.IsCrossFilterId(filterKey))
                        {
                            cfKeysToRemove.Add(filterKey);
                        }
                    }
                    for (var i =0; i< cfKeysToRemove.Count; i++)
                    {
                        NativeJSONUtility.RemoveEntry(GlobalFiltersContext, (String)cfKeysToRemove[i]);
                    }
                }
                
            }
        }

        /// <summary>
        /// Copies references only, so this context and the copy share DateGlobalFilters,
        /// GlobalFiltersContext and QuickFiltersContext. Calling RemoveCrossFilters on the copy
        /// therefore also changes this context's filters. Base properties not listed here keep
        /// their defaults.
        /// </summary>
        public WidgetContext ShallowCopy()
        {
            return new WidgetContext()
            {
                DataSources = DataSources,
                DateGlobalFilters = DateGlobalFilters,
                UserLanguage = UserLanguage,
                UserTimeZone = UserTimeZone,
                ExecutionInfo = ExecutionInfo,
                ProgressMonitor = ProgressMonitor,
                UserContext = UserContext,
                ApplicationContextId = ApplicationContextId,
                GlobalFiltersContext = GlobalFiltersContext,
                GlobalVariablesContext = GlobalVariablesContext,
                QuickFiltersContext = QuickFiltersContext
            };
        }
    }
}
