/*
 * Wraps a raw EMU count as a long. It converts implicitly to and from long, converts to twips
 * through a shared utility, and reads and writes integer text in the invariant culture. GetEmus
 * returns the stored number unchanged.
 */
using System.Globalization;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal struct ST_CoordinateUnqualified
	{
		#region private fields

		private readonly long _value;

		#endregion private fields

		#region public constructors

		public ST_CoordinateUnqualified( long value )
		{
			this._value = value;
		}
		#endregion public constructors

		#region public methods

		public long GetEmus()
		{
			return this._value;
		}

		public double GetTwips()
		{
			return Utilities.EMUToTwips( this._value );
		}

		public static ST_CoordinateUnqualified Parse( string value )
		{
			// Parse throws on bad input, while TryParse returns null. Both accept surrounding
			// whitespace and a leading sign, but reject decimal points and thousands separators.
			return (ST_CoordinateUnqualified)long.Parse( value, NumberStyles.Integer, CultureInfo.InvariantCulture );
		}

		public static ST_CoordinateUnqualified? TryParse( string value )
		{
			long numericValue;
			if ( long.TryParse( value, NumberStyles.Integer, CultureInfo.InvariantCulture, out numericValue ) )
				return new ST_CoordinateUnqualified( numericValue );

			return null;
		}

		public override string ToString()
		{
			// The invariant culture keeps output such as -1270 free of locale-specific signs,
			// matching the format Parse accepts.
			return this._value.ToString( CultureInfo.InvariantCulture );
		}

		#endregion public methods

		#region public operators

		#region implicit operators

		public static implicit operator long( ST_CoordinateUnqualified value )
		{
			return value._value;
		}

		public static implicit operator ST_CoordinateUnqualified( long value )
		{
			return new ST_CoordinateUnqualified( value );
		}
		#endregion implicit operators
		#endregion public operators
	}
}
