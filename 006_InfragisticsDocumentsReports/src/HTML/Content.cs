/*
 * Holds the text of a content element. The constructor and the Text setter both reject null, and
 * Type returns ElementType.Content.
 */
using System;

namespace Infragistics.Documents.Reports.HTML
{
	public class Content : Element
	{
		private string _text;

		public Content(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}
			_text = text;
		}

		public override ElementType Type
		{
			get { return ElementType.Content; }
		}

		public string Text
		{
			get { return _text; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_text = value;
			}
		}
	}
}
