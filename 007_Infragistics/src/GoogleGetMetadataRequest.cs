#if NO_TASK_SUPPORT
#else
#endif
namespace Infragistics
{
    public class GoogleGetMetadataRequest : GoogleRequestBase
    {
		#region Constructor
		public GoogleGetMetadataRequest(string contextId, TokenState token, RequestSuccessBlock success = null, RequestErrorBlock error = null) : base(contextId, "Google_GetMetadata", token, success, error) { }
		
		public string FileId { get; set; }


		#endregion
		#region RequestBase

		public override string ResolveAction()
		{
			return "drive/v3/files/" + FileId;
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}

		public override CPDictionary ResolveParams()
		{
			CPDictionary parameters = base.ResolveParams();
			parameters["supportsAllDrives"] = "true";
			parameters["fields"] = "mimeType,name,id,size,modifiedTime,webViewLink,parents,owners,shared,trashed,webContentLink,version,driveId";
			return parameters;
		}

		public override object ProcessJSONResponse(CPJSONObject response)
		{
			return new GoogleFile(response,this.TokenState.AdditionalIdentifier);
		}
		#endregion

		#region Execute
		public override void Execute()
		{
			GoogleFile specialFile = GoogleFile.SpecialFileForId(FileId);
			if (specialFile != null)
			{
				Success(specialFile);
				return;
			}

			base.Execute();
		}
        #endregion
    }
}
