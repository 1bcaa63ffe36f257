/*
 * Shared setup for Box API requests: it fixes the base URL and the JSON content type. It builds a
 * BoxOAuthProvider from the token's provider keys, and it sets a default field list for subclasses
 * to send.
 */
namespace Infragistics
{
	public abstract class BoxRequestBase : OAuthRequestBase
	{
		#region Initializers

		public BoxRequestBase(string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) 
			: this(key, token, success, error, null, null)
		{
		}

		public BoxRequestBase(string key, TokenState token, RequestSuccessBlock success, RequestErrorBlock error, SessionRequestProgressUpdateBlock progress, SessionRequestFileDownloadedBlock downloaded) 
			: base(key, token, success, error, progress, downloaded)
		{
			// The default comma-separated field list, which BoxGetFilesRequest sends as its
			// "fields" parameter.
			this.Fields = "path_collection,name,parent,owned_by,modified_at,size,shared_link";
		}
		#endregion

		public override string ResolveBaseURL()
		{
			return "https://api.box.com/2.0/";
		}

		public override SessionContentType ResolveContentType()
		{
			return SessionContentType.JSON;
		}

		protected override OAuthProvider ResolveProvider(string contextId, TokenState token)
		{
			return new BoxOAuthProvider(contextId, token.ProviderKeys);
		}

		#region Properties

		protected string Fields
		{
			get;
			set;
		}

		#endregion
    }
}
