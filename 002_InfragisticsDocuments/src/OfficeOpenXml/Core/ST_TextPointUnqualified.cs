/*
 * Wraps a signed integer text point limited to -400000 through 400000. The constructor runs the
 * range check, and both parse methods and the implicit conversion from int go through it. Text is
 * a plain invariant-culture integer in both directions. ST_TextPoint uses this as its integer
 * form.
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
	internal struct ST_TextPointUnqualified
	{
		readonly int _value;

		public ST_TextPointUnqualified(int value)
		{
			// The range is symmetric, so the integer may be negative.
			Utilities.VerifyValueInRange<ST_TextPointUnqualified>(value, "value", -400000, 400000);
			_value = value;
		}

		public static ST_TextPointUnqualified Parse(string value)
		{
			// Throws for non-integer or overflowing text. A value outside the bounds fails in the
			// cast instead.
			return (ST_TextPointUnqualified)int.Parse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static ST_TextPointUnqualified? TryParse(string value)
		{
			int parseValue;
			// Null is returned only when the text is not an int. An out-of-range integer still
			// goes through the cast's check, which also governs ST_TextPoint.Parse.
			if (int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out parseValue))
				return (ST_TextPointUnqualified)parseValue;
			return null;
		}

		public override string ToString()
		{
			// Writes the stored integer, and parsing that text gives the same value back.
			return _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static implicit operator int(ST_TextPointUnqualified value)
		{
			return value._value;
		}

		public static implicit operator ST_TextPointUnqualified(int value)
		{
			return new ST_TextPointUnqualified(value);
		}
	}
}
