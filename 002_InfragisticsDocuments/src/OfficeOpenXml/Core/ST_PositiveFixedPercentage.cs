/*
 * Wraps an ST_Percentage whose value must fall between 0 and 100 percent. Text output and parsing
 * work exactly as in ST_Percentage for the chosen conformance class. Construction, TryParse and
 * the implicit conversion from ST_Percentage all pass through one constructor, so each path runs
 * the range check; a default instance holds 0. Two static helpers work on plain doubles: ToPercent
 * scales a 0-to-1 fraction into percent, and ToThousandthsPercent scales a percent into
 * thousandths.
 */
using System;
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
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "This is generated code")]
	internal struct ST_PositiveFixedPercentage
	{
		readonly ST_Percentage _value;

		public ST_PositiveFixedPercentage(ST_Percentage value)
		{
			// The percentage reaches the check through its implicit double conversion, in percent
			// units, against bounds 0 and 100.
			Utilities.VerifyValueInRange<ST_PositiveFixedPercentage>(value, "value", 0, 100);
			_value = value;
		}

		public override bool Equals(object obj)
		{
			ST_PositiveFixedPercentage? value = obj as ST_PositiveFixedPercentage?;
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
			return ToString(ST_ConformanceClass.transitional);
		}

		public string ToString(ST_ConformanceClass conformance)
		{
			// Under transitional conformance 40 is written as "40000", and under strict as "40%".
			return _value.ToString(conformance);
		}

		public static ST_PositiveFixedPercentage Parse(string value, ST_ConformanceClass conformance)
		{
			ST_PositiveFixedPercentage? result = TryParse(value, conformance);
			if (result != null)
				return result.Value;
			throw Utilities.CreateFormatException<ST_PositiveFixedPercentage>(value);
		}

		public static ST_PositiveFixedPercentage? TryParse(string value, ST_ConformanceClass conformance)
		{
			// A null result means only that ST_Percentage could not read the text. Text such as
			// "150%" does parse, and then meets the range check in the cast instead of producing
			// null.
			ST_Percentage? result = ST_Percentage.TryParse(value, conformance);
			if (result == null)
				return null;
			return (ST_PositiveFixedPercentage)result.Value;
		}

		public static bool operator==(ST_PositiveFixedPercentage a, ST_PositiveFixedPercentage b)
		{
			// Uses ST_Percentage's exact double comparison.
			return a._value == b._value;
		}

		public static bool operator!=(ST_PositiveFixedPercentage a, ST_PositiveFixedPercentage b)
		{
			return !(a == b);
		}

		public static implicit operator ST_PositiveFixedPercentage(ST_Percentage value)
		{
			return new ST_PositiveFixedPercentage(value);
		}

		public static implicit operator ST_Percentage(ST_PositiveFixedPercentage value)
		{
			return value._value;
		}

		public static implicit operator double(ST_PositiveFixedPercentage value)
		{
			return value._value;
		}

		public static double ToPercent(double value)
		{
			// Both bounds are inclusive, so 0 gives 0, 1 gives 100 and 0.25 gives 25. Values below
			// 0 or above 1 throw ArgumentOutOfRangeException.
			if (value < 0 || value > 1)
				throw new ArgumentOutOfRangeException("value");
			return value * 100;
		}

		public static int ToThousandthsPercent(double value)
		{
			// The int cast truncates toward zero rather than rounding, unlike ST_Percentage's
			// transitional output; for example 12.5 gives 12500.
			return (int)(value * 1000);
		}
	}
}
