/*
 * A coordinate that holds either a plain EMU count or a unit-qualified measure, with at most one
 * of its two nullable fields set. Parsing tries the plain integer form first and then the unit
 * form. Conversion to EMUs, twips or text forwards to whichever value is present. A
 * default-constructed instance has neither field set, so it reports 0 and an empty string.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal struct ST_Coordinate
	{
		#region private fields

		private ST_CoordinateUnqualified? _value1;
		private ST_UniversalMeasure? _value2;

		#endregion private fields

		#region public constructors

		public ST_Coordinate( ST_CoordinateUnqualified value )
		{
			this._value1 = value;
			this._value2 = null;
		}

		public ST_Coordinate( ST_UniversalMeasure value )
		{
			this._value1 = null;
			this._value2 = value;
		}

		#endregion public constructors

		#region public methods

		/// <summary>
		/// The unqualified branch returns the stored number as is; the universal-measure branch
		/// goes through twips first.
		/// </summary>
		public long GetEmus()
		{
			if ( this._value1 != null )
				return this._value1.Value.GetEmus();
			if ( this._value2 != null )
				return this._value2.Value.GetEmus();

			return 0;
		}

		public double GetTwips()
		{
			if ( this._value1 != null )
				return this._value1.Value.GetTwips();
			if ( this._value2 != null )
				return this._value2.Value.GetTwips();

			return 0;
		}

		/// <summary>
		/// Throws a format exception built for this type whenever TryParse yields null.
		/// </summary>
		public static ST_Coordinate Parse( string value )
		{
			ST_Coordinate? val = ST_Coordinate.TryParse( value );

			if ( val.HasValue )
				return val.Value;

			throw Utilities.CreateFormatException<ST_Coordinate>( value );
		}

		/// <summary>
		/// Order matters here. "12" parses as an integer EMU value, while "12pt" fails the integer
		/// parse and falls through to the universal measure. The integer form accepts negatives
		/// such as "-5", but ST_UniversalMeasure.TryParse rejects "-5pt". Returns null if neither
		/// form matches.
		/// </summary>
		public static ST_Coordinate? TryParse( string value )
		{
			ST_CoordinateUnqualified? coordinateUnqualified = ST_CoordinateUnqualified.TryParse( value );

			if ( coordinateUnqualified.HasValue )
				return (ST_Coordinate)coordinateUnqualified.Value;

			ST_UniversalMeasure? universalMeasure = ST_UniversalMeasure.TryParse( value );

			if ( universalMeasure.HasValue )
				return (ST_Coordinate)universalMeasure.Value;

			return null;
		}

		public override string ToString()
		{
			if ( this._value1 != null )
				return this._value1.Value.ToString();
			else if ( this._value2 != null )
				return this._value2.Value.ToString();

			return string.Empty;
		}

		#endregion public methods

		#region public operators

		#region FromInt64

		public static ST_Coordinate FromLong( long value )
		{
			return new ST_Coordinate( new ST_CoordinateUnqualified( value ) );
		}

		#endregion FromInt64

		#region implicit operators

		/// <summary>
		/// The long reaches the ST_CoordinateUnqualified constructor through that type's implicit
		/// conversion from long, so the result is always the unqualified form.
		/// </summary>
		public static implicit operator ST_Coordinate( long value )
		{
			return new ST_Coordinate( value );
		}

		public static implicit operator ST_Coordinate( ST_CoordinateUnqualified value )
		{
			return new ST_Coordinate( value );
		}

		public static implicit operator ST_Coordinate( ST_UniversalMeasure value )
		{
			return new ST_Coordinate( value );
		}

		#endregion implicit operators

		#region explicit operators

		/// <summary>
		/// Reads _value1.Value directly, so it throws InvalidOperationException when the coordinate
		/// holds a universal measure or nothing at all.
		/// </summary>
		public static explicit operator ST_CoordinateUnqualified( ST_Coordinate value )
		{
			return value._value1.Value;
		}

		#endregion explicit operators

		#endregion public operators
	}
}
