/*
 * Defines the request, response, context and settings objects that the data layer passes around,
 * many of which convert themselves to and from JSON dictionaries. The deletion-dependency and
 * global-filter requests read a dictionary in a constructor and write one back from ToJson, and an
 * element-type key decides which model class each dependency becomes. The global-filter request
 * also renames keys between the camelCase request form and the PascalCase form it reads, and it
 * derives its cache settings from the filter's expiration. RequestExecutionInformation gathers
 * per-request flags, timings, log entries and named metrics, and renders them as text or as a
 * dictionary of numbers. The remaining classes hold settings, user data and XMLA request
 * parameters.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer;

#region DeletionDependenciesRequest

/// <summary>
/// Asks which dashboard elements depend on one item of a widget. It round-trips through the keys
/// "widget", "itemType" and "itemToDelete".
/// </summary>
public class DeletionDependenciesRequest : IJSONDeserializable
{
	public DeletionDependenciesRequest(Widget wd, string itd, DashboardElementType type)
	{
		widget = wd;
		elementType = type;
		itemToDelete = itd;
	}
	
	/// <summary>
	/// Each key is optional. A missing key leaves its property at the default value: null for the
	/// widget and the item, and the enum's default for the element type.
	/// </summary>
	public DeletionDependenciesRequest(Dictionary<string, object> json)
	{
		if (JsonUtility.ContainsKey(json, "widget"))
		{
			widget = new Widget(NativeDataLayerUtility.GetJsonObject(json["widget"]));
		}
		if (JsonUtility.ContainsKey(json, "itemType"))
		{
			// The element type travels as a string and is mapped back to the enum by the dashboard
			// deserializer, so its spelling must match what WriteDashboardElementType produces in
			// ToJson.
			elementType = DashboardEnumDeserialization.ReadDashboardElementType(JsonUtility.LoadString((IReadOnlyDictionary<string, object>)json, "itemType"));
		}
		if (JsonUtility.ContainsKey(json, "itemToDelete"))
		{
			itemToDelete = JsonUtility.LoadString((IReadOnlyDictionary<string, object>)json, "itemToDelete");
		}
	}
	
	public Widget widget { get; private set; }
	public DashboardElementType elementType { get; private set; }
	public String itemToDelete { get; set; }
	
	
	/// <summary>
	/// Writes all three keys every time, including a null item, so the constructor that takes a
	/// dictionary can read the result back.
	/// </summary>
	public virtual Dictionary<string, object> ToJson()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		JsonUtility.SaveObject(json, "widget", widget);
		json["itemToDelete"] = itemToDelete;
		json["itemType"] = DashboardEnumSerialization.WriteDashboardElementType(elementType);

		return json;
	}
}

#endregion // DeletionDependenciesRequest


#region DeletionDependenciesResponse

/// <summary>
/// Carries the dependencies found for a deletion request. Each one is a model object whose JSON is
/// tagged with an "itemType" so the receiving side can rebuild the right class.
/// </summary>
public class DeletionDependenciesResponse : IJSONDeserializable
{
	public DeletionDependenciesResponse(CPList depList)
	{
		dependenciesList = depList;
	}

	/// <summary>
	/// Turns each raw dictionary into a model object according to its "itemType". An entry whose
	/// type is not one of the five handled cases is not added, so the result can be shorter than
	/// the input array.
	/// </summary>
	private CPList ParseDependencies(object[] dependencies)
	{
		var result = new CPList();
		for (var i = 0; i < dependencies.Length; i++)
		{
			var dependencyItem = (Dictionary<string, object>)dependencies[i];
			// Reading "itemType" through the indexer means every entry must carry that key.
			switch (DashboardEnumDeserialization.ReadDashboardElementType(dependencyItem["itemType"].ToString()))
			{
				case DashboardElementType.Field: result.Add(new Field((IReadOnlyDictionary<string, object>)dependencyItem)); break;
				case DashboardElementType.AdditionalTable: result.Add(new AdditionalTable((IReadOnlyDictionary<string, object>)dependencyItem)); break;
				case DashboardElementType.ServiceAdditionalTable: result.Add(new ServiceAdditionalTable((IReadOnlyDictionary<string, object>)dependencyItem)); break;
				case DashboardElementType.Binding: result.Add(new Binding((IReadOnlyDictionary<string, object>)dependencyItem)); break;
				case DashboardElementType.MeasureColumn: result.Add(new MeasureColumnSpec((IReadOnlyDictionary<string, object>)dependencyItem)); break;
			}
		}
		return result;
	}
	
	/// <summary>
	/// If "values" is absent, dependenciesList stays null. If it is present, its order is kept in
	/// the parsed list.
	/// </summary>
	public DeletionDependenciesResponse(Dictionary<string, object> json)
	{
		if (JsonUtility.ContainsKey(json, "values"))
		{
			var array = NativeDataLayerUtility.GetJsonObjectArray((IReadOnlyDictionary<string, object>)json, "values");
			dependenciesList = this.ParseDependencies(array);
		}
	}


	public CPList dependenciesList { get; private set; }
	
	
	/// <summary>
	/// Serializes each dependency with its own ToJson and then adds the "itemType" tag that
	/// ParseDependencies switches on. The two methods must stay in step when a new dependency kind
	/// is added.
	/// </summary>
	public virtual Dictionary<string, object> ToJson()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		var dependenciesArray = new object[dependenciesList.Count];
		for (var i = 0; i < dependenciesList.Count; i++)
		{
			var dependency = dependenciesList[i];
			var currentJSON = ((IDashboardModelObject)dependency).ToJson();
			// The is-checks run in order and the first match wins, so an object that passes more
			// than one test gets the tag of the earliest matching branch.
			if(dependency is Field)
			{
				currentJSON["itemType"] = DashboardEnumSerialization.WriteDashboardElementType(DashboardElementType.Field);
			}
			else if(dependency is AdditionalTable)
			{
				currentJSON["itemType"] = DashboardEnumSerialization.WriteDashboardElementType(DashboardElementType.AdditionalTable);
			}
			else if(dependency is ServiceAdditionalTable)
			{
				currentJSON["itemType"] = DashboardEnumSerialization.WriteDashboardElementType(DashboardElementType.ServiceAdditionalTable);
			}
			else if(dependency is Binding)
			{
				currentJSON["itemType"] = DashboardEnumSerialization.WriteDashboardElementType(DashboardElementType.Binding);
			}
			else if(dependency is MeasureColumnSpec)
			{
				currentJSON["itemType"] = DashboardEnumSerialization.WriteDashboardElementType(DashboardElementType.MeasureColumn);
			}
			dependenciesArray[i] = currentJSON;
		}
		// The array has the same length and order as dependenciesList and is stored under
		// "values", the key the dictionary constructor reads.
		JsonUtility.SaveObjectArray(json, "values", dependenciesArray, false);

		return json;
	}
}

#endregion // DeletionDependenciesResponse

#region EditorExpressionInfo

/// <summary>
/// Pairs an expression string with its result data type. The type is written under the key "Type",
/// not "ResultType".
/// </summary>
public class EditorExpressionInfo
{
	public DashboardDataType ResultType { get; set; }
	public string InternalExpression { get; set; }

	public Dictionary<string, object> ToJson()
	{
		return new Dictionary<string, object>
		{
			["Type"] = DashboardEnumSerialization.WriteDataType( ResultType ),
			["InternalExpression"] = InternalExpression
		};
	}
}

#endregion //EditorExpressionInfo

#region GlobalFilterContext

/// <summary>
/// Adds the list of global filters to the dashboard context so a global-filter request can find its
/// filter and the filter's siblings.
/// </summary>
public class GlobalFilterContext : DashboardContext
{
	public List<GlobalFilter> GlobalFilters { get; set; }



	/// <summary>
	/// Leaves GlobalFilters null. Only the dictionary constructor creates the list.
	/// </summary>
	public GlobalFilterContext()
	{
	}

	public GlobalFilterContext(IReadOnlyDictionary<string, object> json) : base(json)
	{
		// The list is always created here, so a context read from JSON without "GlobalFilters" has
		// an empty list rather than null.
		GlobalFilters = new List<GlobalFilter>();
		if (JsonUtility.ContainsKey(json, "GlobalFilters"))
		{
			var filtersList = NativeDataLayerUtility.GetJsonList(json, "GlobalFilters");
			var count = filtersList.Count;
			for (var i = 0; i < count; i++)
			{
				var global = GlobalFilter.FromJson(NativeDataLayerUtility.GetJsonObject(filtersList[i]));
				GlobalFilters.Add(global);
			}
		}
	}

	/// <summary>
	/// Extends the base JSON with the filters, keeping the "GlobalFilters" key that the dictionary
	/// constructor reads.
	/// </summary>
	public override Dictionary<string, object> ToJson()
	{
		var json = base.ToJson();
		JsonUtility.SaveContainer(json, "GlobalFilters", this.GlobalFilters);
		return json;
	}
}

#endregion //GlobalFilterContext

#region GlobalFilterDataRequest

/// <summary>
/// Requests the values of one data-source-based global filter. It can be built directly or parsed
/// from a request dictionary, and it produces that dictionary again from ToJson.
/// </summary>
public class GlobalFilterDataRequest : IJSONDeserializable, IDataLayerDataSourceRequest, IJSONSerializable
{
	/// <summary>
	/// Cache settings are derived right away from the filter passed in, so the filter must be
	/// assigned before InitCacheSettings runs.
	/// </summary>
	public GlobalFilterDataRequest(DataSourceBasedGlobalFilter gf, GlobalFilterContext ctx)
	{
		GlobalFilter = gf;
		Context = ctx;
		this.InitCacheSettings();
	}

	/// <summary>
	/// Accepts cached data no older than the filter's expiration. Tabular filters with a data spec
	/// use that spec's Expiration; every other filter uses 1440 minutes (24 hours). For example, an
	/// Expiration of 60 sets the cut-off 60 minutes before now.
	/// </summary>
	protected void InitCacheSettings()
	{
		var expirationInMinutes = 1440;
		if (this.GlobalFilter is TabularGlobalFilter filter && filter.DataSpec != null)
			expirationInMinutes = filter.DataSpec.Expiration;

		// The negated value moves the time into the past, which gives the earliest timestamp a
		// cached result may have.
		var notBefore = NativeDataLayerUtility.GetDateTimeWithMinutesFromNow(-expirationInMinutes);
		CacheSettings = RequestCacheSettings.CreateNotOlderThanSettings(notBefore);
	}

	/// <summary>
	/// Reading order matters. Keys are normalized first, Context is read before the filter id is
	/// resolved against it, and the cache defaults are computed only after GlobalFilter is set.
	/// </summary>
	public GlobalFilterDataRequest(Dictionary<string, object> json)
	{
		// Rewrites the incoming camelCase keys in place into the PascalCase names and the Context
		// object that the lookups below use, so the dictionary passed in is changed.
		FromRequestJson(json);

		if (JsonUtility.ContainsKey(json, "Context"))
		{
			Context = new GlobalFilterContext(NativeDataLayerUtility.GetJsonObject(json["Context"]));
		}

		// An inline filter takes precedence. Otherwise the filter is looked up by "GlobalFilterId"
		// among the context's filters.
		if (JsonUtility.ContainsKey(json, "GlobalFilter"))
		{
			GlobalFilter = (DataSourceBasedGlobalFilter)Infragistics.ReportPlus.DashboardModel.GlobalFilter.FromJson(NativeDataLayerUtility.GetJsonObject(json["GlobalFilter"]));
		}
		else
		{
			// The first filter whose Id equals the id is used. If nothing matches, or the id or
			// the context is missing, GlobalFilter stays null.
			var globalFilterId = JsonUtility.LoadString((IReadOnlyDictionary<string, object>)json, "GlobalFilterId");
			if (globalFilterId != null && Context != null && Context.GlobalFilters != null)
			{
				foreach (var gf in Context.GlobalFilters)
				{
					if (globalFilterId == gf.Id)
					{
						GlobalFilter = (DataSourceBasedGlobalFilter)gf;
						break;
					}
				}
			}
		}

		if (JsonUtility.ContainsKey(json, "RequiredFields"))
		{
			RequiredFields = JsonUtility.LoadStringList(json, "RequiredFields");
		}

		// Explicit cache settings replace the expiration-based default. Without them the default
		// is computed from whatever GlobalFilter ended up being.
		if (JsonUtility.ContainsKey(json, "CacheSettings"))
		{
			CacheSettings = new RequestCacheSettings(NativeDataLayerUtility.GetJsonObject(json["CacheSettings"]));
		}
		else
		{
			InitCacheSettings();
		}

		// Both values are read without a presence check, so missing keys give the loaders'
		// defaults.
		ReturnSelectedValuesOnly = JsonUtility.LoadBool((IReadOnlyDictionary<string, object>)json, "ReturnSelectedValuesOnly");
		SearchTerm = JsonUtility.LoadString((IReadOnlyDictionary<string, object>)json, "SearchTerm");
		// Each path element becomes a GlobalFilterValue in order. Without the key, ExpansionPath
		// stays null.
		if (JsonUtility.ContainsKey(json, "ExpansionPath"))
		{
			ExpansionPath = new List<GlobalFilterValue>();
			var expansionPathList = NativeDataLayerUtility.GetJsonList(json, "ExpansionPath");
			for (var i = 0; i < expansionPathList.Count; i++)
				ExpansionPath.Add(new GlobalFilterValue(NativeDataLayerUtility.GetJsonObject(expansionPathList[i])));
		}
	}

	public GlobalFilterContext Context { get; private set; }

	public DataSourceBasedGlobalFilter GlobalFilter { get; private set; }

	public string SearchTerm { get; set; }

	public RequestCacheSettings CacheSettings { get; set; }
	public List<string> RequiredFields { get; set; }

	public List<GlobalFilterValue> ExpansionPath { get; set; }

	public bool ReturnSelectedValuesOnly { get; set; }

	/// <summary>
	/// Builds the PascalCase form first and then calls ToRequestJson, so the output uses the same
	/// camelCase request shape that the dictionary constructor accepts.
	/// </summary>
	public virtual Dictionary<string, object> ToJson()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();

		JsonUtility.SaveObject(json, "GlobalFilter", this.GlobalFilter);
		if (this.Context != null)
			json["Context"] = this.Context.ToJson();
		if (CacheSettings != null)
			json["CacheSettings"] = CacheSettings.ToJson();
		JsonUtility.SaveBool(json, "ReturnSelectedValuesOnly", ReturnSelectedValuesOnly);
		JsonUtility.SaveObject(json, "SearchTerm", SearchTerm);
		if (ExpansionPath != null)
		{
			JsonUtility.SaveContainer(json, "ExpansionPath", this.ExpansionPath);
		}
		JsonUtility.SaveStringList(json, "RequiredFields", RequiredFields);

		// This must come last, because it renames keys that the lines above have just written.
		ToRequestJson(json);

		return json;
	}

	/// <summary>
	/// The inverse of ToRequestJson. It raises the first letter of the simple keys and moves
	/// "globalFilters" and "dataSources" under "Context", where GlobalFilterContext expects them.
	/// </summary>
	private static void FromRequestJson(Dictionary<string, object> json)
	{
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Capitalize(json, "globalFilterId");
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Capitalize(json, "returnSelectedValuesOnly");
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Capitalize(json, "searchTerm");
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Move(json, "globalFilters", "Context", true);
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Move(json, "dataSources", "Context", true);
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Capitalize(json, "requiredFields");
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Capitalize(json, "expansionPath");
	}

	/// <summary>
	/// Renames PascalCase keys to camelCase. The array overloads lift nested Context entries to the
	/// top level, so Context.GlobalFilters becomes "globalFilters".
	/// </summary>
	public static void ToRequestJson(Dictionary<string, object> json)
	{
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Rename(json, "GlobalFilterId", "globalFilterId");
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Rename(json, "ReturnSelectedValuesOnly", "returnSelectedValuesOnly");
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Rename(json, "SearchTerm", "searchTerm");

		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Rename(json, new[] { "Context", "GlobalFilters" }, new[] { "globalFilters" });
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Rename(json, new[] { "Context", "DataSources" }, new[] { "dataSources" });
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Rename(json, "RequiredFields", "requiredFields");
		Infragistics.ReportPlus.DataLayer.Api.DTOUtil.Rename(json, "ExpansionPath", "expansionPath");
	}

	/// <summary>
	/// Uses the filter's data source item to pick a data source from the context's list, so both
	/// GlobalFilter and Context must be set.
	/// </summary>
	public BaseDataSource GetResourceOrMainDataSource()
	{
		return DashboardModelUtils.GetResourceOrMainDataSource(this.GlobalFilter.DataSourceItemX, this.Context.DataSources);
	}

	/// <summary>
	/// Exposes the global-filter context as the generic request context.
	/// </summary>
	public BaseRequestContext GetBaseRequestContext()
	{
		return this.Context;
	}

}

#endregion // GlobalFilterDataRequest

#region SdkMarker

public class SdkMarker
{
	public SdkMarker()
	{
	}
}

#endregion // SdkMarker

#region UserSettings

/// <summary>
/// Limits and feature switches for a user. Each numeric limit is nullable, where null means no
/// value was given.
/// </summary>
public class UserSettings
{
	public long? MaxDownloadSize { get; set; }
	public long? MaxInMemoryCells { get; set; }
	public long? MaxStorageCells { get; set; }
	public long? MaxTotalStringsSize { get; set; }
	public int? MaxStringCellSize { get; set; }
	public CPList EnabledFeatures { get; set; }
	public int? MaxFilterSize { get; set; }

	/// <summary>
	/// Returns false when no feature list is set. Otherwise a feature is enabled only if the list
	/// contains that exact string.
	/// </summary>
	public bool IsFeatureEnabled(string feature)
	{
		return EnabledFeatures != null && EnabledFeatures.Contains(feature);
	}
}

#endregion // UserSettings

#region UserContext

/// <summary>
/// The attribute dictionary is created up front and can't be replaced, so callers add entries to it
/// instead of assigning a new one.
/// </summary>
public class UserContext : IDataLayerUserContext
{
	public UserContext()
	{
		Attributes = new Dictionary<string, object>();
	}

	public string UserId { get; set; }
	public object UserData { get; set; }
	public Dictionary<string, object> Attributes { get; private set; }
}

#endregion // UserContext


#region BaseRequestContext

/// <summary>
/// Holds the user and application identity shared by request contexts. The subclasses below add
/// nothing to it.
/// </summary>
public class BaseRequestContext : IDataLayerRequestContext
{
	public BaseRequestContext()
	{
	}

	public BaseRequestContext(IDataLayerUserContext userContext)
	{
		this.UserContext = userContext;
	}

	public IDataLayerUserContext UserContext { get; set; }
	public string ApplicationContextId { get; set; }

	/// <summary>
	/// Copies both references from another context. The user context object is shared, not cloned.
	/// </summary>
	public void CopyFromContext(IDataLayerRequestContext ctx)
	{
		this.UserContext = ctx.UserContext;
		this.ApplicationContextId = ctx.ApplicationContextId;
	}
}

#endregion

#region VerifyRequestContext

public class VerifyRequestContext : BaseRequestContext
{
}

#endregion

#region ResourceInfoRequestContext

public class ResourceInfoRequestContext : BaseRequestContext
{
}

#endregion

#region RequestExecutionInformationLogEntry

public class RequestExecutionInformationLogEntry
{
	public string Message { get; set; }
	public string Data { get; set; }

	/// <summary>
	/// Produces "REI: " followed by the message, and then a newline and the data only when data is
	/// set. For example, the message "load" with the data "x=1" gives "REI: load\nx=1".
	/// </summary>
	public override string ToString()
	{
		var message = "REI: " + this.Message;
		if (this.Data != null)
		{
			message += "\n" + this.Data;
		}

		return message;
	}
}

#endregion //RequestExecutionInformationLogEntry

#region MetricValue

public class MetricValue
{
	public MetricValue(string name, double value)
	{
		this.Name = name;
		this.Value = value;
	}

	public string Name { get; set; }
	public double Value { get; set; }

}

#endregion //MetricValue

#region RequestExecutionInformation

/// <summary>
/// Collects measurements for one request. Fixed flags and timings sit in properties, while
/// free-form counters go in DynamicMetrics as MetricValue items.
/// </summary>
public class RequestExecutionInformation
{
	/// <summary>
	/// This can be used to record if we actually performed aggregations in the provider.
	/// </summary>
	public bool AggregationsInProvider { get; set; }

	/// <summary>
	/// This can be used to record the number of local quick filters (non-advanced).
	/// </summary>
	public int CountOfLocalFilterFields { get; set; }

	/// <summary>
	/// A flag to track downloads (sql only)
	/// </summary>
	public bool ResourceDownloaded { get; set; }

	/// <summary>
	/// A flag to track download cache hits (sql only)
	/// </summary>
	public bool DownloadCacheHit { get; set; }

	/// <summary>
	/// Download size in bytes when ResourceDownloaded is true
	/// </summary>
	public long DownloadSize { get; set; }

	/// <summary>
	/// Download time in ms when ResourceDownloaded is true
	/// </summary>
	public long DownloadTime { get; set; }

	/// <summary>
	/// A flag to track dataset cache hits (sql only)
	/// </summary>
	public bool DatasetCacheHit { get; set; }

	/// <summary>
	/// A flag to track calculated dataset cache hits (sql only)
	/// </summary>
	public bool CalculatedDatasetCacheHit { get; set; }

	/// <summary>
	/// A flag to track if our dataset come from our local in memory object table when DatasetCacheHit is true
	/// </summary>
	public bool DatasetLoadedFromMemory { get; set; }

	/// <summary>
	/// Number of rows pulled when not cache hit. should not count post-processing
	/// </summary>
	public int RowsLoaded { get; set; }

	/// <summary>
	/// Time to pull rows when not cache hit. should not count post-processing
	/// </summary>
	public long LoadingTime { get; set; }

	/// <summary>
	/// A flag to track query cache hits (sql only)
	/// </summary>
	public bool DataCacheHit { get; set; }

	/// <summary>
	/// A flag to track sql queries that needed postcalcs and had to go through the row-by-row ExprEval instead of SQL providers pushdown.
	/// </summary>
	public bool PostCalculationViaExprEval { get; internal set; }

	/// <summary>
	/// Total time to process the result of a request - that is before conversion to json
	/// </summary>
	public long TotalTime { get; set; }

	/// <summary>
	/// Provider to track the data provider used for this request (sql provider)
	/// </summary>
	public string Provider { get; set; }

	/// <summary>
	/// Resource provider - the provider used to load resource data, if applicable.
	/// </summary>
	public string ResourceProvider { get; set; }

	/// <summary>
	/// Container for log messages
	/// </summary>
	public CPList Log { get; set; }

	/// <summary>
	/// Holds MetricValue items. AddMetric appends without checking names, so the same name can
	/// appear more than once.
	/// </summary>
	public CPList DynamicMetrics { get; set; }


	/// <summary>
	/// Both lists are created here so that the add and increment methods can append without null
	/// checks.
	/// </summary>
	public RequestExecutionInformation()
	{
		this.Log = new CPList();
		this.DynamicMetrics = new CPList();
	}

	public void AddLogEntry(string message)
	{
		var entry = new RequestExecutionInformationLogEntry();
		entry.Message = message;
		this.Log.Add(entry);
	}

	public void AddLogEntry(string message, string data)
	{
		var entry = new RequestExecutionInformationLogEntry();
		entry.Message = message;
		entry.Data = data;
		this.Log.Add(entry);
	}

	public void AddMetric(string name, double value)
	{
		this.DynamicMetrics.Add(new MetricValue(name, value));
	}

	/// <summary>
	/// Finds the first metric with the given name, creating it at 0 if there is none, and adds one.
	/// Calling it twice on a fresh instance leaves a single metric with value 2.
	/// </summary>
	public void IncrementCounterMetric(string name)
	{
		MetricValue firstValue = null;
		for(var i = 0; i < this.DynamicMetrics.Count; i++)
		{
			var metric = (MetricValue)this.DynamicMetrics[i];
			if(metric.Name == name) {
				firstValue = metric;
				break;
			}
		}
		if(firstValue == null)
		{
			firstValue = new MetricValue(name, 0);
			this.DynamicMetrics.Add(firstValue);
		}
		// This updates the shared MetricValue object in place, so the list entry changes without
		// being re-added.
		firstValue.Value = firstValue.Value + 1;
	}

	/// <summary>
	/// Builds a multi-line summary. Flags and counters appear only when set or positive, while
	/// cache type and total time are always written.
	/// </summary>
	public override string ToString()
	{
		var nl = NativeDataLayerUtility.PlatformNewLine();
		var builder = new System.Text.StringBuilder();
		builder.Append(nl);

		builder.Append("RequestExecutionInformation:");
		builder.Append(nl);

		// Only one cache kind is reported, with download checked before dataset and dataset before
		// data. When both download and dataset hits are set, the output shows "download".
		var cacheType = this.DownloadCacheHit ? "download " : this.DatasetCacheHit ? "dataset " : this.DataCacheHit ? "data" : "none";
		builder.Append("  Cache hit:            " + cacheType);
		builder.Append(nl);

		if (this.DatasetCacheHit && this.DatasetLoadedFromMemory == true)
		{
			builder.Append("  Dataset from memory:  T");
			builder.Append(nl);
		}

		if (this.CalculatedDatasetCacheHit == true)
		{
			builder.Append("  Calculated cache hit: T");
			builder.Append(nl);
		}

		if (this.AggregationsInProvider == true)
		{
			builder.Append("  AggregationsInProv. : T");
			builder.Append(nl);
		}

		if (this.CountOfLocalFilterFields > 0)
		{
			builder.Append("  #OfLocalFilterFields: " + this.CountOfLocalFilterFields.ToString());
			builder.Append(nl);
		}

		if (this.PostCalculationViaExprEval == true)
		{
			builder.Append("  PostCalcViaExprEval:  T");
			builder.Append(nl);
		}

		if (this.ResourceDownloaded)
		{
			builder.Append("  Downloaded:           " + this.DownloadSize.ToString());
			builder.Append(" bytes in " + this.DownloadTime.ToString());
			builder.Append(" ms.");
			builder.Append(nl);
		}

		if (this.RowsLoaded > 0)
		{
			builder.Append("  Rows:                 " + this.RowsLoaded.ToString());
			builder.Append(" in " + this.LoadingTime.ToString());
			builder.Append(" ms.");
			builder.Append(nl);
		}

		builder.Append("  Total time:           " + this.TotalTime.ToString());
		builder.Append(" ms.");
		builder.Append(nl);

		// Dynamic metrics with a value of exactly zero are left out of the text.
		for (var i = 0; i < this.DynamicMetrics.Count; i++)
		{
			var metric = (MetricValue)this.DynamicMetrics[i];
			if (metric.Value != 0.0)
			{
				builder.Append("  " + metric.Name + ": " + metric.Value.ToString());
				builder.Append(nl);
			}
		}

		return NativeDataLayerUtility.GetStringFromBuilder(builder);
	}

	/// <summary>
	/// Converts every flag to 1 or 0 and copies the counts and times as numbers, giving a flat
	/// name-to-value map.
	/// </summary>
	public Dictionary<string, double> MetricsDictionary()
	{
		var dict = new Dictionary<string, double>();

		dict["AggregationsInProvider"] = (this.AggregationsInProvider == true) ? 1 : 0;
		dict["CountOfLocalFilterFields"] = this.CountOfLocalFilterFields;
		dict["ResourceDownloaded"] = this.ResourceDownloaded == true ? 1 : 0;
		dict["DownloadCacheHit"] = this.DownloadCacheHit == true ? 1 : 0;
		dict["DownloadSize"] = this.DownloadSize;
		dict["downloadTime"] = this.DownloadTime;
		dict["DatasetCacheHit"] = this.DatasetCacheHit == true ? 1 : 0;
		dict["CalculatedDatasetCacheHit"] = this.CalculatedDatasetCacheHit == true ? 1 : 0;
		dict["DatasetLoadedFromMemory"] = this.DatasetLoadedFromMemory == true ? 1 : 0;
		dict["RowsLoaded"] = this.RowsLoaded;
		dict["LoadingTime"] = this.LoadingTime;
		dict["DataCacheHit"] = this.DataCacheHit == true ? 1 : 0;
		dict["PostCalcViaExprEval"] = (this.PostCalculationViaExprEval == true) ? 1 : 0;
		dict["TotalTime"] = this.TotalTime;

		// Dynamic metrics are written after the fixed entries by name. A later metric with the
		// same name overwrites an earlier one, and a metric named like a fixed key replaces that
		// key's value.
		for (var i = 0; i < this.DynamicMetrics.Count; i++)
		{
			var metric = (MetricValue)this.DynamicMetrics[i];
			dict[metric.Name] = metric.Value;
		}

		return dict;
	}
}

#endregion //RequestExecutionInformation

#region CacheStorageOptions

/// <summary>
/// Options that control where a cached item is kept.
/// </summary>
public class CacheStorageOptions
	{
		public CacheStorageOptions()
		{
			// Registration is on by default. Per the property's own note, an item isn't stored
			// unless it is registered.
			this.RegisterCache = true;
		}

		/// <summary>
		/// Cache is only stored if we register it for expiration watching
		/// </summary>
		public bool RegisterCache { get; set; }

		/// <summary>
		/// True to just keep an in-memory copy.
		/// </summary>
		public bool InMemoryCopy { get; set; }

		/// <summary>
		/// Set this to store to a file, the this is the directory
		/// </summary>
		public String FileDir { get; set; }

	}

#endregion // CacheStorageOptions

#region InMemoryCacheSettings

public class InMemoryCacheSettings
    {
        /// <summary>
        /// Max size of stored items in the cache in megabytes 
        /// </summary>
        public int SizeLimitMb { get; set; }

        /// <summary>
        /// Interval at which we scan for oldest items to delete
        /// </summary>
        public int PollingInterval { get; set; } // in seconds

        /// <summary>
        /// Default number of minutes an item should stay in cache if its inactive
        /// </summary>
        public int DefaultSlidingExpiration { get; set; } // in minutes

    }

#endregion // InMemoryCacheSettings

#region DataLayerGeneralSettings

/// <summary>
/// Data-layer settings for cache sizes and ages, paths and feature switches. The constructor sets
/// only the defaults below, and all other properties keep their type defaults.
/// </summary>
public class DataLayerGeneralSettings
{
	public DataLayerGeneralSettings()
	{
		// Both cache minimum ages default to 120 minutes.
		DatasetCacheMinAge = DownloadCacheMinAge = 120;
		// Both size limits default to 5368709120, which is 5 × 1024³.
		DatasetCacheSizeLimit = DownloadCacheSizeLimit = 5368709120L;
		UseTimeZoneFromUserForNamedRanges = true;
		IsLegacyCacheEnabled = false;

		// No default password: it is explicitly set to null so that one has to be supplied.
		CacheEncryptionPassword = null;
	}

	//0. Things frequently specific to each user
	public string CacheEncryptionPassword { get; set; }
	public string TempPath { get; set; }
	public string CachePath { get; set; }
	public string DatasetCachePath { get; set; }


	//1. Things commonly shared among users
    public bool DbEncryptionEnabled { get; set; }
	public bool IsCloudHosted { get; set; }
	public bool IsLegacyCacheEnabled { get; set; }

	public long DatasetCacheSizeLimit { get; set; }
	public long DatasetCacheMinAge { get; set; } //Minutes
	public long DownloadCacheSizeLimit { get; set; }
	public long DownloadCacheMinAge { get; set; } //Minutes
	public InMemoryCacheSettings DatasetInMemoryCacheSettings { get; set; }
	public InMemoryCacheSettings TabularDataInMemoryCacheSettings { get; set; }
    public bool UntrustedCredentialAssignment { get; set; }
    public bool UseTimeZoneFromUserForNamedRanges { get; set; }
	public bool ServerSideDataSourcesEnabled { get; set; }
	public bool NewLocalProcessingEnabled { get; set; }
}

#endregion // DataLayerGeneralSettings

#region SettingsGroup

/// <summary>
/// A flat bag of named settings stored as strings. The typed getters parse the strings on read and
/// fall back to a default value.
/// </summary>
public class SettingsGroup
{
	private static readonly string TrueValue = "1";
	private static readonly string FalseValue = "0";

	private Dictionary<string, object> properties = new Dictionary<string, object>();


	public void SetProperty(string name, string value)
	{
		this.properties[name] = value;
	}

	public string GetStringProperty(string name, string defaultValue)
	{
		if (this.properties.ContainsKey(name))
		{
			return (string)this.properties[name];
		}
		return defaultValue;
	}

	/// <summary>
	/// Returns the default when the name is missing or its string is not numeric. For example, "42"
	/// gives 42 and "abc" gives the default.
	/// </summary>
	public int GetIntProperty(string name, int defaultValue)
	{
		if (this.properties.ContainsKey(name))
		{
			var str = (string)this.properties[name];
			if (NativeStringUtility.IsNumeric(str))
			{
				return (int)NativeStringUtility.ParseNumber(str);
			}
		}
		return defaultValue;
	}

	/// <summary>
	/// Booleans are stored as "1" and "0" so that GetBoolProperty can compare the strings.
	/// </summary>
	public void SetBoolProperty(string name, bool value)
	{
		var boolStr = value ? SettingsGroup.TrueValue : SettingsGroup.FalseValue;
		this.properties[name] = boolStr;
	}

	/// <summary>
	/// A stored value counts as true only if it is exactly "1". Any other string, such as "true"
	/// set through SetProperty, reads as false rather than as the default.
	/// </summary>
	public bool GetBoolProperty(string name, bool defaultValue)
	{
		if (this.properties.ContainsKey(name))
		{
			return (string) this.properties[name] == SettingsGroup.TrueValue;
		}
		return defaultValue;
	}
}

#endregion // SettingsGroup

#region XmlaDataServiceBaseRequest

/// <summary>
/// Common inputs for an XMLA data request: the context, data source, provider, cache settings and
/// optional row and cell caps. Subclasses decide where the data source item and schema version come
/// from.
/// </summary>
public abstract class XmlaDataServiceBaseRequest
{
	public DashboardContext RequestContext { get; private set; }
	public BaseDataSource DataSource { get; private set; }
	public RequestCacheSettings CacheSettings { get; private set; }
	public int? MaxRows { get; set; }
	public int? MaxCells { get; set; }
	public IXmlaDataProvider DataProvider { get; private set; }

	public XmlaDataServiceBaseRequest(DashboardContext ctx, BaseDataSource ds, IXmlaDataProvider provider,
		RequestCacheSettings cacheConfig)
	{
		this.RequestContext = ctx;
		this.DataSource = ds;
		this.DataProvider = provider;
		this.CacheSettings = cacheConfig;
	}

	public abstract BaseDataSourceItem DataSourceItem { get; }
	public abstract DateTime? SchemaVersion { get; }
}

#endregion // XmlaDataServiceBaseRequest

#region XmlaDataServiceDataRequest

/// <summary>
/// An XMLA request made for one widget. Its data source item and schema version come from the XMLA
/// data spec.
/// </summary>
public class XmlaDataServiceDataRequest : XmlaDataServiceBaseRequest
{
	public XmlaDataSpec DataSpec { get; private set; }

	public string WidgetId { get; private set; }
	public WidgetDataRequest WidgetRequest { get; set; }

	public XmlaDataServiceDataRequest(DashboardContext ctx, string widgetIdentifier, BaseDataSource ds, XmlaDataSpec spec,
		IXmlaDataProvider provider, RequestCacheSettings cacheConfig) : base(ctx, ds, provider, cacheConfig)
	{
		this.DataSpec = spec;
		this.WidgetId = widgetIdentifier;
	}

	/// <summary>
	/// Both overrides read through DataSpec, so they throw if the spec passed to the constructor
	/// was null.
	/// </summary>
	public override BaseDataSourceItem DataSourceItem => this.DataSpec.DataSourceItem;
	public override DateTime? SchemaVersion => this.DataSpec.SchemaVersion;
}

#endregion // XmlaDataServiceDataRequest

#region XmlaDataServiceFieldDataRequest

 /// <summary>
 /// A field-level XMLA request that keeps the quick-filter request it was made from, along with the
 /// search term, the member to expand and the selected-values flag.
 /// </summary>
 public class XmlaDataServiceFieldDataRequest : XmlaDataServiceDataRequest
 {
	 public XmlaDataServiceFieldDataRequest(DashboardContext ctx, string widgetIdentifier, BaseDataSource ds, XmlaDataSpec spec,
		 IXmlaDataProvider provider, RequestCacheSettings cacheConfig, QuickFilterDataRequest originalRequest) : base(ctx,
		 widgetIdentifier, ds, spec, provider, cacheConfig)
	 {
		 this.OriginalRequest = originalRequest;
	 }

	 public XmlaDimensionElement XmlaElement { get; set; }
	 public string SearchTerm { get; set; }
	 public string UniqueNameToExpand { get; set; }
	 public bool ReturnSelectedValues { get; set; }
	 public QuickFilterDataRequest OriginalRequest { get; set; }
 }

#endregion // XmlaDataServiceFieldDataRequest
