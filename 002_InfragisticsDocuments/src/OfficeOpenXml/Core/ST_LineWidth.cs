/*
 * Wraps an ST_Coordinate32Unqualified limited to the range MinValue through MaxValue. The
 * constructor holds the range check, and both the implicit conversion and TryParse build through
 * it, so a parsed number such as -1 reaches the check rather than the null branch. Equality and
 * hashing use the wrapped int.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// ST_LineWidth
	/// </summary>
	internal struct ST_LineWidth
	{
		#region Construction

		public ST_LineWidth( ST_Coordinate32Unqualified value )
		{
			// The int is widened to long for comparison with the long constants; 12700 passes,
			// while -1 and 20116801 fall outside.
			Utilities.VerifyValueInRange<ST_LineWidth>( (int)value, "value", MinValue, MaxValue );
			_value = value;
		}

		#endregion //Construction

		#region Methods

		#region Overrides

		public override bool Equals(object obj)
		{
			ST_LineWidth? value = obj as ST_LineWidth?;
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

		public static ST_LineWidth Parse(string value)
		{
			ST_LineWidth? result = TryParse(value);
			if (result != null)
				return result.Value;

			throw Utilities.CreateFormatException<ST_LineWidth>(value);
		}

		public static ST_LineWidth? TryParse(string value)
		{
			ST_Coordinate32Unqualified? n32u = ST_Coordinate32Unqualified.TryParse( value );
			// Text that is not an int, such as "1.5", returns null here; only valid ints go on to
			// the constructor's check.
			return n32u == null ? null : (ST_LineWidth?)n32u;
		}
		#endregion //Public
		#endregion //Methods

		#region Constants

		public const long MinValue = 0;
		public const long MaxValue = 20116800;

		#endregion //Constants

		#region Operators

		public static bool operator ==(ST_LineWidth a, ST_LineWidth b)
		{
			return (int)a._value == (int)b._value;
		}

		public static bool operator !=(ST_LineWidth a, ST_LineWidth b)
		{
			return !(a == b);
		}

		public static implicit operator ST_LineWidth(ST_Coordinate32Unqualified value)
		{
			return new ST_LineWidth(value);
		}

		public static implicit operator ST_Coordinate32Unqualified(ST_LineWidth value)
		{
			return value._value;
		}

		public static implicit operator int(ST_LineWidth value)
		{
			return value._value;
		}
		#endregion //Operators

		#region Fields

		private readonly ST_Coordinate32Unqualified _value;

		#endregion //Fields
	}
}
