/*
 * Wraps an ST_UnsignedDecimalNumber as an eighths-of-a-point measure, adding value equality and
 * conversions back to the wrapped type and to ulong. Parsing delegates entirely to the wrapped
 * type, so this type accepts exactly the text that type accepts, and Parse turns a null result
 * into a format exception built by Utilities.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Defines a positive decimal value that is specified in terms of eighths-of-a-point.
	/// </summary>
	/// <remarks>
	/// <p class="body">Only non-negative values are allowed by this simple type. The interpretation of
	/// eighths-of-a-point depends upon the context of where the value is used.</p>
	/// </remarks>
	internal struct ST_EighthPointMeasure
	{
		#region Constructors

		public ST_EighthPointMeasure(ST_UnsignedDecimalNumber value)
		{
			_value = value;
		}

		#endregion //Constructors

		#region Methods

		#region Overrides
		public override bool Equals(object obj)
		{
			// The as-cast to a nullable does not apply user-defined conversions, so it yields null
			// for any other type, including a boxed ST_UnsignedDecimalNumber; Equals is true only
			// against another ST_EighthPointMeasure.
			ST_EighthPointMeasure? value = obj as ST_EighthPointMeasure?;
			if (value == null)
				return false;
			return this == value;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			return _value.ToString();
		}
		#endregion // Overrides

		#region Public

		public static ST_EighthPointMeasure Parse(string value)
		{
			ST_EighthPointMeasure? result = TryParse(value);
			if (result != null)
				return result.Value;

			throw Utilities.CreateFormatException<ST_EighthPointMeasure>(value);
		}

		public static ST_EighthPointMeasure? TryParse(string value)
		{
			ST_UnsignedDecimalNumber? unn = ST_UnsignedDecimalNumber.TryParse(value);

			if (unn != null)
				return unn.Value;

			return null;
		}
		#endregion //Public
		#endregion //Methods

		#region Operators
		public static bool operator ==(ST_EighthPointMeasure a, ST_EighthPointMeasure b)
		{
			return a._value == b._value;
		}

		public static bool operator !=(ST_EighthPointMeasure a, ST_EighthPointMeasure b)
		{
			return !(a == b);
		}

		public static implicit operator ST_EighthPointMeasure( ST_UnsignedDecimalNumber value )
		{
			return new ST_EighthPointMeasure( value );
		}

		public static implicit operator ST_UnsignedDecimalNumber( ST_EighthPointMeasure value )
		{
			return value._value;
		}

		public static implicit operator ulong( ST_EighthPointMeasure value )
		{
			// This compiles through the wrapped type's own conversion to ulong, and no scaling is
			// applied here.
			return value._value;
		}
		#endregion // Operators

		#region Fields

		private readonly ST_UnsignedDecimalNumber _value;

		#endregion Fields
	}
}
