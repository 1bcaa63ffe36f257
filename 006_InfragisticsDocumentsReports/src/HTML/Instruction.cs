/*
 * Holds the text of a processing instruction. Reader fills it with what lies between "<?" and "?>"
 * (or a bare '>'), e.g. "xml version='1.0'". Content is never null.
 */
using System;

namespace Infragistics.Documents.Reports.HTML
{
	public class Instruction : Element
	{
		private string _content;

		public Instruction(string content)
		{
			if (content == null)
				throw new ArgumentNullException("content");

			_content = content;
		}

		public override ElementType Type
		{
			get { return ElementType.Instruction; }
		}

		public string Content
		{
			get { return _content; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_content = value;
			}
		}
	}
}
