#if NO_TASK_SUPPORT
#else
#endif
namespace Infragistics
{
	public class GoogleDownloadLinkRequest : GoogleRequestBase
	{
		#region Constructor

		public GoogleDownloadLinkRequest(string contextId, TokenState token, RequestSuccessBlock success = null, RequestErrorBlock error = null) : base(contextId, "Google_DownloadFile", token, success, error){ }


		public string Path { get; set; }

		public bool Export { get; set; }
		public string ExportMimeType { get; set; }
		#endregion

		#region RequestBase

		public override string ResolveAction()
		{
			string action = "drive/v3/files/" + Path;
			if (Export)
				action += "/export";

			return action; 
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}

        public override CPDictionary ResolveParams()
        {
            CPDictionary parameters = base.ResolveParams();

            if (Export)
                parameters["mimeType"] = ExportMimeType;
            else
                parameters["alt"] = "media";

            return parameters;
        }

        public override void Execute()
        {
            Success(this.ResolveURL());
        } 

		#endregion

    }
}
