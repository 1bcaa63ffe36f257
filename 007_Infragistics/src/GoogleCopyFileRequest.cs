#if NO_TASK_SUPPORT
#else
#endif
namespace Infragistics
{
    public class GoogleCopyFileRequest : GoogleFileRequest
    {
		#region Constructor

		public GoogleCopyFileRequest(string contextId, TokenState token, RequestSuccessBlock success = null, RequestErrorBlock error = null) : base(contextId, "Google_CopyFile", token, success, error) {}
		#endregion

		public override CPDictionary ResolveParams()
		{
			CPDictionary parameters = base.ResolveParams();
			parameters["addParents"] = DestinationPath;
			parameters["fields"] = "id, parents";

			return parameters;
		}
    }
}
