using System;
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	/// <summary>
	/// Converts from a string to DateTime.
	/// </summary>
	public class ISO8601DateTimeValueConverter : ValueConverter
	{
		#region Static Methods and Fields

		/// <summary>
		/// A singleton instance of the <see cref="ISO8601DateTimeValueConverter"/> type.
		/// </summary>
		public static readonly ValueConverter Instance = new ISO8601DateTimeValueConverter();
		#endregion //Static Methods and Fields

		#region Methods

		#region Public

		/// <summary>
		/// Tries to convert the specified value to a DateTime.
		/// </summary>
		/// <param name="v">The input value to convert.</param>
		/// <returns>The converted value or null if the the supplied value cannot be converted.</returns>
		public object Convert(object v)
		{
			// Only strings are candidates; numbers and other values are left to other converters
			// and yield null here.
			if (!(v is string))
				return null;

			// The parser's own result is passed through, so a non-matching string gives whatever
			// it returns for no match.
			return ISO8601DateParser.TryParse((string)v);
		}

        #endregion //Public

		#endregion //Methods
    }
}
