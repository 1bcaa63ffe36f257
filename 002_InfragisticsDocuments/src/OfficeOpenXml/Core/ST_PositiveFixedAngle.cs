/*
 * Wraps an ST_Angle and admits it only after a range check in the constructor. Every way in runs
 * that check, because each one goes through the constructor: direct construction, FromDegrees,
 * TryParse and the implicit conversion from ST_Angle. Text output, hashing and degree readings are
 * delegated to the wrapped angle, and equality uses ST_Angle.AreEqual.
 */
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1003:UsePropertiesWhereAppropriate", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods", Justification = "This is generated code")]
	internal struct ST_PositiveFixedAngle
	{
		/// <summary>
		/// Holds an angle that has passed the constructor's check. The exception is a default
		/// instance, which never runs the constructor.
		/// </summary>
		readonly ST_Angle _value;

		public ST_PositiveFixedAngle(ST_Angle value)
		{
			// The check is applied to the angle's ToDegrees result, with lower bound 0 and upper
			// bound 21600000.
			Utilities.VerifyValueInRange<ST_PositiveFixedAngle>(value.ToDegrees(), "value", 0, 21600000);
			_value = value;
		}

		public override bool Equals(object obj)
		{
			// Null, or another boxed type, compares unequal.
			ST_PositiveFixedAngle? value = obj as ST_PositiveFixedAngle?;
			if (value == null)
				return false;
			return this == value.Value;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			return _value.ToString();
		}

		public static ST_PositiveFixedAngle FromDegrees(float degrees)
		{
			// The ST_Angle built here converts implicitly through the constructor, so degrees
			// outside the range fail the range check here as well.
			return ST_Angle.FromDegrees(degrees);
		}

		public float ToDegrees()
		{
			return _value.ToDegrees();
		}

		public static ST_PositiveFixedAngle Parse(string value)
		{
			ST_PositiveFixedAngle? result = TryParse(value);
			if (result != null)
				return result.Value;
			throw Utilities.CreateFormatException<ST_PositiveFixedAngle>(value);
		}

		public static ST_PositiveFixedAngle? TryParse(string value)
		{
			// A null result means only that ST_Angle.TryParse rejected the text. An angle it does
			// read still goes through the constructor's range check in the cast below, instead of
			// producing null.
			ST_Angle? result = ST_Angle.TryParse(value);
			if (result == null)
				return null;
			return (ST_PositiveFixedAngle)result.Value;
		}

		public static bool operator==(ST_PositiveFixedAngle a, ST_PositiveFixedAngle b)
		{
			// Uses ST_Angle.AreEqual rather than the field's own ==.
			return ST_Angle.AreEqual(a._value, b._value);
		}

		public static bool operator!=(ST_PositiveFixedAngle a, ST_PositiveFixedAngle b)
		{
			return !(a == b);
		}

		public static implicit operator ST_PositiveFixedAngle(ST_Angle value)
		{
			return new ST_PositiveFixedAngle(value);
		}

		/// <summary>
		/// Returns the wrapped angle unchanged.
		/// </summary>
		public static implicit operator ST_Angle(ST_PositiveFixedAngle value)
		{
			return value._value;
		}
	}
}
