namespace Infragistics.Documents.Reports.Report.Headings
{
	/// <summary>
	/// Represents a list of headers.
	/// </summary>
	internal class HeadingCollection : System.Collections.Generic.List<Heading>
	{
	}
	
	/// <summary>
	/// Represents a header.
	/// </summary>
	internal class Heading
	{
		#region Private

		int _level;
		Text.Text _text;

		#endregion

		#region Internal

		/// <summary>
		/// Creates Heading with specific level and text.
		/// </summary>
		/// <param name="level">Hierarchy level.</param>
		/// <param name="text">Title.</param>
		public Heading( int level, Text.Text text )
		{
			_level = level;
			_text = text;
		}

		/// <summary>
		/// Gets hierarchy level of header.
		/// </summary>
		public int Level
		{
			get
			{
				return _level;
			}
		}

		/// <summary>
		/// Gets title.
		/// </summary>
		public Text.Text Text
		{
			get
			{
				return _text;
			}
		}

		#endregion

	}
}
