using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	// This class is for internal use only. We don't want to provide .NET wrapper classes for all of these simple types since
	// then users will start using them incorrectly. For example, if we defined a .NET wrapper class for ST_UnsignedInt, then
	// users will start using that instead of uint when they should.
#pragma warning disable 1591
	/// <summary>
	/// ST_DrawingElementId
	/// </summary>
	internal struct ST_DrawingElementId
	{
		#region Construction

		public ST_DrawingElementId(uint value)
		{
			_value = value;
		}

		#endregion //Construction

		#region Methods

		#region Public

		/// <summary>
		/// Parse throws on bad text or a value outside the uint range; TryParse returns null
		/// instead.
		/// </summary>
		public static ST_DrawingElementId Parse( string value )
		{
			return uint.Parse( value, NumberStyles.Integer, CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// A negative number fails here since ids are unsigned.
		/// </summary>
		public static ST_DrawingElementId? TryParse(string value)
		{
			uint result;
			if (uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
				return result;
			return null;
		}

		/// <summary>
		/// Invariant culture keeps the id text the same under any locale.
		/// </summary>
		public override string ToString()
		{
			return _value.ToString( CultureInfo.InvariantCulture );
		}
		#endregion //Public
		#endregion //Methods

		#region Operator

		public static implicit operator uint( ST_DrawingElementId value )
		{
			return value._value;
		}

		public static implicit operator ST_DrawingElementId( uint value )
		{
			return new ST_DrawingElementId( value );
		}

		#endregion //Operator

		#region Fields

		private readonly uint _value;

		#endregion //Fields
	}
#pragma warning restore 1591
}
