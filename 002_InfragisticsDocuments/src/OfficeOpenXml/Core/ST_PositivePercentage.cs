/*
 * Wraps an ST_Percentage whose value may not fall below 0, with double.MaxValue as the only upper
 * bound, so large values such as 250 percent are in range. Parsing and writing follow
 * ST_Percentage for the chosen conformance class. Construction, TryParse and the implicit
 * conversion from ST_Percentage all go through the one constructor, so the range check runs on
 * every path. Implicit conversions return the inner percentage or its raw double.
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
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "This is generated code")]
	internal struct ST_PositivePercentage
	{
		// Percent units, as in ST_Percentage. A default instance holds 0, which is in range.
		readonly ST_Percentage _value;

		public ST_PositivePercentage(ST_Percentage value)
		{
			// The value reaches the check as its percent-unit double. A negative value is the only
			// case the bounds exclude.
			Utilities.VerifyValueInRange<ST_PositivePercentage>(value, "value", 0, double.MaxValue);
			_value = value;
		}

		public override bool Equals(object obj)
		{
			// Null, or another boxed type, gives false.
			ST_PositivePercentage? value = obj as ST_PositivePercentage?;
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
			// 250 is written as "250000" under transitional conformance and as "250%" under
			// strict.
			return _value.ToString(conformance);
		}

		public static ST_PositivePercentage Parse(string value, ST_ConformanceClass conformance)
		{
			ST_PositivePercentage? result = TryParse(value, conformance);
			if (result != null)
				return result.Value;
			throw Utilities.CreateFormatException<ST_PositivePercentage>(value);
		}

		public static ST_PositivePercentage? TryParse(string value, ST_ConformanceClass conformance)
		{
			// A null result means only that ST_Percentage could not read the text. Parsed negative
			// text such as "-5%" goes on to the range check in the cast.
			ST_Percentage? result = ST_Percentage.TryParse(value, conformance);
			if (result == null)
				return null;
			return (ST_PositivePercentage)result.Value;
		}

		public static bool operator==(ST_PositivePercentage a, ST_PositivePercentage b)
		{
			// Compares the wrapped doubles exactly through ST_Percentage's == operator.
			return a._value == b._value;
		}

		public static bool operator!=(ST_PositivePercentage a, ST_PositivePercentage b)
		{
			return !(a == b);
		}

		public static implicit operator ST_PositivePercentage(ST_Percentage value)
		{
			return new ST_PositivePercentage(value);
		}

		public static implicit operator ST_Percentage(ST_PositivePercentage value)
		{
			return value._value;
		}

		public static implicit operator double(ST_PositivePercentage value)
		{
			// Passes through ST_Percentage's own conversion to double.
			return value._value;
		}
	}
}
