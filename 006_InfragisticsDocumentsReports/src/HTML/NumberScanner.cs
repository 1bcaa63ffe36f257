/*
 * Decodes a numeric escape such as "#65;" after '&' by accumulating decimal digits, and yields
 * (char)value when ';' arrives.
 */
using System;

namespace Infragistics.Documents.Reports.HTML
{
	using Utils;

	internal class NumberScanner : Scanner
	{
		private int _value;

		public override void Process(char ch)
		{
			if (_active)
			{
				_active = false;
				_accepted = false;

				if (_position == 0 && ch == '#')
				{
					_active = true;
				}

				if (Char.IsDigit(ch))
				{
					_value *= 10;
					_value += Converter.ToDigit(ch, 10);

					_active = true;
				}

				// For "#65;", ';' arrives at position 3 and sets _ch to 65. A ';' at position 0 or
				// 1 is not accepted, so "#;" fails.
				if (_position > 1 && ch == ';')
				{
					_ch = (char)_value;
					_accepted = true;
				}

				++_position;
			}
		}

		public override void Reset()
		{
			_value = 0;

			base.Reset();
		}
	}
}
