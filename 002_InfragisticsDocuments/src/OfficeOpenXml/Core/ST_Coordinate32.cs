using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Defines signed 32-bit coordinates. This instance can represent either a non-negative integer or
	/// a ST_UniversalMeasure.
	/// </summary>
	/// <remarks>In Microsoft Excel there are two contexts in which 32-bit coordinates can be represented. The first
	/// is a value that is a non-negative integer. This is represented by the ST_ Coordinate32Unqualified type. The
	/// other presentation context is as a ST_UniversalMeasure. This type is represented by
	/// ST_UniversalMeasureUnqualified. In order to reduce the number of types defined by the Open
	/// XML specification, ST_ Coordinate32 combines these two types in a single instance, giving it the flexibility
	/// to hold a coordinate value in either format.</remarks>
	internal struct ST_Coordinate32
	{
		#region Constructors

		public ST_Coordinate32(ST_Coordinate32Unqualified value)
		{
			_value1 = value;
			_value2 = null;
		}

		public ST_Coordinate32(ST_UniversalMeasure value)
		{
			_value1 = null;
			_value2 = value;
		}

		#endregion //Constructors

		#region Methods
		/// <summary>
		/// Returns the instance's value as EMUs.
		/// </summary>
		/// <returns>The instance's value as EMUs.</returns>
		public long GetEmus()
		{
			// The unqualified form already holds EMUs and is returned as is; a default instance
			// with neither form set gives zero.
			if( _value1 != null )
				return _value1.Value.Value;
			if ( _value2 != null )
				return _value2.Value.GetEmus();
			return 0;
		}

		/// <summary>
		/// Unlike TryParse, this throws a format exception when the text is neither form.
		/// </summary>
		public static ST_Coordinate32 Parse(string value)
		{
			ST_Coordinate32? result = TryParse(value);
			if (result != null)
				return result.Value;

			throw Utilities.CreateFormatException<ST_Coordinate32>(value);
		}

		public static ST_Coordinate32? TryParse(string value)
		{
			// The plain integer form is tried before the universal-measure form, so "100" is read
			// as a raw EMU count rather than as a measure.
			ST_Coordinate32Unqualified? coordinate32 = ST_Coordinate32Unqualified.TryParse(value);
			if (coordinate32 != null)
				return coordinate32.Value;

			ST_UniversalMeasure? un = ST_UniversalMeasure.TryParse(value);
			if (un != null)
				return un.Value;

			return null;
		}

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
		#endregion //Methods

		#region Operators
		/// <summary>
		/// An int goes through the ST_Coordinate32Unqualified conversion, so it is stored as the
		/// unqualified form.
		/// </summary>
		public static implicit operator ST_Coordinate32(int value)
		{
			return new ST_Coordinate32(value);
		}

		public static implicit operator ST_Coordinate32(ST_Coordinate32Unqualified value)
		{
			return new ST_Coordinate32(value);
		}

		/// <summary>
		/// Throws if this instance holds the universal-measure form or is default, because the
		/// nullable has no value.
		/// </summary>
		public static explicit operator ST_Coordinate32Unqualified(ST_Coordinate32 value)
		{
			return value._value1.Value;
		}

		public static implicit operator ST_Coordinate32(ST_UniversalMeasure value)
		{
			return new ST_Coordinate32(value);
		}
		#endregion //Operators
		#region Fields

		// ST_Coordinate32 is basically a union of ST_Coordinate32Unqualified and ST_UniversalMeasure. 
		private ST_Coordinate32Unqualified? _value1;
		private ST_UniversalMeasure? _value2;

		#endregion Fields
	}
}
