/*
 * Wraps a standard XmlReader so that markup with unclosed br tags can still be read. On first use
 * the whole input text is read into memory, each br start tag without a slash or a matching end
 * tag is rewritten as self-closing, and an ordinary XmlReader is built over the result. Every
 * XmlReader member then forwards to that inner reader. InputStream must be set before any member
 * is used, since setting it later has no effect.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Infragistics.Documents.Core.Sgml
{
	/// <summary>
	/// Reads markup that is XML but for HTML-style empty tags, as legacy VML drawings have them:
	/// a &lt;br&gt; without its end tag is read as &lt;br/&gt;. Everything else must be well formed.
	/// </summary>
	internal class SgmlReader : XmlReader
	{
		/// <summary>
		/// Matches "&lt;br", optional whitespace and attributes (group 1), then a "&gt;" not
		/// preceded by "/" and not followed by whitespace and "&lt;/br&gt;". "&lt;BR class="x"&gt;"
		/// becomes "&lt;br class="x"/&gt;" because the replacement is always lower case, while
		/// "&lt;br/&gt;", "&lt;br&gt;&lt;/br&gt;" and "&lt;bridge&gt;" do not match.
		/// </summary>
		private static readonly Regex OpenBreakTag = new Regex(@"<br(\s[^<>]*?)?(?<!/)>(?!\s*</br>)", RegexOptions.IgnoreCase);

		private XmlReader _reader;

		/// <summary>
		/// The markup; read in full on the first call to Read.
		/// </summary>
		public TextReader InputStream { get; set; }

		private XmlReader Reader
		{
			get
			{
				if (_reader == null)
				{
					// Reads everything left in InputStream, so a large input is held in memory
					// twice, once as text and once rewritten.
					string markup = OpenBreakTag.Replace(this.InputStream.ReadToEnd(), "<br$1/>");
					// With Ignore a DOCTYPE is skipped instead of rejected, and the null resolver
					// keeps the reader from fetching external resources.
					_reader = XmlReader.Create(new StringReader(markup), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null });
				}

				return _reader;
			}
		}

		public override int AttributeCount { get { return this.Reader.AttributeCount; } }
		public override string BaseURI { get { return this.Reader.BaseURI; } }
		public override int Depth { get { return this.Reader.Depth; } }
		public override bool EOF { get { return this.Reader.EOF; } }
		public override bool IsEmptyElement { get { return this.Reader.IsEmptyElement; } }
		public override string LocalName { get { return this.Reader.LocalName; } }
		public override string NamespaceURI { get { return this.Reader.NamespaceURI; } }
		public override XmlNameTable NameTable { get { return this.Reader.NameTable; } }
		public override XmlNodeType NodeType { get { return this.Reader.NodeType; } }
		public override string Prefix { get { return this.Reader.Prefix; } }
		public override ReadState ReadState { get { return this.Reader.ReadState; } }
		public override string Value { get { return this.Reader.Value; } }
		public override string GetAttribute(int i) { return this.Reader.GetAttribute(i); }
		public override string GetAttribute(string name) { return this.Reader.GetAttribute(name); }
		public override string GetAttribute(string name, string namespaceURI) { return this.Reader.GetAttribute(name, namespaceURI); }
		public override string LookupNamespace(string prefix) { return this.Reader.LookupNamespace(prefix); }
		public override bool MoveToAttribute(string name) { return this.Reader.MoveToAttribute(name); }
		public override bool MoveToAttribute(string name, string ns) { return this.Reader.MoveToAttribute(name, ns); }
		public override bool MoveToElement() { return this.Reader.MoveToElement(); }
		public override bool MoveToFirstAttribute() { return this.Reader.MoveToFirstAttribute(); }
		public override bool MoveToNextAttribute() { return this.Reader.MoveToNextAttribute(); }
		/// <summary>
		/// The first call here, or to any other member, builds the inner reader through the Reader
		/// property.
		/// </summary>
		public override bool Read() { return this.Reader.Read(); }
		public override bool ReadAttributeValue() { return this.Reader.ReadAttributeValue(); }
		public override void ResolveEntity() { this.Reader.ResolveEntity(); }

		protected override void Dispose(bool disposing)
		{
			// Only the inner reader is disposed; InputStream is left for its owner to close.
			if (disposing && _reader != null)
				_reader.Dispose();

			base.Dispose(disposing);
		}
	}
}
