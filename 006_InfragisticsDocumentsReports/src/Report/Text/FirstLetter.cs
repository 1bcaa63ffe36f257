using System;

namespace Infragistics.Documents.Reports.Report.Text
{
	/// <summary>
	/// Drop-cap settings: style and indents. Both setters reject null, and the style starts as
	/// Text.DefaultStyle.
	/// </summary>
	public class FirstLetter
	{
		private Style _style;
		private Indents _indents;

		public FirstLetter()
		{
			_style = Text.DefaultStyle;
			_indents = new Indents();
		}

		public Indents Indents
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
