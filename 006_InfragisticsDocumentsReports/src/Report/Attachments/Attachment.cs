/*
 * Holds one named attachment. The constructor rejects a null name or content stream but accepts a
 * null MIME type or description. The read-only properties return what was passed in.
 * AttachmentCollection is a plain list of these.
 */
using System;
using System.IO;


namespace Infragistics.Documents.Reports.Report.Attachments
{
	internal class Attachment
	{
		private string							_name;
		private string							_mimeType;
		private string							_description;
		private Stream							_content;

		public Attachment( string name, string mimeType, string description, Stream content )
		{
			if( name == null )
				throw new ArgumentNullException( "name" );
			if( content == null )
				throw new ArgumentNullException( "content" );

			_name			= name;
			_mimeType		= mimeType;
			_description	= description;
			_content		= content;
		}

		public Stream Content
		{
			get { return _content; }
		}

		public string Description
		{
			get { return _description; }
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

	internal class AttachmentCollection : System.Collections.Generic.List<Attachment>
	{
	}
}
