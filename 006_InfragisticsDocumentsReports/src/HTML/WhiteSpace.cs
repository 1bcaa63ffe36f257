/*
 * Holds one whitespace char that Reader.ReadContent returns as its own element, so spacing between
 * words is kept.
 */
using System;

namespace Infragistics.Documents.Reports.HTML
{
	public class WhiteSpace : Element
	{
		private char _ch;

		public WhiteSpace(char ch)
		{
			_ch = ch;
		}

		public override ElementType Type
		{
			get { return ElementType.WhiteSpace; }
		}

		public char Char
		{
			get { return _ch; }
			set { _ch = value; }
		}
	}
}
