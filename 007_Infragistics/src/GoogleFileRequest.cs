#if NO_TASK_SUPPORT
#else
#endif
namespace Infragistics
{
    public class GoogleFileRequest : GoogleRequestBase
    {
		#region Constructor

		public GoogleFileRequest(string contextId, string key, TokenState token, RequestSuccessBlock success = null, RequestErrorBlock error = null) : base(contextId, key, token, success, error) {}

		public string FileId { get; set; }
		public string DestinationPath { get; set; }
		#endregion

		#region RequestBase

		public override string ResolveAction()
		{
			return "drive/v3/files/" + FileId; 
		}

		public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.POST;
		}

		public override CPDictionary ResolveParams()
		{
			CPDictionary parameters = base.ResolveParams();
			parameters["supportsAllDrives"] = "true";
			return parameters;
		}

		public override CPDictionary ResolveAdditionalHeaderFields()
		{
			CPDictionary headers = new CPDictionary();
			headers["X-HTTP-Method-Override"] = "PATCH";
            return headers;
        }


        #endregion

    }
}
