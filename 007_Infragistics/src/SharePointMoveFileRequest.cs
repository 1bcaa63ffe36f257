/*
 * Moves a SharePoint file to a new server-relative path with the REST MoveTo call, reusing the
 * POST method and headers of SharePointFileRequest.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using System.Runtime;
using System.Web;
using DateTime = System.DateTime;
using StringBuilder = System.Text.StringBuilder;
using Console = System.Console;

namespace Infragistics
{
	public  class SharePointMoveFileRequest : SharePointFileRequest
	{
		public SharePointMoveFileRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "SharePointMoveFile", token, success, error)
		{
			this.SitePath = token.Token.GetEndPoint();
		}
		public override string ResolveAction()
		{
			// Quotes are doubled as in the copy request. Unlike copyTo, no overwrite flag is sent.
			return "/web/getfilebyserverrelativeurl('" + this.FilePath.Replace("'", "''") + "')/MoveTo('" + this.DestinationPath.Replace("'", "''") + "')";
		}
	}
}
