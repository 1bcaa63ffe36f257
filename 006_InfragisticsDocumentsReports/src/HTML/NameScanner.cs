/*
 * Matches one fixed entity name character by character after '&', and reports the constructor's
 * replacement char on a full match.
 */
using System;

namespace Infragistics.Documents.Reports.HTML
{
	public class NameScanner : Scanner
	{
		private string _name;

		public NameScanner(string name, char ch)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			_name = name;
			_ch = ch;
		}

		public string Name
		{
			get { return _name; }
		}

		public override void Process(char ch)
		{
			if (_active)
			{
				_active = false;
				_accepted = false;

				// For "gt;", 'g' and 't' keep the scanner active and ';' makes it accept; any
				// mismatch deactivates it until Reset.
				char x = _name[_position];
				++_position;

				if (ch == x)
				{
					if (_position == _name.Length)
					{
						_accepted = true;
					}
					else
					{
						_active = true;
					}
				}
			}
		}
	}
}
