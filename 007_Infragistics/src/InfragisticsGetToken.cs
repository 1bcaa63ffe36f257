/*
 * Fetches the signed-in user's tokens for external providers with a GET to v1/me/externaltokens,
 * then wraps the JSON reply in a Token.
 */
using System;

namespace Infragistics
{
		public class InfragisticsGetToken : InfragisticsRequestBase
		{
				public InfragisticsGetToken(TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
						: base("IG_GetToken", token, success, error)
				{
				}

				public override string ResolveBaseURL()
				{
						// Unlike the service API requests, this one goes to the authentication API
						// host from BaseAPIUrl. The full path is that host followed by
						// "/api/v1/me/externaltokens".
						return InfragisticsAPIRequestBase.BaseAPIUrl + "/api/";
				}

				public override SessionHTTPMethod ResolveHTTPMethod()
				{
						// One time fetch token request
						return SessionHTTPMethod.GET;
				}

				public override string ResolveAction()
				{
						// Get user tokens for providers
						return "v1/me/externaltokens";
				}

				public override Object ProcessJSONResponse(CPJSONObject response)
				{
						return new Token(response);
				}

				public override void Error(CloudError message)
				{
						base.Error(message);
				}
		}
}
