namespace Infragistics.ReportPlus.DataLayer;

using System.Collections.Generic;

/// <summary>
/// ReportPlus agent, request object that is serialzied as json field.
/// </summary>
public class AgentRequest
{
	/// <summary>
	/// Called to get the data.
	/// </summary>
	 public static readonly string GetDataForWidget = "GetDataForWidget";

	/// <summary>
	/// Called to get the resource.
	/// </summary>
	 public static readonly string GetResourceForWidget = "GetResourceForWidget";

	/// <summary>
	/// Called to verify if the dataSource is accessible and gets it's schema.
	/// </summary>
	 public static readonly string VerifyConnection = "VerifyConnection";

	/// <summary>
	/// used by editor service to get roots of dimensions for selected dataSourceItem
	/// </summary>
	 public static readonly string GetRoot = "GetRoot";

	/// <summary>
	/// used by editor service to get the child of element
	/// </summary>
	 public static readonly string GetChildren = "GetChildren";

	/// <summary>
	/// used by editor service to get measure values for selected dataSourceItem
	/// </summary>
	 public static readonly string GetFieldData = "GetFieldData";

	/// <summary>
	/// used by editor service to get dimensions measures and published schemas
	/// </summary>
	 public static readonly string GetSchema = "GetSchema";

	/// <summary>
	/// used by editor service to get parameters list
	/// </summary>
	 public static readonly string GetParameters = "GetParameters";

	/// <summary>
	/// used by editor service to get parameter values
	/// </summary>
	 public static readonly string GetParameterValues = "GetParameterValues";

	/// <summary>
	/// Used by the editor service to load Global Filter values.
	/// </summary>
	 public static readonly string GetGlobalFilter = "GetGlobalFilter";

	/// <summary>
	/// Called to create a widget in authoring mode and get its CreateMetadata.
	/// </summary>
	 public static readonly string CreateWidget = "CreateWidget";

	/// <summary>
	/// used by editor service to get cubeinfo
	/// </summary>
	 public static readonly string GetCubeInfo = "GetCubeInfo";

	/// <summary>
	/// used by editor service to get dimensions info
	/// </summary>
	 public static readonly string GetDimensions = "GetDimensions";

	/// <summary>
	/// used by editor service to get measures info
	/// </summary>
	 public static readonly string GetMeasures = "GetMeasures";

	/// <summary>
	/// used by editor service to get hierarchies info
	/// </summary>
	 public static readonly string GetHierarchies = "GetHierarchies";

	/// <summary>
	/// used by editor service to get sets info
	/// </summary>
	 public static readonly string GetSets = "GetSets";

	/// <summary>
	/// used by editor service to get hierarchy levels
	/// </summary>
	 public static readonly string GetHierarchyLevels = "GetHierarchyLevels";

	/// <summary>
	/// used by editor service to get dimension members
	/// </summary>
	 public static readonly string SearchDimensionElements = "SearchDimensionElements";

	/// <summary>
	/// used by editor service to get filters based on quick filter
	/// </summary>
	 public static readonly string FiltersQuick = "FiltersQuick";

    /// <summary>
    /// Constructor.
    /// </summary>
    public AgentRequest(CPJSONObject json) 
	{
		// content optional 
		if (json.ContainsKey("Content")) 
		{
			// Content is optional; when absent it stays null and ToJson passes that null on to
			// SaveObject.
			Content = NativeJSONUtility.ConvertJsonObjectToDictionary(json.ResolveObjectForKey("Content"));
		}
		// Unlike Content, these keys are read unconditionally, whatever ResolveStringForKey does
		// with a missing key.
		Method = json.ResolveStringForKey("Method");
		Signature = json.ResolveStringForKey("Signature");
		RequestId = json.ResolveStringForKey("RequestId");
		AgentId = json.ResolveStringForKey("AgentId");

		// Authentication info and the data source are both optional and stay null when their keys
		// are absent.
		const string AUTHENTICATION_INFO = "AuthenticationInfo";
		
		if (json.ContainsKey(AUTHENTICATION_INFO))
		{
			AuthenticationInfo = NativeJSONUtility.ConvertJsonObjectToDictionary(json.ResolveObjectForKey(AUTHENTICATION_INFO));
		}
		
		const string DATASOURCE = "DataSource";
		
		if (json.ContainsKey(DATASOURCE)) 
		{
			// optional
			DataSourceJson = NativeJSONUtility.ConvertJsonObjectToDictionary(json.ResolveObjectForKey(DATASOURCE));
		}
	}

    /// <summary>
    /// Constructor.
    /// </summary>
    public AgentRequest(string requestId, string method, Dictionary<string, object> content, Dictionary<string, object> authInfoJson, Dictionary<string, object> dataSourceJson) {
        // AgentId and Signature are not taken here and stay null until set.
        RequestId = requestId;
        Content = content;
        Method = method;
        AuthenticationInfo = authInfoJson;
        DataSourceJson = dataSourceJson;
    }

    /// <summary>
    /// The method.
    /// </summary>
    public string Method { get; set; }

	/// <summary>
	/// Method specific arguments.
	/// </summary>
	public Dictionary<string, object> Content { get; set; }

	/// <summary>
	/// Serialized datasource.
	/// </summary>
	public Dictionary<string, object> DataSourceJson { get; private set; }

	/// <summary>
	/// Requested id.
	/// </summary>
	public string RequestId { get; set; }

	/// <summary>
	/// Header set by proxy. Used to check where the request came from.
	/// </summary>
	public string Signature { get; set; }

    /// <summary>
    /// The id of the agent.
    /// </summary>
    public string AgentId { get; set; }

    /// <summary>
    /// Returns the unique request id provided by proxy or an empty string if no request id provided;
    /// </summary>
    public string UniqueId 
	{
		get 
		{
			// With no RequestId the result is an empty string, never null.
			string result = "";
			if (RequestId != null) 
			{
				// Keeps the text between the first "/" and the following "|". Example: "a/b|c"
				// gives "b". A non-null id without a "/" throws IndexOutOfRangeException.
				result = RequestId.Split("/")[1].Split("|")[0];
			}
			return result;
		}
	}

	/// <summary>
	/// User context used to store information across the proxy request.
	/// </summary>
	public IDataLayerUserContext UserContext { get; set; }

	/// <summary>
	/// Authentication info for loading datasource, such as secretkey from request headers.
	/// </summary>
	public Dictionary<string, object> AuthenticationInfo { get; private set; }

	/// <summary>
	/// Serializes the request into a Dictionary.
	/// </summary>
	/// <returns>A Dictionary representing the request.</returns>
	public virtual Dictionary<string, object> ToJson() 
	{
        Dictionary<string, object> json = [];
        // Content and DataSource go through SaveObject, the other members are written only when
        // not null.
        JsonUtility.SaveObject(json, "Content", Content);
		if (Method != null)
		{
			json["Method"] = Method;
		}
		if (RequestId != null)
		{
			json["RequestId"] = RequestId;
		}
		if (Signature != null)
		{
			json["Signature"] = Signature;
		}
		if (AgentId != null)
		{
			json["AgentId"] = AgentId;
		}
		if (AuthenticationInfo != null)
		{
			json["AuthenticationInfo"] = AuthenticationInfo;
		}
		JsonUtility.SaveObject(json, "DataSource", DataSourceJson);
		return json;
	}
}
