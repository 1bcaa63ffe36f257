/*
 * Posts a provider id, a redirect URL and a scope list to UserFile/IncrementScopes on the
 * Infragistics API, then hands back the reply as a raw string.
 */
namespace Infragistics
{
	public class InfragisticsAPIIncrementScopes : InfragisticsAPIRequestBase
	{

		public InfragisticsAPIIncrementScopes(string contextId, string providerId, string redirectUrl, CPReadOnlyList scopes, RequestSuccessBlock success, RequestErrorBlock error)
			: base(contextId, null, success, error)
		{
			ProviderId = providerId;
			RedirectUrl = redirectUrl;
			Scopes = scopes;
		}

		public string ProviderId { get; private set; }
		public string RedirectUrl { get; private set; }
		public CPReadOnlyList Scopes { get; private set; }

		public override string ResolveAction()
		{
			// HARDCODED API path
			return "UserFile/IncrementScopes";
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.POST;
		}

		public override SessionResponseType ResolveResponseType()
		{
			return SessionResponseType.STRING;
		}

		/// <summary>
		/// The body is a JSON object with the keys ProviderId, RedirectUrl and Scopes, the last one
		/// set from the given list.
		/// </summary>
		public override string ResolvePostContent()
		{
			var json = new CPJSONObject();
			json.SetValueForKey("ProviderId", ProviderId);
			json.SetValueForKey("RedirectUrl", RedirectUrl);
			json.SetValueForKey("Scopes", Scopes);
			return json.ConvertToString();
		}

		/// <summary>
		/// The response type is STRING, so the body text is returned unparsed as the result.
		/// </summary>
		public override object ProcessStringResponse(string response)
		{
			return response;
		}
	}
}
