using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Thrown when the text of a formula cannot be parsed.
	/// </summary>
	public class FormulaParseException : FormatException
	{
		/// <summary>
		/// Creates the exception with a message.
		/// </summary>
		public FormulaParseException(string message)
			: base(message)
		{
			this.CharIndexOfError = -1;
		}

		/// <summary>
		/// Creates the exception for the formula <paramref name="formulaValue"/>, which could not be
		/// parsed at <paramref name="charIndexOfError"/>.
		/// </summary>
		public FormulaParseException(int charIndexOfError, string formulaValue, string message)
			: base(message)
		{
			this.CharIndexOfError = charIndexOfError;
			this.FormulaValue = formulaValue;
		}

		/// <summary>The index of the character the parsing stopped at, or -1.</summary>
		public int CharIndexOfError { get; private set; }

		/// <summary>The formula text that could not be parsed.</summary>
		public string FormulaValue { get; private set; }
	}
}
