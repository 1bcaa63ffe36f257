namespace Infragistics.Documents.Reports.Utils

{
	#region CharRange
	/// <summary>
	/// Represents a range of characters
	/// </summary>
	public class CharRange
	{
	#region Private Member Variables

		/// <summary>
		/// The range is inclusive at both ends by default. Start is never checked against End, so a
		/// range with Start greater than End contains nothing.
		/// </summary>
		private char _start;
		private char _end;

	#endregion //Private Member Variables

	#region Constructor

		#region CharRange()

		/// <summary>
		/// Creates a new instance of a CharRange.
		/// </summary>
		public CharRange() : this('\0', '\0')
		{
		}

		#endregion //CharRange

		#region CharRange(char start, char end)

		/// <summary>
		/// Creates a CharRange with the specified start and end character.
		/// </summary>
		/// <param name="start">The start of the character range.</param>
		/// <param name="end">The end of the character range.</param>
		public CharRange(char start, char end)
		{
			_start = start;
			_end = end;
		}

		#endregion //CharRange

	#endregion //Constructor

	#region Properties

		#region End

		/// <summary>
		/// Gets or sets the ending character of the range.
		/// </summary>
		public char End
		{
			get
			{
				return _end; 
			}
			set
			{
				_end = value;
			}
		}

		#endregion //End

		#region Start

		/// <summary>
		/// Gets or sets the starting character of the range.
		/// </summary>
		public char Start
		{
			get
			{
				return _start;
			}
			set
			{
				_start = value;
			}
		}

		#endregion //Start

	#endregion //Properties

	#region Methods

		#region Contains(char ch)

		/// <summary>
		/// Returns true if the specified character is within the range.
		/// </summary>
		/// <param name="ch">The character to check.</param>
		/// <returns>True if the character is within the range, otherwise.</returns>
		public bool Contains(char ch)
		{
			// The default uses strong checking, which counts the Start and End characters as
			// inside the range.
			return Contains(ch, true);
		}

		#endregion //Contains(char ch)

		#region Contains(char ch, bool strong)

		/// <summary>
		/// Returns true if the specified character is within the range.
		/// </summary>
		/// <param name="ch">The character to check.</param>
		/// <param name="strong">If false, then the range checking will exclude the Start and End characters.</param>
		/// <returns>True if the character is within the range, otherwise.</returns>
		public bool Contains(char ch, bool strong)
		{
			if (strong)
			{
				if (ch >= _start && ch <= _end)
					return true;
			}
			else
			{
				// Exclusive bounds: a range from 'a' to 'c' with strong false contains only 'b'.
				if (ch > _start && ch < _end)
					return true;
			}

			return false;
		}

		#endregion //Contains(char ch, bool strong)

	#endregion //Methods
	} // CharRange

	#endregion // CharRange
} // namespace Infragistics.Documents.Reports.Utils
