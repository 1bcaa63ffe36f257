/*
 * Wraps a bool whose attribute text is "t" or "f". Parse accepts exactly "t" and "f" and otherwise
 * defers to bool.Parse, so "true" reads correctly but is written back as "t". Implicit conversions
 * run both ways between this type and bool, and Parse uses them to build its result. The static
 * ToString overload gives the same text as the instance method.
 */
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	[SuppressMessage("Microsoft.MSInternal",  "CA904:DeclareTypesInMicrosoftOrSystemNamespace", Justification = "This matches the spec exactly")]
	[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1003:UsePropertiesWhereAppropriate", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods", Justification = "This is generated code")]
	[SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "This is generated code")]
	internal struct ST_TrueFalse
	{
		readonly bool _value;

		// Ready-made values; because this is a struct, readers receive copies.
		internal static readonly ST_TrueFalse False = new ST_TrueFalse(false);
		internal static readonly ST_TrueFalse True = new ST_TrueFalse(true);

		public ST_TrueFalse(bool value)
		{
			_value = value;
		}

		public static ST_TrueFalse Parse(string value)
		{
			// The match is case-sensitive, so "T" is not caught here. It goes to bool.Parse, which
			// throws for it, as it does for null or any text other than true or false.
			switch (value)
			{
				case "t":
					return (ST_TrueFalse)true;

				case "f":
					return (ST_TrueFalse)false;

				default:
					// Text such as "False" or "TRUE" is read in any letter case through
					// bool.Parse.
					return (ST_TrueFalse)bool.Parse(value);
			}
		}

		public override string ToString()
		{
			return _value ? "t" : "f";
		}

		// Static form for callers holding a value; it only forwards to the instance ToString.
		public static string ToString(ST_TrueFalse value)
		{
			return value.ToString();
		}

		public static implicit operator bool(ST_TrueFalse value)
		{
			return value._value;
		}

		public static implicit operator ST_TrueFalse(bool value)
		{
			return new ST_TrueFalse(value);
		}
	}
}
