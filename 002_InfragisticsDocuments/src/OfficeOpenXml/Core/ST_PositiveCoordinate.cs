/*
 * Holds a non-negative length as a whole number of EMUs in a long, with construction checked
 * against MinValue and MaxValue, invariant-culture parsing and printing, value equality, and
 * implicit conversions to and from long.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using Infragistics.Documents.Core;

	[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", Justification = "The type does not represent a measurable entity.")]
[SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals", Justification = "The type does not represent a measurable entity.")]
	internal struct ST_PositiveCoordinate
	{
		public const double MinValue = 0.0;

		public const double MaxValue = 2.72730423169e+13;

		private readonly long _value;

		public ST_PositiveCoordinate(long emus)
		{
			// Every value built through this constructor, including the implicit conversion from
			// long, passes this range check before it is stored.
			Utilities.VerifyValueInRange<ST_PositiveCoordinate>(emus, "emus", MinValue, MaxValue);
			this._value = emus;
		}

		public override bool Equals(object obj)
		{
			// A boxed value of any other type becomes null here, so Equals returns false for it.
			ST_PositiveCoordinate? other = obj as ST_PositiveCoordinate?;

			if (!other.HasValue)
				return false;
			else
				return this == other.GetValueOrDefault();
		}

		public override int GetHashCode()
		{
			return this._value.GetHashCode();
		}

		public override string ToString()
		{
			return this._value.ToString(CultureInfo.InvariantCulture);
		}

		public long GetEmus()
		{
			return this._value;
		}

		public double GetTwips()
		{
			return Utilities.EMUToTwips(this._value);
		}

		public static ST_PositiveCoordinate Parse(string value)
		{
			ST_PositiveCoordinate? result = TryParse(value);

			if (result != null)
			{
				return result.GetValueOrDefault();
			}
			throw Utilities.CreateFormatException<ST_PositiveCoordinate>(value);
		}

		public static ST_PositiveCoordinate? TryParse(string value)
		{
			long emus;
			if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out emus))
			{
				return null;
			}
			// The return goes through the implicit conversion and so the constructor, which means
			// a well-formed integer outside the range reaches the range check instead of producing
			// null.
			return emus;
		}

		public static bool operator ==(ST_PositiveCoordinate a, ST_PositiveCoordinate b)
		{
			return a._value == b._value;
		}

		public static bool operator !=(ST_PositiveCoordinate a, ST_PositiveCoordinate b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Lets a long such as 500 be used where a coordinate is expected, with the same range
		/// check the constructor applies.
		/// </summary>
		public static implicit operator ST_PositiveCoordinate(long value)
		{
			return new ST_PositiveCoordinate(value);
		}

		public static implicit operator long(ST_PositiveCoordinate value)
		{
			return value._value;
		}
	}
}
