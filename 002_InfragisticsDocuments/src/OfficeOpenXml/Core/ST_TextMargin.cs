/*
 * Wraps a non-negative integer margin of at most 51206400. The constructor checks the bounds, and
 * both parse methods and the implicit conversion from int go through it. Values are read and
 * written as plain invariant-culture integers. A default instance holds 0, the lower bound.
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
	internal struct ST_TextMargin
	{
		readonly int _value;

		public ST_TextMargin(int value)
		{
			// Unlike ST_TextIndent, the lower bound is 0, so negative margins are outside the
			// range.
			Utilities.VerifyValueInRange<ST_TextMargin>(value, "value", 0, 51206400);
			_value = value;
		}

		public static ST_TextMargin Parse(string value)
		{
			// int.Parse throws for non-integer or overflowing text. The cast then checks the
			// bounds, so "-1" is read and then fails the range check.
			return (ST_TextMargin)int.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static ST_TextMargin? TryParse(string value)
		{
			int parseValue;
			// Null is returned only when int cannot read the text. A parsed value that is out of
			// range still goes through the cast's check.
			if (int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out parseValue))
				return (ST_TextMargin)parseValue;
			return null;
		}

		public override string ToString()
		{
			return _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static implicit operator int(ST_TextMargin value)
		{
			// Gives back the raw integer held by this value.
			return value._value;
		}

		public static implicit operator ST_TextMargin(int value)
		{
			return new ST_TextMargin(value);
		}
	}
}
