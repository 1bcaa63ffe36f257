/*
 * Looks up metadata for the item at Path and returns it as a DropboxFile carrying the token's
 * additional identifier. A null Path is sent as an empty string. A 409 error is rewritten to 404
 * before the base class reports it, so callers can treat a missing item as not found.
 */
namespace Infragistics
{
	public class DropboxGetMetadataRequest : DropboxRequestBase
	{
		public DropboxGetMetadataRequest (
			TokenState token,
			RequestSuccessBlock success, 
			RequestErrorBlock error
		) : base("DropBox_GetMetadata", token, success, error)
		{

		}

		public string Path { get; set; }

		public override string ResolveAction() 
		{
			return "files/get_metadata";
		}

		public override SessionHTTPMethod ResolveHTTPMethod ()
		{
			return SessionHTTPMethod.POST;
		}

		public override string ResolvePostContent ()
		{
			CPJSONObject json = new CPJSONObject();
			json.SetValueForKey("path", Path != null ? Path : "");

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

			base.Error (error);
		}
	}
}
