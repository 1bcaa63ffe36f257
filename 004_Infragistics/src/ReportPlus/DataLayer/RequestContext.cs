/*
 * Carries the data sources, progress monitor, execution info and user time zone and language for a
 * request, and converts to and from a dictionary. The list constructor fills the time zone and
 * language from the current environment. The JSON constructor sets them only when the keys are
 * present and otherwise leaves them null. FromJson chooses the concrete context class from the
 * "_type" key that ToJson writes.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
  {
  /**
 * Holds context information for a request. 
 */
  public class RequestContext : BaseRequestContext
    {
    public List<BaseDataSource> DataSources { get; set; }
    public IProgressMonitor ProgressMonitor { get; set; }
    public RequestExecutionInformation ExecutionInfo { get; set; }
    public string UserTimeZone { get; set; }
    public string UserLanguage { get; set; }

    public RequestContext ()
      : this(new List<BaseDataSource>())
      {
      }

    public RequestContext ( List<BaseDataSource> dsList )
      {
      DataSources = dsList;
      // A new RequestExecutionInformation is created for every context, including one built from
      // JSON, because ExecutionInfo is never serialised.
      ExecutionInfo = new RequestExecutionInformation();
      UserTimeZone = NativeDataLayerUtility.GetCurrentTimeZone();
      UserLanguage = NativeDataLayerUtility.GetUserLanguage();
      }

    public RequestContext ( IReadOnlyDictionary<string, object> json )
      {
      // Expected type = Dictionary<string, obj>
      DataSources = new List<BaseDataSource>();
      if (JsonUtility.ContainsKey(json, "DataSources"))
        {
        CPList dataSources = NativeDataLayerUtility.GetJsonList(json, "DataSources");
        for (int i = 0, ct = dataSources.Count; i < ct; ++i)
          {
          // Entries that BaseDataSource.FromJson cannot turn into a data source come back null and
          // are skipped, so the list can be shorter than the JSON array.
          BaseDataSource sim = BaseDataSource.FromJson(NativeDataLayerUtility.GetJsonObject(dataSources[i]));
          if (sim != null)
            {
            DataSources.Add(sim);
            }
          }
        }
      ExecutionInfo = new RequestExecutionInformation();
      // Optional parameters
      if (JsonUtility.ContainsKey(json, "UserTimeZone"))
        {
        UserTimeZone = JsonUtility.LoadString(json, "UserTimeZone");
        }
      if (JsonUtility.ContainsKey(json, "UserLanguage"))
        {
        UserLanguage = JsonUtility.LoadString(json, "UserLanguage");
        }
      }

    /// <summary>
    /// Virtual so that derived contexts can add their own keys. ProgressMonitor and ExecutionInfo
    /// are not written.
    /// </summary>
    public virtual Dictionary<string, object> ToJson ()
      {
      Dictionary<string, object> result = new Dictionary<string, object>();
      JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));
      JsonUtility.SaveContainer(result, "DataSources", DataSources);
      JsonUtility.SaveObject(result, "UserTimeZone", UserTimeZone);
      JsonUtility.SaveObject(result, "UserLanguage", UserLanguage);
      return result;
      }

    public static RequestContext FromJson ( Dictionary<string, object> json )
      {
      // The "_type" key is read by indexer, so a dictionary without it throws
      // KeyNotFoundException, and any unrecognised type name returns null.
      string type = (string)json["_type"];
      if (type == "DashboardContextType")
        {
        return new DashboardContext(json);
        }
      else if (type == "RequestContextType")
        {
        return new RequestContext(json);
        }
      else if (type == "WidgetContextType")
        {
        return new WidgetContext(json);
        }
      return null;
      }
    }
  }
