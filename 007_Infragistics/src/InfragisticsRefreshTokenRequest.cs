/*
 * Asks the Infragistics API, with a GET, to refresh the stored cloud token for one provider,
 * optionally elevated. The JSON reply is returned unchanged.
 */
using System;

namespace Infragistics
{
	public class InfragisticsRefreshTokenRequest : InfragisticsAPIRequestBase
	{
		private String _providerId;
		private bool _elevated;

		public InfragisticsRefreshTokenRequest(string contextId, String providerId, bool elevated, RequestSuccessBlock success, RequestErrorBlock error)
			: base(contextId, "IG_Refresh_CloudToken", success, error)
		{
			_providerId = providerId;
			_elevated = elevated;
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}

		public override string ResolveAction()
		{
			// The flag is written as lowercase text, so provider "abc" with elevated set yields
			// "UserFile/RefreshToken?id=abc&elevated=true".
			var tf = (_elevated == true)?"true":"false";
			return String.Format("UserFile/RefreshToken?id={0}&elevated={1}", _providerId,tf);
		}

		public override Object ProcessJSONResponse(CPJSONObject response)
		{
			return response;
		}
	}
}
