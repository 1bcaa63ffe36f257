/*
 * Wraps an integer font size that must lie between 100 and 400000, the bounds passed to the
 * constructor's range check. Both parse methods and the implicit conversion from int build the
 * value through that constructor, so each one runs the check. It is read and written as a plain
 * integer in the invariant culture, with no unit suffix. A default instance holds 0, which skips
 * the check.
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
	internal struct ST_TextFontSize
	{
		readonly int _value;

		public ST_TextFontSize(int value)
		{
			// The bounds are 100 and 400000.
			Utilities.VerifyValueInRange<ST_TextFontSize>(value, "value", 100, 400000);
			_value = value;
		}

		public static ST_TextFontSize Parse(string value)
		{
			// int.Parse throws for text that is not an integer or that overflows int. The cast
			// then applies the range check.
			return (ST_TextFontSize)int.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static ST_TextFontSize? TryParse(string value)
		{
			int parseValue;
			// Returns null only when the text is not an int. A number such as "50" parses and then
			// reaches the range check in the cast, instead of producing null.
			if (int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out parseValue))
				return (ST_TextFontSize)parseValue;
			return null;
		}

		public override string ToString()
		{
			// Writes exactly the stored integer, so parsing the output gives the same value back.
			return _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static implicit operator int(ST_TextFontSize value)
		{
			return value._value;
		}

		public static implicit operator ST_TextFontSize(int value)
		{
			return new ST_TextFontSize(value);
		}
	}
}
