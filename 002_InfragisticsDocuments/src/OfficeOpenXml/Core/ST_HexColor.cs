/*
 * Represents a color attribute that is either an RGB value or the keyword auto, stored as two
 * nullable fields of which each constructor sets one. TryParse tries auto first and then
 * hexadecimal RGB, and Parse turns a null result into a format exception. ToString, hashing and
 * equality all read whichever field is set. A default instance has neither field set, so it
 * formats as an empty string, hashes to 0 and reports false for both IsAuto and IsRGB.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Defines the XML schema hexBinary color type, which specifies either a six hexadecimal digit value representing a
	/// standard RGB color, or 'auto'.
	/// </summary>
	internal struct ST_HexColor
	{
		#region Constructors

		public ST_HexColor(ST_HexColorRGB value)
		{
			_value1 = value;
			_value2 = null;
		}

		public ST_HexColor(ST_HexColorAuto value)
		{
			_value1 = null;
			_value2 = value;
		}

		#endregion //Constructors

		#region Methods

		#region Public

		public override bool Equals( object obj )
		{
			ST_HexColor? value = obj as ST_HexColor?;
			if ( value == null )
				return false;
			return this == value;
		}

		public override int GetHashCode()
		{
			if ( _value1 != null )
				return _value1.Value.GetHashCode();
			if ( _value2 != null )
				return _value2.Value.GetHashCode();
			return 0;
		}

		public static ST_HexColor Parse( string value )
		{
			ST_HexColor? result = TryParse( value );
			if ( result != null )
				return result.Value;

			throw Utilities.CreateFormatException<ST_HexColor>( value );
		}

		public static ST_HexColor? TryParse(string value)
		{
			ST_HexColorAuto? auto = ST_HexColorAuto.TryParse( value );
			if ( auto != null )
				return auto.Value;

			ST_HexColorRGB? rgb = ST_HexColorRGB.TryParse( value );
			if ( rgb != null )
				return rgb.Value;

			return null;
		}

		public override string ToString()
		{
			if ( _value1 != null )
				return _value1.Value.ToString();
			if ( _value2 != null )
				return _value2.Value.ToString();
			return string.Empty;
		}	
		#endregion //Public
		#endregion //Methods

		#region Operators

		public static bool operator ==( ST_HexColor a, ST_HexColor b )
		{
			// Lifted nullable comparison: two empty fields compare equal, one empty and one set
			// compare unequal, and two set fields use the component operator, so auto equals auto
			// and RGB values match channel by channel.
			return a._value1 == b._value1 && a._value2 == b._value2;
		}

		public static bool operator !=(ST_HexColor a, ST_HexColor b)
		{
			return !(a == b);
		}

		public static implicit operator ST_HexColor(ST_HexColorRGB value)
		{
			return new ST_HexColor(value);
		}

		public static explicit operator ST_HexColorRGB(ST_HexColor value)
		{
			// Reading .Value on an unset nullable throws InvalidOperationException, so check IsRGB
			// before casting an auto color.
			return value._value1.Value;
		}

		public static implicit operator ST_HexColor(ST_HexColorAuto	value)
		{
			return new ST_HexColor(value);
		}

		#endregion //Operators

		#region Fields

		// ST_HexColor is basically a union of ST_HexColorRGB and ST_HexColorAuto. 
		private readonly ST_HexColorRGB? _value1;
		private readonly ST_HexColorAuto? _value2;

		#endregion // Fields

		#region Properties
		public bool IsAuto
		{
			get { return _value2 != null; }
		}

		public bool IsRGB
		{
			get { return _value1 != null; }
		}
		#endregion // Properties
	}
}
