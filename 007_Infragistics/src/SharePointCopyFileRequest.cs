/*
 * Copies a SharePoint file to another server-relative path with the REST copyTo call, using the
 * POST method, headers and site path set up by SharePointFileRequest.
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
	public  class SharePointCopyFileRequest : SharePointFileRequest
	{
		public bool OverWriteFile
		{
			get; set;
		}
		public SharePointCopyFileRequest(string contextId, TokenState token, RequestSuccessBlock success, RequestErrorBlock error) : base(contextId, "SharePointCopyFile", token, success, error)
		{
			// A copy does not replace an existing destination unless the caller sets this to true.
			this.OverWriteFile = false;
		}
		/// <summary>
		/// FilePath and DestinationPath must be set before this is called, because Replace on a
		/// null path throws. Single quotes are doubled so that a name like Q1's.csv stays inside
		/// its quoted argument.
		/// </summary>
		public override string ResolveAction()
		{
			// Both paths are server-relative and go between single quotes. For example,
			// "/sites/a/x.csv" copies to "/sites/a/y.csv" via
			// getfilebyserverrelativeurl('/sites/a/x.csv')/copyTo(strnewurl='/sites/a/y.csv',boverwrite=false).
			return "/web/getfilebyserverrelativeurl('" + this.FilePath.Replace("'", "''") + "')/copyTo(strnewurl='" + this.DestinationPath.Replace("'", "''") + "',boverwrite=" + (this.OverWriteFile ? "true" : "false") + ")";
		}
	}
}
