/*
 * Holds the style and indents for a first letter. Both start as Text.DefaultStyle and a new
 * Indents, and the setters reject null, so neither is ever null.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text
{
	public class FirstLetter
	{
		private Style _style;
		private Infragistics.Documents.Reports.Report.Indents _indents;

		public FirstLetter()
		{
			_style = Text.DefaultStyle;
			_indents = new Infragistics.Documents.Reports.Report.Indents();
		}

		public Infragistics.Documents.Reports.Report.Indents Indents
		{
			get
			{
				return _indents;
			}
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				_indents = value;
			}
		}

		public Style Style
		{
			get
			{
				return _style;
			}
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				_style = value;
			}
		}
	}
}
