/*
 * Holds the text of a comment element. The constructor and the Text setter both reject null, and
 * Type returns ElementType.Comment.
 */
using System;

namespace Infragistics.Documents.Reports.HTML
{
	public class Comment : Element
	{
		private string _text;

		public Comment(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}
			_text = text;
		}

		public override ElementType Type
		{
			get { return ElementType.Comment; }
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
