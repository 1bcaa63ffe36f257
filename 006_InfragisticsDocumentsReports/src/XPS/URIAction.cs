/*
 * Hyperlink action holding a URI string to open; the string is required, and its format is not
 * checked.
 */
using System;

namespace Infragistics.Documents.Reports.XPS
{
	internal class URIAction : Action
	{
		private string _uri;

		public URIAction(string uri)
		{
			if (uri == null)
				throw new ArgumentNullException("uri");

			_uri = uri;
		}

		public override ActionType Type
		{
			get { return ActionType.URI; }
		}

		public string URI
		{
			get { return _uri; }
		}
	}
}
