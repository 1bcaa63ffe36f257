namespace Infragistics.ReportPlus.DataLayer;

using System.Collections.Generic;

/// <summary>
/// ReportPlus agent , response. this is serialized as json field.
/// </summary>
public class AgentCallbackResponse
{
	#region Implementation
	
	/// <summary>
	/// JSON response.
	/// </summary>
	public object Data { get; set; }

	/// <summary>
	/// Request id submitted in the request part.
	/// </summary>
	public string RequestId { get; set; }

	/// <summary>
	/// <see cref="ReportPlusError"/> return on non handled exception
	/// </summary>
	public ReportPlusError Error { get; set;}

	/// <summary>
	/// Checks if the request has been resolve with an error.
	/// </summary>
	public bool HasError { get => Error != null; }

    /// <summary>
    /// Agent unique id.
    /// </summary>
    public string AgentId { get; set; }

    /// <summary>
    /// Returns the method that was called.
    /// </summary>
    public string Method { get; set; }
	#endregion

	#region Implementation static methods
	/// <summary>
	/// Constructs a request from the json object input.
	/// </summary>
	/// <param name="json">The input json object.</param>
	public static AgentCallbackResponse FromJson(IReadOnlyDictionary<string, object> json) {
        // Only the identifying fields are read up front; error, method and data follow, each
        // optional.
        AgentCallbackResponse request = new()
        {
            RequestId = JsonUtility.LoadString(json, "RequestId"),
            AgentId = JsonUtility.LoadString(json, "AgentId")
        };

        // A missing Error key yields null and leaves HasError false; a present value must be a
        // Dictionary or the cast throws.
        Dictionary<string,object> errorObj = (Dictionary<string, object>)JsonUtility.LoadObject(json, "Error");
		if (errorObj != null) 
		{
			request.Error = new ReportPlusError(errorObj);
		}
		request.Method = JsonUtility.LoadString(json, "Method");

		// Data is kept in whatever shape the JSON loader returns; no conversion is applied.
		request.Data = JsonUtility.LoadObject(json, "Data");
		return request;
	}
	#endregion

	#region Implementation methods
	/// <summary>
	/// Converts the object to Dictionary representation.
	/// </summary>
	/// <returns>The object as Dictionary.</returns>
	public virtual Dictionary<string, object> ToJson() {
        // Null members are left out entirely instead of being written as null, so FromJson reads
        // them back as absent.
        Dictionary<string, object> json = [];

        if (Data != null) 
		{
			JsonUtility.SaveObject(json, "Data", Data);
		}

		if (RequestId != null)
		{
			json["RequestId"] = RequestId;
		}
		if (AgentId != null)
		{
			json["AgentId"] = AgentId;
		}
		if (Error != null)
		{
			json["Error"] = Error.ToJson();
		}

		if (Method != null)
		{
			json["Method"] = Method;
		}

		return json;
	}
	#endregion
}
