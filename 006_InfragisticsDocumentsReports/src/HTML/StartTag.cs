/*
 * An opening tag with its name, its attributes and a Closed flag that Reader sets when it sees '/'
 * inside the tag. The GetAttribute overloads look an attribute up by name and convert its value to
 * the type of the default. They return the default when the attribute is missing or has no value.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.HTML
{
	public class StartTag : Element
	{
		private string _name;
		private AttributeCollection _attributes;
		private bool _closed;

		public StartTag(string name)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			_name = name;
			_attributes = new AttributeCollection();
		}

		public override ElementType Type
		{
			get { return ElementType.StartTag; }
		}

		public AttributeCollection Attributes
		{
			get { return _attributes; }
		}

		public bool Closed
		{
			get { return _closed; }
			set { _closed = value; }
		}

		public string Name
		{
			get { return _name; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_name = value;
			}
		}

		/// <summary>
		/// With a null default, both the string and the Color overload fit; this attribute makes
		/// overload resolution choose the string one.
		/// </summary>
		[System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
		public string GetAttribute(string name, string defaultValue)
		{
			Attribute attribute = _attributes.GetItem(name);

			if (attribute != null)
			{
				string value = attribute.Value;

				if (value != null)
				{
					return value;
				}
			}

			return defaultValue;
		}

		public int GetAttribute(string name, int defaultValue)
		{
			Attribute attribute = _attributes.GetItem(name);

			if (attribute != null)
			{
				string value = attribute.Value;

				if (value != null)
				{
					// Convert.ToInt32 uses the current culture and throws on text such as "12px"
					// rather than returning the default.
					return Convert.ToInt32(value);
				}
			}

			return defaultValue;
		}

		public float GetAttribute(string name, float defaultValue)
		{
			Attribute attribute = _attributes.GetItem(name);

			if (attribute != null)
			{
				string value = attribute.Value;

				if (value != null)
				{
					return Convert.ToSingle(value, Converter.NumberFormatInfo);
				}
			}

			return defaultValue;
		}

		public bool GetAttribute(string name, bool defaultValue)
		{
			Attribute attribute = _attributes.GetItem(name);

			if (attribute != null)
			{
				string value = attribute.Value;

				if (value != null)
				{
					// Convert.ToBoolean accepts only "true" or "false" in any case; other text
					// such as "yes" throws.
					return Convert.ToBoolean(value);
				}
			}

			return defaultValue;
		}

		public Color GetAttribute(string name, Color defaultValue)
		{
			Attribute attribute = _attributes.GetItem(name);

			if (attribute != null)
			{
				string value = attribute.Value;

				if (value != null)
				{
					// The value is first tried as a color name in lowercase, e.g. "Red" becomes
					// "red". Other text goes to Color.Parse, and the default is used if that also
					// yields null.
					Color col = Colors.GetColor(value.ToLower());

					if (col == null)
					{
						col = Color.Parse(value);
					}

					if (col != null)
					{
						return col;
					}
				}
			}

			return defaultValue;
		}
	}
}
