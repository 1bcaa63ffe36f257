/*
 * Holds one attribute as a name and a value that may be null. The constructor and the Name setter
 * both throw ArgumentNullException on a null name.
 */
using System;

namespace Infragistics.Documents.Reports.HTML
{
	public class Attribute
	{
		private string _name;
		private string _value;

		public Attribute(string name) : this(name, null)
		{
		}

		public Attribute(string name, string value)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			_name = name;
			_value = value;
		}

		public string Name
		{
			get { return _name; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_name = value;
			}
		}

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
