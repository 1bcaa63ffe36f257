/*
 * Emits indented UTF-8 XML into a MemoryStream through an XmlTextWriter, indenting with tabs and
 * quoting attributes with double quotes. Callers bracket content with StartDocument/EndDocument
 * and StartElement/EndElement and then call Flush, because the XmlTextWriter buffers output before
 * it reaches the stream. Every method is virtual. The parameterless constructor leaves both the
 * stream and the XML writer unset, so a derived class that uses it must override the methods it
 * calls.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Infragistics.Documents.Reports.XPS

{
	#region Writer

	internal class Writer
	{
	#region Private members:

		protected System.IO.MemoryStream	_stream;
		private System.Xml.XmlTextWriter	_writer;

	#endregion // Private members.

	#region Constructors:

		public Writer() // called by derivered classes
		{ // don't need to do anything
		}

		public Writer(System.IO.MemoryStream stream)
		{
			// Validating Parameters
			if (stream == null)
				throw new System.ArgumentNullException("stream");

			_stream = stream;

			_writer = new System.Xml.XmlTextWriter(_stream, System.Text.Encoding.UTF8);
			_writer.Formatting  = System.Xml.Formatting.Indented;
			_writer.IndentChar  = '\t';
			_writer.Indentation = 1;
			_writer.QuoteChar   = '"';
		}

	#endregion // Constructors.

	#region Public Members:

	#region Public properties:

		public System.IO.MemoryStream Stream
		{
			get
			{
				return _stream;
			}
		}

	#endregion // Public properties.

	#region Public methods:

		/// <summary>
		/// Overidable methods
		/// </summary>
		public virtual void EndDocument()
		{
			_writer.WriteEndDocument();
		}

		public virtual void EndElement()
		{
			_writer.WriteEndElement();
		}

		public virtual void Flush()
		{
			_writer.Flush();
		}

		/// <summary>
		/// A null or empty string writes no attribute at all, so optional attributes can be passed
		/// straight through.
		/// </summary>
		public virtual void SetAttribute(string name, string value)
		{
			if (!string.IsNullOrEmpty(value))
				_writer.WriteAttributeString(name, value);
		}

		public virtual void SetAttribute(string name, int value)
		{
			_writer.WriteAttributeString(name, value.ToString());
		}

		/// <summary>
		/// Formats with at most three decimals and a '.' separator; 0.5f gives "0.5".
		/// </summary>
		public virtual void SetAttribute(string name, float value)
		{
			_writer.WriteAttributeString(name, Utils.Converter.ToString(value, 3));
		}

		public virtual void SetAttribute(string name, Infragistics.Documents.Reports.Graphics.Matrix value)
		{
			// A null matrix writes no attribute.
			if (value != null)
				_writer.WriteAttributeString(name, Utils.Converter.ToString(value));
		}

		public virtual void StartDocument()
		{
			_writer.WriteStartDocument();
		}

		public virtual void StartElement(string name)
		{
			_writer.WriteStartElement(name);
		}

		public virtual void StartElementWithNamespace(string name, string nmspace)
		{
			_writer.WriteStartElement(name, nmspace);
		}

		public virtual void WriteComment(string value)
		{
			if (value != null)
				_writer.WriteComment(value);
		}

		public virtual void WriteContent(string value)
		{
			if (value != null)
				_writer.WriteString(value);
		}

		public virtual void WriteContent(DateTime value)
		{
			// Converted to UTC and written as year-month-day, a literal 'T', hour:minute:second
			// and a literal 'Z', without fractions of a second.
			_writer.WriteString(value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture));
		}

	#endregion // Public methods.

	#endregion // Public Members.
	} // class Writer

	#endregion // Writer
} // Infragistics.Documents.Reports.XPS
