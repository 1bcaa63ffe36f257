#if NO_TASK_SUPPORT
#else
#endif
namespace Infragistics
{
    public class GoogleMoveFileRequest : GoogleFileRequest
    {
		#region Constructor

		public GoogleMoveFileRequest(string contextId, TokenState token, RequestSuccessBlock success = null, RequestErrorBlock error = null) : base(contextId, "Google_MoveFile", token, success, error) {}

		public string FilePath { get; set; }

		#endregion

		#region RequestBase

		public override CPDictionary ResolveParams()
		{
			CPDictionary parameters = base.ResolveParams();
			parameters["addParents"] = DestinationPath;
			parameters["removeParents"] = FilePath;
			parameters["fields"] = "id, parents";

			return parameters;
		}
		#endregion

	}
}
