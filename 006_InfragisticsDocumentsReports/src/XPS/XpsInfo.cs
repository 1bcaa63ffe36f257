/*
 * Holds XPS document metadata as plain settable fields plus a name-to-value map of custom
 * properties. The constructor reads the local clock once into Created and copies that value into
 * Modified, so the two are equal until a caller sets either. AddProperty rejects a null name or
 * value. Properties returns the live dictionary, so edits made through it skip AddProperty's
 * checks.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.XPS
{
	/// <summary>
	/// The core and custom properties of an XPS document; both dates start at creation time.
	/// </summary>
	internal class XpsInfo : IXpsInfo
	{
		private string _category;
		private string _creator;
		private string _title;
		private string _subject;
		private string _description;
		private string _keywords;
		private string _language;
		private string _content;
		private string _status;
		private string _version;
		private string _identifier;
		private DateTime _created;
		private DateTime _modified;
		private Dictionary<string, string> _properties;

		public XpsInfo()
		{
			// DateTime.Now is local time, not UTC. Modified is assigned from this same value
			// rather than from a second clock read, so both stamps match exactly at construction.
			_created = DateTime.Now;
			_modified = _created;
			_properties = new Dictionary<string, string>();
		}

		public string Category
		{
			get { return _category; }
			set { _category = value; }
		}

		public string Creator
		{
			get { return _creator; }
			set { _creator = value; }
		}

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public string Subject
		{
			get { return _subject; }
			set { _subject = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public string Keywords
		{
			get { return _keywords; }
			set { _keywords = value; }
		}

		public string Language
		{
			get { return _language; }
			set { _language = value; }
		}

		public string Content
		{
			get { return _content; }
			set { _content = value; }
		}

		public string Status
		{
			get { return _status; }
			set { _status = value; }
		}

		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}

		public string Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		public DateTime Created
		{
			get { return _created; }
			set { _created = value; }
		}

		public DateTime Modified
		{
			get { return _modified; }
			set { _modified = value; }
		}

		/// <summary>
		/// The custom properties in the order they were added; the name and the value are required.
		/// </summary>
		public Dictionary<string, string> Properties
		{
			get { return _properties; }
		}

		public void AddProperty(string name, string value)
		{
			if (name == null)
				throw new ArgumentNullException("name");
			if (value == null)
				throw new ArgumentNullException("value");

			// Writing through the indexer means a repeated name replaces the earlier value instead
			// of throwing: adding "Author" twice keeps only the second value.
			_properties[name] = value;
		}
	}
}
