using System;
using Infragistics.ReportPlus.DataLayer.Engine;
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	/// <summary>
	/// Converts from a numeric value to DateTime.
	/// </summary>
	public class UnixTimeValueConverter : ValueConverter
	{
		#region Static Methods and Fields
		/// <summary>
		/// A singleton instance of the <see cref="UnixTimeValueConverter"/> type.
		/// </summary>
		public static readonly ValueConverter Instance = new UnixTimeValueConverter();
		#endregion //Static Methods and Fields

		#region Methods

		#region Public

		/// <summary>
		/// Tries to convert the specified value to a DateTime.
		/// </summary>
		/// <param name="value">The input value to convert.</param>
		/// <returns>The converted value or null if the the supplied value cannot be converted.</returns>
		public object Convert(object value)
		{
			// Strings holding a number, longs and doubles are all accepted as a timestamp.
			long unixTimestamp;
			// A string is only accepted when it reads as a culture-invariant number; any other
			// string, and any other value type, yields null.
			if (value is string && NativeStringUtility.IsCultureInvariantNumber((string)value))
				unixTimestamp = (long)NativeStringUtility.ParseCultureInvariantNumber((string)value);
			else if (value is long)
				unixTimestamp = (long)value;
			else if (value is double)
				unixTimestamp = (long)NativeDataLayerUtility.UnwrapDouble((double?)(double)value);
			else
				return null;

			// Doubles and numeric strings are truncated toward zero by the long cast, so
			// fractional seconds are dropped before parsing.
			return NativeDateTimeParser.ParseUnixTimestamp(unixTimestamp);
		}

		#endregion //Public

		#endregion //Methods
	}
}
