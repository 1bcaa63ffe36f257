/*
 * A non-negative length with a unit, parsed from text such as 2.5cm. A value becomes twips by
 * converting its unit to points and then multiplying by 20, and becomes EMUs by way of that twip
 * value. Equality compares the unit and the raw number, so 1in and 72pt are not equal even though
 * both give 1440 twips.
 */
using System.Globalization;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal struct ST_UniversalMeasure
	{
		#region private fields
		readonly ST_UniversalMeasure_UnitType _unitType;
		readonly double _value;
		#endregion private fields

		#region public constructors

		public ST_UniversalMeasure( double value, ST_UniversalMeasure_UnitType unitType )
		{
			this._value = value;
			this._unitType = unitType;
		}

		#endregion public constructors

		#region public methods

		public override bool Equals( object obj )
		{
			ST_UniversalMeasure? other = obj as ST_UniversalMeasure?;
			if ( other == null )
				return false;

			return this == other.Value;
		}

		public override int GetHashCode()
		{
			// Shifts the unit's hash 16 bits left and XORs it with the number's hash, staying
			// consistent with == comparing both fields.
			return ( this._unitType.GetHashCode() << 0x10 ) ^ this._value.GetHashCode();
		}

		public override string ToString()
		{
			return ST_UniversalMeasure.ToStringHelper( this._value, this._unitType );
		}

		/// <summary>
		/// Returns twips, not the stored number; for 1in it yields 1440.
		/// </summary>
		public double? GetDoubleValue()
		{
			return GetTwips();
		}

		public long GetEmus()
		{
			return Utilities.TwipsToEMU( GetTwips() );
		}

		public double GetTwips()
		{
			return GetTwipsHelper( this._value, this._unitType );
		}

		/// <summary>
		/// TryParseHelper accepts a leading minus sign, so negative values are rejected here as a
		/// separate step.
		/// </summary>
		public static ST_UniversalMeasure? TryParse( string value )
		{
			double numericValue;
			ST_UniversalMeasure_UnitType unitType;
			if ( !ST_UniversalMeasure.TryParseHelper( value, out numericValue, out unitType ) )
				return null;

			if ( numericValue < 0 )
				return null;

			return new ST_UniversalMeasure( numericValue, unitType );
		}

		/// <summary>
		/// Each unit is converted to points first, then multiplied by 20 twips per point. For
		/// example, 2.54cm gives 72pt and 1440 twips, 25.4mm gives 72pt and 1440 twips, and 3pc
		/// gives 36pt and 720 twips. A unit outside the switch returns the number truncated to an
		/// int, without the factor of 20.
		/// </summary>
		public static double GetTwipsHelper( double numericValue, ST_UniversalMeasure_UnitType unitType )
		{
			switch ( unitType )
			{
				case ST_UniversalMeasure_UnitType.centimeters:
					numericValue = numericValue / 2.54 * 72;
					break;
				case ST_UniversalMeasure_UnitType.inches:
					numericValue *= 72;
					break;
				case ST_UniversalMeasure_UnitType.millimeters:
					numericValue = numericValue / 10 / 2.54 * 72;
					break;
				case ST_UniversalMeasure_UnitType.points:
					break;
				case ST_UniversalMeasure_UnitType.pc:
				case ST_UniversalMeasure_UnitType.pi:
					// A pica is 12 points.
					numericValue *= 12;
					break;
				default:
					return (int)numericValue;
			}
			return ( numericValue * 20 );
		}

		public static bool TryParseHelper( string value, out double numericValue, out ST_UniversalMeasure_UnitType unitType )
		{
			numericValue = 0;
			// The out parameters must be assigned before any early return; TryParse discards them
			// whenever false comes back.
			unitType = ST_UniversalMeasure_UnitType.centimeters;

			// The last two characters are taken as the unit, so at least one character must come
			// before them: "5in" passes the length check, while "in" fails it.
			if ( value.Length < 3 )
				return false;

			string numericPart = value.Substring( 0, value.Length - 2 );
			string unitTypePart = value.Substring( value.Length - 2 );

			// The unit match is case-sensitive, so "5IN" is rejected.
			switch ( unitTypePart )
			{
				case "cm":
					unitType = ST_UniversalMeasure_UnitType.centimeters;
					break;
				case "mm":
					unitType = ST_UniversalMeasure_UnitType.millimeters;
					break;
				case "in":
					unitType = ST_UniversalMeasure_UnitType.inches;
					break;
				case "pt":
					unitType = ST_UniversalMeasure_UnitType.points;
					break;
				case "pc":
					unitType = ST_UniversalMeasure_UnitType.pc;
					break;
				case "pi":
					unitType = ST_UniversalMeasure_UnitType.pi;
					break;
				default:
					return false;
			}

			// The number part may have surrounding whitespace, a sign, a decimal point, thousands
			// separators and an exponent, read in the invariant culture, so " 1,000.5pt" is
			// accepted.
			if ( !double.TryParse( numericPart, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out numericValue ) )
				return false;

			return true;
		}

		public static string ToStringHelper( double value, ST_UniversalMeasure_UnitType unitType )
		{
			string str;

			switch ( unitType )
			{
				case ST_UniversalMeasure_UnitType.centimeters:
					str = "cm";
					break;
				case ST_UniversalMeasure_UnitType.inches:
					str = "in";
					break;
				case ST_UniversalMeasure_UnitType.millimeters:
					str = "mm";
					break;
				case ST_UniversalMeasure_UnitType.points:
					str = "pt";
					break;
				case ST_UniversalMeasure_UnitType.pc:
					str = "pc";
					break;
				case ST_UniversalMeasure_UnitType.pi:
					str = "pi";
					break;
				// A unit not listed above is written with the points suffix.
				default:
					str = "pt";
					break;
			}

			// The round-trip format keeps full double precision; for example, 2.5 in centimeters
			// renders as 2.5cm.
			return ( value.ToString( "R", CultureInfo.InvariantCulture ) + str );
		}

		#endregion public methods

		#region public static methods

		public static bool AreEqual( ST_UniversalMeasure a, ST_UniversalMeasure b )
		{
			return ( ( a._unitType == b._unitType ) && ( a._value == b._value ) );
		}
		#endregion public static methods

		#region public operators

		public static bool operator ==( ST_UniversalMeasure a, ST_UniversalMeasure b )
		{
			return ( ( a._unitType == b._unitType ) && ( a._value == b._value ) );
		}

		public static bool operator !=( ST_UniversalMeasure a, ST_UniversalMeasure b )
		{
			return !( a == b );
		}
		#endregion public operators
	}
}
