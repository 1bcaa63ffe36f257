/*
 * Common base for Infragistics OAuth requests. It adds a per-context request counter header and
 * defaults the base URL to the authentication server's connect path. It also chooses the OAuth
 * provider, Demo or Infragistics, from the token and the keys available.
 */
using System;

namespace Infragistics
{
	public abstract class InfragisticsRequestBase : OAuthRequestBase
	{
		#region Constructors

		public InfragisticsRequestBase(string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
			: base(key, token, success, error)
		{
		}

		public InfragisticsRequestBase(string contextId, string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error)
			: base(contextId, key, token, success, error)
		{
		}

		public InfragisticsRequestBase(string contextId, string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded)
			: base(contextId, key, token, success, error, progress, downloaded)
		{
		}

		#endregion

		#region general

		public override CPDictionary ResolveAdditionalHeaderFields()
		{
			CPDictionary additionalHeaderFields = base.ResolveAdditionalHeaderFields();
			// The XRID header, taken from CPContextManager.GetCountForRequest, is added only when
			// the request has a context id and a configuration has been set. Otherwise the base
			// headers come back untouched, possibly null.
			if (!CPStringUtility.IsNullOrEmpty(ContextId) && InfragisticsAPIRequestBase.CurrentConfiguration != null)
			{
				if (additionalHeaderFields == null)
				{
					additionalHeaderFields = new CPDictionary();
				}
				additionalHeaderFields["XRID"] = CPContextManager.GetCountForRequest(ContextId);
			}
			return additionalHeaderFields;
		}

		public override String ResolveBaseURL()
		{
			return InfragisticsAPIRequestBase.BaseAuthenticationURL + "/connect/";
		}
		
		protected override OAuthProvider ResolveProvider(string contextId, TokenState token)
		{
			return ResolveProviderForToken(contextId, token);
		}

		/// <summary>
		/// Static so that CreateBuilder in the API base can choose a provider without a request
		/// instance.
		/// </summary>
		protected static OAuthProvider ResolveProviderForToken(string contextId, TokenState token)
		{
			// && binds tighter than ||, so the fallback provider with all-null keys applies in two
			// cases: when the token is null, or when neither the context's OAuth delegate nor the
			// token's RequestFactory exists.
			if (token == null || RequestDelegateManager.Utility(contextId).OAuthDelegate == null && token.RequestFactory == null)
			{
				return new Infragistics.InfragisticsOAuthProvider(contextId, new Infragistics.OAuthKeys(null, null, null, null, null));
			}
			else if (token.RequestFactory == null)
			{
				// Reached with a token but no RequestFactory, which by the first test means the
				// context's OAuth delegate exists, so its keys are used.
				if (token.Provider == CloudProviderType.Demo)
				{
					return new InfragisticsDemoProvider(contextId, RequestDelegateManager.Utility(contextId).OAuthDelegate.ResolveKeys(CloudProviderType.Demo));
				}
				else
				{
					return new Infragistics.InfragisticsOAuthProvider(contextId, RequestDelegateManager.Utility(contextId).OAuthDelegate.ResolveKeys(Infragistics.CloudProviderType.Infragistics));
				}
			}
			else
			{
				// When the token carries a RequestFactory, keys come from it even if an OAuth
				// delegate also exists.
				if (token.Provider == CloudProviderType.Demo)
				{
					return new InfragisticsDemoProvider(contextId, token.RequestFactory.ResolveKeys(CloudProviderType.Demo));
				}
				else
				{
					return new Infragistics.InfragisticsOAuthProvider(contextId, token.RequestFactory.ResolveKeys(Infragistics.CloudProviderType.Infragistics));
				}
			}
		}

        #endregion general
    }
}
