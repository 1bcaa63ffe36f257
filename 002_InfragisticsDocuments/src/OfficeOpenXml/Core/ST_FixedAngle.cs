/*
 * Wraps an ST_Angle and confines it to the MinValue–MaxValue range, which is measured in 60000ths
 * of a degree. Every creation path shown here (the constructor, the ST_Angle conversion,
 * FromDegrees and TryParse) passes through the constructor's range check. Equality defers to
 * ST_Angle.AreEqual, and hashing uses the wrapped angle.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Defines an angle that falls within a range of -5400000 and 5400000.
	/// </summary>
	internal struct ST_FixedAngle
	{
		#region Constructors

		/// <summary>
		/// For example, 45 degrees becomes 2700000, inside the range, while 100 degrees becomes
		/// 6000000, above MaxValue.
		/// </summary>
		public ST_FixedAngle(ST_Angle value)
		{
			// The range is checked in 60000ths of a degree, the units of MinValue and MaxValue.
			Utilities.VerifyValueInRange<ST_FixedAngle>( value.ToDegrees() * 60000f, "value", MinValue, MaxValue );
			_value = value;
		}

		#endregion Constructors

		#region Methods

		#region Overrides

		public override bool Equals(object obj)
		{
			ST_FixedAngle? value = obj as ST_FixedAngle?;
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

		public static ST_FixedAngle FromDegrees(float degrees)
		{
			return ST_Angle.FromDegrees(degrees);
		}

		public static ST_FixedAngle Parse(string value)
		{
			ST_FixedAngle? result = TryParse(value);
			if (result != null)
				return result.Value;

			throw Utilities.CreateFormatException<ST_FixedAngle>(value);
		}

		public float ToDegrees()
		{
			return _value.ToDegrees();
		}

		public static ST_FixedAngle? TryParse(string value)
		{
			ST_Angle? angle = ST_Angle.TryParse( value );
			// The cast runs the implicit conversion and so the constructor's range check, which
			// means text that ST_Angle parses but that is out of range is not caught by the null
			// test; it meets the range check instead.
			return angle == null ? null : (ST_FixedAngle?)angle.Value;
		}
		#endregion //Public

		#endregion Methods

		#region Constants

		/// <summary>
		/// The units are 60000ths of a degree, so these bounds correspond to -90 and 90 degrees.
		/// </summary>
		public const int MinValue = -5400000;
		public const int MaxValue =  5400000;

		#endregion Constants

		#region Operators
		public static bool operator ==(ST_FixedAngle a, ST_FixedAngle b)
		{
			return ST_Angle.AreEqual(a._value, b._value);
		}

		public static bool operator !=(ST_FixedAngle a, ST_FixedAngle b)
		{
			return !(a==b);
		}

		public static implicit operator ST_FixedAngle(ST_Angle value)
		{
			return new ST_FixedAngle(value);
		}

		public static implicit operator ST_Angle(ST_FixedAngle value)
		{
			return value._value;
		}
		#endregion // Operators

		#region Fields

		private readonly ST_Angle _value;

		#endregion //Fields
	}
}
