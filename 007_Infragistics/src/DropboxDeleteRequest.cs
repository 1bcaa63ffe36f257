/*
 * Builds the request that deletes the item at Path. The path is sent as a JSON body, and the
 * returned metadata becomes a DropboxFile tagged with the token's additional identifier. A 409
 * from the server is reported as 404, so a missing path looks like an ordinary not-found.
 */
namespace Infragistics
{
	public class DropboxDeleteRequest : DropboxRequestBase
	{
        public DropboxDeleteRequest (
            TokenState token,
            RequestSuccessBlock success, 
            RequestErrorBlock error
        ) : base("DropBox_Delete", token, success, error)
        {

		}

		public string Path { get; set; }

		public override string ResolveAction() 
		{
			return "files/delete";
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

		public override string ResolvePostContent ()
		{
			CPJSONObject json = new CPJSONObject();
			json.SetValueForKey("path", Path);

			return json.ConvertToString();
		}

		public override object ProcessJSONResponse(CPJSONObject response)
		{
            return new DropboxFile(response, TokenState.AdditionalIdentifier);
		}

		public override void Error (CloudError error)
		{
			if (error.ErrorCode == 409)
			{
				// fake file not found if the file does not exist
				error.ErrorCode = 404;
			}

			// The code is changed in place before the base class reports the error, so callbacks
			// see 404 rather than 409.
			base.Error (error);
		}
    }
}
