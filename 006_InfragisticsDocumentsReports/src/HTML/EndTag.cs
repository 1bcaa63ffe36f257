/*
 * Holds the name of a closing tag such as "</p>". Reader creates one only when the name is
 * followed by optional whitespace and '>'. Name can never become null.
 */
using System;

namespace Infragistics.Documents.Reports.HTML
{
	public class EndTag : Element
	{
		private string _name;

		public EndTag(string name)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			_name = name;
		}

		public override ElementType Type
		{
			get { return ElementType.EndTag; }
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
	}
}
