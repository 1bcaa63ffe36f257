using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Defines a data type whose value is specified in terms of font points.
	/// </summary>
	/// <remarks>
	/// Only non-negative values are allowed by this simple type.The amount of whole points used shall be
	/// calculable by simply ignoring any digit values to the right of the decimal separator, even in the case of"half"-points.
	/// A"half point” is one point — no more and no less.The above rule guarantees this property.
	/// Implementations should handle points down to 1/100th of a point of precision(0.01 pt), but applications shall treat
	/// any fractional amount of a point smaller than 1/100th as a rounding error that shall not be considered when
	/// handling the input or output of this simple type.
	/// </remarks>
	internal struct ST_HpsMeasure
	{
		#region Constructors

		/// <summary>
		/// The double is taken as a point measure, not as a raw half-point count.
		/// </summary>
		public ST_HpsMeasure( double points )
			: this( new ST_PositiveUniversalMeasure( points, ST_UniversalMeasure_UnitType.points) )
		{
		}

		public ST_HpsMeasure(ST_PositiveUniversalMeasure value)
		{
			_value1 = value;
			_value2 = null;
		}

		public ST_HpsMeasure(ST_UnsignedDecimalNumber value)
		{
			_value1 = null;
			_value2 = value;
		}
		#endregion //Constructors

		#region Methods

		#region Overrides
		/// <summary>
		/// Returns an empty string for a default instance with neither form set.
		/// </summary>
		public override string ToString()
		{
			if (_value1 != null)
				return _value1.Value.ToString();
			if (_value2 != null)
				return _value2.Value.ToString();

			return string.Empty;
		}
		#endregion //Overrides

		#region Public
		/// <summary>
		/// Returns the value represented by this instance in Twips.
		/// </summary>
		public double GetTwips()
		{
			// A universal measure converts by its own unit; a default instance gives zero.
			if( _value1 != null )
				return _value1.Value.GetTwips();
			if ( _value2 != null )
				// The modeled spec did not have a modifier for this value, so it is calculated as 20 twips in a point, divided by 2.
				return (ulong)_value2.Value * 10;
			return 0;
		}

		public static ST_HpsMeasure Parse(string value)
		{
			ST_HpsMeasure? result = TryParse(value);
			if (result != null)
				return result.Value;

			throw Utilities.CreateFormatException<ST_HpsMeasure>(value);
		}

		/// <summary>
		/// The measure form with a unit is tried first; a bare number falls through to the
		/// half-point count.
		/// </summary>
		public static ST_HpsMeasure? TryParse(string value)
		{
			var hps = ST_PositiveUniversalMeasure.TryParse(value);
			if (hps != null)
				return hps;

			ST_UnsignedDecimalNumber? u = ST_UnsignedDecimalNumber.TryParse(value);
			if (u != null)
				return u.Value;
			return null;
		}
		#endregion // Public
		#endregion //Methods

		#region Operators
		public static implicit operator ST_HpsMeasure(ST_PositiveUniversalMeasure value)
		{
			return new ST_HpsMeasure(value);
		}

		public static implicit operator ST_HpsMeasure(ST_UnsignedDecimalNumber value)
		{
			return new ST_HpsMeasure(value);
		}
		#endregion // Operators
		#region Fields

		// ST_HpsMeasure is basically a union of ST_PositiveUniversalMeasure and ST_UnsignedDecimalNumber. 
		private ST_PositiveUniversalMeasure? _value1;
		private ST_UnsignedDecimalNumber? _value2;

		#endregion Fields
	}
}
