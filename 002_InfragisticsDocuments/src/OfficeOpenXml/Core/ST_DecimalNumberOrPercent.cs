using System;
using System.Linq;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Defines an extension type of ST_Percentage that supports the use of a decimal number as a percentage when
	/// written in the XML document.
	/// </summary>
	internal struct ST_DecimalNumberOrPercent
	{
		#region Constructors

		public ST_DecimalNumberOrPercent(ST_Percentage value, bool isDecimal = false )
		{
			_isDecimal = isDecimal;
			_value = value;
		}

		#endregion //Constructors

		#region Methods

		#region Overrides

		public override bool Equals(object obj)
		{
			ST_DecimalNumberOrPercent? value = obj as ST_DecimalNumberOrPercent?;
			if ( value == null )
				return false;
			return this == value;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			return ToString( ST_ConformanceClass.transitional );
		}

		#endregion // Overrides

		#region Public

		/// <summary>
		/// The decimal form is written as a bare number, which the code expects only under
		/// Transitional conformance; the debug assert flags other use.
		/// </summary>
		public string ToString( ST_ConformanceClass conformance )
		{
			if ( _isDecimal )
			{
				System.Diagnostics.Debug.Assert( conformance == ST_ConformanceClass.transitional );
				// Uses the invariant culture, so the decimal separator does not depend on the machine
				// locale.
				return ( (double)_value ).ToString( System.Globalization.CultureInfo.InvariantCulture );
			}
			return ((ST_Percentage)_value).ToString( conformance );
		}

		/// <summary>
		/// Gets the percentage value (as a double between 0-100) along with a value indicating whether the value was originally
		/// a decimal value (such as 1.32), which will be true, or as a percent (such as 33.47%) which will be false. This is used
		/// because for versions 2007+ of Excel, decimals values must be written with 1.32 representing 132% while percents should
		/// be written with 100% representing 100%.
		/// </summary>
		/// <param name="isDecimal">Out. A boolean indicating whether the value came from a Decimal format originally</param>
		/// <returns>Returns the double representation of the value</returns>
		public double GetDoubleValue( out bool isDecimal )
		{
			isDecimal = _isDecimal;
			return (double)_value;
		}
		#endregion //Public
		#endregion //Methods

		#region Static Methods

		#region Public

		/// <summary>
		/// The plain number test comes first, so "1" is stored as a decimal that writes back as
		/// "1", while "1%" takes the percentage path.
		/// </summary>
		public static ST_DecimalNumberOrPercent? TryParse(string value, ST_ConformanceClass conformance)
		{
			ST_DecimalNumber? number = ST_DecimalNumber.TryParse( value );
			if ( number != null )
				return new ST_DecimalNumberOrPercent( new ST_Percentage( number.Value ), true );

			ST_Percentage? percent = ST_Percentage.TryParse( value, conformance );
			if ( percent != null )
				return new ST_DecimalNumberOrPercent( percent.Value );

			return null;
		}
		#endregion //Public
		#endregion //Static Methods

		#region Operator

		/// <summary>
		/// Only the numeric value is compared; a decimal and a percentage with the same value are
		/// equal even though they write differently.
		/// </summary>
		public static bool operator ==(ST_DecimalNumberOrPercent a, ST_DecimalNumberOrPercent b)
		{
			return a._value == b._value;
		}

		public static bool operator !=(ST_DecimalNumberOrPercent a, ST_DecimalNumberOrPercent b)
		{
			return !(a == b);
		}

		#endregion //Operator

		#region Fields

		private readonly bool _isDecimal;
		private readonly ST_Percentage _value;

		#endregion //Fields
	}
}
