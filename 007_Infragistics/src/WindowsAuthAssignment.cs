using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
namespace Infragistics
{
	/// <summary>
	/// Links an account to a resource by id; ToJson writes the same keys the constructor reads, so
	/// they must change together.
	/// </summary>
	public
		class WindowsAuthAssignment
	{
		public
			WindowsAuthAssignment()
		{
		}

		/**
		* @constructor
		* @param {CPJSONObject} json
		*/
		public WindowsAuthAssignment(CPJSONObject json)
		{
			AccountId = json.ResolveStringForKey("accountId");
			ResourceId = json.ResolveStringForKey("resourceId");
		}

		/**
		* account Id
		* @returns {String}
		*/
		public string AccountId
		{
			get;
			set;
		}

		/**
		* resource Id
		* @returns {String}
		*/
		public string ResourceId
		{
			get;
			set;
		}

		/**
		* converts the instance to a json object
		* @method toJson
		* @returns {CP.JSONObject}
		*/
		public System.Collections.Generic.Dictionary<string, object> ToJson()
		{
			CPJSONObject result = new CPJSONObject();
			result.SetValueForKey("accountId", AccountId);
			result.SetValueForKey("resourceId", ResourceId);
			// Returns the underlying dictionary, so callers get plain data and not the wrapper.
			return result.JSONObject;
		}
	}

}
