/*
 * Holds the look of an index's letter markers: a text style, an alignment and indents, which
 * Marker reads when it measures. Style starts as a clone of the default text style rather than the
 * shared instance, and alignment starts centered. The Indents and Style setters reject null, so
 * neither is ever null.
 */
namespace Infragistics.Documents.Reports.Report.Index
{
	using ArgumentNullException = System.ArgumentNullException;

	internal class Alphabet : IAlphabet
	{
		#region Data members

		Text.Style _style;
		AlphabetAlignment _alignment;
		Indents _indents;

		#endregion

		#region Constructor

		public Alphabet()
		{
			_style = Text.Text.DefaultStyle.Clone();
			_alignment = AlphabetAlignment.Center;
			_indents = new Indents();
		}

		#endregion

		#region Properties

		public AlphabetAlignment Alignment
		{
			get
			{
				return _alignment;
			}
			set
			{
				_alignment = value;
			}
		}

		public Indents Indents
		{
			get
			{
				return _indents;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_indents = value;
			}
		}

		public Text.Style Style
		{
			get
			{
				return _style;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_style = value;
			}
		}

		#endregion
	}
}
