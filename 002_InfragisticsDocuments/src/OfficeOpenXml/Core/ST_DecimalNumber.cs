using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// This class is for internal use only. We don't want to provide .NET wrapper classes for all of these simple types since
	// then users will start using them incorrectly. For example, if we defined a .NET wrapper class for ST_UnsignedInt, then
	// users will start using that instead of uint when they should.
#pragma warning disable 1591
	/// <summary>
	/// ST_DecimalNumber
	/// </summary>
	internal struct ST_DecimalNumber
	{
		/// <summary>
		/// A default instance, so it holds zero.
		/// </summary>
		internal static readonly ST_DecimalNumber Empty;

		#region Construction

		public ST_DecimalNumber(int value)
		{
			_value = value;
		}

		#endregion //Construction

		#region Methods

		#region Public

		/// <summary>
		/// Uses the default integer style, so surrounding whitespace and a leading sign are
		/// accepted the same as in TryParse.
		/// </summary>
		public static ST_DecimalNumber Parse( string value )
		{
			return int.Parse( value, CultureInfo.InvariantCulture );
		}

		public static ST_DecimalNumber? TryParse(string value)
		{
			int result;
			if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
				return result;
			return null;
		}

		/// <summary>
		/// Invariant culture keeps the written value independent of the current locale.
		/// </summary>
		public override string ToString()
		{
			return _value.ToString( CultureInfo.InvariantCulture );
		}
		#endregion //Public
		#endregion //Methods

		#region Operator

		public static implicit operator int( ST_DecimalNumber value )
		{
			return value._value;
		}

		public static implicit operator ST_DecimalNumber( int value )
		{
			return new ST_DecimalNumber( value );
		}

		#endregion //Operator

		#region Fields

		private readonly int _value;

		#endregion //Fields
	}
#pragma warning restore 1591
}
