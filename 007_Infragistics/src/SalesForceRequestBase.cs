/*
 * Common base for SalesForce REST calls. It points requests at the instance URL plus the versioned
 * data path, sends and expects JSON, and creates a SalesForceOAuthProvider with the SalesForce
 * keys from the token's factory. When the server reports an invalid session, it tries once more
 * with a refreshed token.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using System.Runtime;
using System.Web;
using System.Linq;
using DateTime = System.DateTime;
using StringBuilder = System.Text.StringBuilder;
using Console = System.Console;

namespace Infragistics
{
	public abstract class SalesForceRequestBase : OAuthRequestBase
	{
		protected string _baseURL;
		public SalesForceRequestBase(string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(key, token, success, error)
		{
			// Without a token the base URL stays null until a subclass sets it.
			if (!NullHelpers.IsNull(token))
			{
				this._baseURL = ((CPJSONObject)token.Token).ResolveStringForKey("instance_url");
			}
		}
		public SalesForceRequestBase(string key, TokenState token, string baseUrl, RequestSuccessBlock success, RequestErrorBlock error) : base(key, token, success, error)
		{
			this._baseURL = baseUrl;
		}
		public string ResolveAPIVersionPath()
		{
			return "/services/data/v48.0";
		}
		public override string ResolveBaseURL()
		{
			return NullHelpers.ToStringOrEmpty(this._baseURL) + this.ResolveAPIVersionPath();
		}
		public override object ProcessJSONResponse(CPJSONObject response)
		{
			return response;
		}
		public override SessionResponseType ResolveResponseType()
		{
			return SessionResponseType.JSON;
		}
		public override SessionContentType ResolveContentType()
		{
			return SessionContentType.JSON;
		}
		protected override OAuthProvider ResolveProvider(string contextId, TokenState token)
		{
			return new SalesForceOAuthProvider(contextId, token.RequestFactory.ResolveKeys(CloudProviderType.SalesForce));
		}
		public override void Error(CloudError error)
		{
			// Trace: the first error that contains INVALID_SESSION_ID raises the count to 1 and
			// passes this request to RefreshToken instead of reporting the error. After that, any
			// error, whatever its text, is reported with the NeedsOAuthorize type.
			if (this._invalidSessionCount < 1 && NativeStringUtility.Contains(error.ErrorMessage, "INVALID_SESSION_ID"))
			{
				this._invalidSessionCount++;
				base.TokenState.RefreshToken(this, false);
				return;
			}
			if (this._invalidSessionCount == 1)
			{
				error.ErrorType = CloudErrorType.NeedsOAuthorize;
				base.Error(error);
				return;
			}
			base.Error(error);
		}
		public override void Retry()
		{
			// Resetting the count lets a retried request have its own single refresh attempt.
			this._invalidSessionCount = 0;
			base.Retry();
		}
		private int _invalidSessionCount;
	}
}
