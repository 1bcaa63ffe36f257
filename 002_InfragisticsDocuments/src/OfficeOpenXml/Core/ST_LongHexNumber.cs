using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// This class is for internal use only. We don't want to provide .NET wrapper classes for all of these simple types since
	// then users will start using them incorrectly. For example, if we defined a .NET wrapper class for ST_UnsignedInt, then
	// users will start using that instead of uint when they should.
#pragma warning disable 1591
	/// <summary>
	/// ST_LongHexNumber
	/// </summary>
	internal struct ST_LongHexNumber
	{
		/// <summary>
		/// A default instance, so it holds zero.
		/// </summary>
		internal static readonly ST_LongHexNumber Empty;

		#region Construction

		public ST_LongHexNumber(int value)
		{
			_value = value;
		}

		#endregion //Construction

		#region Methods

		#region Public

		/// <summary>
		/// Hex text is read into a signed int, so "FFFFFFFF" gives -1; no prefix such as "0x" is
		/// accepted.
		/// </summary>
		public static ST_LongHexNumber Parse(string value)
		{
			return int.Parse( value, NumberStyles.HexNumber, CultureInfo.InvariantCulture );
		}
		#endregion //Public

		#region Overrides

		public override string ToString()
		{
			// Always writes eight upper-case hex digits, so -1 round-trips as "FFFFFFFF" and 255
			// as "000000FF".
			return _value.ToString( "X8", CultureInfo.InvariantCulture );
		}	
		#endregion // Overrides
		#endregion //Methods

		#region Operator

		public static implicit operator ST_LongHexNumber( int value )
		{
			return new ST_LongHexNumber( value );
		}

		#endregion //Operator

		#region Fields

		private readonly int _value;

		#endregion //Fields
	}
#pragma warning restore 1591
}
