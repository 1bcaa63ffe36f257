/*
 * Holds the content string of a declaration element. The constructor and the Content setter both
 * throw ArgumentNullException on null, and Type returns ElementType.Declaration.
 */
using System;

namespace Infragistics.Documents.Reports.HTML
{
	public class Declaration : Element
	{
		private string _content;

		public Declaration(string content)
		{
			if (content == null)
			{
				throw new ArgumentNullException("content");
			}
			_content = content;
		}

		public override ElementType Type
		{
			get { return ElementType.Declaration; }
		}

		public string Content
		{
			get { return _content; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				_content = value;
			}
		}
	}
}
