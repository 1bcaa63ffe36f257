/*
 * Holds the text style and indents for one level of index items; Item.Measure reads both to size
 * and pad each item area. Style starts as a clone of the default text style, and both setters
 * reject null, so neither property is ever null.
 */
namespace Infragistics.Documents.Reports.Report.Index
{
	using ArgumentNullException = System.ArgumentNullException;

	internal class IndexLevel : IIndexLevel
	{
		#region Data members

		Text.Style _style;
		Indents _indents;

		#endregion

		#region Constructor

		public IndexLevel()
		{
			_style = Text.Text.DefaultStyle.Clone();
			_indents = new Indents();
		}

		#endregion

		#region Properties

		public Indents Indents
		{
			get
			{
				return _indents;
			}
			set
			{
				if(value == null)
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
				if(value == null)
					throw new ArgumentNullException();

				_style = value;
			}
		}

		#endregion
	}
}
