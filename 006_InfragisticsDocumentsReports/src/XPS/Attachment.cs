/*
 * Holds a named stream to embed in the document, with an optional MIME type. Name and content are
 * required, and the stream reference is stored as given.
 */
using System;
using System.IO;

namespace Infragistics.Documents.Reports.XPS
{
	internal class Attachment
	{
		private string _name;
		private string _mimeType;
		private Stream _content;

		public Attachment(string name, string mimeType, Stream content)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			if (content == null)
				throw new ArgumentNullException("content");

			_name = name;
			_mimeType = mimeType;
			_content = content;
		}

		public Stream Content
		{
			get { return _content; }
		}

		public string MimeType
		{
			get { return _mimeType; }
		}

		public string Name
		{
			get { return _name; }
		}
	}
}
