/*
 * Fetches the signed-in account's details with a POST to users/get_current_account and wraps the
 * reply in DropboxAccountUserInfo. The Error override only forwards to the base class.
 */
namespace Infragistics
{
	public class DropboxGetAccountInfo : DropboxRequestBase
	{
		public DropboxGetAccountInfo (
			TokenState token,
			RequestSuccessBlock success, 
			RequestErrorBlock error
		) : base("Dropbox_GetAccountInfo", token, success, error)
		{
		}
			
		public override string ResolveAction()
		{
			return "users/get_current_account";	
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.POST;
		}

		public override SessionContentType ResolveContentType()
		{
			// Content type None. This request supplies no body content of its own.
			return SessionContentType.None;
		}

		public override object ProcessJSONResponse(CPJSONObject response)
		{
			return new DropboxAccountUserInfo(response);
		}

		public override void Error(CloudError message)
		{
			base.Error(message);
		}
	}
}
