/*
 * Reads and writes on/off flags as attribute text around a single bool. Writing always emits "1"
 * or "0". ParseBool also accepts anything bool.Parse accepts, so "true" reads correctly but is
 * written back as "1". FromBool returns one of the two shared instances.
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
	[SuppressMessage("Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", Justification = "This is generated code")]
	internal struct ST_OnOff
	{
		private readonly bool _value;

		// Prebuilt values that FromBool hands out. Because this is a struct, callers receive
		// copies.
		internal static readonly ST_OnOff False = new ST_OnOff(false);
		internal static readonly ST_OnOff True = new ST_OnOff(true);

		public ST_OnOff(bool value)
		{
			_value = value;
		}

		// Returns a plain bool, not an ST_OnOff. Only the exact strings "1" and "0" are matched
		// here. Any other text, null included, goes to bool.Parse, which accepts true or false
		// text in any letter case and throws for everything else.
		public static bool ParseBool(string value)
		{
			switch (value)
			{
				case "1":
					return true;

				case "0":
					return false;

				default:
					return bool.Parse(value);
			}
		}

		public override string ToString()
		{
			return _value ? "1" : "0";
		}

		// Static form for callers that hold a bare bool. Its output is identical to the instance
		// ToString.
		public static string ToString(bool value)
		{
			return value ? "1" : "0";
		}

		public static ST_OnOff FromBool(bool value)
		{
			return value ? True : False;
		}

		// Gives back the wrapped flag unchanged.
		public bool ToBool()
		{
			return _value;
		}
	}
}
