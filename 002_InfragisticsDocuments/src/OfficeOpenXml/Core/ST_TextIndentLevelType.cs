/*
 * Wraps an indent level number limited to 0 through 8, so nine levels are possible. The
 * constructor holds the range check, and both parse methods and the implicit conversion from int
 * reach it, so no path skips the check. Text is a bare invariant-culture integer in both
 * directions. A default instance holds level 0.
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
	internal struct ST_TextIndentLevelType
	{
		readonly int _value;

		public ST_TextIndentLevelType(int value)
		{
			// The bounds 0 and 8 are passed to VerifyValueInRange.
			Utilities.VerifyValueInRange<ST_TextIndentLevelType>(value, "value", 0, 8);
			_value = value;
		}

		public static ST_TextIndentLevelType Parse(string value)
		{
			// int.Parse throws for text that is not an integer. An integer such as "9" is read and
			// then meets the range check in the cast.
			return (ST_TextIndentLevelType)int.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static ST_TextIndentLevelType? TryParse(string value)
		{
			int parseValue;
			// Null means the text was not an int. A parsed level outside 0 to 8 goes through the
			// cast and its range check instead of producing null.
			if (int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out parseValue))
				return (ST_TextIndentLevelType)parseValue;
			return null;
		}

		public override string ToString()
		{
			// Writes the digits only, so level 3 is written as "3".
			return _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static implicit operator int(ST_TextIndentLevelType value)
		{
			return value._value;
		}

		public static implicit operator ST_TextIndentLevelType(int value)
		{
			return new ST_TextIndentLevelType(value);
		}
	}
}
